using System;

namespace DDZ.UI
{
    /// <summary>
    /// The kind of layer a window opens in, and whether it is kept when closed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UILayerAttribute : Attribute
    {
        public UILayerKind Kind { get; }
        public bool IsResident { get; }

        public UILayerAttribute(UILayerKind kind, bool isResident)
        {
            Kind = kind;
            IsResident = isResident;
        }
    }
}
