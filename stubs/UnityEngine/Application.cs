// Stand-in for Unity's UnityEngine.Application, SystemLanguage and NetworkReachability: folders from NURIE_DATA/NURIE_ASSETS, device facts set by the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Japanese = 22,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        /// <summary>URLs the game asked to open, in order (nothing is opened).</summary>
        internal static readonly List<string> OpenedUrls = new List<string>();

        // Device facts; the host or a test may change them.
        internal static string Version = "2.2.8";
        internal static SystemLanguage Language = SystemLanguage.Japanese;
        internal static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>NURIE_DATA, default &lt;cwd&gt;/.nurie/data (created when missing).</summary>
        public static string persistentDataPath { get { return Folder("NURIE_DATA", "data"); } }

        /// <summary>NURIE_ASSETS, default &lt;cwd&gt;/.nurie/assets (created when missing).</summary>
        public static string dataPath { get { return Folder("NURIE_ASSETS", "assets"); } }

        public static string temporaryCachePath
        {
            get
            {
                string path = persistentDataPath + "/cache";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version { get { return Version; } }
        public static SystemLanguage systemLanguage { get { return Language; } }
        public static NetworkReachability internetReachability { get { return Reachability; } }
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            lock (OpenedUrls)
            {
                OpenedUrls.Add(url);
            }
            Debug.Log("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            // The process goes on: the host decides when to end.
            Debug.Log("[Application] Quit");
        }

        private static string Folder(string variable, string fallback)
        {
            string path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Directory.GetCurrentDirectory(), ".nurie", fallback);
            }
            path = Path.GetFullPath(path).TrimEnd('/', '\\');
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
