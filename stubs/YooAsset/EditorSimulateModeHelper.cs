// Stand-in for YooAsset.EditorSimulateModeHelper: the path of a simulated build's manifest.
namespace YooAsset
{
    public static class EditorSimulateModeHelper
    {
        public static string SimulateBuild(string packageName) => $"Simulate/{packageName}/PackageManifest_{packageName}.bytes";
    }
}
