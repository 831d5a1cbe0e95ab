using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Xunit;

public class FmodEventTests
{
    static FmodEvent Event(string path) => new FmodEvent(new EventReference { Path = path }, default);

    [Fact]
    public void InitializedEventPlaysStopsAndGivesItsLength()
    {
        // 2500 ms; GetLength later reports 2.5, so the length comes back in seconds.
        RuntimeManager.LoadEvent("event:/Test", 2500);
        var played = Capture.Played();
        var fmod = Event("event:/Test");
        fmod.Initialize();
        var source = new GameObject("Source").transform;
        source.position = new Vector3(1, 2, 3);

        Assert.False(fmod.IsPlaying());
        // Set before Play, the parameter appears in the first start line and, since it stays on
        // the instance, in the second as well.
        fmod.SetParameter("Speed", 0.5f);
        fmod.Play(source);
        Assert.True(fmod.IsPlaying());
        fmod.Stop(STOP_MODE.ALLOWFADEOUT);
        Assert.False(fmod.IsPlaying());
        fmod.Set3DAttributes(new Vector3(4, 5, 6));
        fmod.Play();
        fmod.Stop();
        Assert.Equal(2.5f, fmod.GetLength());
        // Its start line has no Speed, so the one-shot plays from a new instance rather than the
        // one holding the parameter.
        Assert.True(fmod.PlayOneShoot(new Vector3(7, 8, 9)));
        Assert.True(fmod.PlayOneShotWithParameters(new Vector3(1, 1, 1), ("Speed", 2f)));

        Assert.Equal(new[]
        {
            "start event:/Test at (1.00, 2.00, 3.00) Speed=0.5", "stop event:/Test",
            "start event:/Test at (4.00, 5.00, 6.00) Speed=0.5", "stop event:/Test",
            "start event:/Test at (7.00, 8.00, 9.00)", "start event:/Test at (1.00, 1.00, 1.00) Speed=2"
        }, played.Lines());
    }

    [Fact]
    public void UnsetOrUnknownEventsPlayNothingAndLogErrors()
    {
        var played = Capture.Played();
        var errors = Capture.Errors();
        var unset = Event(null);
        unset.Initialize();
        unset.Play();
        Assert.False(unset.PlayOneShotWithParameters(new Vector3(), ("Speed", 1f)));
        Event("event:/NotInTheBanks").Initialize();

        Assert.Empty(played.ToString());
        // Nothing is logged before Play's complaint, and the null path prints as empty before the
        // line break.
        Assert.StartsWith("First initialize fmod event: " + System.Environment.NewLine, errors.ToString());
        Assert.Contains("EventNotFoundException: Event not found: event:/NotInTheBanks", errors.ToString());
    }

    [Fact]
    public void CopySharesTheInstanceButNotTheInitializedFlag()
    {
        RuntimeManager.LoadEvent("event:/Test", 2500);
        var original = Event("event:/Test");
        original.Initialize();
        original.Play();
        // The copy starts uninitialized, so its Play only logs an error, yet its Stop reaches the
        // shared instance and stops the original.
        var copy = new FmodEvent(original);
        var errors = Capture.Errors();

        copy.Play();
        Assert.Contains("First initialize fmod event: event:/Test", errors.ToString());
        copy.Stop();
        Assert.False(original.IsPlaying());
    }
}
