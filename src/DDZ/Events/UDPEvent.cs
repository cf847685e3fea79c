namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class UDPEvent
    {
        public static class UIEvent
        {
            public const int NoticeFastPlayBtn = 800001458;
            public const int UI_11_SHOW_NEXT_CARD = 800001459;
            public const int UI_30_MY_UN_CATCH_UP = 800001460;
        }
    }
}
