namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZCanjuEventName
    {
        public const int EnableMainRhythm = 800000046;
        public const int ResetStartBtn = 800000047;
    }
}
