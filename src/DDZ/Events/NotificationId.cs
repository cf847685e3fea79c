namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NotificationId
    {
        public const int SERVER_SHUTDOWN_CHANGE = 800001371;
        public const int SHARKCHARGE_CLICK_MID_WINDOW_CANCEL = 800001372;
        public const int SHARKCHARGE_CLICK_MID_WINDOW_CONTINUE = 800001373;
        public const int UI_1V1_GuanzhuSucceed = 800001374;
    }
}
