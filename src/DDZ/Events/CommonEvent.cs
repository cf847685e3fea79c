namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class CommonEvent
    {
        public const int Calculate_Score = 4204;
        public const int GE_CantAffordBtn_Show_Change = 4205;
        public const int Poker_State_Changed = 800000032;
    }
}
