// Small helpers the scene set-ups use: named scene objects, the game's components, inspector values.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace NurieHost
{
    public static class Kit
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>A plain scene object (a root when parent is null).</summary>
        public static GameObject Go(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            if (!active)
            {
                go.SetActive(false);
            }
            return go;
        }

        /// <summary>A UI object (RectTransform), as a canvas child would be.</summary>
        public static GameObject Ui(string name, GameObject parent = null, bool active = true)
        {
            // Every transform of the engine stand-in is a RectTransform.
            return Go(name, parent, active);
        }

        /// <summary>A canvas root: Canvas + RectTransform.</summary>
        public static GameObject Canvas(string name)
        {
            var go = Ui(name);
            go.AddComponent<Canvas>();
            return go;
        }

        /// <summary>One of the game's components as the scene holds it (null serialized references get placeholders).
        /// A reference to one of the game's managers gets none: a scene holds each manager once (or the code makes
        /// it at run time), so such a field is either wired by the set-up (Kit.Set) or stays null, as in Unity.</summary>
        public static T Add<T>(GameObject go) where T : Component
        {
            return (T)Add(go, typeof(T));
        }

        public static Component Add(GameObject go, Type type)
        {
            Component c = Engine.AddSceneComponent(go, type);
            for (Type t = type; t != null && t.Assembly == type.Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (IsManager(f.FieldType) && f.GetValue(c) is Component p && p != null && p.gameObject.placeholder && p.transform.parent == go.transform)
                    {
                        f.SetValue(c, null);
                        UnityEngine.Object.DestroyImmediate(p.gameObject);
                    }
                }
            }
            return c;
        }

        static readonly string[] ManagerLike = { "GamePuzzleColorList", "NurieSetParts", "NurieLoadAssetBundle", "NurieNameList" };

        static bool IsManager(Type t)
        {
            // The debug sheet's rows (Debug...Manager) are content of the sheet, not managers.
            return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(MonoBehaviour).Assembly
                && !t.Name.StartsWith("Debug", StringComparison.Ordinal)
                && (t.Name.EndsWith("Manager", StringComparison.Ordinal) || Array.IndexOf(ManagerLike, t.Name) >= 0);
        }

        /// <summary>A UI object with an Image and a Button (the usual scene button).</summary>
        public static Button Button(string name, GameObject parent, Action onClick = null, bool active = true)
        {
            var go = Ui(name, parent, active);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            if (onClick != null)
            {
                button.onClick.AddListener(() => onClick());
            }
            return button;
        }

        /// <summary>A UI object with an Image and no Button (for scripts that add their own Button).</summary>
        public static Image Image(string name, GameObject parent, bool active = true)
        {
            return Ui(name, parent, active).AddComponent<Image>();
        }

        /// <summary>A UI object with a Text.</summary>
        public static Text Text(string name, GameObject parent, string text = "", bool active = true)
        {
            var t = Ui(name, parent, active).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A placeholder object: content the scene would hold (GetComponent adds, transform.Find makes children).</summary>
        public static GameObject Placeholder(string name, GameObject parent = null, bool active = true)
        {
            var go = Engine.Placeholder(name, parent != null ? parent.transform : null);
            if (!active)
            {
                go.SetActive(false);
            }
            return go;
        }

        /// <summary>A Button object carrying one of the game's components; a serialized "_button" field is wired to it.</summary>
        public static Component ButtonWith(Type type, string name, GameObject parent)
        {
            var b = Button(name, parent);
            Component c = Add(b.gameObject, type);
            FieldInfo f = FindField(type, "_button");
            if (f != null && typeof(Button).IsAssignableFrom(f.FieldType))
            {
                Set(c, "_button", b);
            }
            return c;
        }

        public static T ButtonWith<T>(string name, GameObject parent) where T : Component
        {
            return (T)ButtonWith(typeof(T), name, parent);
        }

        /// <summary>The usual dialog buttons: for each name a Button `name` under parent, wired to the field "_" + name.</summary>
        public static T Buttons<T>(T target, GameObject parent, params string[] names) where T : Component
        {
            foreach (string name in names)
            {
                Set(target, "_" + name, Button(name, parent));
            }
            return target;
        }

        /// <summary>A localisation class on the object it localises. Each Text/Image field left to a placeholder gets the object's
        /// own Text/Image named as the field without "_" (at any depth), else its placeholder takes that name, so `show` lists it.
        /// Fields whose Text/Image has another name are wired after (Set).</summary>
        public static T Localized<T>(GameObject go) where T : Component
        {
            T c = Add<T>(go);
            foreach (FieldInfo f in typeof(T).GetFields(InstanceFields))
            {
                if (f.GetValue(c) is Graphic p && p != null && p.gameObject.placeholder && p.transform.parent == go.transform)
                {
                    string name = f.Name.TrimStart('_');
                    Component own = Named(go.transform, name, f.FieldType);
                    if (own != null)
                    {
                        Set(c, f.Name, own);
                    }
                    else
                    {
                        p.gameObject.name = name;
                    }
                }
            }
            return c;
        }

        static Component Named(Transform t, string name, Type type)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                Component c = child.name == name && !child.gameObject.placeholder ? child.GetComponent(type) : null;
                if (c == null)
                {
                    c = Named(child, name, type);
                }
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>A prefab template outside every scene (Instantiate makes live copies).</summary>
        public static GameObject Asset(string name)
        {
            return Engine.NewAsset(name);
        }

        /// <summary>Sets an inspector value (public or [SerializeField], own or inherited) by reflection.
        /// A placeholder the engine made for that field is removed when the value replaces it.</summary>
        public static T Set<T>(T target, string field, object value) where T : class
        {
            FieldInfo f = FindField(target.GetType(), field);
            if (f == null)
            {
                throw new MissingFieldException(target.GetType().Name, field);
            }
            object old = f.GetValue(target);
            f.SetValue(target, value);
            RemovePlaceholder(target as Component, field, old, value);
            return target;
        }

        /// <summary>Reads a field (public or not, own or inherited) by reflection.</summary>
        public static object Get(object target, string field)
        {
            FieldInfo f = FindField(target.GetType(), field);
            if (f == null)
            {
                throw new MissingFieldException(target.GetType().Name, field);
            }
            return f.GetValue(target);
        }

        static FieldInfo FindField(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, InstanceFields);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        static void RemovePlaceholder(Component owner, string field, object old, object value)
        {
            if (owner == null || ReferenceEquals(old, value))
            {
                return;
            }
            GameObject oldGo = old as GameObject;
            if (oldGo == null && old is Component c && c != null)
            {
                oldGo = c.gameObject;
            }
            GameObject newGo = value as GameObject;
            if (newGo == null && value is Component v && v != null)
            {
                newGo = v.gameObject;
            }
            if (oldGo != null && oldGo.placeholder && oldGo.transform.parent == owner.transform && oldGo != newGo)
            {
                UnityEngine.Object.DestroyImmediate(oldGo);
            }
        }
    }
}
