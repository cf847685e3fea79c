namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class CommonEvent
    {
        public const int Calculate_Score = 4204;
        public const int GE_CantAffordBtn_Show_Change = 4205;
        public const int Poker_State_Changed = 800000032;
    }
}
