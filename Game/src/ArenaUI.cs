/*
 * Keeps the arena kill counter in step with the Arena component on the same object and replays its
 * animation on each kill. It also returns to the main menu behind the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class ArenaUI : MonoBehaviour 
{
	public CanvasGroup killsGroup;
	
	public Text killsLabel;
	public Animator killsAnimator;
	
	private Arena arena;
	
	private void Awake () 
	{
		arena = this.GetComponent<Arena>();
	}
	
	public void NewKill()
	{
		killsLabel.text = arena.killedEnemys + string.Empty;
		killsAnimator.Play("NewKill");
	}

	public void GoMainMenu()
	{
		this.StartCoroutine(this.IGoMainMenu());
	}

	private IEnumerator IGoMainMenu()
	{
		Loading.instance.Show();
		// The MainMenu scene loads 1.2 seconds after the loading screen starts its Show animation.
		yield return new WaitForSeconds(1.2f);
		SceneManager.LoadScene("MainMenu");
	}
}
