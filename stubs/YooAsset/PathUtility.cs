// Stand-in for YooAsset.PathUtility: path helpers with forward slashes.
namespace YooAsset
{
    public static class PathUtility
    {
        public static string Combine(string path1, string path2) => System.IO.Path.Combine(path1, path2).Replace('\\', '/');
    }
}
