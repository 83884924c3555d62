// Stand-in for Unity's UnityEngine.PlayerPrefs: int/float/string keys kept in <NURIE_DATA>/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // The file's shape: one map per value type; a key lives in one map only.
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly object gate = new object();
        private static Store store;
        private static string storePath;
        private static bool dirty;

        static PlayerPrefs()
        {
            System.AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (gate)
            {
                int v;
                return Current().ints.TryGetValue(key, out v) ? v : defaultValue;
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            lock (gate)
            {
                float v;
                return Current().floats.TryGetValue(key, out v) ? v : defaultValue;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (gate)
            {
                string v;
                return Current().strings.TryGetValue(key, out v) ? v : defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (gate)
            {
                Remove(key);
                Current().ints[key] = value;
                dirty = true;
            }
        }

        public static void SetString(string key, string value)
        {
            lock (gate)
            {
                Remove(key);
                Current().strings[key] = value;
                dirty = true;
            }
        }

        private static void Save()
        {
            lock (gate)
            {
                if (store != null && dirty)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(storePath));
                    string tmp = storePath + ".tmp";
                    File.WriteAllText(tmp, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
                    File.Move(tmp, storePath, true);
                }
                dirty = false;
            }
        }

        /// <summary>Writes changes to disk; called at the end of every frame (Input.NextFrame) and at exit.</summary>
        internal static void FlushIfDirty()
        {
            if (dirty)
            {
                Save();
            }
        }

        private static void Remove(string key)
        {
            Store s = Current();
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
        }

        // The store for the current NURIE_DATA folder; a changed folder flushes the old one and loads the new.
        private static Store Current()
        {
            string path = Application.persistentDataPath + "/playerprefs.json";
            if (store != null && path == storePath)
            {
                return store;
            }
            if (store != null)
            {
                Save();
            }
            store = null;
            if (File.Exists(path))
            {
                try
                {
                    store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
                }
                catch (JsonException)
                {
                    Debug.LogWarning("PlayerPrefs: unreadable " + path + ", starting empty");
                }
            }
            store = store ?? new Store();
            storePath = path;
            dirty = false;
            return store;
        }
    }
}
