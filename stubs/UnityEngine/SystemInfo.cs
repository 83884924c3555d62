// Stand-in for Unity's UnityEngine.SystemInfo, DeviceType and UnityEngine.Rendering.GraphicsDeviceType: facts of a headless device.
using System;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null = 4,
    }
}

namespace UnityEngine
{
    public enum DeviceType
    {
        Handheld = 1,
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Nurie host"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static GraphicsDeviceType graphicsDeviceType { get { return GraphicsDeviceType.Null; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static int maxTextureSize { get { return 8192; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static bool usesReversedZBuffer { get { return false; } }

        /// <summary>Memory available to the process, in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }
}
