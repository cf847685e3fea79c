namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Protocol
    {
        public const int LaiZi_SendDissolveRoom_60003 = 800001423;
        public const int Pdk_MingNum_210703 = 800001424;
    }
}
