/*
 * Scene-wide coroutine host: Awake publishes this instance in a static property so static code can
 * start, stop and schedule coroutines, including realtime delays and frame-count waits.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutineCaller : MonoBehaviour
{
    public static CoroutineCaller Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public Coroutine StartNewCoroutine(IEnumerator coroutine)
    {
        return StartCoroutine(coroutine);
    }

    public void StopStartedCoroutine(Coroutine coroutine)
    {
        StopCoroutine(coroutine);
    }

    public void WaitForFrameCall(int frames , Action action)
    {
        StartCoroutine(WaitForFrames(frames, action));
    }

    public void UnscaledDelayedCall(float time , Action action)
    {
        StartCoroutine(Coroutine_UnscaledDelayedCall(time, action));
    }

    /// <summary>
    /// WaitForSecondsRealtime ignores Time.timeScale, so the action still fires while the game is
    /// paused.
    /// </summary>
    private IEnumerator Coroutine_UnscaledDelayedCall(float time , Action action)
    {
        yield return new WaitForSecondsRealtime(time);
        action.Invoke();
    }

    public static IEnumerator WaitForFrames(int frameCount , Action action)
    {
        // The increment makes the action run after frameCount + 1 yields: 2 waits three frames, 0
        // waits one, and -1 runs at once.
        frameCount++;
        while (frameCount > 0)
        {
            frameCount--;
            yield return null;
        }
        action.Invoke();
    }
}
