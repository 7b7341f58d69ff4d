/*
 * Drives the main menu. Each Open method maps to a MainMenuPanels value, GetPanel turns that value
 * into a panel object, and a coroutine cross-fades from the current panel to it.
 * currentActivedPanel and allowChangePanel are shared between calls, and a request made during a
 * transition is dropped, not queued. The menu can also quit the application or load the Arena
 * scene behind the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenu : MonoBehaviour 
{
	public enum MainMenuPanels
	{
		Main,
		Arena,
		Settings,
		Exit,
		Levels,
		Shop
	}
	
	public MainMenuPanels currentPanel;

	[Header("Panels:")]
	[SerializeField]
	private GameObject mainPanel;
	[SerializeField]
	private GameObject arenaPanel;
	[SerializeField]
	private GameObject settingsPanel;
	[SerializeField]
	private GameObject exitPanel;
	[SerializeField]
	private GameObject levelsPanel;
	[SerializeField]
	private GameObject shopPanel;
	
	private GameObject currentActivedPanel;
	
	/// <summary>
	/// Cleared while a transition runs.
	/// </summary>
	private bool allowChangePanel = true;
	
	private void Awake () 
	{
		currentActivedPanel = mainPanel;
		// WaitForSeconds runs on scaled time, so the coroutine waits below would never finish if
		// the time scale were left at 0.
		Time.timeScale = 1;
	}


	
	public void ChangePanel(MainMenuPanels panel)
	{
		// The panel already shown is not changed, or it would be hidden.
		if (allowChangePanel && this.GetPanel(panel) != currentActivedPanel)
		{
			this.StartCoroutine(this.IChangePanel(panel));
		}
	}

	private IEnumerator IChangePanel(MainMenuPanels panel)
	{
		// This lock makes ChangePanel ignore further requests until the old panel is switched off.
		allowChangePanel = false;
		
		// The old panel's Hide and the new panel's Show animations play at the same time.
		currentActivedPanel.GetComponent<Animator>().Play("Hide");
		GameObject nextPanel = this.GetPanel(panel);
		nextPanel.SetActive(true);
		nextPanel.GetComponent<Animator>().Play("Show");

		// The old panel stays active for this second so that its Hide animation can finish.
		yield return new WaitForSeconds(1);

		currentActivedPanel.SetActive(false);
		currentActivedPanel = nextPanel;
		
		allowChangePanel = true;
	}
	
	private GameObject GetPanel(MainMenuPanels panel)
	{
		switch(panel)
		{
			case MainMenuPanels.Main:
				return mainPanel;
			case MainMenuPanels.Arena:
				return arenaPanel;
			case MainMenuPanels.Settings:
				return settingsPanel;
			case MainMenuPanels.Exit:
				return exitPanel;
			case MainMenuPanels.Levels:
				return levelsPanel;
			case MainMenuPanels.Shop:
				return shopPanel;
			// Any value without a case maps to the main panel.
			default:
				return mainPanel;
		}
	}
	
	public void OpenSettings()
	{
		this.ChangePanel(MainMenuPanels.Settings);
	}
	
	public void OpenMainMenu()
	{
		this.ChangePanel(MainMenuPanels.Main);
	}

	public void OpenArena()
	{
		this.ChangePanel(MainMenuPanels.Arena);
	}
	
	public void OpenExit()
	{
		this.ChangePanel(MainMenuPanels.Exit);
	}

	public void OpenLevels()
	{
		this.ChangePanel(MainMenuPanels.Levels);
	}
	
	public void OpenShop()
	{
		this.ChangePanel(MainMenuPanels.Shop);
	}
	
	public void ConfirmExit()
	{
		Application.Quit();
	}

	public void LoadArena()
	{
		StartCoroutine(this.ILoadArena());
	}
	
	public IEnumerator ILoadArena()
	{
		// The loading screen gets 1.2 seconds to show before the Arena scene loads.
		Loading.instance.Show();
		yield return new WaitForSeconds(1.2f);
		SceneManager.LoadScene("Arena");
	}
}
