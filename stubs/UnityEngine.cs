// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members the game calls, as plain objects, and Engine, a small frame loop in place of Unity's player
// loop. Unity can't run here and is not rebuilt: nothing is drawn, played or loaded from disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public class Header : Attribute
    {
        public Header(string header) { }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>
    /// Keeps the Euler angles exactly as given, unlike Unity, whose Quaternion holds four
    /// components and returns eulerAngles normalized to 0–360.
    /// </summary>
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(Vector3 euler) => new(euler);
        public override string ToString() => eulerAngles.ToString();
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color black => new(0, 0, 0);
        public static Color yellow => new(1, 0.92f, 0.016f);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public class Object
    {
        public string name;

        // Copies the original with its components and children, as the last child of parent.
        public static GameObject Instantiate(GameObject original, Transform parent) => original.Copy(original.name + "(Clone)", parent);
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : class => components.Find(c => c is T) as T;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Awake waits for the next Engine.Frame, unlike Unity, which calls Awake at once when a
        /// behaviour is added to an active object.
        /// </summary>
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }

        internal GameObject Copy(string copyName, Transform parent)
        {
            var copy = new GameObject(copyName) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components)
                if (component != transform)
                    copy.Attach(component.Copy());
            foreach (var child in transform.children.ToArray())
                child.gameObject.Copy(child.gameObject.name, copy.transform);
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        /// <summary>
        /// A shallow copy: fields that point into the original hierarchy still point there, unlike
        /// Unity's Instantiate, which remaps them to the copies.
        /// </summary>
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new(1, 1, 1);

        public Transform parent { get; private set; }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Transform GetChild(int index) => children[index];

        // Moves this object under newParent as its last child; local values stay as they are.
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine handle that StopCoroutine can
        /// take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
    }

    public class Camera : Behaviour { }

    public class Material : Object
    {
        public Color color = new(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new();

        public void SetBool(string parameter, bool value) => parameters[parameter] = value;
        public bool GetBool(string parameter) => parameters.TryGetValue(parameter, out var value) && (bool)value;
        public float GetFloat(string parameter) => parameters.TryGetValue(parameter, out var value) ? (float)value : 0;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public AudioClip lastOneShot;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            Debug.Log("Sound: " + clip.name);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed step each frame, unlike Unity, which measures the real time between frames.
        /// </summary>
        public static float deltaTime => Engine.frameTime * timeScale;
    }

    // Values are kept for the life of the process.
    public static class PlayerPrefs
    {
        public static readonly Dictionary<string, object> saved = new();

        public static int GetInt(string key) => saved.TryGetValue(key, out var value) ? (int)value : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static string GetString(string key) => saved.TryGetValue(key, out var value) ? (string)value : "";
        public static void SetString(string key, string value) => saved[key] = value;
        /// <summary>
        /// Does nothing, unlike Unity, which writes the values to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The stand-in's own frame loop. Each frame advances scaled time, calls Awake once and then Start
    // once on behaviours of active objects, then Update on the enabled ones, then resumes the
    // coroutines that are due. WaitForSeconds waits in scaled time, so coroutines stall while
    // Time.timeScale is 0.
    public static class Engine
    {
        public const float frameTime = 1 / 16f;
        static float time;
        public static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> behaviours = new();
        static readonly HashSet<MonoBehaviour> awoken = new(), started = new();
        static readonly List<(IEnumerator routine, float due)> routines = new();

        public static void Frame()
        {
            time += Time.deltaTime;
            var live = behaviours.FindAll(b => b.gameObject.activeInHierarchy);
            foreach (var b in live)
                if (awoken.Add(b))
                    Call(b, "Awake");
            foreach (var b in live)
                if (b.enabled && started.Add(b))
                    Call(b, "Start");
            foreach (var b in live)
                if (b.enabled && started.Contains(b))
                    Call(b, "Update");
            foreach (var r in routines.ToArray())
                if (r.due <= time && routines.Remove(r))
                    Step(r.routine);
        }

        // Runs the frames for that long in unscaled time, and stops early once a scene is asked for.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && SceneManagement.SceneManager.requestedScene == null; i++)
                Frame();
        }

        // Drops the whole scene, as loading a scene does.
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            awoken.Clear();
            started.Clear();
            routines.Clear();
        }

        // Runs a coroutine up to its next yield.
        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        static void Call(MonoBehaviour behaviour, string message) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for, for the host to load.
        public static string requestedScene;

        public static void LoadSceneAsync(string sceneName)
        {
            // Only records the name and returns nothing, unlike Unity, which loads the scene and
            // returns an AsyncOperation.
            requestedScene = sceneName;
            Debug.Log("Loading scene " + sceneName);
        }
    }
}
