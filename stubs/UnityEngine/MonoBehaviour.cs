// Stand-in for the Unity engine: MonoBehaviour with its messages, Invoke and coroutines, and the coroutine yield types.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken, m_OnEnabled, m_Started;

        // Awake once, then OnEnable, as the object becomes active in the scene.
        internal void Activate()
        {
            if (m_Destroyed) return;
            if (!m_Awoken) { m_Awoken = true; EngineLoop.Send(this, "Awake"); }
            if (enabled && !m_OnEnabled && !m_Destroyed && gameObject.activeInHierarchy) { m_OnEnabled = true; EngineLoop.Send(this, "OnEnable"); }
        }
        internal void Deactivate()
        {
            if (m_OnEnabled) { m_OnEnabled = false; EngineLoop.Send(this, "OnDisable"); }
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
        }
        internal void Finish(bool wasActive)
        {
            if (m_OnEnabled) { m_OnEnabled = false; EngineLoop.Send(this, "OnDisable"); }
            if (m_Awoken) EngineLoop.Send(this, "OnDestroy");
            CancelInvoke();
            StopAllCoroutines();
            EngineLoop.s_Behaviours.Remove(this);
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time)
        {
            EngineLoop.s_Timers.Add(new EngineLoop.Timer { owner = this, method = methodName, due = Time.time + time });
        }
        public void CancelInvoke() { EngineLoop.s_Timers.RemoveAll(e => e.owner == (object)this && e.method != null); }
        public void CancelInvoke(string methodName) { EngineLoop.s_Timers.RemoveAll(e => e.owner == (object)this && e.method == methodName); }
        public bool IsInvoking() { return EngineLoop.s_Timers.Exists(e => e.owner == (object)this && e.method != null); }
        public bool IsInvoking(string methodName) { return EngineLoop.s_Timers.Exists(e => e.owner == (object)this && e.method == methodName); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = this, m_Routine = routine, m_Method = methodName };
            EngineLoop.s_Coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(c => c == routine); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(c => c.m_Owner == this); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    // A running coroutine; the owner steps it each frame once what it waits for is over.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Method;
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_Frame;
        internal bool m_Done;
        internal Coroutine m_Waiter;

        internal bool Ready()
        {
            switch (m_Wait)
            {
                case WaitForSeconds _: return Time.time >= m_WaitUntil;
                case Coroutine c: return c.m_Done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Step()
        {
            m_Frame = Time.frameCount;
            try
            {
                if (!m_Routine.MoveNext()) { Finish(); return; }
            }
            catch (Exception e) { Finish(); Debug.LogException(e); return; }
            object cur = m_Routine.Current;
            if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) cur = m_Owner.StartCoroutine(nested);
            if (cur is WaitForSeconds w) m_WaitUntil = Time.time + w.m_Seconds;
            if (cur is Coroutine c && !c.m_Done) c.m_Waiter = this;
            m_Wait = cur;
        }

        // A coroutine waiting on this one goes on in the same frame.
        void Finish()
        {
            m_Done = true;
            if (m_Waiter != null && !m_Waiter.m_Done) m_Waiter.Step();
        }
    }
}
