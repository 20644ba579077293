// Stand-in for the Unity engine (UnityEngine): MonoBehaviour messages (Awake, OnEnable, Start, Update,
// LateUpdate, FixedUpdate, OnDisable, OnDestroy), coroutines, Invoke and the frame loop that drives them.
// A script exception is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_Registered;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        readonly List<KeyValuePair<string, PlayerLoop.Timer>> m_Invokes = new List<KeyValuePair<string, PlayerLoop.Timer>>();

        public bool useGUILayout { get; set; }

        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
                s_Methods[(type, name)] = m;
                return m;
            }
        }

        internal static object InvokeMessage(object target, string name, object arg = null)
        {
            MethodInfo m = FindMessage(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal void CallMessage(string name, object arg)
        {
            object result = InvokeMessage(this, name, arg);
            if (result is IEnumerator routine) StartCoroutine(routine);
        }

        internal override void OnBecameActive()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                InvokeMessage(this, "Awake");
                if (m_Destroyed || !gameObject.activeInHierarchy) return;
            }
            if (!enabled) return;
            if (!m_Registered) { m_Registered = true; PlayerLoop.Register(this); }
            InvokeMessage(this, "OnEnable");
        }

        internal override void OnBecameInactive()
        {
            if (!m_Awoken) return;
            InvokeMessage(this, "OnDisable");
            if (gameObject == null || !gameObject.activeInHierarchy) StopAllCoroutines();
        }

        internal override void DestroyComponent()
        {
            if (m_Destroyed) return;
            if (m_Awoken)
            {
                if (isActiveAndEnabled) InvokeMessage(this, "OnDisable");
                InvokeMessage(this, "OnDestroy");
            }
            StopAllCoroutines();
            CancelInvoke();
            base.DestroyComponent();
        }

        internal override Component CloneComponent()
        {
            var c = (MonoBehaviour)base.CloneComponent();
            typeof(MonoBehaviour).GetField("m_Coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, new List<Coroutine>());
            typeof(MonoBehaviour).GetField("m_Invokes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, new List<KeyValuePair<string, PlayerLoop.Timer>>());
            c.m_Awoken = c.m_Started = c.m_Registered = false;
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = InvokeMessage(this, methodName, value) as IEnumerator;
            if (routine == null) return null;
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.m_MethodName = methodName;
            return c;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Root == routine) c.Stop();
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_MethodName == methodName) c.Stop();
        }
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Timer timer = null;
            timer = PlayerLoop.Schedule(time, () =>
            {
                m_Invokes.RemoveAll(p => p.Value == timer);
                if (!m_Destroyed) CallMessage(methodName, null);
            });
            m_Invokes.Add(new KeyValuePair<string, PlayerLoop.Timer>(methodName, timer));
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.Timer timer = PlayerLoop.Schedule(time, () => { if (!m_Destroyed && isActiveAndEnabled) CallMessage(methodName, null); });
            timer.m_Repeat = repeatRate;
            m_Invokes.Add(new KeyValuePair<string, PlayerLoop.Timer>(methodName, timer));
        }
        public void CancelInvoke() { foreach (var p in m_Invokes) p.Value.m_Cancelled = true; m_Invokes.Clear(); }
        public void CancelInvoke(string methodName)
        {
            foreach (var p in m_Invokes.Where(p => p.Key == methodName).ToArray()) { p.Value.m_Cancelled = true; m_Invokes.Remove(p); }
        }
        public bool IsInvoking() { return m_Invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return m_Invokes.Any(p => p.Key == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Waiting;
        float m_ResumeTime;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        bool Ready()
        {
            switch (m_Waiting)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= m_ResumeTime;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup >= m_ResumeTime;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                // WaitForEndOfFrame, WaitForFixedUpdate and any other yielded object land here.
                // The coroutine then resumes at the next frame's coroutine pass, which runs after
                // Update. Unity instead resumes WaitForEndOfFrame at the end of the same frame and
                // WaitForFixedUpdate after the next FixedUpdate.
                default: return true;
            }
        }

        internal void Tick()
        {
            if (!m_Done && Ready()) Step();
        }

        internal void Step()
        {
            m_Waiting = null;
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is AsyncOperation))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Waiting = current;
                if (current is WaitForSeconds ws) m_ResumeTime = Time.time + ws.m_Seconds;
                else if (current is WaitForSecondsRealtime wr) m_ResumeTime = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
            if (m_Stack.Count == 0) Stop();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        /// <summary>
        /// In this stub keepWaiting is always false, so Coroutine.Step pushes this instruction as a
        /// nested enumerator that ends on its first MoveNext. The coroutine goes on in the same
        /// step without waiting, unlike Unity, which resumes it only after waitTime seconds of
        /// unscaled time.
        /// </summary>
        public override bool keepWaiting { get { return false; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    /// <summary>
    /// The frame loop of the stand-in player: each frame runs FixedUpdate, Start (first frame of a
    /// behaviour), Update, coroutines, Invoke timers, LateUpdate, then deferred destroys.
    /// </summary>
    public static class PlayerLoop
    {
        internal sealed class Timer
        {
            internal float m_Due;
            internal float m_Repeat;
            internal bool m_Cancelled;
            internal Action m_Action;
        }

        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Timer> s_Timers = new List<Timer>();
        static readonly List<Object> s_Destroy = new List<Object>();

        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static Timer Schedule(float delay, Action action)
        {
            var t = new Timer { m_Due = Time.time + Math.Max(0f, delay), m_Action = action };
            s_Timers.Add(t);
            return t;
        }

        internal static void DeferDestroy(Object obj) { if (!s_Destroy.Contains(obj)) s_Destroy.Add(obj); }

        static void Each(string message, Action<MonoBehaviour> extra = null)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                if (extra != null) extra(mb);
                else InvokeIfAny(mb, message);
            }
        }

        static void InvokeIfAny(MonoBehaviour mb, string message)
        {
            if (MonoBehaviour.FindMessage(mb.GetType(), message) != null) mb.CallMessage(message, null);
        }

        /// <summary>Runs one frame of the loop.</summary>
        public static void RunFrame()
        {
            Time.BeginFrame();
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            Each(null, mb =>
            {
                if (!mb.m_Started) { mb.m_Started = true; InvokeIfAny(mb, "Start"); }
            });
            // In this stub FixedUpdate runs exactly once per frame and before Update. Unity
            // instead runs it zero or more times per frame, paced by the fixed timestep.
            Each("FixedUpdate");
            Each("Update");
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                foreach (Coroutine c in mb.m_Coroutines.ToArray())
                    if (!mb.m_Destroyed) c.Tick();
            foreach (Timer t in s_Timers.ToArray())
            {
                if (t.m_Cancelled) { s_Timers.Remove(t); continue; }
                if (Time.time < t.m_Due) continue;
                if (t.m_Repeat > 0f) t.m_Due = Time.time + t.m_Repeat; else s_Timers.Remove(t);
                try { t.m_Action(); } catch (Exception e) { Debug.LogException(e); }
            }
            Each("LateUpdate");
            Object[] doomed = s_Destroy.ToArray();
            s_Destroy.Clear();
            foreach (Object o in doomed)
            {
                try { Object.DestroyImmediate(o); } catch (Exception e) { Debug.LogException(e); }
            }
            Time.EndFrame();
        }

        /// <summary>Runs frames paced to the target frame rate until <paramref name="frames"/> have run
        /// (when above zero) or Application.Quit() was called.</summary>
        public static void Run(int frames)
        {
            var watch = Stopwatch.StartNew();
            for (int i = 0; (frames <= 0 || i < frames) && !Application.s_QuitRequested; i++)
            {
                RunFrame();
                int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                double wait = (i + 1) * 1000.0 / rate - watch.Elapsed.TotalMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
            }
            if (Application.s_QuitRequested)
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    if (!mb.m_Destroyed) InvokeIfAny(mb, "OnApplicationQuit");
        }
    }
}
