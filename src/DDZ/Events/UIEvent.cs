namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class UIEvent
    {
        public const int RefreshYueKaEvent = 800001462;
        public const int SNIPER_ANCHOR_GAME_RESULT = 49004;
        public const int SNIPER_ANCHOR_MATCH_RESULT = 49003;
        public const int SNIPER_ANCHOR_PLAY_SNIPER_EFFECT = 49005;
        public const int SNIPER_ANCHOR_SELECTABLE_EMPTY_TIP = 49020;
        public const int UICommonOperatorInfoUpLoadAndCacheData = 800001463;
        public const int UI_COMMON_FAIL_FINISH_ACTION = 800001464;
        public const int UpdateMyDecoration = 4206;
        public const int UpdateZhouyiInfo = 800001568;
        public const int sevenStarRateUpdate = 800001466;
    }
}
