// Stand-in for Vuplex's IWebView, and the plain web view that keeps the URL it is told to load.
using System;

namespace Vuplex.WebView
{
    public interface IWebView
    {
        event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;
        event EventHandler<UrlChangedEventArgs> UrlChanged;
        string Url { get; }
        void LoadUrl(string url);
        void Reload();
    }
}
