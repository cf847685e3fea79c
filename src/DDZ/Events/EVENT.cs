namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EVENT
    {
        public const int EVT_SHOW_TASK_TIPS = 41920;
        public const int EVT_STOP_DOUBLE_GIFT_COUNT = 800000218;
        public const int RUCHANGKA_UPDATE = 3003;
    }

    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Event
    {
        public const int AllConfReceive = 800000233;
        public const int EVENT_PAY_FIRST_RECHARGE = 800000234;
        public const int EVENT_STORE_SET_TITLE = 800000235;
        public const int EVENT_USER_TOP_ASSETS = 1100;
        public const int NextCommonPatFace = 800000236;
    }
}
