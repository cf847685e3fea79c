namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Notifi
    {
        public const int EnterObClearTable = 40924;
        public const int HintWinningHandFinish = 800001365;
        public const int LeaveObResetTable = 40925;
        public const int NeedToRefreshEnergy = 800001366;
        public const int OpenRecommentAfterLine = 800001367;
        public const int PressMask = 800001368;
        public const int UILayerClickEnd = 800001369;
    }
}
