namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZPushNotifyType
    {
        public const int BindRedUpdated = 42000;
        public const int PUSH_NOTIFY_GF_FUNCTION = 20011203;
        public const int UpdateRuChangKaViewRed = 71001;
        public const int UserDataUpdated = 1100;
    }
}
