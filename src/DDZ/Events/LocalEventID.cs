namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class LocalEventID
    {
        public const int EVENT_DDZ_BASE_CARD_ANI_END = 65406;
        public const int EVENT_DDZ_HAND_CARD_CLICK_GO_TO_END = 4204;
    }
}
