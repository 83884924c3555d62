// Stand-in for Unity's UnityEngine.Object: the base of every engine object; a destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object here is one whose destroyed flag the Engine has set, with no native
    /// object behind it, so ==, the bool conversion, Equals and ToString judge liveness by that
    /// flag alone.
    /// </summary>
    public class Object
    {
        private string m_Name = string.Empty;

        // Set when the engine destroyed the object; from then on it compares equal to null.
        internal bool destroyed;

        public string name
        {
            get
            {
                Component component = this as Component;
                return component != null && (object)component.gameObject != null ? component.gameObject.name : m_Name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && (object)component.gameObject != null)
                {
                    component.gameObject.name = value;
                }
                else
                {
                    m_Name = value ?? string.Empty;
                }
            }
        }

        internal static bool IsAlive(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !IsAlive(x);
            bool yNull = !IsAlive(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return IsAlive(this) ? name + " (" + GetType().FullName + ")" : "null";
        }

        // The copy Instantiate makes of an object that is not part of a hierarchy (Sprite, Texture2D, ...).
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Instantiate(original);
        }

        // Destroyed at the end of the frame, as Unity does; Destroy(null) does nothing.
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // An Object that is neither a GameObject nor a Component is ignored here, while Unity
            // also keeps such an asset across scene loads.
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (!IsAlive(go))
            {
                return;
            }
            // As Unity: only a root is kept; for a child it warns and does nothing.
            if ((object)go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keepOnLoad = true;
        }

        // Active objects only (and their components, enabled or not), as Unity.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.LiveObjects(true))
            {
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        internal static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            return all.Length > 0 ? (T)all[0] : null;
        }
    }
}
