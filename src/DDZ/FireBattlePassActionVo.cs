/*
 * Two BaseSendActionVo subclasses: one carries a reward index and column index, the other an exp
 * count and a diamond count.
 */
namespace DDZ
{
    public class FireBattlePassGetSingleRewardActionVo : BaseSendActionVo
    {
        public int index { get; set; }
        public int colIndex { get; set; }
    }
    
    public class FireBattlePassBuyExpActionVo:BaseSendActionVo
    {
        public int expCount { get; set; }
        public int diamondCount { get; set; }
    }
}
