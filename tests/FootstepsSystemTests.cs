/*
 * Checks that the static footstep system plays the footstep event with walk/run and surface
 * parameters, waits a cooldown between steps, maps ground tags to surface IDs per weather, and
 * skips steps for another tag, a raised player or another layer. The constructor rebuilds the
 * scene with a Steel-tagged ground and a player half a unit above it, then resets the system to
 * walking in sun. Because that state is static and shared between tests, each test starts from
 * this reset. Capture begins last, so assertions see only the test's own events.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FootstepsSystemTests
{
    readonly GameObject ground;
    readonly Transform player;
    readonly StringWriter played;

    public FootstepsSystemTests()
    {
        Engine.ClearScene();
        Scene.LoadEvents();
        Scene.BuildManager();
        ground = Scene.BuildGround("Steel", 3);
        player = Scene.BuildPlayer(new Vector3(3, 0.5f, 0));
        FootstepsSystem.SetRun(false);
        FootstepsSystem.SetSun();
        Engine.RunFrame(1); // ends a cooldown left by an earlier test
        // Capture starts after the setup frame, so nothing from setup reaches the assertions.
        played = Capture.Played();
    }

    [Fact]
    public void DetectGroundPlaysTheStepAtTheHitPoint()
    {
        // The player stands at (3, 0.5, 0), so the step plays at (3, 0, 0) below it, with
        // Walk_Run=0 for walking and Surface=2, the sun ID for Steel shown in the weather table
        // below.
        FootstepsSystem.DetectGround();
        Assert.Equal(new[] { "start event:/footstepsEvent at (3.00, 0.00, 0.00) Walk_Run=0 Surface=2" }, played.Lines());
    }

    [Fact]
    public void NextStepWaitsTheWalkingOrRunningCooldown()
    {
        // Each pair is a run flag and its cooldown in seconds. For walking, the frame of 0.55 s
        // keeps the second call silent and 0.02 s more lets the third play.
        foreach (var (running, wait) in new[] { (false, 0.56f), (true, 0.34f) })
        {
            FootstepsSystem.SetRun(running);
            FootstepsSystem.DetectGround();
            Engine.RunFrame(wait - 0.01f);
            FootstepsSystem.DetectGround();
            int beforeTheWaitEnds = played.Lines().Length;
            Engine.RunFrame(0.02f);
            FootstepsSystem.DetectGround();
            Assert.Equal(beforeTheWaitEnds + 1, played.Lines().Length);
            // A whole second clears the cooldown so the next pair starts fresh. Each pass plays
            // two steps, which gives the four lines checked below.
            Engine.RunFrame(1);
        }
        // Word 6 of a space-split line is the Walk_Run parameter, which follows the "at"
        // position's three coordinates.
        Assert.Equal(new[] { "Walk_Run=0", "Walk_Run=0", "Walk_Run=1", "Walk_Run=1" },
            played.Lines().Select(line => line.Split(' ')[6]));
    }

    [Fact]
    public void WeatherSettersSetEverySurface()
    {
        var tags = new[] { "Concrete", "Steel", "Plate", "Grass", "Wood" };
        FootstepsSystem.SetSun();
        // Wood is 0 in every weather. Snow changes only Concrete and Grass, to 6, while Steel and
        // Plate keep their sun IDs.
        Assert.Equal(new float[] { 0, 2, 4, 7, 0 }, tags.Select(FootstepsSystem.GetSurfaceID));
        FootstepsSystem.SetRain();
        Assert.Equal(new float[] { 1, 3, 5, 8, 0 }, tags.Select(FootstepsSystem.GetSurfaceID));
        FootstepsSystem.SetSnow();
        Assert.Equal(new float[] { 6, 2, 4, 6, 0 }, tags.Select(FootstepsSystem.GetSurfaceID));
        Assert.Equal(FootstepsSystem.Weather.Snow, FootstepsSystem.currentWeather);
    }

    [Fact]
    public void NoStepOnOtherTagsOutOfReachOrOffTheMask()
    {
        // Each case undoes the previous change first, so only one condition blocks each step: a
        // Wood tag, the player lifted to 1.1, then ground on layer 1.
        ground.tag = "Wood";
        FootstepsSystem.DetectGround();
        ground.tag = "Steel";
        player.position = new Vector3(3, 1.1f, 0);
        FootstepsSystem.DetectGround();
        player.position = new Vector3(3, 0.5f, 0);
        ground.layer = 1;
        FootstepsSystem.DetectGround();
        Assert.Empty(played.ToString());
    }

    [Fact]
    public void JumpAndFallPlayTheSurfaceUnderThePlayer()
    {
        // Rain makes the jump report Surface=3, Steel's rain ID. With the player moved up to y=5,
        // the fall reports Surface=0, even though both events play at the given point.
        FootstepsSystem.SetRain();
        FootstepsSystem.FootstepInAir(new Vector3(1, 2, 3));
        player.position = new Vector3(3, 5, 0);
        FootstepsSystem.FootstepFall(new Vector3(1, 2, 3));
        Assert.Equal(new[]
        {
            "start event:/jumpEvent at (1.00, 2.00, 3.00) Surface=3", "start event:/fallEvent at (1.00, 2.00, 3.00) Surface=0"
        }, played.Lines());
    }
}
