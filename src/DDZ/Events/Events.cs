namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Events
    {
        public const int EnterRoomQueue = 401106;
        public const int EvGetDiZhuScoreNotify = 20302;
        public const int RecoverBgm_EVENT = 3047;
        public const int UICloseAllMessage = 40004;

        public static class Game
        {
            public const int DecorationRefreshListView = 800001711;
            public const int ScenceStoreItemClick = 800000029;
        }

        public static class RedPoint
        {
            public const int refreshPackRed = 800000376;
        }
    }
}
