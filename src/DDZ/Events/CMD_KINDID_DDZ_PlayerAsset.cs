namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class CMD_KINDID_DDZ_PlayerAsset
    {
        public const int CMD_DDZ_SC_DAILY_PRODUCT_BUY_SUCCESS = 30210;
    }
}
