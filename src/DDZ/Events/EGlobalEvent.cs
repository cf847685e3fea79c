namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EGlobalEvent
    {
        public const int NetCancelChargeing = 5121;
        public const int NetConfirmChargeing = 5122;
        public const int PayOrderFail = 1303;
        public const int PayOrderSuccess = 30210;
        public const int ReviveFree = 800000205;
        public const int UpdateUserDataInfo = 1100;
    }
}
