namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EGlobalEvent
    {
        public const int NetCancelChargeing = 5121;
        public const int NetConfirmChargeing = 5122;
        public const int PayOrderFail = 1303;
        public const int PayOrderSuccess = 30210;
        public const int ReviveFree = 800000205;
        public const int UpdateUserDataInfo = 800000206;
    }
}
