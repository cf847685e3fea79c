namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LocalMessageId
    {
        public const int LocalMessagePeakMatchSendGift = 800001271;
        public const int LocalMessageRankList = 800001272;
        public const int LocalMessageRankListNextPage = 800001273;
    }
}
