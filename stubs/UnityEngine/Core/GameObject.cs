// Stand-in for Unity's UnityEngine.GameObject: name, tag, active state, components, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform m_Transform;
        private bool m_Active = true;
        private string m_Tag = "Untagged";
        private int m_Layer;

        // An asset (prefab template) lives outside every scene: never found, updated or awoken.
        internal readonly bool asset;
        // A placeholder stands for scene/prefab content: GetComponent and transform.Find add what is missing.
        internal bool placeholder;
        // Set on a root by DontDestroyOnLoad.
        internal bool keepOnLoad;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            // Every transform is a RectTransform here, so UI code finds one wherever Unity would have one.
            m_Transform = (Transform)Engine.CreateComponent(this, typeof(RectTransform));
            if (!asset)
            {
                Engine.roots.Add(m_Transform);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        internal bool activeInHierarchy
        {
            get
            {
                if (destroyed || !m_Active)
                {
                    return false;
                }
                Transform parent = m_Transform.parent;
                return (object)parent == null ? !asset : parent.gameObject.activeInHierarchy;
            }
        }

        // Unity's obsolete "active": reads activeInHierarchy, writes SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (destroyed || m_Active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_Active = value;
            Engine.ActiveChanged(this, was);
        }

        internal bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T), true);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            if (placeholder && Engine.CanAdd(type))
            {
                return Engine.AddSceneComponent(this, type);
            }
            return null;
        }

        internal T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        // Active objects only.
        private void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in m_Transform.children)
            {
                child.gameObject.Collect(found);
            }
        }

        // By name, or by a "a/b/c" path (a leading "/" anchors it at a root); active objects only.
        public static GameObject Find(string name)
        {
            return Engine.FindActive(name);
        }
    }
}
