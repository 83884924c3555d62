// Stand-in for Unity's UnityEngine.Application, SystemLanguage, RuntimePlatform and NetworkReachability: folders from NURIE_DATA/NURIE_ASSETS, device facts set by the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
        Hungarian = 18,
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        /// <summary>URLs the game asked to open, in order (nothing is opened).</summary>
        internal static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>How often the game asked to quit (the process goes on).</summary>
        internal static int QuitCount;

        // Device facts; the host or a test may change them.
        internal static string Version = "2.2.8";
        internal static SystemLanguage Language = SystemLanguage.Japanese;
        internal static RuntimePlatform Platform = RuntimePlatform.Android;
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
        public static RuntimePlatform platform { get { return Platform; } }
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
            QuitCount++;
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
