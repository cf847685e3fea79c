using System;

namespace DDZ.UI
{
    /// <summary>
    /// Marks a window that covers the whole screen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FullScreenUIAttribute : Attribute
    {
        public bool IsFullScreen;

        public FullScreenUIAttribute(bool IsFullScreen)
        {
            this.IsFullScreen = IsFullScreen;
        }
    }
}
