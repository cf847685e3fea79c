namespace DDZ.UI
{
    /// <summary>
    /// Layer names as UIResAttribute takes them: the names of the UILayers layers.
    /// </summary>
    public static class UILayerNames
    {
        public const string TopLayerName = nameof(UILayers.TopLayer);
    }
}
