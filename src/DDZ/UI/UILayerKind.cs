namespace DDZ.UI
{
    /// <summary>
    /// The kind of layer a window asks for in UILayerAttribute.
    /// </summary>
    public enum UILayerKind
    {
        kPopup,
    }
}
