// Stand-in for NativeGallery: the device photo gallery. This machine has none: a pick gives no image (the callback
// gets null, as when the user cancels), a save reports failure, and LoadImageAtPath reads an image file.
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission { Denied = 0 }
    public delegate void MediaSaveCallback(bool success, string path);
    public delegate void MediaPickCallback(string path);

    public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*")
    {
        callback?.Invoke(null);
        return Permission.Denied;
    }
    public static Permission SaveVideoToGallery(string existingMediaPath, string album, string filename, MediaSaveCallback callback = null)
    {
        callback?.Invoke(false, null);
        return Permission.Denied;
    }

    public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true,
        bool generateMipmaps = true, bool linearColorSpace = false)
    {
        if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath)) return null;
        var texture = new Texture2D(2, 2);
        return texture.LoadImage(File.ReadAllBytes(imagePath)) ? texture : null;
    }
}
