namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class QuickEvent
    {
        public const int AIHELPAS_WINDOWS_CLOSE = 800001431;
        public const int DEBUG_NEWCOMER_GUIDE_ACT_ADD_CUR_SCORE = 400412;
        public const int QE_ON_NEWCOMER_GUIDE_ITEM_CLICKED = 400415;
        public const int QE_UPDATE_NEWCOMER_GUIDE_ACT_FLY_SCORE_END = 400414;
        public const int QE_UPDATE_NEWCOMER_GUIDE_ACT_POINT_REWARD = 400411;
        public const int QE_UPDATE_NEWCOMER_GUIDE_ACT_TASK = 400410;
    }
}
