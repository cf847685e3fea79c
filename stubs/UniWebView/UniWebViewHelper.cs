// Stand-in for UniWebViewHelper.
using UnityEngine;

public static class UniWebViewHelper
{
    /// <summary>
    /// This always builds a file URL under the streaming assets folder, while UniWebView uses its
    /// own asset URL form on Android.
    /// </summary>
    public static string StreamingAssetURLForPath(string path) => "file://" + System.IO.Path.Combine(Application.streamingAssetsPath, path);
}
