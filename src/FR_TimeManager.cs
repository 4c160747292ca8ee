/*
 * Base MonoBehaviour that gives subclasses timed callbacks through coroutines and InvokeRepeating.
 * WaitEvent wraps its delay in GameManager.EventStart and EventEnd, while Wait only delays.
 * ClearTimeer cancels repeating invokes but not the coroutines started by either wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FR_TimeManager : MonoBehaviour
{
    protected void WaitEvent(Action action, float time)
    {
        StartCoroutine(WaitEventIEnumerable(action, time));
    }

    IEnumerator WaitEventIEnumerable(Action action, float time)
    {
        GameManager.EventStart();

        yield return new WaitForSeconds(time);

        GameManager.EventEnd();
        action();
    }

    protected void RepeatForever(string methodName, float time, float repeatRate)
    {
        // The method is looked up by name on this component and first runs after time seconds,
        // then every repeatRate seconds.
        InvokeRepeating(methodName, time, repeatRate);
    }

    /**
     * 一定時間後実行
     */
    protected void Wait(Action action, float seconds)
    {
        StartCoroutine(WaitIEnumerable(action, seconds));
    }

    /**
     * 一定時間後実行IEnumerable
     */
    IEnumerator WaitIEnumerable(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /**
     * タイマーストップ
     */
    protected void ClearTimeer()
    {
        CancelInvoke();
    }
}
