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

    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(ProgressChangeType type, float progress) { Type = type; Progress = progress; }
        public ProgressChangeType Type { get; }
        public float Progress { get; }
    }

    public enum ProgressChangeType { Started, Updated, Finished, Failed }

    public class UrlChangedEventArgs : EventArgs
    {
        public UrlChangedEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    internal sealed class PlainWebView : IWebView
    {
        public event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;
        public event EventHandler<UrlChangedEventArgs> UrlChanged;
        public string Url { get; private set; }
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
