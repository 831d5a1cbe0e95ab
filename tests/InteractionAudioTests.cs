/*
 * Checks that the InteractionAudio manager becomes the shared instance and plays FMOD events at
 * the given positions. Hit events carry a force scaled by speed and a surface ID, an unset event
 * logs an error instead of playing, and belt and lift loops start and stop. The constructor sets
 * sun weather, so surface IDs follow the sun table, and starts capturing played events last.
 */
using System.IO;
using FMODUnity;
using UnityEngine;
using Xunit;

public class InteractionAudioTests
{
    readonly InteractionAudio audio;
    readonly StringWriter played;

    public InteractionAudioTests()
    {
        Scene.LoadEvents();
        audio = Scene.BuildManager();
        FootstepsSystem.SetSun();
        played = Capture.Played();
    }

    [Fact]
    public void AwakeMakesTheInstanceAndOneShotsPlay()
    {
        Assert.Same(audio, InteractionAudio.Instance);
        audio.PickUp(new Vector3(1, 0, 0));
        audio.PlayWalkaroundItemCompleate(new Vector3(2, 0, 0));
        audio.PlayOneShootAudio("event:/fallEvent", new Vector3(3, 0, 0));
        Assert.Equal(new[]
        {
            "start event:/pickUpEvent at (1.00, 0.00, 0.00)", "start event:/walkaroundItemCompleateEvent at (2.00, 0.00, 0.00)",
            "start event:/fallEvent at (3.00, 0.00, 0.00)"
        }, played.Lines());
    }

    /// <summary>
    /// Bollard speed 5 gives force 500 and speed 20 is capped at 998. A speed of 1 gives 200 for a
    /// suitcase and 500 for a suitcase item, so each hit type has its own scale. Surfaces are Grass
    /// 7, Steel 2 and Wood 0.
    /// </summary>
    [Fact]
    public void HitsScaleTheForceByTheirMaxSpeedCappedAt998()
    {
        var v = new Vector3();
        audio.BollardHitServerRpc(v, 5, "Grass");
        audio.BollardHitServerRpc(v, 20, "Grass");
        audio.SuitcaseHitServerRpc(v, 1, "Steel");
        audio.SuitcaseItemHitServerRpc(v, 1, "Wood");
        Assert.Equal(new[]
        {
            "start event:/bollardHitEvent at (0.00, 0.00, 0.00) ForceParameter=500 Surface=7",
            "start event:/bollardHitEvent at (0.00, 0.00, 0.00) ForceParameter=998 Surface=7",
            "start event:/suitcaseHitEvent at (0.00, 0.00, 0.00) ForceParameter=200 Surface=2",
            "start event:/suitcaseItemHitEvent at (0.00, 0.00, 0.00) ForceParameter=500 Surface=0"
        }, played.Lines());
    }

    [Fact]
    public void AnUnsetHitEventLogsAnError()
    {
        // A default EventReference stands for an event that was never assigned.
        Engine.SetField(audio, "bollardHitEvent", new FmodEvent(new EventReference(), default));
        // Error capture starts after the field change, so only the hit's message is checked.
        var errors = Capture.Errors();
        audio.BollardHitServerRpc(new Vector3(), 1, "Steel");
        Assert.Equal(new[] { "Missing FMOD event Manager" }, errors.Lines());
        Assert.Empty(played.ToString());
    }

    [Fact]
    public void LuggageBeltPlaysStartAndStopAtTheBeltAndRunsTheLoop()
    {
        var belt = new GameObject("Belt").transform;
        belt.position = new Vector3(4, 0, 0);
        // Start plays a start one-shot and begins the loop, both at the belt. Stop plays a stop
        // one-shot and then ends the loop.
        audio.StartLuggageBelt(belt);
        audio.StopLuggageBelt(belt);
        Assert.Equal(new[]
        {
            "start event:/luggageLoaderBeltStartEvent at (4.00, 0.00, 0.00)", "start event:/luggageLoaderBeltLoopEvent at (4.00, 0.00, 0.00)",
            "start event:/luggageLoaderBeltStopEvent at (4.00, 0.00, 0.00)", "stop event:/luggageLoaderBeltLoopEvent"
        }, played.Lines());
    }

    [Fact]
    public void LiftEventsFollowTheAttachedTransform()
    {
        var lift = new GameObject("Lift").transform;
        // The lift is attached once, and its position is read when each event starts: y=1 for up
        // and y=2 for down.
        audio.AttachLuggageLoaderLiftAudio(lift);
        lift.position = new Vector3(0, 1, 0);
        audio.StartLuggageLoaderLiftUp();
        audio.StopLuggageLoaderLiftUp();
        lift.position = new Vector3(0, 2, 0);
        audio.StartLuggageLoaderLiftDown();
        audio.StopLuggageLoaderLiftDown();
        Assert.Equal(new[]
        {
            "start event:/luggageLoaderLiftUp at (0.00, 1.00, 0.00)", "stop event:/luggageLoaderLiftUp",
            "start event:/luggageLoaderLiftDown at (0.00, 2.00, 0.00)", "stop event:/luggageLoaderLiftDown"
        }, played.Lines());
    }
}
