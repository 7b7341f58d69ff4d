/*
 * A level-based mode on top of GameController. When a kill leaves the AI list empty, time slows to
 * half speed and the score screen appears. NextLevel then loads the next level, or the main menu
 * when endGame is set, and records progress in PlayerPrefs under levelNames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainGame : GameController
{
    [SerializeField]
    private int nextLevelID;
    [SerializeField]
    private bool endGame;

    [SerializeField]
    private string levelNames = "OpenedLevels";

    [SerializeField]
    private string levelLoadNames = "Level";

    [SerializeField]
    private RectTransform perkList;

    private void Start()
    {
        if (Application.isMobilePlatform == false)
        {
            perkList.localPosition -= new Vector3(210, 0, 0);
        }

        Instantiate(Resources.Load("ScoreCanvas"));
    }

    public override void EnemyKilled()
    {
        base.EnemyKilled();
        // base.EnemyKilled has just refilled AI from the tag search, so this count is current.
        if (AI.Count < 1)
        {
            StartCoroutine(IShowScore());
        }
    }

    public void NextLevel()
    {
        StartCoroutine(INextLevel());
    }

    IEnumerator IShowScore()
    {
        Time.timeScale = 0.5f;
        Loading.instance.Show();
        yield return new WaitForSeconds(0.3f);
        ScoreUI.instance.Show();
    }

    IEnumerator INextLevel()
    {
        yield return new WaitForSeconds(1);
        if (endGame == true)
        {
            Time.timeScale = 1;
            LoadLevel("MainMenu");
            yield break;
        }
        Time.timeScale = 1;
        // The scene name is levelLoadNames plus the id; with the defaults, an id of 4 loads
        // Level4.
        LoadLevel(levelLoadNames + nextLevelID);

        var openedLevels = PlayerPrefs.GetInt(levelNames);
        // The saved value becomes nextLevelID minus one only when it is lower; a saved 2 and an id
        // of 4 store 3.
        if (openedLevels < nextLevelID)
        {
            PlayerPrefs.SetInt(levelNames, nextLevelID - 1);
            PlayerPrefs.Save();
        }
    }

}
