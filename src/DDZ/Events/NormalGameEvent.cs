namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NormalGameEvent
    {
        public const int OnCrushBlockChange = 800001344;
        public const int ReceiveAcUCollection = 800000239;
        public const int ReceiveAcUCollectionTabInfo = 800000238;
        public const int ReceiveCrushWestRoadClick = 800001347;
        public const int ReceiveCrushWestRoadClickNoITemCount = 800001348;
        public const int ReceiveCrushWestRoadCollect = 800001349;
        public const int ReceiveCrushWestRoadInfo = 800001350;
        public const int ReceiveCrushWestRoadItem = 800001351;
        public const int ReceiveDiceBaseInfo = 800001352;
        public const int ReceiveDiceGamePlay = 800001353;
    }
}
