// Stand-in for the Unity engine, the host that the game's scripts run in, which can't run here.
// It has the members the scripts call (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement)
// and a few for the host and the tests (Engine: the build's scene list, running a frame, pressing a
// key). It keeps the loaded scene's objects and runs their scripts frame by frame; it draws, sounds
// and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> BuildScenes = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();
        static double time;

        // Runs one frame: a pending scene load, Start once on each new behaviour, Update on each,
        // then the coroutines and delayed destroys that are due in scaled time.
        public static void Frame(float seconds)
        {
            SceneManager.Apply();
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Input.down = Input.pressed;
            Input.pressed = KeyCode.None;
            foreach (var b in Live())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live()) Call(b, "Update");
            foreach (var t in timers.Where(t => t.Key <= time).ToList()) { timers.Remove(t); t.Value(); }
        }

        public static void Press(KeyCode key) { Input.pressed = key; }

        // A prefab: an asset that Instantiate copies, not an object of the scene.
        public static GameObject Prefab() { return new GameObject(false); }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (var o in objects.ToArray())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                    if (o.activeSelf && b.enabled && objects.Contains(o)) yield return b;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(b, args);
        }

        internal static void Step(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            Later(wait == null ? 0 : wait.seconds, () => Step(routine));
        }

        internal static void Later(float seconds, Action act)
        {
            timers.Add(new KeyValuePair<double, Action>(time + seconds, act));
        }
    }

    public class Object
    {
        /// <summary>
        /// Only GameObjects are removed here, and a zero delay removes at once; Unity also destroys
        /// components and removes objects at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            var o = obj as GameObject;
            if (t <= 0) Engine.objects.Remove(o);
            else Engine.Later(t, () => Engine.objects.Remove(o));
        }

        /// <summary>
        /// Copies the top object only and sends the copy no Awake or OnEnable; Unity clones
        /// children too and sends those messages.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject { tag = source.tag };
            copy.SetActive(source.activeSelf);
            foreach (var c in source.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this(true) { }

        internal GameObject(bool inScene)
        {
            transform = AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public void SetActive(bool value) { active = value; }
        public void SetActiveRecursively(bool state) { active = state; }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // Calls the method, private or public, on every script of this object that has it.
        public void SendMessage(string methodName, object value)
        {
            // A message that no script takes is ignored here; Unity by default logs an error for
            // it.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion localRotation = Quaternion.identity;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Any yield other than WaitForSeconds resumes at the first timer pass that follows, which
        /// can fall in the same frame; Unity waits for the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Step(routine); }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once Play is called here; in Unity it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Collider : Component { }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public class GUISkin : Object { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    // Kept in memory; Save writes them beside the program, and the next start reads them back.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, object> values = Load();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        static Dictionary<string, object> Load()
        {
            var d = new Dictionary<string, object>();
            if (File.Exists(file))
                foreach (var f in File.ReadAllLines(file).Select(l => l.Split('\t')))
                    d[f[0]] = f[1] == "i" ? (object)int.Parse(f[2]) : f[2];
            return d;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static KeyCode pressed, down;
        public static bool GetKeyDown(KeyCode key) { return down == key; }
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class AudioListener { public static float volume = 1; }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.BuildScenes.IndexOf(SceneManager.GetActiveScene().name); } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Slider : Component { public float value; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static string active = "", pending;

        // Raised when a load takes effect, for the host's loader to build the new scene.
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(Engine.BuildScenes[sceneBuildIndex]); }

        public static void LoadScene(string sceneName)
        {
            if (Engine.BuildScenes.Contains(sceneName)) pending = sceneName;
            else Console.WriteLine("Scene '" + sceneName + "' is not in the build's scene list: nothing loaded");
        }

        internal static void Apply()
        {
            if (pending == null) return;
            Engine.objects.Clear();
            Engine.timers.Clear();
            active = pending;
            pending = null;
            if (sceneLoaded != null) sceneLoaded(GetActiveScene());
        }
    }
}
