namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class LocalNoticeType
    {
        public const int UI_PAY_CANCEL_BY_USER = 5121;
        public const int UI_UPDATE_USER_DATA = 1100;
    }
}
