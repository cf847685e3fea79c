namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MessageType
    {
        public const int MessageType_BuySuccess = 30210;
        public const int MessageType_CancleChargeing = 5121;
        public const int MessageType_ConfirmChargeing = 5122;
        public const int MessageType_CurrencyChange = 1100;
        public const int S2C_BuyResult = 1303;
    }
}
