// Stand-in for the Unity engine: the host side. It does the engine's part for a program or a test:
//   Host.Scenes[index] = builder;   what LoadScene(index) builds (SceneCount sets how many there are)
//   Host.LoadScene(index);          loads one at once (scripts' LoadScene waits for the frame's end)
//   Host.Step(dt); Host.Run(sec);   one frame of the player loop; frames of 1/60 s for that long
//   Host.SetMouse/PressMouse/ReleaseMouse/KeyDown/KeyUp/SetTouches: input for the coming frame
//   Host.Reset();                   a new engine: no objects, time 0, empty PlayerPrefs and input
// What the game asks of the device (quit, URLs, screenshots) is kept here for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal struct PendingInvoke
        {
            public MonoBehaviour target;
            public string methodName;
            public float due;
            public long order;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static long invokeOrder;
        internal static bool loading;
        static int pendingScene = -1;

        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        /// <summary>Every object of the loaded scenes, active or not.</summary>
        public static IEnumerable<GameObject> Objects => objects;
        public static int SceneCount { get; set; }
        public static event Action<int> SceneLoaded;

        public static bool QuitRequested { get; private set; }
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<(string fileName, int superSize)> Screenshots = new List<(string, int)>();

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                go.DestroyNow();
            objects.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            pendingScene = -1;
            SceneManager.activeIndex = -1;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Screen.width = 1920;
            Screen.height = 1080;
            QuitRequested = false;
            OpenedUrls.Clear();
            Screenshots.Clear();
            Gizmos.lines.Clear();
        }

        /// <summary>An object kept out of the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, components) { isPrefab = true };
            objects.Remove(go);
            return go;
        }

        /// <summary>Destroys every object that is not kept on load, builds the scene, then wakes it.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (!Scenes.TryGetValue(buildIndex, out Action build))
                throw new ArgumentException($"Scene with build index {buildIndex} is not in the build settings.");
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
                go.DestroyNow();
            invokes.RemoveAll(i => !i.target);
            SceneManager.activeIndex = buildIndex;
            int before = objects.Count;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Skip(before).Where(g => g.transform.parent == null).ToList())
                if (go.activeInHierarchy)
                    go.AwakeAll();
            SceneLoaded?.Invoke(buildIndex);
        }

        internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

        /// <summary>One frame: Start, Update, due Invokes, coroutines, animation events, LateUpdate, then destroys and scene loads.</summary>
        public static void Step(float dt = 1f / 60)
        {
            // This frame runs no FixedUpdate and no physics step. Unity's player loop calls
            // FixedUpdate at fixedDeltaTime intervals.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && IsLive(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in live)
                if (IsLive(mb))
                    Call(mb, "Update");

            // An Invoke made while these run is due next frame at the earliest.
            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.order).ToList())
            {
                invokes.Remove(i);
                if (i.target)
                    Call(i.target, i.methodName);
            }

            foreach (MonoBehaviour mb in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (!co.done && co.Ready && mb.gameObject.activeInHierarchy)
                        co.Step();
            foreach (MonoBehaviour mb in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()))
                mb.coroutines.RemoveAll(c => c.done);

            foreach (Animator animator in objects.ToList().SelectMany(g => g.components.OfType<Animator>()).ToList())
            {
                float before = animator.activeTime;
                animator.activeTime = animator.gameObject.activeInHierarchy ? before + Time.deltaTime : 0;
                foreach (var e in animator.events.Where(e => e.time > before && e.time <= animator.activeTime))
                    animator.gameObject.SendMessage(e.methodName);
            }

            foreach (MonoBehaviour mb in Live())
                if (mb.started)
                    Call(mb, "LateUpdate");

            foreach (Object o in pendingDestroy.ToList())
                Object.DestroyImmediate(o);
            pendingDestroy.Clear();

            Input.EndFrame();

            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        /// <summary>Frames of dt for that many seconds of play, counted unscaled.</summary>
        public static void Run(float seconds, float dt = 1f / 60)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt)
                Step(dt);
        }

        static List<MonoBehaviour> Live() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(IsLive).ToList();

        static bool IsLive(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

        public static void SetMouse(Vector3 position) => Input.mousePosition = position;

        public static void PressMouse()
        {
            Input.mouseDown = Input.mouseHeld = true;
        }

        public static void ReleaseMouse()
        {
            Input.mouseHeld = false;
            Input.mouseUp = true;
        }

        public static void KeyDown(KeyCode key) => Input.keysDown.Add(key);
        public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);
        public static void SetTouches(params Touch[] touches) => Input.touches = touches;

        /// <summary>Sends OnDrawGizmos to every active object and returns the lines drawn.</summary>
        public static List<(Vector3 from, Vector3 to, Color color)> DrawGizmos()
        {
            Gizmos.lines.Clear();
            foreach (GameObject go in objects.Where(g => g.activeInHierarchy).ToList())
                go.SendMessage("OnDrawGizmos");
            return Gizmos.lines.ToList();
        }

        internal static void Quit() => QuitRequested = true;

        /// <summary>Calls a message method by name, private or public, with or without its parameter.</summary>
        internal static void Call(object target, string methodName, object value = null)
        {
            var key = (target.GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null)
                return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script's method leaves Step here and ends the frame. Unity
                // instead logs it and goes on with the next call.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only these two keys exist in this stub. They have the same values as in Unity's KeyCode,
    /// which names every key.
    /// </summary>
    public enum KeyCode { Escape = 27, P = 112 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static bool mouseDown, mouseHeld, mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only the left button (0) is tracked in this stub. Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            keysDown.Clear();
            keysUp.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is whatever the host sets, 1920×1080 by default, not the device's real
        /// size as in Unity.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        /// <summary>
        /// Setting sleepTimeout has no effect on any device here. In Unity, NeverSleep keeps the
        /// screen from dimming.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        /// <summary>
        /// Quit, OpenURL and CaptureScreenshot only record the request on Host in this stub. Unity
        /// quits the player, opens the link and writes an image file.
        /// </summary>
        public static void Quit() => Host.Quit();
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
        public static void CaptureScreenshot(string filename, int superSize) => Host.Screenshots.Add((filename, superSize));
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to the console in this stub, not to Unity's log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory, so they are lost when the process ends. Unity's
        /// PlayerPrefs also holds floats and strings and saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int activeIndex = -1;

        public static int sceneCountInBuildSettings => Host.SceneCount;
        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
    }
}
