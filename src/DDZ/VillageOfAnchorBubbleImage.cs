namespace DDZ
{
    /// <summary>
    /// The bubble a village sheep shows, sent with the stop-collect event.
    /// </summary>
    public enum VillageOfAnchorBubbleImage
    {
        Collect,
    }
}
