namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Protocol
    {
        public const int LaiZi_SendDissolveRoom_60003 = 800001423;
        public const int Pdk_MingNum_210703 = 800001424;
    }
}
