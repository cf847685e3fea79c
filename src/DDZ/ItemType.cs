namespace DDZ
{
    /// <summary>
    /// Event ids the store sends after a delivered purchase, in the one int space all events share: a
    /// keep-win-streak purchase is the settlement views' pay-success event, a purchase for the special
    /// settlement reward asks that view to claim it.
    /// </summary>
    public static class ItemType
    {
        public const int KeepWinPaySuccess = 800000857;
        public const int SJSettlePaySuccess = 800001111;
        public const int RetItemDelivery = 800001703;
    }
}
