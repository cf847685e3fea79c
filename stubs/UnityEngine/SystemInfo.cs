// Stand-in for UnityEngine.SystemInfo: this machine's description, read from the runtime.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; } = Environment.MachineName.GetHashCode().ToString("x8") + "-device";
        public static string deviceModel => "PC";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.VersionString;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int processorFrequency => 0;
        public static int graphicsMemorySize => 1024;
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
        public static int graphicsShaderLevel => 50;
        public static bool graphicsUVStartsAtTop => false;
        /// <summary>
        /// Says yes to every format, unlike Unity, which answers by what the graphics device
        /// supports.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
    }
}
