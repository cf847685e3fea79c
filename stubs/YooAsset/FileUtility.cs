// Stand-in for YooAsset.FileUtility: file-system helpers.
using System.IO;

namespace YooAsset
{
    public static class FileUtility
    {
        /// <summary>Creates the folder that the file path lies in.</summary>
        public static void CreateFileDirectory(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        }

        public static long GetFileSize(string filePath) => new FileInfo(filePath).Length;
    }
}
