namespace DDZ.UI
{
    /// <summary>
    /// Where the table shop is asked from (DiscountStoreMgr.SendGetTableBuyItemsInfo's
    /// needProduct): the tables' top bars send 1.
    /// </summary>
    public static class SceneType
    {
        public const int Table = 1;
    }
}
