namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventCenterEnum
    {
        public const int BigbangLeaveTable = 800000287;
        public const int ErDouLeaveTable = 800000288;
        public const int HomepageGuideJiesuanFinished = 800000289;
        public const int JDLeaveTable = 800000290;
        public const int LobbyEnterBtnClick = 20011203;
        public const int LobbyEnterFreshFc = 800001389;
        public const int LobbyEnterRefreshUI = 800000292;
        public const int NettyEventSnipingStart = 800000293;
        public const int NettyEventSnipingStatus = 49017;
        public const int Normal4LeaveTable = 800000295;
        public const int PDKLeaveTable = 800000296;
        public const int RequestTargetInfoFinish = 800000297;
        public const int S2C_CHAT_IN_TABLE = 3090;
        public const int ShareTableTip = 3093;
        public const int XLJiesuanClose = 800000299;
        public const int XLLeaveTable = 800000300;
    }
}
