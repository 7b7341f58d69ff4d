/*
 * When clicked, asks GameController to load the level named after this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour 
{
	private Button button;
	
	private void Awake () 
	{
		button = this.GetComponent<Button>();
		button.onClick.AddListener(this.OnClick);
	}
	
	private void OnClick()
	{
		GameController.instance.LoadLevel(this.name);
	}
}
