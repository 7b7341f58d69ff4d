/*
 * Shows or hides a loading overlay by playing its Animator's Show and Hide states. The static
 * instance set in Awake lets scene code call it.
 */
using UnityEngine;

public class Loading : MonoBehaviour 
{
	public static Loading instance;

	[SerializeField]
	private bool autoHide;
	private float autoHideDelay;

	private bool autoShow;
	private float autoShowDelay;

	private Animator anim;
	
	private void Awake () 
	{
		instance = this;
		anim = this.GetComponent<Animator>();
		
		if (autoShow)
		{
			this.Invoke("Show", autoShowDelay);
		}

		if (autoHide)
		{
			// Invoke finds Hide by its name, so the method must keep that name.
			this.Invoke("Hide", autoHideDelay);
		}
	}

	public void Show()
	{
		anim.Play("Show");
	}
	
	public void Hide()
	{
		anim.Play("Hide");
	}
}
