// Stand-in for Unity's UnityEngine.Transform and RectTransform: the hierarchy, sibling order, local and world position/scale (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World values compose only translation and per-axis scale, parent position plus lossy scale
    /// times local, so position and localToWorldMatrix ignore any rotation Unity would apply, and
    /// ToLocal gives 0 on an axis whose scale is zero.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.ToWorld(m_LocalPosition); }
            set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.ToLocal(value); }
        }

        internal Vector3 lossyScale
        {
            get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return new Matrix4x4(position, lossyScale); }
        }

        internal Vector3 ToWorld(Vector3 local)
        {
            return position + Vector3.Scale(lossyScale, local);
        }

        internal Vector3 ToLocal(Vector3 world)
        {
            return Divide(world - position, lossyScale);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        internal Transform root
        {
            get { return (object)m_Parent == null ? this : m_Parent.root; }
        }

        // Setting the parent keeps the world position and scale, as Unity's parent setter and SetParent(p).
        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        internal void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; (object)t != null; t = t.m_Parent)
            {
                if ((object)t == this)
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            Attach(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                m_LocalScale = (object)p == null ? worldScale : Divide(worldScale, p.lossyScale);
            }
            Engine.ActiveChanged(gameObject, was);
        }

        // Moves this transform under p (or to the scene roots) at the end of the sibling list; nothing else.
        internal void Attach(Transform p)
        {
            if ((object)m_Parent != null)
            {
                m_Parent.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(this);
            }
            m_Parent = p;
            if ((object)p != null)
            {
                p.children.Add(this);
            }
            else if (!gameObject.asset && !gameObject.destroyed)
            {
                Engine.roots.Add(this);
            }
        }

        internal void CopyFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalScale = other.m_LocalScale;
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException from the List, where Unity
            // throws a UnityException for a child out of bounds.
            return children[index];
        }

        // A path of child names ("a/b/c"), inactive children included; on a placeholder, missing parts are made.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = current.children.Find(c => c.name == part && !c.destroyed);
                if ((object)next == null)
                {
                    if (!current.gameObject.placeholder)
                    {
                        return null;
                    }
                    next = Engine.Placeholder(part, current).transform;
                }
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
            {
                yield return children[i];
            }
        }

        private List<Transform> Siblings
        {
            get { return (object)m_Parent != null ? m_Parent.children : Engine.roots; }
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            if (!siblings.Remove(this))
            {
                return;
            }
            siblings.Insert(index < 0 ? 0 : index > siblings.Count ? siblings.Count : index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }
    }

    public sealed class RectTransform : Transform
    {
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        internal void CopyRectFrom(RectTransform other)
        {
            m_SizeDelta = other.m_SizeDelta;
        }
    }
}
