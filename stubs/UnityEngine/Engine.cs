// Stand-in for the engine's player loop (UnityEngine): life cycle, frames, coroutines, invokes, scenes, Time, Input, Screen, Camera, Application, Debug.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's part: the host registers scene builders and calls Step once a frame.</summary>
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal double at;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        public static bool QuitRequested { get; internal set; }
        /// <summary>How many exceptions the scripts' callbacks threw (each was printed).</summary>
        public static int Errors { get; private set; }
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        /// <summary>A clean engine: no objects, scenes, time, input, prefs or service state.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            invokes = new List<Invocation>();
            scenes.Clear();
            pendingScene = null;
            QuitRequested = false;
            Errors = 0;
            Time.Reset();
            Input.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
            Camera.current = null;
            Application.targetFrameRate = -1;
            Debug.logger.logEnabled = true;
            Random.InitState(0);
            GUI.labels.Clear();
            Physics2D.Reset();
            PlayerPrefs.Reset();
            Social.Reset();
            DG.Tweening.DOTween.Reset();
            MNPopup.Reset();
            UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
            IronSource.Reset();
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>One frame: Start, FixedUpdate and physics, Update, invokes, coroutines, tweens, OnGUI, then a scene load.</summary>
        public static void Step()
        {
            Time.Advance();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.awoken && Live(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            // FixedUpdate and one physics step run exactly once per frame while scaled time moves.
            // Unity runs them as often as accumulated time calls for, zero or more times.
            if (Time.deltaTime > 0)
            {
                SendAll("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            // No LateUpdate is sent at any point in the frame, though Unity sends it after Update.
            SendAll("Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.target.IsDead) invokes.Remove(inv);
                else if (Time.now >= inv.at - 1e-6)
                {
                    invokes.Remove(inv);
                    Send(inv.target, inv.method);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.IsDead) continue;
                bool ready = c.waitFor != null ? c.waitFor.done
                    : c.wakeAt >= 0 ? Time.now >= c.wakeAt - 1e-6
                    : Time.frameCount >= c.readyFrame;
                if (ready) Advance(c);
            }
            coroutines.RemoveAll(c => c.done || c.owner.IsDead);
            DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
            GUI.labels.Clear();
            SendAll("OnGUI");
            Input.EndFrame();
            if (pendingScene != null) LoadPendingScene();
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToArray())
            {
                if (root.activeInHierarchy) Deactivate(root);
                Destroy(root);
            }
            Physics2D.Prune();
            // An unknown scene throws here after the old scene is already torn down, whereas Unity
            // logs an error and keeps the scene.
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("no scene named " + name);
            build();
        }

        /// <summary>
        /// Sends no OnDestroy, unlike Unity, which calls OnDestroy on the behaviours of a destroyed
        /// object.
        /// </summary>
        static void Destroy(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
            behaviours.RemoveAll(b => b.go == go);
            coroutines.RemoveAll(c => c.owner.go == go);
            invokes.RemoveAll(i => i.target.go == go);
        }

        static bool Live(MonoBehaviour mb) => !mb.IsDead && mb.enabled && mb.go.activeInHierarchy;

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.go.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.awoken) continue;
                foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
                if (mb.enabled) Send(mb, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Live(mb)) Send(mb, message);
        }

        /// <summary>Calls a message on every live behaviour of the object.</summary>
        internal static void SendTo(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (Live(mb)) Send(mb, message, arg);
        }

        /// <summary>Calls a (private) method by name; an exception is printed and ends only that call.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message, args.Length);
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static MethodInfo Find(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
            methods[(type, name)] = found;
            return found;
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            Errors++;
            Console.WriteLine("Exception: " + e);
        }

        /// <summary>Resumes a coroutine to its next yield and records what it waits for.</summary>
        internal static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.done = true; return; }
            c.waitFor = null;
            c.wakeAt = -1;
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.wakeAt = Time.now + w.seconds; break;
                case Coroutine other: c.waitFor = other; break;
                default: c.readyFrame = Time.frameCount + 1; break;
            }
        }

        internal static void Quit()
        {
            SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }
    }

    /// <summary>A fixed frame of 1/60 s; scaled time stops at timeScale 0.</summary>
    public static class Time
    {
        internal static double now, unscaledNow;
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 1/60 s and read-only; in Unity it is settable and defaults to 0.02 s.
        /// </summary>
        public static float fixedDeltaTime => 1 / 60f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Counts the fixed 1/60 s steps, not wall-clock time as in Unity: after 120 frames it
        /// reads 2.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;

        internal static void Reset()
        {
            now = unscaledNow = 0;
            timeScale = 1;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = fixedDeltaTime;
            deltaTime = fixedDeltaTime * timeScale;
            unscaledNow += unscaledDeltaTime;
            now += deltaTime;
        }
    }

    /// <summary>Set by the host before each frame.</summary>
    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 is tracked; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static void SetMouse(bool pressed, Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            if (pressed && !held) down = true;
            if (!pressed && held) up = true;
            held = pressed;
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) keys.Add(key); else keys.Remove(key);
        }

        internal static void EndFrame() { down = up = false; }

        internal static void Reset()
        {
            held = down = up = false;
            keys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;

        /// <summary>
        /// fullscreen is ignored; only width and height change.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    /// <summary>Orthographic, size 9.6, at the origin.</summary>
    public class Camera : Behaviour
    {
        internal static Camera current;
        public float orthographicSize = 9.6f;

        /// <summary>
        /// Builds and keeps a camera when none exists, where Unity returns null if no camera is
        /// tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                if (current == null)
                {
                    var go = new GameObject("Main Camera") { tag = "MainCamera" };
                    current = go.AddComponent<Camera>();
                    DontDestroyOnLoad(go);
                }
                return current;
            }
        }

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        /// <summary>
        /// Ignores p.z and the camera's rotation and always returns z 0, while Unity places the
        /// point p.z in front of the camera. Example: at 1080x1920 with size 9.6, HalfWidth is 5.4,
        /// so screen (1080, 1920) maps to camera x + 5.4, y + 9.6.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, 0);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);

        /// <summary>Runs OnApplicationQuit, saves the prefs and ends the host.</summary>
        public static void Quit() => Engine.Quit();
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger logger { get; } = new Logger();
        /// <summary>
        /// Always false here; Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;

        public static void Log(object message)
        {
            if (logger.logEnabled) Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
