// Stand-in for UniWebView: a native web view. There is no browser here: it keeps the URL and shown state, and the
// close and message events come only from the page, which never runs.
using System;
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
    public void SetBackButtonEnabled(bool enabled) { }
    public void SetShowSpinnerWhileLoading(bool flag) { }
    public void SetToolbarDoneButtonText(string text) => EmbeddedToolbar.SetDoneButtonText(text);
}
