/*
 * Action payload built on BaseSendActionVo, carrying a level and a string flag.
 */
namespace DDZ
{
    public class DoushenGetSingleRewardActionVo : BaseSendActionVo
    {
        public int level { get; set; } //当前等级
        public string flag { get; set; } // 1是免费，2是豆神学院. 3自选礼包
    }
}
