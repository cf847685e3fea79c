// Stand-in for UnityEngine.QualitySettings: the settings kept as set.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() => level;
        /// <summary>
        /// The stub ignores applyExpensiveChanges and only stores the index.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
        public static float shadowDistance { get; set; } = 40f;
        public static float shadowNearPlaneOffset { get; set; } = 3f;
    }
}
