// Stand-in for the Unity engine: Object with names, Instantiate as a deep copy, Destroy, and a destroyed object equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] private string m_Name = "";
        private static int s_NextId;
        [NonSerialized] private readonly int m_Id = ++s_NextId;

        public string name
        {
            get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
            set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value; }
        }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
        public override int GetHashCode() { return m_Id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Destroy ----
        // Destroyed at the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) EngineLoop.s_PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform tr) tr.gameObject.DestroyTree();
            else if (obj is Component c) c.DestroyComponent();
            else obj.m_Destroyed = true;
        }

        /// <summary>
        /// Empty in this stub. Unity moves the object's root into a separate scene so that it
        /// survives loading a new scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in GameObject.s_Roots.ToArray())
                foreach (GameObject go in root.SelfAndDescendants())
                    if (go.activeInHierarchy)
                    {
                        if (go is T g) return g;
                        T c = go.GetComponent<T>();
                        if (c != null && (!(c is Behaviour b) || b.enabled)) return c;
                    }
            return null;
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)CloneFields(original, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject cloneGo = srcGo.CloneTree(map);
            cloneGo.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, pair.Value, map, typeof(Component));
            GameObject.s_Roots.Add(cloneGo);
            cloneGo.EnterScene();
            return original is Component ? (Object)map[original] : cloneGo;
        }

        // Copies the serialized state of src into dst (below the declaring type 'stop'), as Unity does:
        // public fields of scripts, all state of the engine's own types except
        // [NonSerialized] bookkeeping; delegates and non-serializable classes keep dst's own values.
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stop)
        {
            for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!f.IsPublic && !(t.Namespace ?? "").StartsWith("UnityEngine")) continue;
                    object v = f.GetValue(src);
                    if (TryCopyValue(v, f.FieldType, map, out object nv)) f.SetValue(dst, nv);
                }
        }

        static bool TryCopyValue(object v, Type declared, Dictionary<object, object> map, out object result)
        {
            result = v;
            if (v == null) return !typeof(Delegate).IsAssignableFrom(declared);
            Type vt = v.GetType();
            if (v is Object uo) { result = map.TryGetValue(uo, out object m) ? m : uo; return true; }
            if (vt.IsValueType || v is string) return true;
            if (v is Delegate) return false;
            if (v is Array arr)
            {
                Type et = vt.GetElementType();
                if (typeof(Delegate).IsAssignableFrom(et)) return false;
                Array na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) { TryCopyValue(arr.GetValue(i), et, map, out object e); na.SetValue(e, i); }
                result = na; return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.GetGenericArguments()[0];
                if (typeof(Delegate).IsAssignableFrom(et)) return false;
                IList nl = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) { TryCopyValue(e, et, map, out object ne); nl.Add(ne); }
                result = nl; return true;
            }
            if (vt.IsSerializable && vt.IsClass && !(vt.Namespace ?? "").StartsWith("System"))
            {
                if (map.TryGetValue(v, out object done)) { result = done; return true; }
                result = CloneFields(v, map); return true;
            }
            return false;
        }

        static object CloneFields(object src, Dictionary<object, object> map)
        {
            Type t = src.GetType();
            object dst;
            try { dst = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { dst = RuntimeHelpers.GetUninitializedObject(t); }
            map[src] = dst;
            CopyFields(src, dst, map, null);
            return dst;
        }
    }
}
