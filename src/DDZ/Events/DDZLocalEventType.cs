namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZLocalEventType
    {
        public const int ConfirmChargeing = 5122;
        public const int HandBuyResult = 1303;
        public const int chargeSuccessed = 30210;
    }
}
