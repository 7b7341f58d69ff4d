/*
 * Keeps this object across scene loads, resets the AD and Banner flags to 0, and opens MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour 
{
	private void Start () 
	{
		DontDestroyOnLoad(this.gameObject);
		PlayerPrefs.SetInt("AD", 0);
		PlayerPrefs.SetInt("Banner", 0);
		SceneManager.LoadScene("MainMenu");
	}
}
