/*
 * Slows the whole game by setting Time.timeScale for a span measured in unscaled time, then resets
 * it to 1. A normal request is dropped while a slow-down is active or when the component or the
 * game setting disables it; in single player it is also dropped while an x-ray plays. An x-ray
 * request skips these checks, stops any running slow-down and starts a new one. Stop is the reset
 * and can also be called directly.
 */
using UnityEngine;
using System.Collections;

public class BulletTime : MonoBehaviour {
    private BulletState currentState = BulletState.Normal;

    public bool allowBulletTime = true;
    public bool isMP;
    public float bulletTime = 2;
    public float bulletPower = 0.2f;


    /// <summary>
    /// Remaining real seconds, counted down with unscaled delta so the slow-down does not stretch
    /// its own duration.
    /// </summary>
    private float bulletTimer;
    enum BulletState
    {
        Normal,
        InBullet
    }
    /// <summary>
    /// Time Dilation
    /// </summary>
    /// <param name="time"></param>
    /// <param name="power"></param>
    /// <param name="isXRay"></param>
    public void Bullet(float time, float power, bool isXRay)
    {
        if (isXRay)
        {
            // Ends a running slow-down coroutine so that two never decrement the same timer.
            StopAllCoroutines();
            bulletTimer = time;
            StartCoroutine(IBulletTime(power));
        }else
        {
            if (!allowBulletTime || !GameSettings.Instance.bulletTime)
            {
                return;
            }
            if (isMP)
            {
                if (currentState == BulletState.Normal)
                {
                    //if NETWORK
                    bulletTimer = time;
                    StartCoroutine(IBulletTime(power));
                }
            }
            else
            {
                if (currentState == BulletState.Normal && GameController.instance.xRay.currentState == XRay.XRayState.Normal)
                {
                    //If single LOCAL
                    bulletTimer = time;
                    StartCoroutine(IBulletTime(power));
                }
            }
        }
    }
    /// <summary>
    /// Default request used by BodyPart hits: 2 seconds at 0.2 speed unless changed in the
    /// inspector.
    /// </summary>
    public void Bullet()
    {
        Bullet(bulletTime, bulletPower, false);
    }
    //Dilator
    IEnumerator IBulletTime(float power)
    {
        currentState = BulletState.InBullet;
        // For example, a power of 0.2 makes the game run at one fifth of normal speed.
        Time.timeScale = power;
        while (bulletTimer > 0)
        {
            bulletTimer -= Time.unscaledDeltaTime;
            yield return null;
        }
        Stop();
    }
    public void Stop()
    {
        Time.timeScale = 1;
        currentState = BulletState.Normal;
    }
}
