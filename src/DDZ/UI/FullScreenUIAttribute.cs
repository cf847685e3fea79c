using System;

namespace DDZ.UI
{
    /// <summary>
    /// Marks whether a window covers the whole screen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FullScreenUIAttribute : Attribute
    {
        public bool IsFullScreen { get; }

        public FullScreenUIAttribute(bool isFullScreen)
        {
            IsFullScreen = isFullScreen;
        }
    }
}
