/*
 * Sets which level buttons can be pressed, from unlock counts saved in PlayerPrefs, for the normal
 * and halloween level lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levels : MonoBehaviour 
{
	[SerializeField]
	private GameObject levelsContent;
    [SerializeField]
    private GameObject halloweenLevels;

    private void Awake()
	{
		// All buttons are locked first so that only the saved count is unlocked afterwards.
		CloseLevels();
		LoadLevels();
	}
	
	public void LoadLevels()
	{
		int levels = PlayerPrefs.GetInt("OpenedLevels");

		// A saved value n unlocks the first n+1 buttons, so a fresh save (0) opens only the first
		// level. The list must hold at least n+1 children.
		for (int i = 0; i < levels + 1; i++)
		{
			Transform levelButton = levelsContent.transform.GetChild(i); 
			levelButton.GetComponent<Button>().interactable = true;
		}

        // The halloween list follows the same rule with its own key.
        int hLevels = PlayerPrefs.GetInt("HOpenedLevels");
        for (int i = 0; i < hLevels + 1; i++)
        {
            Transform levelButton = halloweenLevels.transform.GetChild(i);
            levelButton.GetComponent<Button>().interactable = true;
        }
    }
	
	public void CloseLevels()
	{
		int levelsCount = levelsContent.transform.childCount;
		for (int i = 0; i < levelsCount; i++)
		{
			Transform levelButton = levelsContent.transform.GetChild(i); 
			levelButton.GetComponent<Button>().interactable = false;
		}

        levelsCount = halloweenLevels.transform.childCount;
        for (int i = 0; i < levelsCount; i++)
        {
            Transform levelButton = halloweenLevels.transform.GetChild(i);
            levelButton.GetComponent<Button>().interactable = false;
        }
    }
}
