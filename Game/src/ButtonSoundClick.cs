/*
 * Plays the serialized clip at this object's position on every click of the Button, whose listener
 * Awake adds once.
 */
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
		btn.onClick.AddListener(()=>
		{
			AudioSource.PlayClipAtPoint(clip, transform.position);
        });
	}
}
