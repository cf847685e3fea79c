namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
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
