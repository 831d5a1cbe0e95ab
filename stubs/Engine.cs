// Plain stand-in for the engine's objects, components, coroutines and frames, so that the scripts run here.
// Engine is the host part's handle: it runs frames and sets serialized fields as loading a scene does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString() => name;

        /// <summary>
        /// Only a null reference reads false here; in Unity an object that has been destroyed also
        /// reads false.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        /// <summary>
        /// Any string is accepted here; in Unity, assigning a tag that is not defined throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { name = name, gameObject = this };
            scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                foreach (var c in components.ToArray()) c.Wake();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { name = name, gameObject = this };
            components.Add(c);
            if (activeSelf) c.Wake();
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components)
            {
                if (c is T t) return t;
            }
            return null;
        }
    }

    public class Component : Object
    {
        bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Runs Awake once, found by name whether private or public, as the engine does.
        /// </summary>
        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            // Only Awake is called; Unity also calls OnEnable and later Start, which never run
            // here.
            GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The coroutine goes into one global list rather than belonging to this component, so
        /// deactivating the GameObject leaves it running, whereas in Unity that stops it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(routine);

        public void StopCoroutine(Coroutine routine) => Engine.running.Remove(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// Settable here; in Unity lossyScale is read-only and derived from the local and parent
        /// scales.
        /// </summary>
        public Vector3 lossyScale = new Vector3(1, 1, 1);

        public Vector3 up => rotation * Vector3.up;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

    public struct Rect
    {
        public float width, height;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal Func<bool> waitOver;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        internal static double time, unscaledTime;

        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Engine
    {
        internal static List<Coroutine> running = new List<Coroutine>();

        /// <summary>
        /// Runs one frame: the clocks advance, then each coroutine whose wait is over resumes.
        /// </summary>
        public static void RunFrame(float length)
        {
            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += length;
            foreach (var c in running.ToArray())
            {
                if (running.Contains(c) && c.waitOver()) Step(c);
            }
        }

        /// <summary>
        /// Sets a field by name, private ones too, as loading a scene sets serialized fields.
        /// </summary>
        public static void SetField(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var f = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// Forgets the GameObjects made so far, as loading a new scene does.
        /// </summary>
        public static void ClearScene() => GameObject.scene.Clear();

        internal static Coroutine Start(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                running.Remove(c);
                return;
            }
            double gameEnd = Time.time, realEnd = Time.unscaledTime;
            // Any other yielded value, including a Coroutine, resumes on the next frame, whereas
            // Unity waits for a yielded Coroutine to finish.
            switch (c.routine.Current)
            {
                case WaitForSeconds w: gameEnd += w.seconds; break;
                case WaitForSecondsRealtime w: realEnd += w.seconds; break;
            }
            c.waitOver = () => Time.time >= gameEnd && Time.unscaledTime >= realEnd;
        }
    }
}
