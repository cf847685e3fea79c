namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EcmdType
    {
        public const int EndGame_CantAfford_Btn_Show_Chang = 4205;
        public const int EndGame_Click_Pass = 4204;
        public const int Mine_BackCardUpdate = 4206;
    }
}
