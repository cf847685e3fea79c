namespace DDZ
{
    /** 产品确认 主要用于使用道具前的验证 */
    public class ProductCheckVo : BaseSendActionVo
    {
        /// <summary>
        /// 产品购买数量
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 产品id
        /// </summary>
        public string productId { get; set; }
    }
}
