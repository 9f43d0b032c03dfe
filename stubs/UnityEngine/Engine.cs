// Stand-in for the Unity engine (not to be had here): the player's frame loop, scenes, lifecycle,
// Invoke and coroutines, with Time, Application, Screen, Input, PlayerPrefs, Debug and Random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quitting;
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
            public bool cancelled;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            toDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            scenes.Clear();
            pendingScene = null;
            quitting = false;
            Time.Reset();
            Input.Clear();
            Physics2D.contacts.Clear();
            Application.loadedLevelName = string.Empty;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // A prefab: kept as an asset, never woken, updated or found; TrashMan and Instantiate copy it.
        public static void MakeAsset(GameObject go)
        {
            go.asset = true;
            go.kept = true;
        }

        public static void Frame()
        {
            Time.Advance();
            // Only Start and Update are sent each frame; Unity's FixedUpdate and LateUpdate never
            // run here.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.frame != Time.frameCount && (c.wakeAt < 0 || Time.time >= c.wakeAt))
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            List<Invocation> due = invokes.FindAll(i => !i.cancelled && Time.time >= i.at);
            due.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (Invocation i in due)
            {
                if (i.cancelled)
                {
                    continue;
                }
                bool live = i.owner != null && i.owner.gameObject.activeInHierarchy;
                if (!live || i.repeat < 0)
                {
                    i.cancelled = true;
                }
                else
                {
                    i.at += i.repeat;
                }
                if (live)
                {
                    Call(i.owner, i.method);
                }
            }
            invokes.RemoveAll(i => i.cancelled);
            Physics2D.Contacts();
            foreach (GameObject go in toDestroy.ToArray())
            {
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                Kill(go);
            }
            toDestroy.Clear();
            if (pendingScene != null)
            {
                Load();
            }
        }

        public static void Broadcast(string method, object arg)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, method, arg);
            }
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogWarning("no scene named " + name);
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Kill(go);
                }
            }
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = name;
            int from = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            // Each object wakes in creation order, as a scene is read in before it wakes.
            foreach (GameObject go in objects.GetRange(from, objects.Count - from))
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (go.activeInHierarchy)
                    {
                        Activate(c);
                    }
                }
            }
        }

        static void Kill(GameObject go)
        {
            // Marks the object and its children dead without sending OnDisable or OnDestroy, which
            // Unity sends on destroy.
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour b)
                        {
                            list.Add(b);
                        }
                    }
                }
            }
            return list;
        }

        internal static void Wake(GameObject go)
        {
            if (building)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                Activate(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void Activate(Component c)
        {
            if (c is MonoBehaviour b && !b.destroyed)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.onEnabled = true;
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour b)
                {
                    // No OnDisable message is sent here, whereas Unity sends one when a behaviour
                    // leaves the active hierarchy.
                    b.onEnabled = false;
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Sleep(child.gameObject);
            }
        }

        internal static void Send(GameObject go, string method, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Call(b, method, arg);
                }
            }
        }

        // Magic methods are found by name on the runtime type and its base classes, private ones included.
        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " in " + type.Name + "." + name + "\n" + inner.StackTrace);
                return null;
            }
        }

        internal static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                if (c.routine == null || !c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + c.owner.GetType().Name + "\n" + e.StackTrace);
                return;
            }
            // Any yielded value other than WaitForSeconds just resumes on the next frame, whereas
            // Unity waits on other yield instructions, such as a nested coroutine.
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : -1;
        }

        internal static Object Clone(GameObject source, Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject root = CloneTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, map);
                }
            }
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            building = wasBuilding;
            if (root.activeInHierarchy)
            {
                Wake(root);
            }
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            Transform s = source.transform;
            GameObject go = new GameObject(source.name + (parent == null ? "(Clone)" : string.Empty), s is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[s] = go.transform;
            Transform t = go.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            if (s is RectTransform r)
            {
                ((RectTransform)t).pivot = r.pivot;
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = go;
                    go.components.Add(n);
                    map[c] = n;
                }
            }
            foreach (Transform child in s.children)
            {
                CloneTree(child.gameObject, t, map);
            }
            return go;
        }

        // Copies what Unity serializes: public fields of scripts, all fields of engine components.
        static void CopyFields(Component from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out object clone) ? clone : o;
            }
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Remap(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType)
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        internal static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Each frame advances a fixed 1/30 second times timeScale rather than measured real
            // time; for example, timeScale 0.5 gives about 0.0167 seconds.
            deltaTime = timeScale / 30f;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = 0;
            time = 0;
            timeSinceLevelLoad = 0;
        }
    }

    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        public static bool isPlaying
        {
            // Always true here; in Unity it is false in the editor outside play mode.
            get { return true; }
        }

        public static void OpenURL(string url)
        {
            // Only logs the URL, whereas Unity opens it in a browser.
            Debug.Log("open " + url);
        }

        public static void Quit()
        {
            // Only sets Engine.quitting for the host to act on, whereas Unity's Quit ends the
            // player.
            Engine.quitting = true;
        }

        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            // Reports the memory the .NET runtime sees as available, in MiB, rather than the
            // device RAM that Unity reports.
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless the host changes them, whereas Unity reports the real
        /// display size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        /// <summary>
        /// Only stored; unlike in Unity, setting it does not keep the screen from dimming.
        /// </summary>
        public static int sleepTimeout;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    // This frame's input, set by the host before each frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonDown;
        public static bool button;
        public static bool buttonUp;
        public static float scrollWheel;
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int b)
        {
            // Only button 0 is tracked, so buttons 1 and 2 always read false, unlike in Unity.
            return b == 0 && buttonDown;
        }

        public static bool GetMouseButton(int b)
        {
            return b == 0 && button;
        }

        public static bool GetMouseButtonUp(int b)
        {
            return b == 0 && buttonUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // Every axis but the scroll wheel reads 0, whereas Unity reads the axes set up in its
            // input settings.
            return axisName == "Mouse ScrollWheel" ? scrollWheel : 0;
        }

        public static void Clear()
        {
            buttonDown = button = buttonUp = false;
            scrollWheel = 0;
            touches = new Touch[0];
            keysDown.Clear();
            keysUp.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        // The host names the file; a missing file is a first boot.
        public static void Open(string file)
        {
            // Prefs live as key=value lines in this file, split at the last '=', instead of in
            // Unity's per-platform store, and only ints are kept.
            path = file;
            values.Clear();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0)
                    {
                        values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            if (path != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, int> pair in values)
                {
                    lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
                }
                lines.Sort(StringComparer.Ordinal);
                File.WriteAllLines(path, lines);
            }
        }
    }

    public static class Debug
    {
        public static TextWriter output = Console.Out;

        public static void Log(object message)
        {
            output.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            output.WriteLine("warning: " + message);
        }

        public static void LogError(object message)
        {
            output.WriteLine("error: " + message);
        }

        /// <summary>
        /// Draws nothing, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing, whereas Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            // Loads nothing. It returns a new empty asset named after the last path segment (for
            // example, Sounds/laser gives laser), whereas Unity returns null for a path with no
            // asset.
            T asset = new T();
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run draws the same numbers until InitState reseeds, whereas
        /// Unity starts from a random seed.
        /// </summary>
        static System.Random random = new System.Random(0);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return min >= max ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + random.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (max - min);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = random.NextDouble() * 2 * Math.PI;
                double r = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)));
            }
        }
    }
}
