/*
 * Plain data holders for the card-marker (记牌器) messages: the two remaining counts, the pair of
 * offers shown in the card-marker window, and the results of buying or exchanging.
 * CardMarkerShowInfo holds a left and a right CardMarkerInfo, and each of those pairs a type
 * string with an exchange item and a product. None of these classes has logic or validation, so
 * any field may be null or zero when a value is absent.
 */
namespace DDZ.UI
{
    /// <summary>
    /// 记牌器状态响应
    /// </summary>
    public class GetCardMarkerCountVo
    {
        /// <summary>
        /// cardNote and cardNoteByTimes are two separate counters. The buy and exchange results
        /// below carry both of them again, so either response can refresh the count state.
        /// </summary>
        public int cardNote { get; set; }
        public int cardNoteByTimes { get; set; }
    }


    /// <summary>
    /// 展示记牌器界面响应
    /// </summary>
    public class ShowCardMarkerVo
    {
        public CardMarkerShowInfo showInfo { get; set; }
    }

    /// <summary>
    /// 记牌器两种状态
    /// </summary>
    public class CardMarkerShowInfo
    {
        public CardMarkerInfo cardMarkerLeft { get; set; }
        public CardMarkerInfo cardMarkerRight { get; set; }
    }
    /// <summary>
    /// 记牌器类型的show信息
    /// </summary>
    public class CardMarkerInfo
    {
        /// <summary>
        /// type is a free string, and nothing here checks it against exchangeItem or productInfo;
        /// either object may be null.
        /// </summary>
        public string type { get; set; }
        public ExchangeItem exchangeItem { get; set; }
        public ProductInfo productInfo { get; set; }
    }
    /// <summary>
    /// 记牌器类型的ExchangeItem
    /// </summary>
    public class ExchangeItem
    {
        public string exchangeId { get; set; }
        public string displayName { get; set; }
        public string desc { get; set; }
        public StoreCost cost { get; set; }
        public string pic { get; set; }
    }
    public class Cost
    {
        public string itemId { get; set; }
        public int count { get; set; }
    }
    /// <summary>
    /// 记牌器类型的ProductInfo
    /// </summary>
    public class ProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// price is a string, so any numeric use of it needs parsing first.
        /// </summary>
        public string price { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string productId { get; set; }
        public string prodName { get; set; }
        public string buy_type { get; set; }
        public ProductInfoCost cost { get; set; }
    }
    public class ProductInfoCost
    {
        public string itemId { get; set; }
        public int count { get; set; }
    }
    public class DiamondProduct
    {
        public string id { get; set; }
        public string name { get; set; }
        public string price { get; set; }
    }

    public class BuyCardMarkerVo
    {
        /// <summary>
        /// buySucceed reports the outcome. errmsg and desc are separate text fields.
        /// </summary>
        public bool buySucceed { get; set; }
        public string desc { get; set; }
        public int cardNote { get; set; }
        public int cardNoteByTimes { get; set; }
        public string errmsg { get; set; }
    }

    public class ExchangeCardMarkerVo
    {
        public string desc { get; set; }
        public int count { get; set; }
        public int cardNote { get; set; }
        public int cardNoteByTimes { get; set; }
        /// <summary>
        /// code and info carry the exchange status. count is a separate field from the two
        /// counters.
        /// </summary>
        public int code { get; set; }
        public string info { get; set; }
    }
}
