namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NetMsg
    {
        public const int CanjuHallInfo = 800001336;
        public const int CanjuLVsInfo = 800001337;
        public const int CanjuSingleHeartInfo = 800001338;
        public const int CanjuTableInfo = 800001339;
    }
}
