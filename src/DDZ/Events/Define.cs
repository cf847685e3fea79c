namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Define
    {
        // Seat positions as the table managers number them; the magic expressions key their seats by them.
        public const int MY_POS = 1001;
        public const int LEFT_POS = 1002;
        public const int RIGHT_POS = 1003;
        public const int OPPOSITE_POS = 1004;
        public static class Event
        {
            public const int AddHuoYue = 800000127;
            public const int ReceiveCautiDraw = 800000128;
            public const int RefreshCoin = 1100;
            public const int RefreshVipState = 400500;
            public const int RemainResChange = 402000;
            public const int ShowCustomTips = 800000129;
            public const int XianHeTurnTableGachaFail = 800000130;
            public const int XianHeTurnTableHunt = 800000131;
            public const int XianHeTurnTableRefresh = 800000132;
            public const int XianHeTurnTableResetButton = 401604;
        }
        public static class GameEvent
        {
            public const int CLOSE_GUIDE_EVENT = 150001;
        }
        public static class GuideEvents
        {
            public const int PLAY_GUIDE_POKER = 150002;
            public const int SELECT_GUIDE_CARDS = 150005;
        }
    }
}
