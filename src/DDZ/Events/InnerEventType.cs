namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class InnerEventType
    {
        public const int BANKRUPT_TO_LOBBY = 400301;
        public const int GAME_TABLE_SHOW_DISCOUNT_CARD_PAGE = 800001260;
        public const int HALL_STATE_SELECT_XXGAME_ROOM = 800001261;
        public const int HIDE_SECONDARY_UI = 800001262;
        public const int KDP_ITEM_UPDATE = 4011;
        public const int SHOW_STOERE_SEL_ITEM = 800001263;
    }
}
