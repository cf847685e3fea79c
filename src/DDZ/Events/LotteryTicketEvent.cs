namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LotteryTicketEvent
    {
        public const int EP_ExitGoFastTable = 800001299;
    }
}
