// Stand-in for the Unity engine, written from this project's calls: the loop that the host steps, and
// time, random numbers, logging, preferences and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part for a host: each step starts new behaviours, then, while time runs, calls
    /// FixedUpdate and moves the bodies, then calls Update, then carries out destroys and a scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool stepping;

        /// <summary>
        /// An object that the loop does not run, only copies of it.
        /// </summary>
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            return g;
        }

        /// <summary>
        /// Drops every object and all that the engine keeps, as a fresh start of the game.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            Physics2D.contacts.Clear();
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Application.hasQuit = false;
            Application.openedURL = null;
            SceneManager.Reset();
            CrossPlatformInputManager.Reset();
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => !g.prefab && g.activeInHierarchy);
        }

        public static void Step(int steps = 1)
        {
            for (int i = 0; i < steps; i++)
            {
                stepping = true;
                CrossPlatformInputManager.Advance();
                List<GameObject> scene = Live().ToList();
                foreach (MonoBehaviour b in Behaviours(scene).Where(b => !b.started).ToList())
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (Time.timeScale > 0)
                {
                    Each(scene, "FixedUpdate");
                    Physics2D.Simulate(scene);
                }
                Each(scene, "Update");
                foreach (Object o in destroys)
                    Remove(o as GameObject);
                destroys.Clear();
                stepping = false;
                SceneManager.Apply();
            }
        }

        internal static void Remove(GameObject g)
        {
            if (g == null)
                return;
            objects.Remove(g);
            foreach (Transform child in g.transform.children.ToList())
                Remove(child.gameObject);
        }

        /// <summary>
        /// Those of the step's objects that are still active and not yet removed.
        /// </summary>
        internal static IEnumerable<GameObject> Alive(IEnumerable<GameObject> scene)
        {
            return scene.Where(g => g.activeInHierarchy && objects.Contains(g));
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> scene)
        {
            return Alive(scene)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled);
        }

        static void Each(List<GameObject> scene, string message)
        {
            foreach (MonoBehaviour b in Behaviours(scene).Where(b => b.started).ToList())
                Call(b, message);
        }

        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in Behaviours(new[] { g }).ToList())
                Call(b, message, arg);
        }

        /// <summary>
        /// Finds the message method by name, public or private, as the engine does. An exception is
        /// logged and the loop goes on.
        /// </summary>
        internal static void Call(MonoBehaviour b, string message, object arg = null)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public const float fixedDeltaTime = 0.02f;

        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    public static class Application
    {
        public static bool hasQuit;
        public static string openedURL;

        public static void Quit()
        {
            hasQuit = true;
            Console.WriteLine("Application quits");
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("Application opens " + url);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out float v) ? v : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
