namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EEventType
    {
        public const int BankruptToLobby = 400301;
        public const int ClickWatchHide = 800000174;
        public const int EXIT_SUPER_GDGUIDE = 800000175;
        public const int HideGameProcessTip = 800000176;
        public const int OpenStorePanelInGameWithPage = 800000177;
        public const int OpenWatchHide = 4011;
        public const int ReconnectHttp = 800000178;
        public const int StartMatchTips = 800000179;
        public const int SwitchGameScene = 800000180;
        public const int TASKINGAME_REDPOINT_UPDATE = 800000181;
        public const int UPDATE_HALLTIPS = 800000182;
    }
}
