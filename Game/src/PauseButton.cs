/*
 * When clicked, pauses the game through GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour 
{
	private Button button;
	
	private void Awake () 
	{
		button = this.GetComponent<Button>();
		button.onClick.AddListener(this.OnClick);
	}
	
	private void OnClick()
	{
		GameController.instance.GamePause();
	}
}
