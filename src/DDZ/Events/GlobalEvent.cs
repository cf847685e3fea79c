namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GlobalEvent
    {
        public const int CaishenGuideFinished311 = 800001248;
        public const int EnterScene = 800001249;
        public const int MyDecorationUpdate = 4206;
        public const int PersonalInfoViewRefreshEvent = 800001250;
        public const int PersonalInfoViewRequestEvent = 800001251;
        public const int TriggerCaishenGuideComment311 = 800001252;
        public const int UserInfoGetted = 800001253;
    }
}
