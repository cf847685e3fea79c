namespace DDZ
{
    /// <summary>
    /// Why a table asks DiscountStoreMgr.SendGetTableBuyItemsInfo for its buy items; a restart asks with 1,
    /// the needProduct that the other tables pass.
    /// </summary>
    public static class DiscountPopType
    {
        public const int Restart = 1;
    }
}
