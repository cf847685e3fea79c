namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class UI_TYPE
    {
        public const int ActivitySigninBox = 65410;
        public const int IOSSubscribeActivity = 65411;
        public const int SubscribeReceiveSucc = 65412;
    }
}
