/*
 * Supplies CDN download URLs for YooAsset. An instance joins a fixed main or fallback base URL to
 * a file name with a slash. The static helpers build those base URLs by concatenating
 * Global.cdnUrl1 or Global.cdnUrl2, Global.cdnVer and a folder chosen by the running platform. The
 * zip helper uses the same layout with a _dif suffix on the folder. Platforms not listed throw
 * NotImplementedException carrying the platform name.
 */
using UnityEngine;
using YooAsset;
using Fish;

/// <summary>
/// 资源文件托管查询服务类
/// </summary>
public class HostRemoteServices : IRemoteServices
{
    private readonly string _mainURL;
    private readonly string _fallbackURL;

    public HostRemoteServices(string mainURL, string fallbackURL)
    {
        _mainURL = mainURL;
        _fallbackURL = fallbackURL;
    }
    /// <summary>
    /// With _mainURL "A" and fileName "f.bundle" the result is "A/f.bundle"; no slash is trimmed or
    /// added beyond the one between.
    /// </summary>
    public string GetRemoteMainURL(string fileName)
    {
		return $"{_mainURL}/{fileName}";
    }
    public string GetRemoteFallbackURL(string fileName)
    {
        return $"{_fallbackURL}/{fileName}";
    }

    public static string GetHostServerURL()
    {
        // cdnVer follows cdnUrl1 with no separator added, then a slash; with cdnUrl1 "U" and
        // cdnVer "V", Android gives "UV/android".
        string resOtherUrl = Global.cdnUrl1 + Global.cdnVer + "/";
        if (Application.platform == RuntimePlatform.Android)
        {
            return resOtherUrl + "android";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return resOtherUrl + "ios";
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return resOtherUrl + "windows";
        }
        // The Windows editor uses the windows folder, so editor runs fetch the Windows build of
        // the resources.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return resOtherUrl + "windows";
        }
        // Both the macOS player and the macOS editor are pointed at the android folder.
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            return resOtherUrl + "android";
        }
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return resOtherUrl + "android";
        }
        throw new System.NotImplementedException(Application.platform.ToString());
    }

    /// <summary>
    /// Same platform-to-folder mapping as GetHostServerURL, but rooted at Global.cdnUrl2.
    /// </summary>
    public static string GetHostServerFallbackURL()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return Global.cdnUrl2 + Global.cdnVer + "/android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Global.cdnUrl2 + Global.cdnVer + "/ios";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return Global.cdnUrl2 + Global.cdnVer + "/windows";
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return Global.cdnUrl2 + Global.cdnVer + "/windows";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            return Global.cdnUrl2 + Global.cdnVer + "/android";
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return Global.cdnUrl2 + Global.cdnVer + "/android";
        }
        else
        {
            throw new System.NotImplementedException(Application.platform.ToString());
        }
    }

    public static string GetZipServerURL()
    {
        // Same mapping rooted at cdnUrl1, with _dif appended to each folder name, e.g. Android
        // gives cdnUrl1 + cdnVer + "/android_dif".
        string resOtherUrl = Global.cdnUrl1 +Global.cdnVer + "/";
        if (Application.platform == RuntimePlatform.Android)
        {
            return resOtherUrl + "android_dif";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return resOtherUrl + "ios_dif";
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return resOtherUrl + "windows_dif";
        }
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return resOtherUrl + "windows_dif";
        }
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            return resOtherUrl + "android_dif";
        }
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return resOtherUrl + "android_dif";
        }
        throw new System.NotImplementedException(Application.platform.ToString());
    }
}
