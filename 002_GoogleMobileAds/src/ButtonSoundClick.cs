using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonSoundClick : MonoBehaviour 
{
	private Button btn;
	[SerializeField]
	private AudioClip clip;
	
	private void Awake () 
	{
		btn = this.GetComponent<Button>();
		// The listener body is empty, so clicks play nothing.
		btn.onClick.AddListener(()=>
		{
        });
	}
}
