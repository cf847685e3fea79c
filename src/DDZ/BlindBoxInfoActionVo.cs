/*
 * Blind-box info request that carries a blindBoxType string plus a boolean refresh flag.
 */
namespace DDZ
{
    public class BlindBoxInfoActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 盲盒类型
        /// </summary>
        public string blindBoxType { get; set; }

        public bool refresh { get; set; }
    }
}
