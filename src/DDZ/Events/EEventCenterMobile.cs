namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EEventCenterMobile
    {
        public const int DACUIRSGIFTVIEW_CLOSE = 5121;
        public const int DACUIRSGIFTVIEW_CPMFIRM = 5122;
        public const int E_DacCardResurgenceGiftLocalPaySuccess = 30210;
        public const int RECEIVE_CONFIRMCHARGE = 1303;
        public const int STORE_PAYSUCCESS = 800000164;
        public const int USER_DATA_UPDATED = 1100;
    }
}
