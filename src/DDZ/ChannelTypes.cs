namespace DDZ
{
    /// <summary>
    /// Release channels, named as AppInfoManager.GetChannelName() returns them.
    /// </summary>
    public enum ChannelTypes
    {
        XIAOMI,
    }
}
