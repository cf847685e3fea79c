namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventEnumsPopUps
    {
        public const int UI_MANAGER_CHARGETIP_CANCLE = 5121;
        public const int UI_MANAGER_CHARGETIP_CONFIRM = 5122;
    }
}
