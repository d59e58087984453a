// Stand-in for the Unity engine, written from this project's calls: animation, drawing, camera, sound,
// the UI slider and scene loading. Nothing is drawn or heard; each keeps the state that is set on it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Holds bools and triggers; GetBool also tells whether a trigger is set.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetTrigger(string name) => values[name] = true;
        public void ResetTrigger(string name) => values[name] = false;
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; }

        public Sprite(Vector3 size) { bounds = new Bounds(Vector3.zero, size); }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The camera on the active object tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// A change fires onValueChanged.
        /// </summary>
        public float value
        {
            get => current;
            set
            {
                if (current == value)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        /// <summary>
        /// A mixer whose named parameters are exposed, each at 0 dB.
        /// </summary>
        public AudioMixer(params string[] parameters)
        {
            foreach (string p in parameters)
                exposed[p] = 0;
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name))
                return false;
            exposed[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// A load asked for during a step is carried out at its end; one asked for between steps at once.
    /// The host builds the scene in sceneLoaded.
    /// </summary>
    public static class SceneManager
    {
        static Scene active;
        static string next;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
            if (!Engine.stepping)
                Apply();
        }

        internal static void Apply()
        {
            if (next == null)
                return;
            foreach (GameObject g in Engine.objects.Where(g => !g.kept && (g.transform.parent == null || !g.transform.parent.gameObject.kept)).ToList())
                Engine.Remove(g);
            active = new Scene { name = next };
            next = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene();
            next = null;
            sceneLoaded = null;
        }
    }
}
