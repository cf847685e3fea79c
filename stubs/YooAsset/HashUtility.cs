// Stand-in for YooAsset.HashUtility: file hashes.
using System;
using System.IO;
using System.Security.Cryptography;

namespace YooAsset
{
    public static class HashUtility
    {
        public static string FileMD5(string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
                return Convert.ToHexString(MD5.HashData(stream)).ToLowerInvariant();
        }
    }
}
