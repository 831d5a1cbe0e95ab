using System.Collections;
using UnityEngine;
using Xunit;

public class CoroutineCallerTests
{
    int frames;

    /// <summary>
    /// Adds one per resume and yields null, so it waits exactly one frame each time.
    /// </summary>
    IEnumerator CountFrames()
    {
        while (true)
        {
            frames++;
            yield return null;
        }
    }

    [Fact]
    public void InstanceIsTheLastWokenAndRunsAndStopsCoroutines()
    {
        new GameObject("First").AddComponent<CoroutineCaller>();
        var caller = new GameObject("Second").AddComponent<CoroutineCaller>();
        Assert.Same(caller, CoroutineCaller.Instance);

        var coroutine = CoroutineCaller.Instance.StartNewCoroutine(CountFrames());
        Engine.RunFrame(0.1f);
        Assert.Equal(2, frames);
        CoroutineCaller.Instance.StopStartedCoroutine(coroutine);
        Engine.RunFrame(0.1f);
        Assert.Equal(2, frames);
    }

    [Fact]
    public void WaitForFrameCallRunsAfterNPlusOneFrames()
    {
        var caller = new GameObject("Caller").AddComponent<CoroutineCaller>();
        bool afterTwo = false, afterZero = false;
        caller.WaitForFrameCall(2, () => afterTwo = true);
        caller.WaitForFrameCall(0, () => afterZero = true);
        // Even a zero-frame wait has not run before a frame passes.
        Assert.False(afterZero);
        Engine.RunFrame(0.1f);
        Assert.True(afterZero);
        Engine.RunFrame(0.1f);
        Assert.False(afterTwo);
        Engine.RunFrame(0.1f);
        Assert.True(afterTwo);
    }

    [Fact]
    public void UnscaledDelayedCallRunsWhileTimeIsStopped()
    {
        var caller = new GameObject("Caller").AddComponent<CoroutineCaller>();
        bool called = false;
        // With scaled time stopped, only unscaled time passes: 0.4 s leaves the 0.5 s delay unmet,
        // and 0.4 + 0.2 = 0.6 s meets it.
        Time.timeScale = 0;
        try
        {
            caller.UnscaledDelayedCall(0.5f, () => called = true);
            Engine.RunFrame(0.4f);
            Assert.False(called);
            Engine.RunFrame(0.2f);
            Assert.True(called);
        }
        finally
        {
            // Time is static and shared with later tests, so the scale must be restored.
            Time.timeScale = 1;
        }
    }
}
