// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only what src/ calls, and a player loop
// that runs frames in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y) => ReferenceEquals(Live(x), Live(y));
        public static bool operator !=(Object x, Object y) => !(x == y);
        private static Object Live(Object o) => o is null || o.destroyed ? null : o;

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(component => component.destroyed = true);
            }
        }

        // There is no scene to leave here, so every object already outlives the loaded scene.
        public static void DontDestroyOnLoad(Object target) { }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            PlayerLoop.added.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Routine { owner = this, body = routine });
    }

    public class WaitForEndOfFrame { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class GUILayout
    {
        /// <summary>
        /// What the last frame drew.
        /// </summary>
        public static readonly List<string> Drawn = new List<string>();

        public static void Label(string text) => Drawn.Add(text);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    /// <summary>
    /// The engine's player loop: the program calls RunFrame once a frame, and ExitPlayMode to end the scene.
    /// </summary>
    public static class PlayerLoop
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double until;
            public int frame;
        }

        internal static readonly List<Component> added = new List<Component>();
        private static readonly List<Component> live = new List<Component>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static double time;
        private static int frame;

        /// <summary>
        /// Runs one frame of the given length: Awake then Start of the components added since the last
        /// frame, Update, the coroutines that are due, OnGUI, and the coroutines waiting for the end of the frame.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            frame++;
            var awaking = added.ToArray();
            added.Clear();
            live.AddRange(awaking);
            Array.ForEach(awaking, component => Send(component, "Awake"));
            Array.ForEach(awaking, component => Send(component, "Start"));
            live.RemoveAll(component => component.destroyed);
            Array.ForEach(live.ToArray(), component => Send(component, "Update"));
            foreach (var routine in routines.ToArray())
            {
                if (routine.wait is WaitForSeconds ? time >= routine.until : routine.wait == null && routine.frame < frame)
                {
                    Step(routine);
                }
            }
            GUILayout.Drawn.Clear();
            Array.ForEach(live.ToArray(), component => Send(component, "OnGUI"));
            foreach (var routine in routines.ToArray())
            {
                if (routine.wait is WaitForEndOfFrame)
                {
                    Step(routine);
                }
            }
        }

        /// <summary>
        /// Ends the scene as leaving play mode does: every object is destroyed, and time, the coroutines
        /// and the stand-in SDKs start afresh.
        /// </summary>
        public static void ExitPlayMode()
        {
            live.AddRange(added);
            live.ForEach(component => component.destroyed = true);
            live.Clear();
            added.Clear();
            routines.Clear();
            GUILayout.Drawn.Clear();
            time = 0;
            frame = 0;
            MobileAds.Reset();
            Advertisement.Reset();
            Chartboost.Reset();
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.owner.destroyed || !routine.body.MoveNext())
            {
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frame;
            if (routine.wait is WaitForSeconds wait)
            {
                routine.until = time + wait.seconds;
            }
            routines.Add(routine);
        }

        // Unity finds a message by name on the class and its bases, public or not.
        private static void Send(Component component, string message)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    if (!component.destroyed)
                    {
                        method.Invoke(component, null);
                    }
                    return;
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
