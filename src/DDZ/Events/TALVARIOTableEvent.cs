namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class TALVARIOTableEvent
    {
        public const int ClearScorePanel = 800001442;
        public const int OnBuyCoinResult = 800001443;
        public const int OnGetScoreBoardInfo = 800001444;
        public const int OnStartNewGame = 1311;
    }
}
