// Stand-in for Unity's UnityEngine.Caching: the asset bundle cache of WWW.LoadFromCacheOrDownload, kept in memory by address and version.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Caching
    {
        private static readonly Dictionary<string, byte[]> Entries = new Dictionary<string, byte[]>();

        /// <summary>Bytes held by the cache.</summary>
        public static long spaceOccupied
        {
            get
            {
                lock (Entries)
                {
                    long sum = 0;
                    foreach (var data in Entries.Values)
                    {
                        sum += data.Length;
                    }
                    return sum;
                }
            }
        }

        public static bool ClearCache()
        {
            lock (Entries)
            {
                Entries.Clear();
            }
            return true;
        }

        internal static byte[] Find(string url, int version)
        {
            lock (Entries)
            {
                byte[] data;
                return Entries.TryGetValue(Key(url, version), out data) ? data : null;
            }
        }

        internal static void Store(string url, int version, byte[] data)
        {
            lock (Entries)
            {
                Entries[Key(url, version)] = data;
            }
        }

        private static string Key(string url, int version)
        {
            return version + " " + url;
        }
    }
}
