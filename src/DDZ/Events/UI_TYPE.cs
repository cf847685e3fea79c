namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class UI_TYPE
    {
        public const int ActivitySigninBox = 300601;
        public const int IOSSubscribeActivity = 800001491;
        public const int SubscribeReceiveSucc = 800001492;
    }
}
