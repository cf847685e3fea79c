// Stand-in for Vuplex.WebView.UrlChangedEventArgs.
using System;

namespace Vuplex.WebView
{
    public class UrlChangedEventArgs : EventArgs
    {
        public UrlChangedEventArgs(string url) { Url = url; }
        public string Url { get; }
    }
}
