// Stand-in for Vuplex.WebView.ProgressChangedEventArgs.
using System;

namespace Vuplex.WebView
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(ProgressChangeType type, float progress) { Type = type; Progress = progress; }
        public ProgressChangeType Type { get; }
        public float Progress { get; }
    }
}
