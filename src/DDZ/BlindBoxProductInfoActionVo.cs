/*
 * Blind-box product request whose only added field is the string productId.
 */
namespace DDZ
{
    public class BlindBoxProductInfoActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 产品包id
        /// </summary>
        public string productId { get; set; }
    }
}
