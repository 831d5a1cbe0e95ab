// Plain stand-in for the FMOD audio engine, so that the scripts run here. Nothing is heard: what would sound is
// written as a line to standard output. It knows only the events that the host part loads with LoadEvent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    [Serializable]
    public struct EventReference
    {
        public string Path;

        public override string ToString() => Path;
    }

    public class EventNotFoundException : Exception
    {
        public EventNotFoundException(string path) : base("Event not found: " + path) { }
    }

    public static class RuntimeManager
    {
        static readonly Dictionary<string, int> lengths = new Dictionary<string, int>();

        /// <summary>
        /// Makes an event known, as loading the bank that holds it does.
        /// </summary>
        public static void LoadEvent(string path, int lengthMilliseconds) => lengths[path] = lengthMilliseconds;

        public static EventInstance CreateInstance(EventReference eventReference) => CreateInstance(eventReference.Path);

        public static void PlayOneShot(EventReference eventReference, Vector3 position) => PlayOneShot(eventReference.Path, position);

        public static void PlayOneShot(string path, Vector3 position)
        {
            var instance = CreateInstance(path);
            instance.set3DAttributes(RuntimeUtils.To3DAttributes(position));
            instance.start();
            instance.release();
        }

        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform)
        {
            // Only stores the transform, whose position is read once in start; FMOD's
            // RuntimeManager keeps an attached instance following its transform every frame.
            if (instance.playback != null) instance.playback.attachedTo = transform;
        }

        static EventInstance CreateInstance(string path)
        {
            if (path == null || !lengths.TryGetValue(path, out int length)) throw new EventNotFoundException(path);
            return new EventInstance { playback = new Playback { path = path, length = length } };
        }
    }

    public static class RuntimeUtils
    {
        public static FMOD.ATTRIBUTES_3D To3DAttributes(Transform transform) => To3DAttributes(transform.position);

        public static FMOD.ATTRIBUTES_3D To3DAttributes(Vector3 position) => new FMOD.ATTRIBUTES_3D { position = position };
    }
}

namespace FMOD
{
    public struct ATTRIBUTES_3D
    {
        public Vector3 position;
    }
}

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE { PLAYING, STOPPED }

    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    internal class Playback
    {
        internal string path;
        internal int length;
        internal Dictionary<string, float> parameters = new Dictionary<string, float>();
        internal Vector3 position;
        internal Transform attachedTo;
        internal bool playing;
        internal double startTime;
    }

    /// <summary>
    /// A handle: copies control the same instance; one never created does nothing and reads as stopped.
    /// </summary>
    public struct EventInstance
    {
        internal Playback playback;

        /// <summary>
        /// Returns nothing, whereas FMOD's EventInstance methods return a RESULT code.
        /// </summary>
        public void start()
        {
            if (playback == null) return;
            if (playback.attachedTo) playback.position = playback.attachedTo.position;
            Console.WriteLine($"start {playback.path} at {playback.position}" + string.Concat(playback.parameters.Select(p =>
                string.Format(CultureInfo.InvariantCulture, " {0}={1}", p.Key, p.Value))));
            playback.playing = true;
            playback.startTime = Time.unscaledTime;
        }

        /// <summary>
        /// The mode is ignored and the state drops to stopped at once; in FMOD a fade-out first
        /// passes through a STOPPING state, which this enum lacks.
        /// </summary>
        public void stop(STOP_MODE mode)
        {
            if (playback == null) return;
            Console.WriteLine($"stop {playback.path}");
            playback.playing = false;
        }

        /// <summary>
        /// Empty here; in FMOD, release frees the instance once it has stopped.
        /// </summary>
        public void release() { }

        public void setParameterByName(string name, float value)
        {
            if (playback != null) playback.parameters[name] = value;
        }

        public void set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (playback != null) playback.position = attributes.position;
        }

        /// <summary>
        /// Playing from start until stop, or until the event's length has passed in unscaled time.
        /// </summary>
        public void getPlaybackState(out PLAYBACK_STATE state)
        {
            bool playing = playback != null && playback.playing &&
                (playback.length == 0 || Time.unscaledTime - playback.startTime < playback.length / 1000.0);
            state = playing ? PLAYBACK_STATE.PLAYING : PLAYBACK_STATE.STOPPED;
        }

        public void getDescription(out EventDescription description) =>
            description = new EventDescription { length = playback?.length ?? 0 };
    }

    public struct EventDescription
    {
        internal int length;

        public void getLength(out int length) => length = this.length;
    }
}
