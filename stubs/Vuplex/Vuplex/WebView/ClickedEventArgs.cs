// Stand-in for Vuplex.WebView.ClickedEventArgs.
using System;
using UnityEngine;

namespace Vuplex.WebView
{
    public class ClickedEventArgs : EventArgs
    {
        public ClickedEventArgs(Vector2 point) { Point = point; }
        public Vector2 Point { get; }
    }
}
