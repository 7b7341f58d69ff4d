/*
 * When clicked, resumes the game through GameController and then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour 
{
	private Button button;
	
	private void Awake () 
	{
		button = this.GetComponent<Button>();
		button.onClick.AddListener(this.OnClick);
	}
	
	private void OnClick()
	{
		GameController.instance.GameResume();
		GameController.instance.LoadLevel("MainMenu");
	}
}
