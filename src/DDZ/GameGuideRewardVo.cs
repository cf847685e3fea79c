/*
 * Guide reward request that carries one int targetIndex beyond the base fields.
 */
namespace DDZ
{
    public class GameGuideRewardVo : BaseSendActionVo
    {
        /// <summary>
        /// 目标下标
        /// </summary>
        public int targetIndex { get; set; }
    }
}
