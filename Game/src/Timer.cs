/*
 * Shows a countdown: Play starts it only when Idle, so calls during a running countdown are
 * ignored. Each number shows for half a second and hides for half a second, then "GO" does the
 * same, and the state returns to Idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    enum TimerState
    {
        Idle, Show
    }

    TimerState currentState;

    [SerializeField]
    Text timerText;

    [SerializeField]
    Animator timerAnimator;

    public void Play(int secconds)
    {
        if (currentState == TimerState.Idle)
            StartCoroutine(IPlay(secconds));
    }

    IEnumerator IPlay(int secconds)
    {
        currentState = TimerState.Show;


        // Play(3) shows 3, 2, 1, GO over four seconds; zero or a negative count shows only GO.
        for (int i = secconds; i > 0; i--)
        {
            timerText.text = "" + i;
            timerAnimator.Play("Show");
            yield return new WaitForSeconds(.5f);
            timerAnimator.Play("Hide");
            yield return new WaitForSeconds(.5f);
        }

        timerText.text = "GO";
        timerAnimator.Play("Show");
        yield return new WaitForSeconds(.5f);
        timerAnimator.Play("Hide");
        yield return new WaitForSeconds(.5f);
        currentState = TimerState.Idle;
    }
}
