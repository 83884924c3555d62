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

        public GameObject() : this("New Game Object")
        {
        }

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

        public bool activeInHierarchy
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

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T), true);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            if (placeholder && Engine.CanAdd(typeof(T)))
            {
                return (T)(object)Engine.AddSceneComponent(this, typeof(T));
            }
            return default(T);
        }

        public Component GetComponent(Type type)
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

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, true, includeInactive);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; (object)t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T[] own = t.gameObject.GetComponents<T>();
                    if (own.Length > 0)
                    {
                        return own[0];
                    }
                }
            }
            return default(T);
        }

        private void Collect<T>(List<T> found, bool children, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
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
            if (children)
            {
                foreach (Transform child in m_Transform.children)
                {
                    child.gameObject.Collect(found, true, includeInactive);
                }
            }
        }

        // By name, or by a "a/b/c" path (a leading "/" anchors it at a root); active objects only.
        public static GameObject Find(string name)
        {
            return Engine.FindActive(name);
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects(true))
            {
                if (go.m_Tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }
}
