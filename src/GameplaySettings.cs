/*
 * Keeps the TrackIR flag in a static property, saved to PlayerPrefs as 1 or 0 and restored in
 * Awake, and it stays false when no key exists. The toggle is updated without firing its change
 * callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplaySettings : MonoBehaviour
{
    [SerializeField] Toggle trackIR;
    public static bool TrackIR { get; private set; }

    public void SetTrackIR(bool value)
    {
        TrackIR = value;
        PlayerPrefs.SetInt("TrackIR", value ? 1 : 0);
        trackIR.SetIsOnWithoutNotify(value);
    }

    void Awake()
    {
        if (PlayerPrefs.HasKey("TrackIR"))
        {
            SetTrackIR(PlayerPrefs.GetInt("TrackIR") == 1);
        }
    }
}
