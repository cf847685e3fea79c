namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NetMsg
    {
        public const int CanjuHallInfo = 800001336;
        public const int CanjuLVsInfo = 800001337;
        public const int CanjuSingleHeartInfo = 800001338;
        public const int CanjuTableInfo = 800001339;
    }
}
