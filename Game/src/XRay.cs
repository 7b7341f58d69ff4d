/*
 * Runs a timed x-ray effect when the global setting and allowXRay both permit it and the state is
 * Normal. The camera turns to the given target, and bullet time runs for time seconds of real
 * time. The camera and bullet time are then released. Further requests are refused in the Deny
 * state for xRaySleep scaled seconds, and then the state returns to Normal.
 */
using System.Collections;
using UnityEngine;

public class XRay : MonoBehaviour
{
    [SerializeField]
    [Header("Params:")]
    private bool allowXRay = false;
    [SerializeField]
    private float time = 5;
    [SerializeField]
    private float bulletPower = 0.01f;
    [SerializeField]
    private float xRaySleep = 2f;

    internal XRayState currentState = XRayState.Normal;
    private Transform currentXRayTarget;

    public enum XRayState
    {
        Normal,
        InXRay,
        Deny
    }

    public void PlayXRay(Transform xRayTarget)
    {
        if (!GameSettings.Instance.xRay)
            return;

        if (!allowXRay)
            return;

        if (currentState == XRayState.Normal)
        {
            currentXRayTarget = xRayTarget;
            StartCoroutine(IPlayXRay());
        }
    }

    private IEnumerator IPlayXRay()
    {
        currentState = XRayState.InXRay;
        GameController.instance.gameCamera.xRayTarget = currentXRayTarget;
        GameController.instance.gameCamera.inXRay = true;
        GameController.instance.bulletTime.Bullet(time, bulletPower, true);

        // Waits in real time, because bullet time slows scaled time.
        yield return new WaitForSecondsRealtime(time);

        GameController.instance.gameCamera.inXRay = false;
        GameController.instance.gameCamera.xRayTarget = null;
        GameController.instance.bulletTime.Stop();
        currentState = XRayState.Deny;

        yield return new WaitForSeconds(xRaySleep);

        currentState = XRayState.Normal;
    }
}
