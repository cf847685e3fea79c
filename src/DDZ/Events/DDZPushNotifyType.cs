namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZPushNotifyType
    {
        public const int BindRedUpdated = 42000;
        public const int PUSH_NOTIFY_GF_FUNCTION = 71200;
        public const int UpdateRuChangKaViewRed = 71001;
        public const int UserDataUpdated = 1100;
    }
}
