/*
 * Wraps one FMOD Studio event reference chosen in the inspector, plus a reusable instance that
 * Play, Stop, parameter and 3D position calls act on once Initialize has created it. Initialize
 * must run before Play; otherwise Play logs an error and returns. An empty event path makes
 * Initialize do nothing. The one-shot methods bypass the stored instance and play through
 * RuntimeManager, so they work without Initialize.
 */
using FMODUnity;
using NaughtyAttributes;
using System;
using UnityEngine;
using FMOD.Studio;
using UnityEngine.Serialization;

[Serializable]
public class FmodEvent
{
    [SerializeField] private EventReference eventName;

    EventInstance eventInstance;
    private bool initialized = false;

    public FmodEvent(EventReference eventName, EventInstance eventInstance)
    {
        this.eventName = eventName;
        this.eventInstance = eventInstance;
    }

    public FmodEvent(FmodEvent copy)
    {
        eventName = copy.eventName;
        eventInstance = copy.eventInstance;
    }

    /// <summary>
    /// An unassigned reference has an empty path, and Initialize and PlayOneShotWithParameters both
    /// bail out on it.
    /// </summary>
    public bool IsNull() => string.IsNullOrEmpty(eventName.Path);

    public void Initialize()
    {
        if (IsNull())
        {
            return;
        }

        // A missing event leaves initialized false, so later Play calls log an error instead of
        // starting.
        try
        {
            eventInstance = RuntimeManager.CreateInstance(eventName);
            initialized = true;
        }
        catch (EventNotFoundException e)
        {
            Debug.LogError(e.ToString());
        }
    }

    public void Play()
    {
        if (!initialized)
        {
            Debug.LogError(string.Format("First initialize fmod event: {0}", eventName));
            return;
        }
        eventInstance.start();
    }

    public bool IsPlaying()
    {
        eventInstance.getPlaybackState(out var state);
        return state == PLAYBACK_STATE.PLAYING;
    }

    public void Play(Transform t)
    {
        Set3DAttributes(t);
        Play();
    }

    /// <summary>
    /// Fire-and-forget playback at a world position, and it always returns true.
    /// </summary>
    public bool PlayOneShoot(Vector3 v)
    {
        RuntimeManager.PlayOneShot(eventName, v);
        return true;
    }

    /// <summary>
    /// Builds a throwaway instance, applies each name/value pair, positions it, starts it and
    /// releases it so FMOD frees it when playback ends. Returns false only for an empty event path.
    /// </summary>
    public bool PlayOneShotWithParameters(Vector3 position, params (string parameterName, float value)[] parameters)
    {
        if (IsNull()) return false;

        var e = RuntimeManager.CreateInstance(eventName);
        foreach (var (parameterName, value) in parameters)
        {
            e.setParameterByName(parameterName, value);
        }
        e.set3DAttributes(RuntimeUtils.To3DAttributes(position));
        e.start();
        e.release();

        return true;
    }

    public enum Parameters
    {
        Pressed,
        APU_Skip_Start,
        ABCDE,
        Volume,
        Loaded,
        Speed_Skidding,
        Speed,
        FadeINOUT,
        RPM,
        Reverse,
        ForcedTurnedOn,
        TurnedOn,
        Surface
    }



    public void Stop()
    {
        eventInstance.stop(STOP_MODE.IMMEDIATE);
    }

    public void Stop(STOP_MODE stopMode)
    {
        eventInstance.stop(stopMode);
    }

    public void Set3DAttributes(Transform t)
    {
        eventInstance.set3DAttributes(RuntimeUtils.To3DAttributes(t));
    }

    public void Set3DAttributes(Vector3 v)
    {
        eventInstance.set3DAttributes(RuntimeUtils.To3DAttributes(v));
    }

    public void SetParameter(string parameterName, float value)
    {
        eventInstance.setParameterByName(parameterName, value);
    }

    public void AttachToTransfrom(Transform t)
    {
        RuntimeManager.AttachInstanceToGameObject(eventInstance, t);
    }

    /// <summary>
    /// FMOD reports the length in milliseconds, so dividing by 1000 gives seconds: 2500 becomes
    /// 2.5.
    /// </summary>
    public float GetLength()
    {
        eventInstance.getDescription(out var eventDescription);
        eventDescription.getLength(out int length);
        return (float)length / 1000;
    }
}
