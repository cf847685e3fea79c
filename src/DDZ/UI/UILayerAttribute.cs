using System;

namespace DDZ.UI
{
    /// <summary>
    /// Declares the layer kind of a window and whether it hides the windows below it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UILayerAttribute : Attribute
    {
        public UILayerKind Kind;
        public bool HideOthers;

        public UILayerAttribute(UILayerKind Kind, bool HideOthers)
        {
            this.Kind = Kind;
            this.HideOthers = HideOthers;
        }
    }
}
