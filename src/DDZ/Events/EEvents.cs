namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EEvents
    {
        public const int CLOSE_ALL_POPUPS_EVENT = 800000183;
        public const int DataEvent = 800000184;
        public const int ZNDFW_TURINTABLE_PLAY_LINGQUAN = 800000185;
        public const int ZNDFW_TURNABLE_UPDATE_TURNTABLE_REWARD = 800000186;
        public const int ZNDFW_UPDATE_TASK_DETAIL_INFO = 401157;
        public const int ZNDFW_UPDATE_USER_OPERATE_STATE = 800000118;
    }
}
