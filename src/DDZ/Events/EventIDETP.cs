namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventIDETP
    {
        public const int EnterObClearTable = 40924;
        public const int LeaveObResetTable = 40925;
        public const int MirrorAnimEnd = 71501;
        public const int OnRecvServerData = 800000961;
        public const int TableClickBack = 800000962;
        public const int TableClickBackSuper = 800000963;
        public const int XLOnClickBackButton = 40910;
    }
}
