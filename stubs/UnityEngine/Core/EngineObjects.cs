// The engine driver's object side (stands in for Unity's object system): components, placeholders, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static partial class Engine
    {
        // How deep AddSceneComponent fills component fields of placeholder children with their own placeholders.
        private const int PlaceholderDepth = 2;

        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<string, Type> gameTypes = new Dictionary<string, Type>();

        // The GameObject a component being constructed belongs to (read by Component's constructor).
        [ThreadStatic] internal static GameObject constructingFor;

        // ---- components ----

        internal static Component CreateComponent(GameObject go, Type type)
        {
            GameObject outer = constructingFor;
            constructingFor = go;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                go.components.Add(c);
                return c;
            }
            finally
            {
                constructingFor = outer;
            }
        }

        internal static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters;
        }

        // Unity's AddComponent: required components first; Awake/OnEnable at once on an active object (not during a scene build).
        internal static Component AddComponent(GameObject go, Type type, bool wake)
        {
            if (!Object.IsAlive(go))
            {
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return go.transform;
            }
            if (!CanAdd(type))
            {
                Debug.LogError("AddComponent: '" + type.Name + "' is not a component that can be added.");
                return null;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (require.required != null && go.GetComponent(require.required) == null)
                {
                    AddComponent(go, require.required, wake);
                }
            }
            Component c;
            try
            {
                c = CreateComponent(go, type);
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return null;
            }
            if (wake && building == 0 && go.activeInHierarchy)
            {
                Wake(c);
            }
            return c;
        }

        internal static T AddSceneComponent<T>(GameObject go) where T : Component
        {
            return (T)AddSceneComponent(go, typeof(T));
        }

        // AddComponent as a scene would hold it: serialized references still null get placeholders before Awake.
        internal static Component AddSceneComponent(GameObject go, Type type)
        {
            return AddSceneComponent(go, type, 0);
        }

        private static Component AddSceneComponent(GameObject go, Type type, int depth)
        {
            Component c = AddComponent(go, type, false);
            if (c == null)
            {
                return null;
            }
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A null serialized field is filled here with a placeholder (an empty string,
                    // an empty array, a new object or a child placeholder GameObject), unlike
                    // Unity, where an object reference left unassigned in a scene is still null
                    // when Awake runs.
                    if (IsSerialized(f) && f.GetValue(c) == null)
                    {
                        f.SetValue(c, PlaceholderValue(go, f.FieldType, f.Name, depth));
                    }
                }
            }
            if (building == 0 && go.activeInHierarchy)
            {
                Wake(c);
            }
            return c;
        }

        private static object PlaceholderValue(GameObject go, Type type, string name, int depth)
        {
            if (type == typeof(GameObject))
            {
                return Placeholder(name, go.transform);
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return Placeholder(name, go.transform).transform;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (!CanAdd(type))
                {
                    return null;
                }
                GameObject child = Placeholder(name, go.transform);
                return depth < PlaceholderDepth ? AddSceneComponent(child, type, depth + 1) : AddComponent(child, type, true);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return BlankAsset(type, name);
            }
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (IsList(type) || typeof(UnityEventBase).IsAssignableFrom(type) || type.IsClass)
            {
                return type.IsAbstract ? null : Activator.CreateInstance(type, true);
            }
            return null;
        }

        // A placeholder GameObject: its GetComponent<T>() adds T when missing; transform.Find makes missing children.
        internal static GameObject Placeholder(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            go.placeholder = true;
            if ((object)parent != null)
            {
                go.transform.Attach(parent);
            }
            return go;
        }

        // A GameObject outside every scene (prefab/asset template); Instantiate makes live copies.
        internal static GameObject NewAsset(string name)
        {
            return new GameObject(name, true);
        }

        // A blank stand-in for missing art or data of an asset type.
        internal static Object BlankAsset(Type type, string name)
        {
            Object asset;
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(64, 64);
            }
            else if (type == typeof(Sprite))
            {
                Texture2D texture = (Texture2D)BlankAsset(typeof(Texture2D), name);
                asset = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(TextAsset))
            {
                asset = new TextAsset(name, string.Empty);
            }
            else if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            else
            {
                return null;
            }
            asset.name = name;
            return asset;
        }

        // The game's component type of that name (global namespace), from the loaded assemblies other than the stand-ins.
        internal static Type FindGameType(string name)
        {
            Type found;
            if (gameTypes.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly == typeof(Object).Assembly || assembly.IsDynamic ? null : assembly.GetType(name, false);
                if (t != null && CanAdd(t))
                {
                    found = t;
                    break;
                }
            }
            if (found != null)
            {
                gameTypes[name] = found;
            }
            return found;
        }

        // ---- find ----

        internal static GameObject FindActive(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in LiveObjects(true))
            {
                if (go.name != parts[0] || (rooted && (object)go.transform.parent != null))
                {
                    continue;
                }
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && (object)t != null; i++)
                {
                    t = t.children.Find(c => c.name == parts[i] && c.gameObject.activeSelf && !c.destroyed);
                }
                if ((object)t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        // ---- destroy ----

        internal static void Destroy(Object obj)
        {
            if (Object.IsAlive(obj) && !pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        private static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                if (switching.Contains(go))
                {
                    Debug.LogError("Cannot destroy GameObject while it is being activated or deactivated.");
                    return;
                }
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                List<GameObject> tree = new List<GameObject>();
                AddTree(go.transform, false, tree);
                foreach (GameObject member in tree)
                {
                    foreach (Component c in member.components.ToArray())
                    {
                        if (c.awoken)
                        {
                            Send(c, "OnDestroy");
                        }
                    }
                }
                foreach (GameObject member in tree)
                {
                    member.destroyed = true;
                    foreach (Component c in member.components)
                    {
                        Forget(c);
                    }
                }
                go.transform.Attach(null);
            }
            else if (component is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + component.name + "'. Destroy the game object instead.");
            }
            else if (component != null)
            {
                Disable(component);
                if (component.awoken)
                {
                    Send(component, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
                Forget(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb);
            }
        }

        // ---- instantiate ----

        // Deep copy of a hierarchy: fresh components with their fields copied, references inside the copy remapped.
        internal static Object Instantiate(Object original)
        {
            if (!Object.IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                }
            }
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = source.transform.position;
            if (building == 0 && clone.activeInHierarchy)
            {
                Activate(clone);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.placeholder = source.placeholder;
            go.tag = source.tag;
            go.layer = source.layer;
            if (!source.activeSelf)
            {
                go.SetActive(false);
            }
            if ((object)parent != null)
            {
                go.transform.Attach(parent);
            }
            go.transform.CopyFrom(source.transform);
            ((RectTransform)go.transform).CopyRectFrom((RectTransform)source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = CreateComponent(go, c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                {
                    CloneTree(child.gameObject, go.transform, map);
                }
            }
            return go;
        }

        // Game classes copy their serialized fields (as Unity's serializer); stand-in classes copy all their fields.
        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (standIn || IsSerialized(f))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            {
                return value;
            }
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type type = value.GetType();
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            // A new, empty event is returned, so the original's persistent listeners are dropped
            // too, unlike Unity's Instantiate, which copies serialized (persistent) listeners and
            // leaves out only those added at runtime.
            if (value is UnityEventBase)
            {
                // Runtime listeners are not copied by Unity's Instantiate.
                return Activator.CreateInstance(type, true);
            }
            // Serializable objects nested deeper than eight levels are not copied: the clone gets
            // the original's own instance and shares it, unlike Unity, where a plain serialized
            // class is always copied as a separate object.
            if (depth < 8 && IsSerializableClass(type))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, type, map, depth + 1);
                return copy;
            }
            return value;
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && type.IsSerializable && !type.IsAbstract && !type.IsGenericType
                && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // A field Unity's serializer keeps: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
            {
                return false;
            }
            Type t = f.FieldType;
            if (t.IsArray)
            {
                t = t.GetElementType();
            }
            else if (IsList(t))
            {
                t = t.GetGenericArguments()[0];
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || typeof(UnityEventBase).IsAssignableFrom(t) || (t.IsValueType && t.Assembly != typeof(object).Assembly)
                || IsSerializableClass(t);
        }
    }
}
