// Stand-in for Vuplex.WebView.PlainWebView.
using System;

namespace Vuplex.WebView
{
    internal sealed class PlainWebView : IWebView
    {
        public event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;
        public event EventHandler<UrlChangedEventArgs> UrlChanged;
        public string Url { get; private set; }
        /// <summary>
        /// This raises all three events before it returns, while Vuplex's web views raise them
        /// later, as the page loads.
        /// </summary>
        public void LoadUrl(string url)
        {
            Url = url;
            UnityEngine.Debug.Log("WebView: " + url + " (no browser engine)");
            LoadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(ProgressChangeType.Started, 0f));
            UrlChanged?.Invoke(this, new UrlChangedEventArgs(url));
            LoadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(ProgressChangeType.Finished, 1f));
        }
        public void Reload() => LoadUrl(Url);
    }
}
