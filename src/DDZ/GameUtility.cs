using System.IO;

namespace DDZ
{
    /// <summary>
    /// Directory helpers the plug-in loader uses on its download cache: delete a folder if it is
    /// there, empty one, and copy one folder's files and subfolders into another.
    /// </summary>
    public static class GameUtility
    {
        public static void SafeDeleteDir(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        public static void SafeClearDir(string path)
        {
            SafeDeleteDir(path);
            Directory.CreateDirectory(path);
        }

        public static void CopyDir(string sourcePath, string destPath, bool overwrite)
        {
            Directory.CreateDirectory(destPath);
            foreach (string file in Directory.GetFiles(sourcePath))
                File.Copy(file, Path.Combine(destPath, Path.GetFileName(file)), overwrite);
            foreach (string dir in Directory.GetDirectories(sourcePath))
                CopyDir(dir, Path.Combine(destPath, Path.GetFileName(dir)), overwrite);
        }
    }
}
