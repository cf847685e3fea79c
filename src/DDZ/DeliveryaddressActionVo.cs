/*
 * Address request body holding three int region ids for province, city and town.
 */
namespace DDZ
{
    /** 填写收货地址 - 省市区 */
    public class DeliveryaddressActionVo : BaseSendActionVo
    {
        public int provinceId { get; set; }
        public int cityId { get; set; }
        public int townId { get; set; }
    }
}
