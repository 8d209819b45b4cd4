// Stand-in for the Unity engine: the player loop (EngineHost), Time, Application, Debug, Input, Screen, Random.
// The engine itself is not rebuilt; there is no rendering, audio output or real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's frames and holds the settings the player would supply. Tests and the example drive it.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Component> s_components = new List<Component>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), (MethodInfo method, int args)> s_messages = new Dictionary<(Type, string), (MethodInfo, int)>();
        static HashSet<KeyCode> s_keysPending = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        internal static double s_time, s_fixedTime;
        internal static float s_dt;
        internal static int s_frame;
        internal static bool s_inFixed, s_quitRequested;

        static EngineHost() => Defaults();

        /// <summary>Player platform; Android and IPhonePlayer make Application.isMobilePlatform true.</summary>
        public static RuntimePlatform Platform { get; set; }
        public static string Identifier { get; set; }
        public static string PersistentDataPath { get; set; }
        /// <summary>Folder Resources.Load reads from.</summary>
        public static string ResourcesPath { get; set; }
        /// <summary>True once OnApplicationQuit has been sent; frames no longer run.</summary>
        public static bool HasQuit { get; private set; }

        static void Defaults()
        {
            Platform = RuntimePlatform.LinuxPlayer;
            Identifier = "com.DefaultCompany.Game";
            PersistentDataPath = Path.Combine(Path.GetTempPath(), "GameStandIn", "persistent");
            ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        /// <summary>Destroys every object (without messages) and clears time, coroutines, tweens, keys, notifications, caches and settings.</summary>
        public static void Reset()
        {
            foreach (var go in s_objects) go._destroyed = true;
            foreach (var c in s_components) c._destroyed = true;
            s_objects.Clear();
            s_components.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_keysPending.Clear();
            s_keysDown.Clear();
            s_time = s_fixedTime = 0;
            s_dt = 0;
            s_frame = 0;
            s_inFixed = s_quitRequested = HasQuit = false;
            Resources.ClearCache();
            PlayerPrefs.ClearCache();
            Physics.Clear();
            iOS.NotificationServices.Clear();
            DG.Tweening.DOTween.Clear();
            Application.targetFrameRate = -1;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Random.InitState(0);
            Defaults();
        }

        public static void RunFrames(int n, float dt = 1f / 60f)
        {
            for (int i = 0; i < n; i++) RunFrame(dt);
        }

        public static void RunFor(float seconds, float dt = 1f / 60f)
        {
            for (var end = s_time + seconds - 1e-6; s_time < end && !HasQuit;) RunFrame(dt);
        }

        /// <summary>One player frame: Start, fixed steps with physics, Update, coroutines, LateUpdate, tweens, destroys.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            if (HasQuit) return;
            s_frame++;
            s_dt = deltaTime;
            s_time += deltaTime;
            s_keysDown = s_keysPending;
            s_keysPending = new HashSet<KeyCode>();
            foreach (var b in Behaviours()) EnsureStarted(b);
            while (s_fixedTime + Time.fixedDeltaTime <= s_time + 1e-6)
            {
                s_fixedTime += Time.fixedDeltaTime;
                s_inFixed = true;
                Call("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                s_inFixed = false;
            }
            Call("Update");
            ResumeCoroutines();
            Call("LateUpdate");
            DG.Tweening.DOTween.Step(deltaTime);
            var destroyed = s_destroyQueue.ToArray();
            s_destroyQueue.Clear();
            foreach (var o in destroyed) DestroyNow(o);
            s_objects.RemoveAll(o => o._destroyed);
            s_components.RemoveAll(c => c._destroyed);
            s_coroutines.RemoveAll(c => c.Done);
            s_keysDown.Clear();
            if (s_quitRequested) SendApplicationQuit();
        }

        public static void SendApplicationPause(bool paused) => SendAll("OnApplicationPause", paused);
        public static void SendApplicationFocus(bool focused) => SendAll("OnApplicationFocus", focused);

        /// <summary>Sends OnApplicationQuit once, saves PlayerPrefs and stops the frame loop.</summary>
        public static void SendApplicationQuit()
        {
            if (HasQuit) return;
            SendAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
            HasQuit = true;
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) => s_keysPending.Add(key);

        /// <summary>
        /// A click as the EventSystem delivers it: to the enabled IPointerClickHandlers on go, unless go is inactive
        /// or under a CanvasGroup that blocks no raycasts.
        /// </summary>
        public static void Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return;
            for (var t = go.transform; t != null; t = t._parent)
                if (t._go._components.OfType<CanvasGroup>().Any(g => g.enabled && !g.blocksRaycasts)) return;
            foreach (var c in go._components.ToArray())
            {
                if (!(c is IPointerClickHandler h) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                try { h.OnPointerClick(new PointerEventData()); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static IEnumerable<GameObject> SceneObjects() => s_objects.Where(o => !o._destroyed).ToArray();
        internal static IEnumerable<Component> SceneComponents() => s_components.Where(c => !c._destroyed && c._go.activeInHierarchy).ToArray();
        static MonoBehaviour[] Behaviours() => s_components.OfType<MonoBehaviour>().ToArray();

        static void EnsureStarted(MonoBehaviour b)
        {
            if (b._started || !b.isActiveAndEnabled) return;
            b._started = true;
            Send(b, "Start");
        }

        static void Call(string message)
        {
            foreach (var b in Behaviours())
            {
                EnsureStarted(b);
                if (b.isActiveAndEnabled) Send(b, message);
            }
        }

        static void SendAll(string message, object arg)
        {
            foreach (var b in Behaviours()) if (b.isActiveAndEnabled) Send(b, message, arg);
        }

        /// <summary>
        /// Calls a message declared on the script's type or its bases (any access); a message that has an argument
        /// may be declared with or without its parameter.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var key = (b.GetType(), message);
            if (!s_messages.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m.method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m.method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == message && !x.IsGenericMethodDefinition && x.GetParameters().Length <= (arg == null ? 0 : 1)
                                    && x.GetParameters().All(p => p.ParameterType.IsInstanceOfType(arg)))
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                m.args = m.method?.GetParameters().Length ?? 0;
                s_messages[key] = m;
            }
            if (m.method == null) return;
            try
            {
                m.method.Invoke(b, m.args == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (var b in go._components.OfType<MonoBehaviour>().ToArray())
                if (b._awoken && !b._destroyed) Send(b, message, arg);
        }

        internal static void Register(GameObject go) => s_objects.Add(go);

        internal static void Register(Component c)
        {
            s_components.Add(c);
            Sync(c);
        }

        /// <summary>Brings a script's Awake/OnEnable/OnDisable up to date with its object's state.</summary>
        internal static void Sync(Component c)
        {
            if (!(c is MonoBehaviour b) || b._destroyed || b._go._template) return;
            if (!b._awoken && b._go.activeInHierarchy)
            {
                b._awoken = true;
                Send(b, "Awake");
            }
            bool on = b.isActiveAndEnabled && b._awoken;
            if (on && !b._onEnabled)
            {
                b._onEnabled = true;
                Send(b, "OnEnable");
            }
            else if (!on && b._onEnabled)
            {
                b._onEnabled = false;
                Send(b, "OnDisable");
            }
            if (!b._go.activeInHierarchy) StopCoroutines(b);
        }

        internal static void SyncTree(GameObject go)
        {
            if (go._template || go._destroyed) return;
            foreach (var c in go._components.ToArray()) Sync(c);
            foreach (var t in go.transform._children.ToArray()) SyncTree(t._go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            var co = new Coroutine(b, routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (var co in s_coroutines) if (co.Owner == (object)b) co.Done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                if (co.Stack.Count == 0)
                {
                    co.Done = true;
                    return;
                }
                var top = co.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.Done = true;
                    return;
                }
                if (!moved) { co.Stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { co.Stack.Push(inner); continue; }
                co.Frame = s_frame;
                // Only WaitForSeconds delays by time, and a yielded IEnumerator runs nested; any
                // other yielded value resumes on the next frame, whereas Unity gives instructions
                // such as WaitForEndOfFrame, WaitForFixedUpdate or a running Coroutine their own
                // timing.
                co.Until = s_time + (top.Current is WaitForSeconds w ? w.m_Seconds : 0);
                return;
            }
        }

        /// <summary>Resumes, from the next frame on, the coroutines whose WaitForSeconds (if any) has passed.</summary>
        static void ResumeCoroutines()
        {
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner._destroyed || !co.Owner._go.activeInHierarchy) { co.Done = true; continue; }
                if (co.Frame < s_frame && s_time + 1e-6 >= co.Until) Step(co);
            }
        }

        internal static void DestroyLater(Object o) => s_destroyQueue.Add(o);

        /// <summary>OnDisable then OnDestroy (for scripts that were awoken) over the hierarchy, then the objects read as null.</summary>
        internal static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            switch (o)
            {
                case GameObject go:
                    var all = new List<GameObject>();
                    void Walk(GameObject g)
                    {
                        all.Add(g);
                        foreach (var t in g.transform._children.ToArray()) Walk(t._go);
                    }
                    Walk(go);
                    var scripts = all.SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray();
                    foreach (var b in scripts) Disable(b);
                    foreach (var b in scripts) if (b._awoken && !b._destroyed && !b._go._template) Send(b, "OnDestroy");
                    foreach (var g in all)
                    {
                        g._destroyed = true;
                        foreach (var c in g._components) c._destroyed = true;
                    }
                    foreach (var b in scripts) StopCoroutines(b);
                    go.transform._parent?._children.Remove(go.transform);
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        Disable(mb);
                        if (mb._awoken && !mb._go._template) Send(mb, "OnDestroy");
                        StopCoroutines(mb);
                    }
                    c._destroyed = true;
                    c._go._components.Remove(c);
                    break;
                default:
                    o._destroyed = true;
                    break;
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b._onEnabled) return;
            b._onEnabled = false;
            Send(b, "OnDisable");
        }

        /// <summary>Copies a hierarchy into new objects still outside the scene; references into it are remapped.</summary>
        internal static GameObject CloneTree(GameObject src, Transform parent, bool pose, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneNode(src, map);
            foreach (var kv in map.ToArray()) if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
            var ct = clone.transform;
            if (parent != null)
            {
                ct._parent = parent;
                parent._children.Add(ct);
            }
            if (pose)
            {
                ct.position = position;
                ct.rotation = rotation;
            }
            else if (parent == null)
            {
                ct._localPosition = src.transform.position;
                ct._localRotation = src.transform.rotation;
            }
            return clone;
        }

        static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true, src.transform is RectTransform) { _activeSelf = src._activeSelf, tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src._components.Skip(1).Where(c => !c._destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n._go = go;
                go._components.Add(n);
                map[c] = n;
            }
            foreach (var t in src.transform._children.Where(t => !t._destroyed))
            {
                var child = CloneNode(t._go, map).transform;
                child._parent = go.transform;
                go.transform._children.Add(child);
            }
            return go;
        }

        /// <summary>Copies what Unity serializes: every field of engine components, public and [SerializeField] fields of scripts.</summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    // Script fields that hold arrays, lists or [Serializable] classes are skipped
                    // and keep the new instance's defaults, whereas Unity's Instantiate copies
                    // those fields as well.
                    if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))) continue;
                    var v = f.GetValue(src);
                    f.SetValue(dst, v is Object o && map.TryGetValue(o, out var m) ? m : v);
                }
            }
        }

        static bool Serializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);

        /// <summary>Puts a finished clone into the scene and runs its Awake/OnEnable.</summary>
        internal static void Activate(GameObject root)
        {
            void Walk(GameObject g)
            {
                g._template = false;
                s_objects.Add(g);
                s_components.AddRange(g._components);
                foreach (var t in g.transform._children) Walk(t._go);
            }
            Walk(root);
            SyncTree(root);
        }
    }

    public static class Time
    {
        /// <summary>The frame's delta, or fixedDeltaTime inside FixedUpdate and physics.</summary>
        public static float deltaTime => EngineHost.s_inFixed ? fixedDeltaTime : EngineHost.s_dt;
        /// <summary>
        /// Fixed at 0.02 with no setter; Unity uses the same default but lets code change it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        /// <summary>Engine time since start (the host's frames, not the wall clock).</summary>
        public static float realtimeSinceStartup => (float)EngineHost.s_time;
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        /// <summary>
        /// Only stored: frames here run as fast as the caller drives them, so this setting has no
        /// effect, unlike Unity, which paces frames by it.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => EngineHost.Platform;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static string identifier => EngineHost.Identifier;

        public static string persistentDataPath => Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName;

        /// <summary>Quits at the end of the current frame.</summary>
        public static void Quit() => EngineHost.s_quitRequested = true;

        internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);

        public static void LogException(Exception exception)
        {
            var text = exception.GetType().Name + ": " + exception.Message;
            Console.WriteLine(text + Environment.NewLine + exception.StackTrace);
            Application.Log(text, exception.StackTrace ?? "", LogType.Exception);
        }

        static void Write(object message, LogType type)
        {
            var text = message?.ToString() ?? "Null";
            Console.WriteLine(text);
            Application.Log(text, "", type);
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.s_keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Only stored; no device or display reacts to it here, unlike Unity, where it controls
        /// whether the screen dims.
        /// </summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// Always a 1080 by 1920 portrait screen in this stub; Unity reports the real window or
        /// device size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Random
    {
        /// <summary>
        /// System.Random gives a different sequence from Unity's generator for the same seed, and
        /// it starts at seed 0 so runs repeat, while Unity seeds its generator differently on each
        /// launch.
        /// </summary>
        static System.Random s_random = new System.Random(0);
        public static void InitState(int seed) => s_random = new System.Random(seed);
        /// <summary>
        /// NextDouble stays below 1, so maxInclusive is never returned here, unlike Unity's float
        /// Range, which can return its maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)s_random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? s_random.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public enum QualityLevel
    {
    }
}
