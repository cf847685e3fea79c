namespace DDZ.UI
{
    /// <summary>
    /// The state the double-landlord table hands its top, bottom and tip views when it opens, numbered
    /// as the classic table passes them at the same spot: 10 not started, 99 in the match queue.
    /// </summary>
    public enum DLJingdianTableStatus
    {
        DLJDTABLE_NOSTART = 10,
        DLJDTABLE_PLAYING = 99,
    }
}
