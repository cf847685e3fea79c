// Stand-in for UnityEngine.UISystemProfilerApi: profiler markers; no profiler runs.
namespace UnityEngine
{
    public static class UISystemProfilerApi
    {
        public enum SampleType { Layout, Render }
        public static void BeginSample(SampleType type) { }
        public static void EndSample(SampleType type) { }
        public static void AddMarker(string name, Object obj) { }
    }
}
