using System;

namespace DDZ
{
    /// <summary>
    /// Compares dotted version strings ("1.2.3"): missing or non-numeric parts count as 0.
    /// </summary>
    public static class BuildUtils
    {
        /// <summary>
        /// True when the remote version is newer in its first two parts (major and minor), the
        /// change that asks for a new install without the server forcing it.
        /// </summary>
        public static bool CheckIsNewVersion(string localVersion, string remoteVersion)
        {
            return Compare(remoteVersion, localVersion, 2) > 0;
        }

        /// <summary>True when the remote version is newer in any part.</summary>
        public static bool CheckIsNewVersionFull(string localVersion, string remoteVersion)
        {
            return Compare(remoteVersion, localVersion, int.MaxValue) > 0;
        }

        /// <summary>True when newVersion is newer than oldVersion in any part (the new one comes first).</summary>
        public static bool CheckIsNewVersion2(string newVersion, string oldVersion)
        {
            return Compare(newVersion, oldVersion, int.MaxValue) > 0;
        }

        private static int Compare(string a, string b, int parts)
        {
            string[] pa = (a ?? "").Split('.');
            string[] pb = (b ?? "").Split('.');
            int n = Math.Min(Math.Max(pa.Length, pb.Length), parts);
            for (int i = 0; i < n; i++)
            {
                int va = i < pa.Length && int.TryParse(pa[i].Trim(), out int x) ? x : 0;
                int vb = i < pb.Length && int.TryParse(pb[i].Trim(), out int y) ? y : 0;
                if (va != vb)
                {
                    return va.CompareTo(vb);
                }
            }
            return 0;
        }
    }
}
