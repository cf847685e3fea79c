namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ALL_EVENT_ID
    {
        public const int CHANGE_DUAL_DAN_GiFT_ROLE = 800000000;
        public const int CHANGE_WINDOW = 800000001;
        public const int OPEN_CHARGE_CHARACTER_GIFT_DETAIL = 800000002;
        public const int REFRESH_CHARGE_CHARACTER_ACTIVITY = 800000003;
        public const int REFRESH_CHARGE_VIP = 400500;
        public const int RESET_BUBBLE_TIP = 800000004;
    }
}
