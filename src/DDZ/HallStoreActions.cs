/*
 * Defines store and exchange request bodies, each deriving from BaseSendActionVo and holding one
 * to three fields.
 */
namespace DDZ
{
    /** 请求兑换界面 */
    public class StoreExchangeGetShelvesVo : BaseSendActionVo
    {
        public int personalClick { get; set; }
    }

    /** 请求支付 */
    public class BuyStoreVo : BaseSendActionVo
    {
        public string prodId { get; set; }
    }

    /** 兑换信息 */
    public class ExchangeItemsVo : BaseSendActionVo
    {
        /// <summary>
        /// Both ids are strings, so non-numeric values or leading zeros pass through as written.
        /// </summary>
        public string exchangeId { get; set; }
        public string actId { get; set; }
    }

    /** 查询支付方式信息 */
    public class StoreQuerypaymethodActionVo : BaseSendActionVo
    {
        /// <summary>
        /// This is a long, unlike the int chips in StoreQuerypaymethodChipActionVo, so amounts
        /// above 2,147,483,647 fit.
        /// </summary>
        public long diamonds { get; set; }  //钻石数量,暂定
        public string exchangeType { get; set; }    //兑换类型，暂定 paybythird
        public string exchangeInfo { get; set; }    //额外信息
    }

    /** 右侧道具说明 */
    public class StoreToolsRuleActionVo : BaseSendActionVo
    {
        public int userId { get; set; }
    }

    /** 购币 */
    public class StoreQuerypaymethodChipActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 筹码数量
        /// </summary>
        public int chips { get; set; }

        /// <summary>
        /// 兑换类型类型暂定 pay，兑换时有第三方支付和微心炸金花支付
        /// </summary>
        public string exchangeType { get; set; }
    }
}
