// Stand-in for Unity's UnityEngine.Resources: assets from <Application.dataPath>/Resources, blank placeholders for missing art, placeholder prefabs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Files under the Resources folder are read at call time; a missing sprite, prefab or other
    /// untyped asset falls back to Engine.BlankAsset or a placeholder prefab, where Unity returns
    /// null.
    /// </summary>
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };

        // Loading the same path twice gives the same object, as in Unity (the game compares sprites).
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Every PNG in Resources/<path>/ (a sheet's sprites given as files), else the single <path>.png.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Only .png files directly in the folder count, in ordinal name order, while Unity
            // returns every asset of type T at the path.
            List<T> found = new List<T>();
            string dir = FilePath(path);
            if (Directory.Exists(dir))
            {
                List<string> files = new List<string>(Directory.GetFiles(dir, "*.png"));
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    T asset = Load(path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(file), typeof(T)) as T;
                    if (asset != null)
                    {
                        found.Add(asset);
                    }
                }
            }
            else if (File.Exists(dir + ".png"))
            {
                T asset = Load(path, typeof(T)) as T;
                if (asset != null)
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The asset is loaded synchronously before the request is made, unlike Unity's
            // background load.
            return new ResourceRequest(Load(path, typeof(T)));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded here and the cache is kept.
            return new AsyncOperation(Time.frameCount);
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }

        private static string FilePath(string path)
        {
            return Path.Combine(Application.dataPath, "Resources", path);
        }

        private static string TextFile(string path)
        {
            string file = FilePath(path);
            foreach (string ext in TextExtensions)
            {
                if (File.Exists(file + ext))
                {
                    return file + ext;
                }
            }
            return null;
        }

        internal static Object Load(string path, Type type)
        {
            if (type == null)
            {
                // Untyped: a picture, else a text, else a prefab.
                type = File.Exists(FilePath(path) + ".png") ? typeof(Texture2D)
                    : TextFile(path) != null ? typeof(TextAsset) : typeof(GameObject);
            }
            string key = type.FullName + ":" + path;
            Object cached;
            if (cache.TryGetValue(key, out cached) && cached)
            {
                return cached;
            }
            Object loaded = Create(path, type);
            if (loaded != null)
            {
                cache[key] = loaded;
            }
            return loaded;
        }

        private static Object Create(string path, Type type)
        {
            string name = Path.GetFileName(path.TrimEnd('/'));
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                string file = FilePath(path) + ".png";
                if (!File.Exists(file))
                {
                    // A missing texture is null, as in Unity.
                    return null;
                }
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(File.ReadAllBytes(file));
                texture.name = name;
                return texture;
            }
            if (type == typeof(Sprite))
            {
                Texture2D texture = (Texture2D)Load(path, typeof(Texture2D));
                if (texture == null)
                {
                    return Engine.BlankAsset(typeof(Sprite), name);
                }
                Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (type == typeof(TextAsset))
            {
                // A missing text is null, as in Unity.
                string file = TextFile(path);
                return file == null ? null : new TextAsset(name, File.ReadAllBytes(file));
            }
            if (type == typeof(GameObject))
            {
                // The prefab: a placeholder asset named after the path's last part, with the game's component of that name.
                GameObject prefab = Engine.NewAsset(name);
                prefab.placeholder = true;
                Type component = Engine.FindGameType(name);
                if (component != null)
                {
                    Engine.AddSceneComponent(prefab, component);
                }
                return prefab;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = (GameObject)Load(path, typeof(GameObject));
                return prefab.GetComponent(type);
            }
            return Engine.BlankAsset(type, name);
        }
    }
}
