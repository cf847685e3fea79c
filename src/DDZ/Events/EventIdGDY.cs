namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventIdGDY
    {
        public const int GDY_EVENT_ID_SELECT_CARD_COMPLETE = 800001046;
    }
}
