/*
 * Request carrying the id of one supply pass product.
 */
namespace DDZ
{
    public class DragonPalaceSupplyProductInfoVo : BaseSendActionVo
    {
        public string productId { get; set; }
    }
}
