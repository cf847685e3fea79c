namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class TableLogicEvent
    {
        public const int OnMemberSwapCardsEnd = 800001453;
        public const int selectCardHintOk = 800001454;
    }
}
