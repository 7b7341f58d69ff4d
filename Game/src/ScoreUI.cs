/*
 * Shows the end-of-level panel: time, score, and a star bar filled by the player's remaining
 * health, all read from GameController. The score is added to the saved Money when the player
 * leaves through MainMenu or Next. If a rewarded ad opens first, the score is doubled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreUI : MonoBehaviour 
{
	public static ScoreUI instance;

	[SerializeField]
	private Text timeText;
	[SerializeField]
	private Text scoreText;
	[SerializeField]
	private Image starsImage;

	[SerializeField]
	private FadeGroup fadeGroup;
	[SerializeField]
	private GameObject scoreUI;
	[SerializeField]
	private GameObject doubleCoinsButton;

	private float playerHealth;
	private float maxHealth;

	private void Awake()
	{
		instance = this;
        // Opening the rewarded video triggers the doubling handler below.
        AdmobHelper.instance.rewardBasedVideo.OnAdOpening += RewardBasedVideo_OnAdOpening;
        AdmobHelper.instance.RequestVideo(false);
    }

    private void OnDestroy()
    {
        // Removes the handler so that the ad event does not call into this destroyed component.
        AdmobHelper.instance.rewardBasedVideo.OnAdOpening -= RewardBasedVideo_OnAdOpening;
    }

    private void RewardBasedVideo_OnAdOpening(object sender, System.EventArgs e)
    {
        Debug.Log("2X");
        doubleCoinsButton.SetActive(false);
        // Because the score is doubled here, a later SetCoins adds the doubled value.
        GameController.instance.score *= 2;
        this.UpdateUI();
    }

    public void Show () 
	{
		scoreUI.SetActive(true);
		fadeGroup.UnFade();
		this.UpdateUI();
	}

	public void UpdateUI()
	{
		float time = GameController.instance.time;
		int score = GameController.instance.score;
		// Health is cached for Update, which moves the star fill toward health/maxHealth.
		playerHealth = GameController.instance.player.GetComponent<CharacterParams>().health;
		maxHealth = GameController.instance.player.GetComponent<CharacterParams>().maxHealth;

		// Minutes, then seconds padded to two digits: 125.7 s shows "2:05".
		string fTime = string.Format("{0}:{1:00}", (int)(time / 60),(int)(time % 60));
		timeText.text = "Time  " + fTime;
		scoreText.text = "Score  " + score;
	}

	public void Update()
	{
		if (scoreUI.activeSelf)
		{
			// With 50 of 100 health the fill eases toward 0.5, covering about deltaTime × 2 of the
			// remaining gap each frame.
			starsImage.fillAmount = Mathf.Lerp(starsImage.fillAmount, playerHealth / maxHealth, Time.deltaTime * 2);
		}
	}
	
	public void Hide()
	{
		fadeGroup.Fade();
	}

	public void MainMenu()
	{
		this.StartCoroutine(this.IMainMenu());
	}

	private IEnumerator IMainMenu()
	{
		fadeGroup.Fade();
		yield return new WaitForSeconds(1.2f);
		// Coins are credited after the fade and only on the MainMenu and Next paths.
		this.SetCoins();
		SceneManager.LoadScene("MainMenu");
	}
	
	public void DoubleCoins()
	{
		AdmobHelper.instance.ShowVideo();
    }
	
	public void Next()
	{
		this.StartCoroutine(this.INext());
    }
	
	private IEnumerator INext()
	{
		fadeGroup.Fade();
		yield return new WaitForSeconds(1.2f);
		// The cast requires the active GameController to be a MainGame.
		MainGame mainGame = (MainGame)GameController.instance;
		this.SetCoins();
		mainGame.NextLevel();
    }

	public void SetCoins()
	{
		int money = PlayerPrefs.GetInt("Money");
		PlayerPrefs.SetInt("Money", money + GameController.instance.score);
	}
}
