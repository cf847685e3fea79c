namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MSDKEvent
    {
        public const int PLAY_VOICE = 800001309;
    }
}
