namespace DDZ.UI
{
    /// <summary>
    /// Layer names as UIResAttribute names them; each is the Name of a layer in UILayers.
    /// </summary>
    public static class UILayerNames
    {
        public const string TopLayerName = nameof(UILayers.TopLayer);
    }
}
