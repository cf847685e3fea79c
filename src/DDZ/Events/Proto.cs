namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Proto
    {
        public static class GameMsgCode
        {
            public const int ClickStoreProductItem = 800001420;
            public const int DDZMsgSCGem = 800001421;
            public const int DRMsgSCShopProductsV2 = 800001422;
        }
    }
}
