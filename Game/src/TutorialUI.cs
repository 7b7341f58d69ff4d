/*
 * Awake caches the panel's CanvasGroup and shows the tutorial only in the scene named "Level1".
 * CloseTutorial works once, fading the panel out and then deactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialUI : MonoBehaviour
{
    [SerializeField]
    GameObject tutorialUI;
    CanvasGroup group;
    bool hasClosed;

    void Awake()
    {
        group = tutorialUI.GetComponent<CanvasGroup>();

        if (SceneManager.GetActiveScene().name == "Level1")
        {
            tutorialUI.SetActive(true);
        }
    }

    public void CloseTutorial()
    {
        if (hasClosed)
            return;

        hasClosed = true;
        StopAllCoroutines();
        StartCoroutine(IClose());
    }

    IEnumerator IClose()
    {
        group.alpha = 1;
        // Alpha drops by 0.1 each frame, about ten frames, but float rounding means the last step
        // may not land exactly on 0.
        for (float i = 1; i >= 0; i -= .1f)
        {
            group.alpha = i;
            yield return null;
        }
        // This forces a true zero before the panel is disabled.
        group.alpha = 0;
        group.gameObject.SetActive(false);
    }
}
