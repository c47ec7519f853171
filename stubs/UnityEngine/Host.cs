// Stand-in for the Unity engine: the frame loop and scene loading (Host, the side that example/ and
// the tests drive), Time, Application, SceneManager, PlayerPrefs, Input, Screen and Random.
// A plain replacement so the game's scripts run without Unity; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: what Unity itself would do around the scripts.</summary>
    public static class Host
    {
        internal const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal class Pending { public MonoBehaviour Target; public string Method; public double Due; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static int frame;
        internal static bool loading;
        internal static int sceneToLoad = -1;
        internal static AsyncOperation loadOperation;
        static Dictionary<int, Action> builders = new Dictionary<int, Action>();

        /// <summary>Errors thrown by the scripts' messages; printed as Unity logs them, and kept.</summary>
        public static List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;

        /// <summary>Starts afresh: no objects, time 0, timeScale 1, PlayerPrefs read from the file at prefsPath (none: memory only).</summary>
        public static void Reset(string prefsPath = null)
        {
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
            builders.Clear(); Errors.Clear();
            time = 0; sceneToLoad = -1; loading = false; QuitRequested = false;
            Time.timeScale = 1; Time.deltaTime = 0;
            Application.loadedLevel = 0;
            PlayerPrefs.Load(prefsPath);
            Input.Clear();
            Physics.touching.Clear();
        }

        public static void Register(int scene, Action builder) { builders[scene] = builder; }

        public static void Press(KeyCode key) { Input.pendingDown.Add(key); }
        public static void Release(KeyCode key) { Input.pendingUp.Add(key); }

        /// <summary>Finds an object by name or PARENT/NAME, active or not; an active one first.</summary>
        public static GameObject FindAny(string name)
        {
            string[] path = name.Split('/');
            var all = objects.Where(go => !go.destroyed && go.name == path[^1]
                && (path.Length == 1 || go.transform.parent && go.transform.parent.name == path[0])).ToList();
            return all.FirstOrDefault(go => go.activeInHierarchy) ?? all.FirstOrDefault();
        }

        /// <summary>Runs one frame of step seconds (scaled by Time.timeScale).</summary>
        public static void Step(float step)
        {
            frame++;
            if (sceneToLoad >= 0) LoadScene();
            Input.BeginFrame();
            Time.deltaTime = step * Time.timeScale;
            foreach (Behaviour b in behaviours.ToList())
                if (b.awoken && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate and physics run once per frame over the whole scaled step, where Unity
            // runs them zero or more times at its fixed timestep.
            if (Time.deltaTime > 0)
            {
                foreach (Behaviour b in behaviours.ToList()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate", null);
                Physics.Step(Time.deltaTime);
            }
            foreach (Behaviour b in behaviours.ToList()) if (b.started && b.isActiveAndEnabled) Call(b, "Update", null);
            time += Time.deltaTime;
            foreach (Pending p in invokes.Where(p => p.Due <= time + 1e-6).OrderBy(p => p.Due).ToList())
            {
                invokes.Remove(p);
                if (!p.Target.destroyed) Call(p.Target, p.Method, null);
            }
            // Coroutines pause while timeScale is 0 here, while in Unity a coroutine that yields
            // null still resumes every frame.
            if (Time.deltaTime > 0)
                foreach (Coroutine co in coroutines.ToList())
                    if (co.Owner.destroyed || !co.Owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                    else if (co.Frame != frame && !Run(() => co.Routine.MoveNext(), co.Owner, "coroutine")) coroutines.Remove(co);
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
        }

        static void LoadScene()
        {
            int scene = sceneToLoad;
            sceneToLoad = -1;
            var leaving = objects.Where(go => !Root(go).persistent).ToList();
            var wasOn = behaviours.Where(b => b.onEnabled && leaving.Contains(b.gameObject)).ToList();
            foreach (GameObject go in leaving) Forget(go);
            // Objects left behind by a scene load get OnDisable but never OnDestroy, which Unity
            // sends when a scene unloads them.
            foreach (Behaviour b in wasOn) { b.onEnabled = false; Call(b, "OnDisable", null); }
            Application.loadedLevel = scene;
            loading = true;
            try { builders[scene](); } finally { loading = false; }
            foreach (Behaviour b in behaviours.ToList()) if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
            foreach (Behaviour b in behaviours.ToList())
                if (b is MonoBehaviour && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnLevelWasLoaded", scene);
            // The async load finishes in one go at the start of the next Step, so progress jumps
            // from 0 to 1 with no values between.
            if (loadOperation != null) { loadOperation.isDone = true; loadOperation.progress = 1; loadOperation = null; }
        }

        static GameObject Root(GameObject go) { return go.transform.parent == null ? go : Root(go.transform.parent.gameObject); }

        internal static void Load(int scene)
        {
            if (!builders.ContainsKey(scene)) throw new ArgumentException("No builder for scene " + scene);
            sceneToLoad = scene;
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) { c.destroyed = true; if (c is Behaviour b) behaviours.Remove(b); }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var tree = go.transform.GetComponentsInTree().Select(t => t.gameObject).ToList();
                var wasOn = behaviours.Where(b => b.onEnabled && tree.Contains(b.gameObject)).ToList();
                // Destroying here sends OnDisable only, while Unity also sends OnDestroy.
                foreach (Behaviour b in wasOn) { b.onEnabled = false; Call(b, "OnDisable", null); }
                foreach (GameObject g in tree) Forget(g);
                go.transform.Attach(null);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable", null); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is Behaviour bb) behaviours.Remove(bb);
            }
        }

        /// <summary>Awake once (even when disabled), then OnEnable if it is active and enabled.</summary>
        internal static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake", null);
            Refresh(b);
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (Transform t in go.transform.GetComponentsInTree())
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToList())
                    if (b.gameObject.activeInHierarchy) { if (b.awoken) Refresh(b); else Wake(b); }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Transform t in go.transform.GetComponentsInTree())
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToList()) Refresh(b);
        }

        /// <summary>Sends OnEnable or OnDisable when an awake script starts or stops being active and enabled.</summary>
        internal static void Refresh(Behaviour b)
        {
            bool on = b.awoken && b.isActiveAndEnabled;
            if (on == b.onEnabled) return;
            b.onEnabled = on;
            Call(b, on ? "OnEnable" : "OnDisable", null);
        }

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's method by name, private too, with or without its one argument.</summary>
        internal static bool Call(Behaviour target, string method, object arg)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(AllFields | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(type, method)] = m;
            }
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType) };
            Run(() => m.Invoke(target, args), target, method);
            return true;
        }

        static bool Run(Func<object> body, Behaviour target, string what)
        {
            try { return body() is bool r && r; }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Errors.Add(inner);
                Console.WriteLine(inner.GetType().Name + " in " + target.GetType().Name + "." + what + ": " + inner.Message);
                return false;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// Always Android, whatever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void LoadLevel(int index) { Host.Load(index); }
        /// <summary>
        /// Only prints and sets QuitRequested, and frames keep running, unlike a player build,
        /// which exits.
        /// </summary>
        public static void Quit() { Console.WriteLine("Application quits"); Host.QuitRequested = true; }
        /// <summary>
        /// Only prints; nothing opens.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        /// <summary>
        /// Prefs persist only as key=value lines in the given file, and only int values exist here,
        /// while Unity keeps them in a platform store and also holds floats and strings.
        /// </summary>
        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Writes only when called here, while Unity also saves prefs on quit without a call to
        /// Save.
        /// </summary>
        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public enum KeyCode { None, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(pendingDown); up = new HashSet<KeyCode>(pendingUp);
            pendingDown.Clear(); pendingUp.Clear();
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { pendingDown.Clear(); pendingUp.Clear(); EndFrame(); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Only a stored value, so setting it changes nothing.
        /// </summary>
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int Range(int min, int max) { return rng.Next(min, max); }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Host.Load(sceneBuildIndex);
            return Host.loadOperation = new AsyncOperation();
        }
    }
}
