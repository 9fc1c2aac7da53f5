// Plain stand-in for Unity: the frame loop, the lifecycle messages, levels, time, input and the screen.
// The host (in the place of the Unity player) builds each level and runs frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static bool building;
        internal static int levelToLoad = -1;
        static double fixedBacklog;

        /// <summary>Builds the objects of a level (set by the host).</summary>
        public static Action<int> BuildLevel = level => { };
        /// <summary>Receives what a player would hear, feel or see happen.</summary>
        public static Action<string> Report = Console.WriteLine;
        /// <summary>Called when a game object is shown or hidden.</summary>
        public static Action<GameObject, bool> Shown = (g, shown) => { };
        public static bool QuitRequested { get; internal set; }

        internal class Invocation
        {
            public MonoBehaviour target; public string method; public double due; public float rate;
            public Invocation(MonoBehaviour t, string m, double d, float r) { target = t; method = m; due = d; rate = r; }
        }

        /// <summary>Takes a prefab out of the scene: it stays an asset that Instantiate copies.</summary>
        public static GameObject Asset(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform child in g.transform.children) Asset(child.gameObject);
            return g;
        }

        public static void LoadLevel(int level)
        {
            foreach (GameObject g in objects.ToList())
                if (!Root(g).keep) Kill(g);
            objects.RemoveAll(g => g.destroyed);
            Application.loadedLevel = level;
            building = true;
            try { BuildLevel(level); } finally { building = false; }
            Report("level " + level + " loaded");
            foreach (GameObject g in objects.ToList())
                if (g.transform.parent == null) AwakeTree(g);
        }

        static GameObject Root(GameObject g)
        {
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            return g;
        }

        static void Kill(GameObject g)
        {
            // No message goes to the object's scripts here, whereas Unity calls OnDisable and
            // OnDestroy on a destroyed behaviour.
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) Kill(child.gameObject);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList()) Awake(c);
            foreach (Transform child in g.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour m && !m.awoken && !m.destroyed)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Calls a message by name on one component, private ones too, as Unity does.</summary>
        public static void Send(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo mi))
            {
                for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .Where(m => m.Name == message).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                methods[(type, message)] = mi;
            }
            if (mi == null) return;
            // as in Unity, an exception in one script is logged and the frame goes on
            try { mi.Invoke(c, mi.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report("exception in " + type.Name + "." + message + ": " + e.InnerException); }
        }

        /// <summary>Sends a message to every behaviour of a game object.</summary>
        public static void SendToObject(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed) Send(m, message, args);
        }

        static List<MonoBehaviour> Running() =>
            objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy)
                   .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && !m.destroyed).ToList();

        static void StartPending()
        {
            List<MonoBehaviour> pending;
            while ((pending = Running().Where(m => m.awoken && !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour m in pending)
                {
                    m.started = true;
                    Send(m, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in Running())
                if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Send(m, message);
        }

        /// <summary>Runs one frame of 0.02 s in Unity's order.</summary>
        public static void Frame()
        {
            Time.realtime += FrameTime;
            StartPending();
            fixedBacklog += FrameTime * Time.timeScale;
            while (fixedBacklog >= Time.fixedDeltaTime - 1e-7)
            {
                fixedBacklog -= Time.fixedDeltaTime;
                Time.fixedTimeD += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step();
                StartPending();
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.timeD += Time.deltaTime;
            Broadcast("Update");
            foreach (Invocation i in invokes.Where(i => i.due <= Time.timeD + 1e-7).ToList())
            {
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i); else i.due += Math.Max(i.rate, 1e-4f);
                Send(i.target, i.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                // Only an unfinished AsyncOperation holds a coroutine back here. Any other yielded
                // value, WaitForSeconds included, resumes it on the next frame, where Unity waits
                // the given time.
                if (c.routine.Current is AsyncOperation op && !op.isDone) continue;
                if (!c.routine.MoveNext()) coroutines.Remove(c);
            }
            Broadcast("LateUpdate");
            Input.tapped = false;
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
            foreach (GameObject g in objects.Where(g => g.destroyed).ToList())
            {
                objects.Remove(g);
                g.transform.parent = null;
            }
            invokes.RemoveAll(i => i.target.destroyed);
            // An allowed load finishes at the end of that same frame with no loading time, unlike
            // Unity, where scene loading takes time.
            AsyncOperation ready = loading.FirstOrDefault(a => a.allowSceneActivation);
            if (ready != null)
            {
                loading.Clear();
                levelToLoad = ready.level;
                ready.isDone = true;
            }
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                levelToLoad = -1;
                coroutines.RemoveAll(c => !Root(c.owner.gameObject).keep);
                LoadLevel(level);
            }
        }
    }

    public static class Time
    {
        internal static double timeD, fixedTimeD, realtime;
        /// <summary>
        /// This is fixed at 0.02 s here, whereas Unity lets Time.fixedDeltaTime be set.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
        public static float time => (float)timeD;
        public static float fixedTime => (float)fixedTimeD;
        public static float realtimeSinceStartup => (float)realtime;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class AsyncOperation
    {
        internal int level;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int level) => Engine.levelToLoad = level;
        public static AsyncOperation LoadLevelAsync(int level)
        {
            var op = new AsyncOperation { level = level };
            Engine.loading.Add(op);
            return op;
        }
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Report("quit");
        }
        /// <summary>The data folder: BIOLITH_DATA, or ~/.biolith.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("BIOLITH_DATA");
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".biolith");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Input
    {
        internal static bool tapped;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>A finger on the screen point (x, y): true for the next frame.</summary>
        public static void Tap(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            tapped = true;
        }
        /// <summary>
        /// Only button 0, set by Tap, is ever seen. Other buttons always give false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 441f;
    }

    public static class QualitySettings
    {
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Report("debug: " + message);
        /// <summary>
        /// This draws nothing, whereas in Unity the ray shows in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    /// <summary>
    /// Load never gives null here. It returns a new Texture2D whatever the path or the requested
    /// type, whereas Unity returns null when no asset is found.
    /// </summary>
    public static class Resources
    {
        /// <summary>Art is not shipped: a blank placeholder texture of that name.</summary>
        public static Object Load(string path, Type type) => new Texture2D { name = path };
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string valuesFile;
        static string File => System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || valuesFile != File)
                {
                    values = new Dictionary<string, int>();
                    valuesFile = File;
                    if (System.IO.File.Exists(File))
                        foreach (string line in System.IO.File.ReadAllLines(File))
                        {
                            string[] kv = line.Split('=');
                            if (kv.Length == 2 && int.TryParse(kv[1], out int v)) values[kv[0]] = v;
                        }
                }
                return values;
            }
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        /// <summary>
        /// SetInt and DeleteAll write the file at once, while Unity keeps changes in memory until
        /// Save is called or the player quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => System.IO.File.WriteAllLines(File, Values.Select(kv => kv.Key + "=" + kv.Value));
    }
}
