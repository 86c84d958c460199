// Stand-in for the Unity engine: GameObject, the node of the object tree, with its components and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsTemplate;   // part of a loaded prefab, not in the scene

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool template, bool rect = false)
        {
            this.name = name;
            m_IsTemplate = template;
            m_Transform = rect ? new RectTransform() : new Transform();
            Attach(m_Transform);
            if (!template) s_Roots.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any value is kept here. Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }
        internal bool InScene { get { return !m_IsTemplate && !m_Destroyed; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            if (before != activeInHierarchy) OnHierarchyActiveChanged();
        }

        // Awake/OnEnable or OnDisable for this subtree after its activeInHierarchy flipped.
        internal void OnHierarchyActiveChanged()
        {
            if (InScene) ActiveChanged(activeInHierarchy);
        }
        void ActiveChanged(bool active)
        {
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (active) mb.Activate();
                    else mb.Deactivate();
                }
            foreach (Transform child in m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) child.gameObject.ActiveChanged(active);
        }

        // This object and all objects below it.
        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in m_Transform.m_Children.ToArray())
                foreach (GameObject go in child.gameObject.SelfAndDescendants())
                    yield return go;
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType == typeof(RectTransform))
            {
                if (m_Transform is RectTransform) return m_Transform;
                var rt = new RectTransform();
                m_Transform.MoveTo(rt);
                m_Components[m_Components.IndexOf(m_Transform)] = rt;
                rt.m_GameObject = this;
                m_Transform.m_Destroyed = true;
                m_Transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (InScene && c is MonoBehaviour mb)
            {
                EngineLoop.s_Behaviours.Add(mb);
                if (activeInHierarchy) mb.Activate();
            }
            return c;
        }
        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T t && !c.m_Destroyed) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in m_Transform.m_Children)
                child.gameObject.Collect(list, includeInactive);
        }

        // ---- finding ----
        // Finds an active object by name, or by path "A/B" from a root ("/A/B" anchors at a root).
        public static GameObject Find(string name)
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.InScene || !root.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    string first = slash < 0 ? path : path.Substring(0, slash);
                    if (root.name != first) continue;
                    if (slash < 0) return root;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                foreach (GameObject go in root.SelfAndDescendants())
                    if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        // ---- lifecycle ----
        // Calls Awake/OnEnable on a tree that has just joined the scene (Instantiate).
        internal void EnterScene()
        {
            foreach (GameObject go in SelfAndDescendants())
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour mb) EngineLoop.s_Behaviours.Add(mb);
            if (activeInHierarchy) ActiveChanged(true);
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = new GameObject(name, true, m_Transform is RectTransform);
            copy.m_IsTemplate = false;
            copy.m_ActiveSelf = m_ActiveSelf;
            copy.layer = layer;
            map[this] = copy;
            map[m_Transform] = copy.m_Transform;
            m_Transform.CopyLocalTo(copy.m_Transform);
            foreach (Component c in m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                GameObject cg = child.gameObject.CloneTree(map);
                cg.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(cg.m_Transform);
            }
            return copy;
        }

        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            bool wasActive = activeInHierarchy;
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in m_Components.ToArray())
                if (!(c is Transform)) c.DestroyComponent(wasActive);
            m_Transform.SetParentRaw(null);
            s_Roots.Remove(this);
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
        }
    }
}
