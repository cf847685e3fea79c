namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Notifi
    {
        public const int EnterObClearTable = 40924;
        public const int HintWinningHandFinish = 800001365;
        public const int LeaveObResetTable = 40925;
        public const int NeedToRefreshEnergy = 800000920;
        public const int OpenRecommentAfterLine = 150007;
        public const int PressMask = 800001368;
        public const int UILayerClickEnd = 150001;
    }
}
