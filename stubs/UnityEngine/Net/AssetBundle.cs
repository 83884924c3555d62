// Stand-in for Unity's UnityEngine.AssetBundle: reads the stand-in bundle format (a zip of name.txt / name.png / name.json entries, see AssetBundleFormat).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private readonly Dictionary<string, List<Entry>> entries = new Dictionary<string, List<Entry>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Object> loaded = new List<Object>();
        private bool unloaded;

        private AssetBundle(string name)
        {
            this.name = name;
        }

        /// <summary>A bundle read from a zip; null (with an error logged, as the engine does) when the data is no bundle.</summary>
        internal static AssetBundle FromBytes(byte[] data, string address)
        {
            var path = address ?? string.Empty;
            var query = path.IndexOf('?');
            if (query >= 0)
            {
                path = path.Substring(0, query);
            }
            var bundle = new AssetBundle(Path.GetFileName(path));
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(data, false), ZipArchiveMode.Read))
                {
                    foreach (var zipEntry in zip.Entries)
                    {
                        if (zipEntry.FullName.EndsWith("/", StringComparison.Ordinal))
                        {
                            continue;
                        }
                        var bytes = new byte[zipEntry.Length];
                        using (var stream = zipEntry.Open())
                        {
                            var read = 0;
                            while (read < bytes.Length)
                            {
                                var n = stream.Read(bytes, read, bytes.Length - read);
                                if (n <= 0)
                                {
                                    break;
                                }
                                read += n;
                            }
                        }
                        var fileName = Path.GetFileName(zipEntry.FullName);
                        var entry = new Entry(Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName).ToLowerInvariant(), bytes);
                        List<Entry> list;
                        if (!bundle.entries.TryGetValue(entry.Name, out list))
                        {
                            list = new List<Entry>();
                            bundle.entries.Add(entry.Name, list);
                        }
                        list.Add(entry);
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The AssetBundle '" + address + "' can't be loaded because it was not built with the right version or build target.");
                return null;
            }
            return bundle;
        }

        public Object LoadAsset(string name)
        {
            return Load(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return Load(name, typeof(T)) as T;
        }

        /// <summary>Unloads the bundle; with true also destroys every asset loaded from it.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloaded)
            {
                return;
            }
            unloaded = true;
            if (unloadAllLoadedObjects)
            {
                foreach (var asset in loaded)
                {
                    if (asset)
                    {
                        DestroyImmediate(asset);
                    }
                }
            }
            loaded.Clear();
            DestroyImmediate(this);
        }

        private Object Load(string assetName, Type type)
        {
            if (unloaded)
            {
                Debug.LogError("AssetBundle.LoadAsset: the bundle " + name + " was unloaded");
                return null;
            }
            List<Entry> list;
            if (assetName == null || !entries.TryGetValue(Path.GetFileNameWithoutExtension(assetName), out list))
            {
                return null;
            }
            foreach (var entry in list)
            {
                if (!type.IsAssignableFrom(entry.AssetType))
                {
                    continue;
                }
                if (entry.Asset == null)
                {
                    entry.Asset = AssetBundleFormat.Build(entry.Name, entry.Extension, entry.Bytes, this);
                    if (entry.Asset != null)
                    {
                        loaded.Add(entry.Asset);
                    }
                }
                if (entry.Asset)
                {
                    return entry.Asset;
                }
            }
            return null;
        }

        /// <summary>Finds a texture entry of this bundle by name (used by the hierarchy builder).</summary>
        internal Texture2D LoadTexture(string textureName)
        {
            return Load(textureName, typeof(Texture2D)) as Texture2D;
        }

        private sealed class Entry
        {
            public readonly string Name;
            public readonly string Extension;
            public readonly byte[] Bytes;
            public Object Asset;

            public Entry(string name, string extension, byte[] bytes)
            {
                Name = name;
                Extension = extension;
                Bytes = bytes;
            }

            public Type AssetType
            {
                get { return AssetBundleFormat.AssetType(Extension); }
            }
        }
    }
}
