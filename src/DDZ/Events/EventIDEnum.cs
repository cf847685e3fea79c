namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIDEnum
    {
        public const int CloseAllWindowTabView = 800000965;
        public const int EVENT_FIREBASE_FUB = 800000966;
        public const int EVENT_ONEPURCHASE_INIT = 800000967;
        public const int EVENT_ONEPURCHASE_SDK_PAY_RESULT = 800000968;
        public const int GetRoomConfigInfo = 800000969;
        public const int ONE_PURCHASE_CLOSED = 800000970;
        public const int PlayNoviceBGM = 800000971;
        public const int SAChange = 800000972;
    }
}
