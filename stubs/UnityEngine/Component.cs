// Stand-in for the Unity engine: Component, Behaviour, Transform and RectTransform (the object tree).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

        // Removes this component; OnDisable/OnDestroy run for a behaviour that was awake.
        internal void DestroyComponent(bool wasActive = true)
        {
            if (m_Destroyed) return;
            if (this is MonoBehaviour mb) mb.Finish(wasActive && m_GameObject.activeInHierarchy);
            m_GameObject.m_Components.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && m_GameObject != null && m_GameObject.InScene && m_GameObject.activeInHierarchy)
                {
                    if (value) mb.Activate();
                    else mb.Deactivate();
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        // World position follows the parent chain by translation only (nothing is drawn).
        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public Transform GetChild(int index) { return m_Children[index]; }
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position;
            SetParentRaw(p);
            if (p == null) { if (!GameObject.s_Roots.Contains(go)) GameObject.s_Roots.Add(go); }
            else GameObject.s_Roots.Remove(go);
            if (worldPositionStays) position = pos;
            if (wasActive != go.activeInHierarchy) go.OnHierarchyActiveChanged();
        }
        internal void SetParentRaw(Transform p)
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
        }

        // Finds a child by name or by path "A/B", inactive ones included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        internal virtual void CopyLocalTo(Transform t)
        {
            t.localPosition = localPosition; t.localScale = localScale; t.localEulerAngles = localEulerAngles;
        }
        // Hands parent, children and local values over to the transform that replaces this one.
        internal void MoveTo(Transform t)
        {
            CopyLocalTo(t);
            t.m_Parent = m_Parent;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
            foreach (Transform c in m_Children) { c.m_Parent = t; t.m_Children.Add(c); }
            m_Children.Clear();
            m_Parent = null;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// The rect is always centred on the pivot with sizeDelta as its size, ignoring anchors and
        /// pivot, which Unity's rect depends on.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
        public enum Axis { Horizontal, Vertical }
        /// <summary>
        /// Sets sizeDelta straight to the size, whereas Unity works the size out from the current
        /// anchors.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }

        internal override void CopyLocalTo(Transform t)
        {
            base.CopyLocalTo(t);
            if (t is RectTransform r)
            {
                r.anchoredPosition = anchoredPosition; r.sizeDelta = sizeDelta;
            }
        }
    }
}
