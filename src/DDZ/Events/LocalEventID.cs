namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LocalEventID
    {
        public const int EVENT_DDZ_BASE_CARD_ANI_END = 800001269;
        public const int EVENT_DDZ_HAND_CARD_CLICK_GO_TO_END = 4204;
    }
}
