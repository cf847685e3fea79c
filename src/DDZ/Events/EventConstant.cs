namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventConstant
    {
        public const int ChangeDownCardHideCardShowTDLZ = 20130;
        public const int DestroyTDLZRecorder = 800000411;
        public const int DismissTableLzPanel = 800000412;
        public const int PauseCountdown = 40004;
        public const int ReturnFakeTable = 20201;
        public const int SelectedPlayCardTDLZ = 20203;
        public const int SetBaseCardShow = 20131;
        public const int ShowScoreboardBtn = 20301;
        public const int ShowTableOtherPeopleInfo = 800000415;
        public const int TDLZAllCardsShow = 800000416;
        public const int UpdateMyBattleInfoDataPanel = 12008;
        public const int UpdateUserGold = 1100;
        public const int dismissMagicExpression = 800000417;
        public const int jinbibuzuClose = 60004;
        public const int reconnect2Lobby = 800000419;
        public const int startSupei = 800001106;
    }
}
