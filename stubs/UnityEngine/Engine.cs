// Stand-in for the Unity player loop: the Engine driver (frames, lifecycle messages, destroys, scene loads), Time, coroutines.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Host hooks besides the seam: objects made in BuildScene get Awake/OnEnable only after it returns, so inspector values
    // set there come first; FillPlaceholders(GameObject root) gives unassigned inspector references under root blank
    // placeholders (a scene build does it by itself); Resources.Register(string path, Object asset) makes Load(path) give
    // that asset; Object.FindObjectsOfType(Type) lists live objects; Application.persistentDataPath is settable;
    // Application.OpenedURLs keeps what OpenURL was given.
    public static class Engine
    {
        public static float FrameTime = 0.05f;
        public static string[] SceneNames = new string[0];
        public static Action<string> BuildScene;
        public static bool NetworkReachable = true;
        public static Action QuitHandler;
        public static event Action Ticked;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly HashSet<Type> sceneTypes = new HashSet<Type>();
        internal static int building;
        internal static bool inFrame;
        internal static double time, unscaledTime;
        internal static string activeScene = "", pendingScene;
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        internal static event Action Resetting;
        static readonly List<Behaviour> starts = new List<Behaviour>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly List<System.Threading.Tasks.Task> tracked = new List<System.Threading.Tasks.Task>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Post(Action action) => posted.Enqueue(action);
        public static void Track(System.Threading.Tasks.Task task) { lock (tracked) tracked.Add(task); }
        public static void PressKey(KeyCode key) => Input.pending.Add(key);

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            try { Step(); }
            finally { inFrame = false; }
        }

        static void Step()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += FrameTime;
            Input.NextFrame();
            System.Threading.Tasks.Task[] waiting;
            lock (tracked) { waiting = tracked.ToArray(); tracked.Clear(); }
            try { System.Threading.Tasks.Task.WaitAll(waiting, TimeSpan.FromSeconds(30)); } catch (AggregateException) { }
            while (posted.TryDequeue(out var action)) Guard(action);
            while (starts.Count > 0)
            {
                var batch = starts.ToArray();
                starts.Clear();
                foreach (var b in batch)
                {
                    b.startQueued = false;
                    if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    if (Call(b, "Start", out var result) && result is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
                }
            }
            // Each frame sends only Update and LateUpdate, with no FixedUpdate, which Unity also
            // calls on its own fixed-step timer.
            Message("Update");
            Coroutine.Pass(false);
            Guard(Ticked);
            Message("LateUpdate");
            Coroutine.Pass(true);
            for (int i; (i = doomed.FindIndex(d => d.due <= time + 1e-6)) >= 0;)
            {
                var obj = doomed[i].obj;
                doomed.RemoveAt(i);
                DestroyNow(obj);
            }
            if (pendingScene != null) LoadScene();
        }

        static void Message(string name)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, name);
        }

        static void Guard(Action action)
        {
            try { action?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
        }

        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.destroyed) Call(b, "OnApplicationQuit");
            // Only OnApplicationQuit is sent here and nothing is destroyed, so no OnDisable or
            // OnDestroy follows. In Unity, quitting also disables and destroys the remaining
            // objects and sends both messages.
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            starts.Clear();
            doomed.Clear();
            Coroutine.all.Clear();
            while (posted.TryDequeue(out _)) { }
            lock (tracked) tracked.Clear();
            pendingScene = null;
            pendingLoads.Clear();
            activeScene = "";
            time = unscaledTime = 0;
            Time.frameCount = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1f;
            Input.pending.Clear();
            Input.NextFrame();
            PlayerPrefs.prefs = null;
            Resources.assets.Clear();
            Application.OpenedURLs.Clear();
            Application.logMessageReceived = null;
            SceneManager.sceneLoaded = null;
            Resetting?.Invoke();
        }

        public static void FillPlaceholders(GameObject root)
        {
            foreach (var g in GameObject.Tree(root, false).ToList())
                foreach (var c in g.components.ToArray()) FillFields(c, g, 0);
        }

        internal static void FillFields(object target, GameObject owner, int depth)
        {
            if (depth > 3) return;
            foreach (var f in Clones.Fields(target.GetType()))
            {
                var ns = f.DeclaringType.Namespace ?? "";
                if (ns.StartsWith("UnityEngine") || ns == "TMPro") continue;
                var type = f.FieldType;
                var value = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(type))
                {
                    if ((Object)value == null && !f.IsDefined(typeof(HideInInspector), false) && owner != null)
                        f.SetValue(target, Placeholder(owner, f.Name, type, depth));
                }
                else if (value != null)
                {
                    if (type.IsClass && !(value is string) && !(value is IEnumerable)) FillFields(value, owner, depth + 1);
                    else if (type.IsValueType && !type.IsEnum && type.Namespace == null && type.IsSerializable)
                    {
                        FillFields(value, owner, depth + 1);
                        f.SetValue(target, value);
                    }
                }
                else if (type == typeof(string)) f.SetValue(target, "");
                else if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(type));
                else if (type.IsClass && !type.IsAbstract
                         && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    value = Activator.CreateInstance(type, true);
                    f.SetValue(target, value);
                    FillFields(value, owner, depth + 1);
                }
            }
        }

        static Object Placeholder(GameObject owner, string name, Type type, int depth)
        {
            if (type.IsAbstract || type == typeof(Object)) return null;
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.m_Name = name;
                return asset;
            }
            var child = owner.transform.children.FirstOrDefault(t => t.go.m_Name == name)?.go;
            if (child == null)
            {
                child = new GameObject(name) { lenient = true };
                child.transform.SetParent(owner.transform, false);
            }
            if (type == typeof(GameObject)) return child;
            return child.Get(type, false) ?? AddFilled(child, type, depth + 1);
        }

        internal static Component AddFilled(GameObject go, Type type, int depth)
        {
            Component c;
            building++;
            try
            {
                c = go.AddComponent(type);
                FillFields(c, go, depth);
            }
            finally { building--; }
            Activate(go);
            return c;
        }

        internal static void Moved(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (building > 0 || now == was) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (building > 0) return;
            foreach (var g in GameObject.Tree(go, true).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToArray()) Wake(b);
        }

        internal static void Wake(Behaviour b)
        {
            if (building > 0 || b.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (!b.enabled || b.onEnabled || b.destroyed || !b.go.activeInHierarchy) return;
            b.onEnabled = true;
            Call(b, "OnEnable");
            if (b.started || b.startQueued) return;
            b.startQueued = true;
            starts.Add(b);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (c is Behaviour b && b.onEnabled)
                {
                    b.onEnabled = false;
                    Call(b, "OnDisable");
                }
                if (c is MonoBehaviour m) m.StopAllCoroutines();
            }
            foreach (var t in g.transform.children.ToArray())
                if (t.go.m_Active) Deactivate(t.go);
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) doomed.Add((obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = GameObject.Tree(go, false).ToList();
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var b in tree.SelectMany(g => g.components).OfType<Behaviour>().ToArray())
                    if (b.awoken) Call(b, "OnDestroy");
                foreach (var g in tree)
                {
                    foreach (var c in g.components) Kill(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                if (c is Behaviour b)
                {
                    if (b.onEnabled)
                    {
                        b.onEnabled = false;
                        Call(b, "OnDisable");
                    }
                    if (b.awoken) Call(b, "OnDestroy");
                }
                Kill(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m) m.StopAllCoroutines();
            if (c is Behaviour b) behaviours.Remove(b);
        }

        static bool InAsset(Transform t) => t.parentT == null ? t.go.asset : InAsset(t.parentT);

        static void LoadScene()
        {
            var name = pendingScene;
            var loads = pendingLoads.ToArray();
            pendingScene = null;
            pendingLoads.Clear();
            foreach (var g in objects.ToArray())
                if (g.transform.parentT == null && !g.keep && !g.asset) DestroyNow(g);
            activeScene = name;
            int mark = Object.LastId;
            building++;
            try
            {
                BuildScene?.Invoke(name);
                var built = objects.Where(g => g.id > mark && !InAsset(g.transform)).ToList();
                foreach (var c in built.SelectMany(g => g.components))
                    if (!(c.GetType().Namespace ?? "").StartsWith("UnityEngine") && c.GetType().Namespace != "TMPro") sceneTypes.Add(c.GetType());
                foreach (var g in built)
                    if (g.transform.parentT == null) FillPlaceholders(g);
            }
            finally { building--; }
            foreach (var g in objects.ToArray())
                if (g.transform.parentT == null) Activate(g);
            foreach (UnityEngine.Events.UnityAction<Scene, LoadSceneMode> handler in SceneManager.sceneLoaded?.GetInvocationList() ?? new Delegate[0])
                Guard(() => handler(SceneManager.GetActiveScene(), LoadSceneMode.Single));
            foreach (var op in loads) op.isDone = true;
        }

        internal static bool Call(object target, string name, params object[] args) => Call(target, name, out _, args);

        internal static bool Call(object target, string name, out object result, params object[] args)
        {
            result = null;
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = key.Item1; method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return false;
            try { result = method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target as Object); }
            return true;
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Unity smooths deltaTime over recent frames. Here it is the plain deltaTime, which gives
        /// the same number only while FrameTime and timeScale stay fixed.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        double until;
        int frame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            all.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in all)
                if (which(c)) c.done = true;
        }

        internal static void Pass(bool endOfFrame)
        {
            foreach (var c in all.ToArray())
                if (!c.done && c.Ready(endOfFrame)) c.Step();
            all.RemoveAll(c => c.done);
        }

        bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || frame >= Time.frameCount) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Engine.time >= until - 1e-6;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        void Step()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e, owner);
                    done = true;
                    break;
                }
                if (done) break;
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = top.Current;
                frame = Time.frameCount;
                if (wait is WaitForSeconds w) until = Engine.time + w.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only isDone is kept here. Unity's AsyncOperation also has progress, priority,
        /// allowSceneActivation and a completed event.
        /// </summary>
        public bool isDone { get; internal set; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        double until = -1;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        public override bool keepWaiting
        {
            get
            {
                // Unity measures this wait on the real clock. Here it runs on Engine.unscaledTime,
                // which grows by FrameTime each frame. With FrameTime 0.05, a 1 second wait ends
                // after 20 frames, however long those frames take.
                if (until < 0) until = Engine.unscaledTime + seconds;
                if (Engine.unscaledTime < until - 1e-6) return true;
                until = -1;
                return false;
            }
        }
    }
}
