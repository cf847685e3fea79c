/*
 * Data types with properties only and no logic. GoodComment groups a reward flag with store,
 * skip-type, button, title and tip strings plus ccrc, and FiveStarRewardActionVo extends
 * BaseSendActionVo with a ccrc string.
 */
namespace DDZ
{
    public class GoodComment
    {
        public bool haveRewards { get; set; }
        public string appStore { get; set; }
        public string skipType { get; set; }
        public string leftButton { get; set; }
        public string rightButton { get; set; }
        public string improveTitle { get; set; }
        public string improveTips { get; set; }
        public string rewardTips { get; set; }
        
        public string ccrc { get; set; }
    }

    public class FiveStarRewardActionVo : BaseSendActionVo
    {
        public string ccrc { get; set; }
    }
}
