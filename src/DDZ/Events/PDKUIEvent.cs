namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class PDKUIEvent
    {
        public const int PDK_GUIDE_SEND_CARDS = 800001418;
        public const int PDK_SETGUIDECARDS = 150005;
    }
}
