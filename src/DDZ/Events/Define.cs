namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Define
    {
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
            public const int CLOSE_GUIDE_EVENT = 800000133;
        }
        public static class GuideEvents
        {
            public const int PLAY_GUIDE_POKER = 800000134;
            public const int SELECT_GUIDE_CARDS = 800000135;
        }
    }
}
