// Stand-in for UniWebView: a native web view. There is no browser here: it keeps the URL and shown state, and the
// close and message events come only from the page, which never runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);

    public event ShouldCloseDelegate OnShouldClose;
    public event MessageReceivedDelegate OnMessageReceived;
    public event PageFinishedDelegate OnPageFinished;

    public string Url { get; private set; }
    public bool Shown { get; private set; }
    public UniWebViewEmbeddedToolbar EmbeddedToolbar { get; } = new UniWebViewEmbeddedToolbar();

    public void Load(string url)
    {
        Url = url;
        Debug.Log("UniWebView: " + url + " (no browser)");
        OnPageFinished?.Invoke(this, 200, url);
    }
    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Shown = true;
        completionHandler?.Invoke();
        return true;
    }
    public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Shown = false;
        completionHandler?.Invoke();
        return true;
    }
    public void SetBackButtonEnabled(bool enabled) { }
    public void SetShowSpinnerWhileLoading(bool flag) { }
    public void SetToolbarDoneButtonText(string text) => EmbeddedToolbar.SetDoneButtonText(text);
    /// <summary>The close button of the web view: asks OnShouldClose, and closes if allowed.</summary>
    public void Close()
    {
        if (OnShouldClose == null || OnShouldClose(this)) Destroy(this);
    }
    internal void Receive(UniWebViewMessage message) => OnMessageReceived?.Invoke(this, message);
}

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

public struct UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage)
    {
        RawMessage = rawMessage;
        var uri = new Uri(rawMessage);
        Scheme = uri.Scheme;
        Path = uri.AbsolutePath.Trim('/');
        Args = new Dictionary<string, string>();
        foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            Args[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
        }
    }
    public string RawMessage { get; }
    public string Scheme { get; }
    public string Path { get; }
    public Dictionary<string, string> Args { get; }
}

public class UniWebViewEmbeddedToolbar
{
    public bool IsShown { get; private set; }
    public string GoBackText { get; private set; } = "<";
    public string GoForwardText { get; private set; } = ">";
    public string DoneText { get; private set; } = "Done";
    public void Show() => IsShown = true;
    public void Hide() => IsShown = false;
    public void SetGoBackButtonText(string text) => GoBackText = text;
    public void SetGoForwardButtonText(string text) => GoForwardText = text;
    public void SetDoneButtonText(string text) => DoneText = text;
}

public static class UniWebViewHelper
{
    public static string StreamingAssetURLForPath(string path) => "file://" + System.IO.Path.Combine(Application.streamingAssetsPath, path);
}
