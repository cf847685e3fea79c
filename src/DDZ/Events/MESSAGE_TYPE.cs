namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MESSAGE_TYPE
    {
        public const int EVT_CLOSE_BLINDBOX_SEND_GIFT = 800001300;
        public const int EVT_RES_TRUNTABLE_CONFIG = 800001301;
        public const int NEW_ID_Http_FAILURE = 5121;
        public const int NTC_PAY_SYSTEM = 1303;
        public const int RSP_INGAME_BUY_PRODUCT = 30210;
    }
}
