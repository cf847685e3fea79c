namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class TableLogicEvent
    {
        public const int OnMemberSwapCardsEnd = GameEvent.DISCARD_SHOW_ANI;
        public const int selectCardHintOk = GameEvent.CLICK_SelECT_TIPS;
    }
}
