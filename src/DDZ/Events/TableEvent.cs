namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class TableEvent
    {
        public const int DefendingAnchorReturnLobby = 800001448;
        public const int EVT_GAME_WIN = 800001449;
        public const int Event_Table_UseStyle = 4206;
        public const int OnRefreshWaitingTeamState = 180052;
        public const int OnUpdateMyDecoration = 4206;
        public const int tableMyselfMsgParamInBomb = 800001450;
        public const int updataMyPlayerHeadTitle = 800001451;
    }
}
