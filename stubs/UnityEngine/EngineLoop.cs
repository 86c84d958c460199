// Stand-in for the Unity engine: the frame loop the host drives (messages, Invoke, coroutines, deferred Destroy) and Time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // A due call: an Invoke (method set) or an animation event (action set).
        internal struct Timer { public Object owner; public string method; public float due; public Action action; }

        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> s_Timers = new List<Timer>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int s_MainThread;

        // One frame: Time, Start, FixedUpdate, Update, Invokes, coroutines, LateUpdate, OnGUI, then pending Destroy.
        public static void Frame(float deltaTime)
        {
            s_MainThread = Environment.CurrentManagedThreadId;
            Time.Advance(deltaTime);
            Debug.DrainQueued();
            MonoBehaviour[] all = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
                if (Runs(mb) && !mb.m_Started) { mb.m_Started = true; Send(mb, "Start"); }
            Broadcast(all, "FixedUpdate");
            Broadcast(all, "Update");
            RunTimers();
            RunCoroutines();
            Broadcast(all, "LateUpdate");
            GUI.BeginFrame();
            Broadcast(s_Behaviours.ToArray(), "OnGUI");
            RunPendingDestroy();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy;
        }
        static void Broadcast(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour mb in all)
                if (mb.m_Started && Runs(mb)) Send(mb, message);
        }

        static void RunTimers()
        {
            for (int guard = 0; guard < 1000; guard++)
            {
                int i = s_Timers.FindIndex(e => e.due <= Time.time);
                if (i < 0) return;
                Timer e = s_Timers[i];
                s_Timers.RemoveAt(i);
                if (e.owner.m_Destroyed) continue;
                if (e.action != null) { e.action(); continue; }
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call((MonoBehaviour)e.owner, m, null);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && co.m_Frame != Time.frameCount && co.Ready()) co.Step();
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines)
                if (match(co)) co.m_Done = true;
        }

        static void RunPendingDestroy()
        {
            for (int guard = 0; guard < 100 && s_PendingDestroy.Count > 0; guard++)
            {
                Object[] due = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object obj in due) Object.DestroyNow(obj);
            }
        }

        // ---- messages by reflection (any access level, most derived first) ----
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; goto done; }
            done:
            s_Methods[key] = found;
            return found;
        }
        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m != null) Call(mb, m, null);
        }
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        // FixedUpdate runs once per frame, so its step is the frame's step.
        public static float fixedDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime always equals unscaledDeltaTime in this stub, as if timeScale stayed at 1;
            // in Unity, deltaTime is scaled by Time.timeScale.
            deltaTime = dt;
            // Unity keeps fixedDeltaTime at its own setting, 0.02 by default, and may run
            // FixedUpdate several times or not at all in one frame. This stub ties both to the
            // frame.
            fixedDeltaTime = deltaTime;
            time += deltaTime;
            frameCount++;
        }
    }
}
