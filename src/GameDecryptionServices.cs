/*
 * Decryption hooks for YooAsset bundles. File loads start 32 bytes into the file, stream loads go
 * through BundleStream so bytes are XORed with its KEY, and memory loads throw.
 */
using System.IO;
using UnityEngine;
using YooAsset;

/// <summary>
/// 资源文件解密流
/// </summary>
public class GameDecryptionServices : IDecryptionServices
{
    public ulong LoadFromFileOffset(DecryptFileInfo fileInfo)
    {
        return 32;
    }

    public byte[] LoadFromMemory(DecryptFileInfo fileInfo)
    {
        throw new System.NotImplementedException();
    }
    public Stream LoadFromStream(DecryptFileInfo fileInfo)
    {
        BundleStream bundleStream = new BundleStream(fileInfo.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        return bundleStream;
    }
    public uint GetManagedReadBufferSize()
    {
        return 2048;
    }
}
