/*
 * Shows a key hint on desktop only. On mobile the object is deactivated at once. Otherwise its
 * CanvasGroup fades up to half opacity over about 50 fixed steps, holds for 2 seconds, fades back
 * out and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class KeyCodeShow : MonoBehaviour
{
    CanvasGroup key;
    void Awake()
    {
        key = GetComponent<CanvasGroup>();
        if (Application.isMobilePlatform == true)
        {
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(IHide());
        }
    }

    IEnumerator IHide()
    {
        key.alpha = 0;
        for (float i = 0; i < 0.5f; i += 0.01f)
        {
            key.alpha = i;
            yield return new WaitForFixedUpdate();
        }
        key.alpha = 0.5f;

        yield return new WaitForSeconds(2f);

        for (float i = 0.5f; i > 0; i -= 0.01f)
        {
            key.alpha = i;
            yield return new WaitForFixedUpdate();
        }

        key.alpha = 0f;
        gameObject.SetActive(false);
    }
}
