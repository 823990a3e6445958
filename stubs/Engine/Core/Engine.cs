// Stand-in for the Unity engine (part): the player's runtime that the host drives (scene list, frame
// loop, lifecycle messages found by reflection as Unity does), Time and SceneManagement.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static IList<Action> Scenes { get; set; }
        public static event Action FrameTick;
        public static event Action<int> SceneLoaded;
        public static int ActiveSceneIndex { get; private set; } = -1;

        internal const double Eps = 1e-6;
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal class Timer
        {
            internal MonoBehaviour m;
            internal string n;
            internal double due;
        }
        internal static int frame;
        internal static double now;
        static bool building;
        static readonly List<Object> doomed = new List<Object>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static int next = -1;
        static AsyncOperation nextOp;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Reset()
        {
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.comps) c.destroyed = true;
            }
            all.Clear();
            running.Clear();
            timers.Clear();
            doomed.Clear();
            while (posted.TryDequeue(out _)) { }
            next = -1;
            nextOp = null;
            building = false;
            frame = 0;
            now = 0;
            Time.timeScale = 1;
            ActiveSceneIndex = -1;
            Input.Reset();
            PlayerPrefs.Drop();
        }

        public static void LoadFirstScene(int index) => Load(index);
        public static void Post(Action a) => posted.Enqueue(a);
        public static IEnumerable<GameObject> RootObjects() => Live().Where(g => g.transform.parentTransform == null).ToList();
        public static GameObject AsPrefab(GameObject go)
        {
            foreach (GameObject g in Tree(go)) g.prefab = true;
            RefreshTree(go);
            return go;
        }

        public static void Step()
        {
            frame++;
            now += Time.step * Time.timeScale;
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out Action a); n--) Safe(a);
            // As in Unity, a new scene's Start runs before its first frame's input.
            var ms = new List<MonoBehaviour>();
            foreach (GameObject g in all) if (!g.prefab) foreach (Component c in g.comps) if (c is MonoBehaviour m && m.live) ms.Add(m);
            foreach (MonoBehaviour m in ms)
                if (m.live && !m.started)
                {
                    m.started = true;
                    if (Message(m, Msg.Start) is IEnumerator e) m.StartCoroutine(e);
                }
            Input.Tick();
            if (FrameTick != null) foreach (Action a in FrameTick.GetInvocationList()) Safe(a);
            Send(ms, Msg.Update);
            Resume();
            foreach (Timer t in timers.Where(t => t.due <= now + Eps).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (t.m == null) continue;
                MethodInfo mi = Method(t.m.GetType(), t.n, 0);
                if (mi == null) Debug.LogError("Trying to Invoke method: " + t.m.GetType().Name + "." + t.n + " couldn't be called.");
                else Call(t.m, mi);
            }
            while (doomed.Count > 0)
            {
                Object[] d = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in d) Kill(o);
            }
            Tidy();
            PlayerPrefs.Flush();
            if (next >= 0) Load(next);
        }

        internal static void Safe(Action a)
        {
            try
            {
                a();
            }
            catch (Exception x)
            {
                Debug.LogException(x);
            }
        }
        // Started components only: those added later this frame wait for their Start next frame.
        static void Send(List<MonoBehaviour> ms, Msg message) { foreach (MonoBehaviour m in ms) if (m.started && m.live) Message(m, message); }
        static void Resume()
        {
            foreach (Coroutine c in running.ToArray()) if (!c.done && c.owner != null && c.Ready()) c.Advance();
            running.RemoveAll(c => c.done);
        }
        static void Tidy()
        {
            all.RemoveAll(g => g.destroyed);
            running.RemoveAll(c => c.done || c.owner == null);
            timers.RemoveAll(t => t.m == null);
        }

        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && !g.prefab);
        internal static List<GameObject> Tree(GameObject g, List<GameObject> l = null)
        {
            (l ??= new List<GameObject>()).Add(g);
            foreach (Transform k in g.transform.children) Tree(k.gameObject, l);
            return l;
        }

        internal static MethodInfo Method(Type t, string n, int argc)
        {
            if (methods.TryGetValue((t, n, argc), out MethodInfo m)) return m;
            for (Type b = t; b != null && m == null; b = b.BaseType)
                m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == n && x.GetParameters().Length == argc);
            return methods[(t, n, argc)] = m;
        }
        internal enum Msg { Awake, OnEnable, OnDisable, Start, Update, OnDestroy }
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();
        static object Message(MonoBehaviour m, Msg i)
        {
            Type t = m.GetType();
            if (m.msgs == null && !messages.TryGetValue(t, out m.msgs))
                messages[t] = m.msgs = Array.ConvertAll(Enum.GetNames(typeof(Msg)), n => Method(t, n, 0));
            return Call(m, m.msgs[(int)i]);
        }
        internal static object Call(object o, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try { return m.Invoke(o, args); }
            catch (TargetInvocationException x)
            {
                Debug.LogException(x.InnerException);
                return null;
            }
        }

        // Awake once the object is active; OnEnable/OnDisable as enabled-and-active changes. Held while a
        // scene builder runs.
        internal static void Refresh(Component c)
        {
            if (building || !(c is MonoBehaviour m) || m.destroyed) return;
            if (!m.awoken && m.gameObject.activeInHierarchy)
            {
                m.awoken = true;
                Message(m, Msg.Awake);
            }
            bool want = m.awoken && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy;
            if (want != m.live)
            {
                m.live = want;
                Message(m, want ? Msg.OnEnable : Msg.OnDisable);
            }
            if (!m.gameObject.activeInHierarchy) m.StopAllCoroutines();
        }
        internal static void RefreshTree(GameObject g) { foreach (GameObject x in Tree(g)) foreach (Component c in x.comps.ToArray()) Refresh(c); }

        internal static Coroutine Run(MonoBehaviour m, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!m.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = m, root = e, name = name };
            c.stack.Push(e);
            running.Add(c);
            c.Advance();
            return c;
        }

        internal static void Doom(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }
        internal static void Kill(Object o)
        {
            // Destroying a Transform is ignored here without a word, while Unity refuses it with
            // an error.
            if (o.destroyed || o is Transform) return;
            List<GameObject> tree = o is GameObject g ? Tree(g) : new List<GameObject>();
            List<Component> cs = o is Component one ? new List<Component> { one } : tree.SelectMany(x => x.comps).ToList();
            foreach (Component c in cs)
                if (c is MonoBehaviour m && m.live)
                {
                    m.live = false;
                    Message(m, Msg.OnDisable);
                }
            foreach (Component c in cs)
                if (c is MonoBehaviour m && m.awoken) Message(m, Msg.OnDestroy);
            if (o is Component k) k.go.comps.Remove(k);
            if (o is GameObject r) r.transform.parentTransform?.children.Remove(r.transform);
            foreach (GameObject x in tree) x.destroyed = true;
            foreach (Component c in cs) c.destroyed = true;
            o.destroyed = true;
        }

        internal static void Queue(int index, AsyncOperation op)
        {
            next = index;
            nextOp = op;
        }
        static void Load(int index)
        {
            AsyncOperation op = nextOp;
            next = -1;
            nextOp = null;
            foreach (GameObject g in RootObjects()) if (!g.keep) Kill(g);
            Tidy();
            ActiveSceneIndex = index;
            building = true;
            try
            {
                Scenes[index]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject g in all.ToArray())
                if (!g.destroyed && g.activeInHierarchy) foreach (Component c in g.comps.ToArray()) Refresh(c);
            if (op != null)
            {
                // Progress goes from 0 to 1 in one step here, since the load completes at the end
                // of the frame that asked for it, while Unity raises progress over the frames the
                // load takes.
                op.progress = 1;
                op.isDone = true;
            }
            SceneLoaded?.Invoke(index);
        }
    }

    public static partial class Time
    {
        internal const double step = 1.0 / 30;
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Always 1/30 s times timeScale, matching what Step adds to now each frame, while Unity's
        /// deltaTime follows the real length of each frame.
        /// </summary>
        public static float deltaTime => (float)step * timeScale;
        public static float time => (float)Engine.now;
        public static int frameCount => Engine.frame;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Queue(sceneBuildIndex, null);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            Engine.Queue(sceneBuildIndex, op);
            return op;
        }
    }
}
