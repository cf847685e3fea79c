namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NotificationIDs
    {
        public const int GUIDE_BaseHideCardShow_Change = 20130;
        public const int GUIDE_NEWGAME_START = 1311;
        public const int GUIDE_QUICK_START_ERROR = 1312;
        public const int GUIDE_RESELECT_CARDS = 4202;
        public const int GUIDE_SKIP_OP = 4201;
        public const int GUIDE_TABLE_SUPEI_TABLE_RESULT = 800001370;
        public const int GUIDE_overReady_CLEAR_PLAYEDCARDS = 60001;
        public const int RADAR_EMPTY = 49020;
        public const int REFRASH_BUYCOIN_TABLEVIEW = 20302;
        public const int SNIPER_ANCHOR_GAME_RESULT = 49004;
        public const int SNIPER_ANCHOR_MATCH_RESULT = 49003;
        public const int SNIPER_ANCHOR_PLAY_SNIPER_EFFECT = 49005;
        public const int UPDATE_DECORATION_EVENT = 12008;
        public const int USER_ATTRIBUTE_CHANGED = 1100;
    }
}
