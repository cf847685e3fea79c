/*
 * Defines four request bodies: a product id, a lottery count, a role item id, and a store id
 * paired with a count.
 */
namespace DDZ
{
    public class LegendWishProductInfoActionVo : BaseSendActionVo
    {
        public string productId { get; set; }
    }

    public class LegendWishLotteryActionVo : BaseSendActionVo
    {
        public int count { get; set; }
    }

    public class LegendWishSelectRoleActionVo : BaseSendActionVo
    {
        public string roleItemId { get; set; }
    }

    public class LegendWishExchangeOneActionVo : BaseSendActionVo
    {
        public int storeId { get; set; }
        public int count { get; set; }
    }
}
