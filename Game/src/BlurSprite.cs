/*
 * Switches the Image on this object between a blurred and a plain sprite material to match
 * GameSettings. The switch runs on each enable and on each settings update event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BlurSprite : MonoBehaviour 
{
	private Image spriteImage;
	
	private Material blurMat;
	private Material simpleMat;

	private void UpdateSettings()
    {
        // OnEnable can run before any other setup, so the first call creates both materials and
        // registers the settings listener.
        if (simpleMat == null || blurMat == null)
        {
            this.PreStart();
        }

        if (GameSettings.Instance.blur)
		{
			spriteImage.material = this.blurMat;
		}
		else
		{
			spriteImage.material = this.simpleMat;
		}
	}
	
	private void OnEnable()
	{
		this.UpdateSettings();
	}
	
	private void PreStart () 
	{
		spriteImage = this.GetComponent<Image>();
		GameSettings.Instance.updateSettings.AddListener(this.UpdateSettings);
		
		// The blur material copies the Image's starting material, taken before any swap replaces
		// it.
		blurMat = new Material(spriteImage.material);
		simpleMat = new Material(Shader.Find("Sprites/Default"));
	}
}
