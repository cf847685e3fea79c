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
            public const int ClickStoreProductItem = 65407;
            public const int DDZMsgSCGem = 65408;
            public const int DRMsgSCShopProductsV2 = 65409;
        }
    }
}
