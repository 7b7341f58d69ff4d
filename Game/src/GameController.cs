/*
 * Drives a level's lifecycle through GameState. Awake gathers the player and the AI-tagged
 * objects, freezes them and points the camera at their heads. GameReady fades out the ready screen
 * and starts the countdown timer; after startDelay it activates the characters and calls the
 * virtual GameStarted. Update handles Escape for pause and resume and Return for start, and it
 * counts play time. Subclasses override GameStarted, EnemyKilled and PlayerKilled. Other
 * components reach the camera, bullet time and x-ray through the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameController : MonoBehaviour
{
    public GameState currentState;
    internal BulletTime bulletTime;
    internal XRay xRay;
    internal Timer timer;
    /// <summary>
    /// Assigned in the constructor, so it always holds the most recently constructed controller.
    /// </summary>
    public static GameController instance;
    public GameCamera gameCamera;
    public GameObject pausePanel;
    public GameObject gameUI;
    public GameObject gameAndroidUI;
    public CnControls.SimpleJoystick androidJoystick;

    internal GameObject player;
    public bool skipStart;
    [Header("Game Settings:")]
    public int startDelay = 3;
    /// <summary>
    /// Cleared and refilled from the AI tag search on each RetargetCamera call.
    /// </summary>
    internal List<GameObject> AI = new List<GameObject>();
    public int score;
    public float time;

    public enum GameState
    {
        Ready,
        Starting,
        InGame,
        Paused,
        Ended
    }

    public GameController()
    {
        instance = this;
    }

    void Awake()
    {
        bulletTime = GetComponent<BulletTime>();
        xRay = GetComponent<XRay>();
        timer = GetComponent<Timer>();

        player = GameObject.FindGameObjectWithTag("Player");
        AI.AddRange(GameObject.FindGameObjectsWithTag("AI"));

        // Characters stay frozen, with controllers off and the lower spine kinematic, until
        // ActivateCharacters runs.
        DisableCharacters();

        gameCamera = GameObject.Find("CameraController").GetComponent<GameCamera>();

        if (gameCamera != null)
        {
            // The Head children are the camera targets, so the view centres on the characters'
            // heads.
            if (player != null)
                gameCamera.targets.Add(player.transform.Find("Head"));

            foreach (var enemy in AI)
            {
                gameCamera.targets.Add(enemy.transform.Find("Head"));
            }
        }

        // skipStart jumps straight to InGame; GameReady then does nothing because the state is no
        // longer Ready.
        if (skipStart)
        {
            currentState = GameState.InGame;
            ActivateCharacters();
        }

        var uiBlur = GameObject.FindGameObjectWithTag("Blur_UI");
        if (uiBlur != null)
        {
            uiBlur.GetComponent<Image>().material.SetFloat("_Size", 10.3f);
        }

        // The on-screen joystick is shown only on mobile platforms.
        if (androidJoystick != null)
        {
            if (Application.isMobilePlatform == true)
            {
                androidJoystick.gameObject.SetActive(true);
            }
            else
            {
                androidJoystick.gameObject.SetActive(false);
            }
        }
    }

    public void GameReady()
    {
        // IGameReady moves the state to Starting at once, so repeated Return presses start the
        // sequence only once.
        if (currentState == GameState.Ready)
            StartCoroutine(IGameReady());
    }

    public void GameResume()
    {
        if (pausePanel != null)
        {
            currentState = GameState.InGame;
            Time.timeScale = 1;
            pausePanel.SetActive(false);
            gameUI.SetActive(true);
            gameAndroidUI.SetActive(true);
        }
    }

    public void GamePause()
    {
        if (pausePanel != null)
        {
            pausePanel.SetActive(true);
            currentState = GameState.Paused;
            gameUI.SetActive(false);
            gameAndroidUI.SetActive(false);
        }
    }

    public void Update()
    {
        if (currentState == GameState.Paused)
        {
            // timeScale is held at 0.001 every frame while Paused, overriding other changes;
            // GameResume sets it back to 1.
            Time.timeScale = 0.001f;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (currentState == GameState.InGame)
            {
                GamePause();
                return;
            }
            else if (currentState == GameState.Paused)
            {
                GameResume();
                return;
            }
        }

        if (Input.GetKeyDown(KeyCode.Return))
            GameReady();

        if (currentState == GameState.InGame)
        {
            // Uses scaled delta time, so play time advances more slowly during bullet time.
            time += Time.deltaTime;
        }
    }

    public virtual void GameStarted()
    {

    }

    IEnumerator IGameReady()
    {
        // A failure in the ad request is swallowed, so the start sequence still continues.
        try
        {
            AdmobHelper.instance.RequestAD();
        }
        catch (Exception)
        {
        }

        currentState = GameState.Starting;

        var readyUI = GameObject.FindGameObjectWithTag("Ready_UI").GetComponent<CanvasGroup>();
        if (readyUI != null)
        {
            // The alpha drops by 0.1 per fixed step, so the fade-out lasts about 10 physics steps.
            for (float i = 1; i > 0; i -= 0.1f)
            {
                readyUI.alpha = i;
                yield return new WaitForFixedUpdate();
            }
            readyUI.gameObject.SetActive(false);
        }

        // timer.Play gets the same startDelay as the wait that follows, so characters activate as
        // the countdown runs out.
        timer.Play(startDelay);

        yield return new WaitForSeconds(startDelay);

        currentState = GameState.InGame;
        ActivateCharacters();
        pausePanel.SetActive(false);
        gameUI.SetActive(true);
        gameAndroidUI.SetActive(true);

        // GameStarted runs last, after the characters are active; Arena uses it to start its own
        // start sequence.
        GameStarted();
    }

    public void ActivateCharacters()
    {
        if (player != null)
        {
            player.GetComponent<CharacterController>().enabled = true;
            player.transform.Find("Spine_Lower").GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }

        foreach (var enemy in AI)
        {
            enemy.GetComponent<CharacterAIController>().enabled = true;
            enemy.transform.Find("Spine_Lower").GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }

    public void DisableCharacters()
    {
        if (player != null)
        {
            player.GetComponent<CharacterController>().enabled = false;
            player.transform.Find("Spine_Lower").GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        }

        foreach (var enemy in AI)
        {
            enemy.GetComponent<CharacterAIController>().enabled = false;
            enemy.transform.Find("Spine_Lower").GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        }
    }

    public void RetargetCamera()
    {
        if (gameCamera != null)
        {
            // Both lists are rebuilt from scratch, so the targets match whatever currently carries
            // the Player and AI tags.
            gameCamera.targets.Clear();
            AI.Clear();

            player = GameObject.FindGameObjectWithTag("Player");
            AI.AddRange(GameObject.FindGameObjectsWithTag("AI"));

            if (player != null)
                gameCamera.targets.Add(player.transform.Find("Head"));

            foreach (var enemy in AI)
            {
                gameCamera.targets.Add(enemy.transform.Find("Head"));
            }
        }
    }

    public virtual void EnemyKilled()
    {
        RetargetCamera();
    }

    public void LoadLevel(string levelName)
    {
        StartCoroutine(ILoadLevel(levelName));
    }

    public IEnumerator ILoadLevel(string levelName)
    {
        // The count starts at 0 and reaches 3 after three loads. The fourth load then shows an ad
        // and leaves the count at 1, and every third load after that shows one.
        if (PlayerPrefs.GetInt("ArenaShowedADS") == 3)
        {
            AdmobHelper.instance.ShowAD();
            PlayerPrefs.SetInt("ArenaShowedADS", 0);
        }

        PlayerPrefs.SetInt("ArenaShowedADS", PlayerPrefs.GetInt("ArenaShowedADS") + 1);

        Loading.instance.Show();

        // WaitForSeconds uses scaled time, so a lowered timeScale lengthens this 2-second wait.
        yield return new WaitForSeconds(2f);

        UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);

        yield return null;
    }

    public virtual void PlayerKilled()
    {
        StartCoroutine(IPlayerKilled());
    }

    IEnumerator IPlayerKilled()
    {
        // After 3 seconds, and then 1.2 seconds with the loading screen shown, the active scene
        // reloads from the start.
        yield return new WaitForSeconds(3f);
        Loading.instance.Show();
        yield return new WaitForSeconds(1.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void KillAll()
    {
        // Each kill refreshes AI, so the enemies are taken from a copy.
        foreach (var enemy in AI.ToArray())
        {
            enemy.GetComponent<CharacterParams>().Damage(99999999);
        }
    }
}
