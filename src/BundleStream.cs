/*
 * Opens a file whose Read XORs each byte it returns with KEY, so bundle bytes come back restored
 * as they stream.
 */
using System.IO;
using UnityEngine;
using YooAsset;

public class BundleStream : FileStream
{
    public const byte KEY = 64;
    public BundleStream(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode, access, share)
    {
    }
 
    public BundleStream(string path, FileMode mode) : base(path, mode)
    {

    }
    public override int Read(byte[] array, int offset, int count)
    {
        var index = base.Read(array, offset, count);
        // Only the bytes read this call are changed; at end of file index is zero and the buffer
        // stays untouched.
        for (int i = offset; i < offset + index; i++)
        {
            array[i] ^= KEY;
        }
        return index;
    }
}
