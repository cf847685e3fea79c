namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class CMD_KINDID_DDZ_PlayerAsset
    {
        public const int CMD_DDZ_SC_DAILY_PRODUCT_BUY_SUCCESS = 30210;
    }
}
