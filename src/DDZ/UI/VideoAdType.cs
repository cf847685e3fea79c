namespace DDZ.UI
{
    /// <summary>
    /// Ad slot ids that a view reports to GAHelper.TrackAdboxClick.
    /// </summary>
    public enum VideoAdType
    {
        pushcoin,
    }
}
