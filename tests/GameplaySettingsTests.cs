/*
 * Checks that GameplaySettings keeps the TrackIR choice in three places that must agree: the
 * "TrackIR" PlayerPrefs key, the static flag and the UI toggle. Each component is built inactive,
 * so the toggle field is set before activation starts it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplaySettingsTests
{
    static (GameplaySettings, Toggle) Build(bool toggleOn)
    {
        var go = new GameObject("Settings");
        // The object stays inactive until the private toggle field is set, so the component finds
        // its toggle when it is activated.
        go.SetActive(false);
        var toggle = go.AddComponent<Toggle>();
        toggle.isOn = toggleOn;
        var settings = go.AddComponent<GameplaySettings>();
        Engine.SetField(settings, "trackIR", toggle);
        go.SetActive(true);
        return (settings, toggle);
    }

    [Fact]
    public void SetTrackIRSavesAndShowsTheChoice()
    {
        PlayerPrefs.DeleteAll();
        var (settings, toggle) = Build(false);
        settings.SetTrackIR(true);
        // A true choice is stored as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("TrackIR"));
        Assert.True(GameplaySettings.TrackIR);
        Assert.True(toggle.isOn);
    }

    [Fact]
    public void AwakeLoadsASavedChoiceAndWithNoneLeavesTheToggle()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("TrackIR", 1);
        Assert.True(Build(false).Item2.isOn);
        Assert.True(GameplaySettings.TrackIR);
        PlayerPrefs.SetInt("TrackIR", 0);
        Assert.False(Build(true).Item2.isOn);
        Assert.False(GameplaySettings.TrackIR);

        // With no saved key, the toggle keeps its built state, the flag stays false and no key is
        // written.
        PlayerPrefs.DeleteAll();
        Assert.True(Build(true).Item2.isOn);
        Assert.False(GameplaySettings.TrackIR);
        Assert.False(PlayerPrefs.HasKey("TrackIR"));
    }
}
