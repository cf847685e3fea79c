namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EEventCenterMobile
    {
        public const int DACUIRSGIFTVIEW_CLOSE = 5121;
        public const int DACUIRSGIFTVIEW_CPMFIRM = 5122;
        public const int E_DacCardResurgenceGiftLocalPaySuccess = 30210;
        public const int RECEIVE_CONFIRMCHARGE = 1303;
        public const int STORE_PAYSUCCESS = 800000164;
        public const int USER_DATA_UPDATED = 800000165;
    }
}
