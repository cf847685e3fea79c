/*
 * Four response wrappers for the exchange store, one per request: all products, exchange records,
 * a single product, and the exchange itself. Each inherits BaseNetReadPackage and exposes its own
 * DDZ.UI payload type as result.
 */
using DDZ.UI;

namespace DDZ
{
    // 获取全部商品信息响应
    public class ExchangeStoreGetAllProductPackage : BaseNetReadPackage
    {
        public ExchangeStoreGetAllProductData result { get; set; }
    }

    // 获取兑换记录响应
    public class ExchangeStoreGetExshopRecordPackage : BaseNetReadPackage
    {
        public ExchangeStoreGetExshopRecordData result { get; set; }
    }

    // 获取单个商品信息响应
    public class ExchangeStoreGetProductPackage : BaseNetReadPackage
    {
        public ExchangeStoreGetProductData result { get; set; }
    }

    // 兑换响应
    public class ExchangeStoreExchangePackage : BaseNetReadPackage
    {
        public ExchangeStoreExchangeResult result { get; set; }
    }
}
