// Stand-in for the Unity engine (UnityEngine.dll): only the types and members that the game's
// scripts, the host in play/ and the tests call, and the engine loop that Unity plays as host
// (scenes, Awake/Start/Update, coroutines and Invoke on a simulated clock, input, PlayerPrefs,
// Resources). It draws nothing and plays no sound. Engine is this stand-in's own door for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the parts of UnityEngine that the game, the host and the tests use, and plays the
    /// engine's loop on a simulated clock. Engine.Load builds a scene from its registered builder
    /// and wakes its active objects. Each Engine.Frame then advances time by 1/30 s and runs Start,
    /// Update, due Invoke calls and waiting coroutines. It then clears that frame's input and
    /// switches to any scene that was requested.
    /// </summary>
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here, so Awake of a newly active object waits for the next
        /// Engine.Frame, whereas Unity runs it inside SetActive itself.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Awake of the new component runs at the next Engine.Frame, not inside AddComponent as
        /// Unity does for an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Searches this object and its active children, depth first, as Unity does by default.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T c = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (c != null) break;
                c = child.gameObject.GetComponentInChildren<T>();
            }
            return c;
        }

        public static GameObject Find(string name) => Engine.Find(name, true);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        /// <summary>
        /// A plain field here, not combined with the parents' transforms as Unity's world position
        /// is, so moving a parent leaves it unchanged.
        /// </summary>
        public Vector3 position;
        // A rotation is kept as its Euler angles, which is all the scripts read back.
        public Quaternion localRotation;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 eulerAngles => localRotation.eulerAngles;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Finds a child by name, or a descendant by a path such as "Viewport/Content", active or not.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var n in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.gameObject.name == n);
            }
            return t;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Starts even on an inactive object, where Unity refuses and logs an error; here the next
        /// Frame drops the routine instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this };
            r.stack.Push(routine);
            if (Engine.Step(r)) Engine.routines.Add(r);
            return new Coroutine();
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion { eulerAngles = new Vector3(Angle(euler.x), Angle(euler.y), Angle(euler.z)) };

        private static float Angle(float a) => (a % 360f + 360f) % 360f;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static bool Approximately(float a, float b) =>
            Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Always 1/30 s here, while Unity measures each frame's real length.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 × 1920 portrait screen, while Unity reports the real display.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static KeyCode? key;
        internal static bool down, up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    // Kept in memory and written to a file in persistentDataPath by Save, which the host calls as
    // it quits, as Unity does.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs.TryGetValue(key, out var v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;

        public static void SetInt(string key, int value) => Prefs[key] = "i:" + value;

        public static string GetString(string key, string defaultValue = "") =>
            Prefs.TryGetValue(key, out var v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;

        public static void SetString(string key, string value) => Prefs[key] = "s:" + value;
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With fields included, System.Text.Json writes public fields and public properties.
        /// Unity's JsonUtility instead writes public fields and [SerializeField] private fields,
        /// and it skips properties.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }

    // Reads the Resources folder beside the program: a TextAsset from PATH.txt, a Sprite from PATH.png.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset = null;
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt")) asset = new TextAsset(File.ReadAllText(file + ".txt"));
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png")) asset = new Sprite();
            if (asset != null) asset.name = Path.GetFileName(path);
            return (T)asset;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Application
    {
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>
        /// The program's own folder, unlike Unity, which uses a per-user data folder.
        /// </summary>
        public static string persistentDataPath => AppContext.BaseDirectory;

        /// <summary>
        /// The address is only recorded and printed, while Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("[open url] " + url);
        }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) =>
            Console.WriteLine("[sound] " + clip?.name);
    }

    // Google Play Games is a sign-in service and is not rebuilt: each reported progress is kept here.
    public static class Social
    {
        public static readonly Dictionary<string, double> Reported = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reported[achievementID] = progress;
            Console.WriteLine("[achievement] " + achievementID + " " + progress);
            callback?.Invoke(true);
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    // The two-key curve of AnimationCurve.EaseInOut: flat tangents at both ends.
    public class AnimationCurve
    {
        private float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

        public float Evaluate(float time)
        {
            float t = Mathf.Clamp01((time - timeStart) / (timeEnd - timeStart));
            return valueStart + (valueEnd - valueStart) * t * t * (3f - 2f * t);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Uses the object's position alone, while Unity also applies the collider's offset and the
        /// transform's scale.
        /// </summary>
        public override bool OverlapPoint(Vector2 point)
        {
            float dx = point.x - transform.position.x, dy = point.y - transform.position.y;
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    // An orthographic camera: orthographicSize world units from the centre of the screen to its top.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// The first camera found on an active object, while Unity returns the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = Screen.height / (2f * orthographicSize);
            return new Vector3((position.x - Screen.width / 2f) / unit + transform.position.x,
                (position.y - Screen.height / 2f) / unit + transform.position.y, position.z);
        }
    }

    // The host's side of the engine: the scene builders, the frame loop and the input of the next frame.
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        public static IEnumerable<GameObject> Objects => objects;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal float resumeAt;
            internal int nextFrame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        private static int frame;

        // Ends the old scene, builds the new one with the builder registered under its name, then
        // runs Awake on the components of its active objects.
        public static void Load(string scene)
        {
            objects = new List<GameObject>();
            routines = new List<Routine>();
            invokes = new List<(MonoBehaviour, string, float)>();
            pendingScene = null;
            pendingAsync = null;
            Scene = scene;
            Scenes[scene]();
            AwakeActive(Behaviours());
        }

        public static GameObject Find(string path, bool activeOnly = false)
        {
            string[] parts = path.Split('/', 2);
            return objects.Where(g => g.name == parts[0])
                .Select(g => parts.Length > 1 ? g.transform.Find(parts[1])?.gameObject : g)
                .FirstOrDefault(g => g != null && (!activeOnly || g.activeInHierarchy));
        }

        public static void PressKey(KeyCode key) => Input.key = key;

        public static void SetMouse(Vector3 position, bool down = false, bool up = false)
        {
            Input.mousePosition = position;
            Input.down = down;
            Input.up = up;
        }

        // A touch reaches a button only when it is active and interactable and no CanvasGroup above
        // it blocks it.
        public static bool CanTouch(GameObject target)
        {
            var button = target?.GetComponent<UI.Button>();
            if (button == null || !target.activeInHierarchy || !button.interactable) return false;
            for (var t = target.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<CanvasGroup>()?.interactable == false) return false;
            }
            return true;
        }

        public static bool Click(GameObject target)
        {
            if (!CanTouch(target)) return false;
            Safe(target.GetComponent<UI.Button>().onClick.Invoke);
            return true;
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds; Time.time < end;) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.time += FrameTime;
            var behaviours = Behaviours();
            AwakeActive(behaviours);
            foreach (var b in behaviours.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                Send(b, "Update");
            }
            foreach (var call in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(call);
                Send(call.owner, call.method);
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frame >= r.nextFrame && Time.time >= r.resumeAt && !Step(r)) routines.Remove(r);
            }
            Input.key = null;
            Input.down = Input.up = false;
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
            else if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                var operation = pendingAsync;
                Load(operation.scene);
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        // Runs a coroutine to its next yield: false once it has ended.
        internal static bool Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                var e = r.stack.Peek();
                try
                {
                    if (!e.MoveNext())
                    {
                        r.stack.Pop();
                        continue;
                    }
                }
                catch (Exception x)
                {
                    Report(x);
                    return false;
                }
                if (e.Current is IEnumerator inner)
                {
                    r.stack.Push(inner);
                    continue;
                }
                r.nextFrame = frame + 1;
                r.resumeAt = e.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return true;
            }
            return false;
        }

        private static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        private static void AwakeActive(List<MonoBehaviour> behaviours)
        {
            foreach (var b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        private static void Send(MonoBehaviour target, string method)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Safe(() => m.Invoke(target, null));
        }

        // A script's exception is printed and the loop goes on, as Unity logs it.
        private static void Safe(Action action)
        {
            try { action(); }
            catch (Exception x) { Report(x); }
        }

        private static void Report(Exception x) =>
            Console.Error.WriteLine("[exception] " + ((x as TargetInvocationException)?.InnerException ?? x));
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private Action<T0> calls;
        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 arg) => calls?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float current;

        public float value
        {
            get => current;
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = MathF.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Unity switches scenes at the end of the frame; Engine.Frame does that.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.pendingAsync = new AsyncOperation { scene = sceneName, progress = 0.9f };
    }
}
