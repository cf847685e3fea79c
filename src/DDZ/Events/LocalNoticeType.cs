namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LocalNoticeType
    {
        public const int UI_PAY_CANCEL_BY_USER = 5121;
        public const int UI_UPDATE_USER_DATA = 800001274;
    }
}
