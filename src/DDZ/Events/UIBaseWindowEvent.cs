namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class UIBaseWindowEvent
    {
        public const int UI_PAY_BUY_RESULT = 30210;
        public const int UI_PAY_CANCEL_BY_USER = 5121;
        public const int UI_PAY_QUERY_SUCC_SHOW_STORE = 5122;
        public const int UPDATE_USER_DATA = 800001461;
    }
}
