namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NotificationId
    {
        public const int SERVER_SHUTDOWN_CHANGE = 800001371;
        public const int SHARKCHARGE_CLICK_MID_WINDOW_CANCEL = 800001372;
        public const int SHARKCHARGE_CLICK_MID_WINDOW_CONTINUE = 800001373;
        public const int UI_1V1_GuanzhuSucceed = 800001374;
    }
}
