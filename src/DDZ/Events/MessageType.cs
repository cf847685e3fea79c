namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MessageType
    {
        public const int MessageType_BuySuccess = 30210;
        public const int MessageType_CancleChargeing = 5121;
        public const int MessageType_ConfirmChargeing = 5122;
        public const int MessageType_CurrencyChange = 800001317;
        public const int S2C_BuyResult = 1303;
    }
}
