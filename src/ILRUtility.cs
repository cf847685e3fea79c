/*
 * Static helpers that other code can call directly: one saves a video through NativeGallery, and
 * one copies a streaming asset into a sandbox path once.
 */
using UnityEngine;
using System;
using Fish;
using System.IO;

/// <summary>
/// 热更工程代码可以调用这个类
/// 比如FOrm广告运行在Framework工程，而非热更代码工程，但是需要在广告播放过程中保存视频到相册，则需要添加如下方法，否则会提示： NativeGallery未定义
/// </summary>
public static class ILRUtility
{
    public static int SaveVideoToGallery(string filePath, string album, string fileName, Action<bool, string> callback)
    {
        // The lambda hands success and path on to callback. The value NativeGallery returns is
        // cast to int for the caller.
        return (int)NativeGallery.SaveVideoToGallery(filePath, album, fileName, (bool success, string path) =>
        {
            callback.Invoke(success, path); 
        });
    }

    /// <summary>
    /// 从Streaming路径文件拷贝到沙盒路径，如果沙盒已经存在这个文件，则不再拷贝
    /// </summary>
    /// <param name="streammingFileName">源Streaming路径文件</param>
    /// <param name="destFilePath">目标沙盒路径文件</param>
    /// <returns></returns>
    public static bool CopyStreammingFileToSandbox(string streammingFileName, string destFilePath)
    {
        // An existing destination counts as success and is never overwritten, so an old copy stays
        // in place until something deletes it.
        if (File.Exists(destFilePath))
            return true;

        byte[] bytes = Framework4Unity.Instance.sdkInterface.readAssetFile(streammingFileName);
        // A null or zero-length read counts as failure. Nothing is written, an error is logged and
        // false is returned.
        if (bytes != null && bytes.Length > 0)
        {
            File.WriteAllBytes(destFilePath, bytes);
            Debug.Log("Succeed copy streamming asset file : " + streammingFileName);
            return true;
        }
        Debug.LogError("Failed copy streamming asset file : " + streammingFileName);
        return false;
    }
}
