namespace DDZ
{
    /// <summary>
    /// StoreBuy is 0 and therefore the value of any unassigned field.
    /// </summary>
    public enum CountBuyType
    {
        StoreBuy = 0, // 商城购买
        ExchangeBuy = 1,// 兑换购买
        Diamond2Coin = 2,  // 钻石兑换三百万
    }
}
