namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ECT
    {
        public const int FreeRewardWatchAD = 1307;
        public const int SFR2Info = 800000137;
    }
}
