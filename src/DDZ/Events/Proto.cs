namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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
