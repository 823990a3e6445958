// Stand-in for the Unity engine (part): Component, Behaviour, MonoBehaviour (Invoke, coroutines, print)
// and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public partial class Behaviour : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (on == value) return; on = value; Engine.Refresh(this); } }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        // awoken: Awake ran; live: OnEnable ran and OnDisable not since; started: Start ran.
        [NonSerialized] internal bool awoken, live, started;
        [NonSerialized] internal System.Reflection.MethodInfo[] msgs;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { m = this, n = methodName, due = Engine.now + time });

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.Run(this, (IEnumerator)Engine.Call(this, m, value == null ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Stop(c => c.root == routine);
        public void StopCoroutine(string methodName) => Stop(c => c.name == methodName);
        public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(Predicate<Coroutine> p) { foreach (Coroutine c in Engine.running) if (ReferenceEquals(c.owner, this) && p(c)) c.done = true; }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double due;
        internal bool done;

        // Runs until the next yield that waits; a yielded IEnumerator runs nested at once.
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); done = true; break; }
                if (done) break;
                if (!more) { stack.Pop(); done = stack.Count == 0; continue; }
                if (e.Current is IEnumerator n) { stack.Push(n); continue; }
                wait = e.Current; frame = Engine.frame;
                if (wait is WaitForSeconds w) due = Engine.now + w.seconds;
                break;
            }
        }

        /// <summary>
        /// Any yielded value other than the ones checked here waits for a later frame; Unity
        /// resumes WaitForEndOfFrame and WaitForFixedUpdate within the frame.
        /// </summary>
        internal bool Ready() => frame < Engine.frame && (wait is WaitForSeconds ? Engine.now >= due - Engine.Eps
                : wait is Coroutine c ? c.done : !(wait is AsyncOperation a) || a.isDone);
    }
}
