/*
 * Fades the CanvasGroup on this object in or out over fixed-update steps. Fade and UnFade each
 * cancel the running fade before starting their own, so the last call wins.
 */
using UnityEngine;
using System.Collections;

public class FadeGroup : MonoBehaviour 
{
	private CanvasGroup canvasGroup;

	private void Awake () 
	{
		canvasGroup = this.GetComponent<CanvasGroup>();
	}

	public void UnFade()
	{
		// Stopping first keeps a fade-out and a fade-in from writing alpha in turn.
		this.StopAllCoroutines();
		this.StartCoroutine(this.IUnFade());
	}

	public void Fade()
	{
		this.StopAllCoroutines();
		this.StartCoroutine(this.IFade());
	}

	private IEnumerator IUnFade()
	{
		// Raycasts are blocked as soon as the fade-in begins, but the group becomes interactable
		// only once alpha reaches 1.
		canvasGroup.blocksRaycasts = true;
		// Alpha rises by 0.02 per fixed step, so it takes 50 steps, about one second at Unity's
		// default 0.02 s fixed timestep.
		for(float i = 0; i < 1; i += 0.02f)
		{
			canvasGroup.alpha = i;
			yield return new WaitForFixedUpdate();
		}
		
		canvasGroup.alpha = 1;
		canvasGroup.interactable = true;
	}
	
	private IEnumerator IFade()
	{
		canvasGroup.interactable = false;
		for(float i = 1; i > 0; i -= 0.02f)
		{
			canvasGroup.alpha = i;
			yield return new WaitForFixedUpdate();
		}
		
		canvasGroup.alpha = 0;
		canvasGroup.blocksRaycasts = false;
	}
}
