namespace DDZ
{
    /// <summary>
    /// Event ids the plug-in loader sends through EventCenter while it unpacks and updates the
    /// card-game package; they continue the 8000015xx ids of UIEventType so that no other
    /// listener on the bus shares them.
    /// </summary>
    public static class Config
    {
        public enum EventCenter2Int
        {
            UnpackPlugin = 800001571,
            UpdateSpeed = 800001572,
            PluginUpdated = 800001573,
        }
    }
}
