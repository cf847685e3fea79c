namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class TALVARIOTableEvent
    {
        public const int ClearScorePanel = 800001442;
        public const int OnBuyCoinResult = 800001443;
        public const int OnGetScoreBoardInfo = 800001444;
        public const int OnStartNewGame = 1311;
    }
}
