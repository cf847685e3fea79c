namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventEnumsNormal
    {
        public const int RESTORE_BUY_PROP_RESPONSE = 1303;
        public const int UI_PAY_SUCCESS = 30210;
        public const int UPDATE_USER_DATA = 1100;
    }
}
