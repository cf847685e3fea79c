namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NetMsg
    {
        public const int CanjuHallInfo = 40304;
        public const int CanjuLVsInfo = 40303;
        public const int CanjuSingleHeartInfo = 800001338;
        public const int CanjuTableInfo = 40300;
    }
}
