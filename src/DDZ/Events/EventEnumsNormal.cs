namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventEnumsNormal
    {
        public const int RESTORE_BUY_PROP_RESPONSE = 1303;
        public const int UI_PAY_SUCCESS = 30210;
        public const int UPDATE_USER_DATA = 800000728;
    }
}
