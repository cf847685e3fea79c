namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIDDef
    {
        public const int AUTO_SHOW_CARDRECORDER = 3043;
        public const int BUY_ITEM_SUCCESS = 3055;
        public const int CARD_RECORDER_LEFT_COUNT_CHANGE = 3056;
        public const int MARKER_SHOW = 800000956;
        public const int OPEN_SHOW_CARD_RECORDER = 800000957;
        public const int RECORDER_DATAS = 3042;
    }
}
