using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Share settings for one spot; the int flags hold 0 or 1 even where their notes say true or
    /// false.
    /// </summary>
    public class HallShare3Share
    {
        /* 分享积分ID */
        public int pointId = 0;
        /* 是否有图标位置 */
        public string whereToReward;
        /* 是否免疫失败提示 false否 1 是 */
        public int isShareFailTip = 0;
        /* 是否有分享链接限制 true有 false无 */
        public int isShareLimiting = 0;
        /* 分享渠道 true 分享所有渠道 false 分享微信qq */
        public bool shareGroupAll;
        /* 分享 ID */
        public int shareId = 0;
        /* 分享标题 */
        public string title;
        /* 分享内容 */
        public string content = "";
        /* 分享图片 */
        public string pic;
        /* 分享链接 */
        public string linkage;
        /* 礼包类型 1 三天 2 七天 */
        public int flagId = 0;
        /* 剩余礼包数 */
        public int remRewardCount = 0;
        /* 礼包总数 */
        public int totalRewardCount = 0;
        /* 倍率 */
        public int multiple = 0;
        /* 奖励 */
        public List<CommonReward> rewards;
    }

    /// <summary>
    /// Share data looked up by the icon spot it belongs to.
    /// </summary>
    public class GetBurialSharePackage
    {
        /* 分享图标位置*/
        public string burialId;
        /* 分享数据*/
        public HallShare3Share share;
    }

    /// <summary>
    /// Share reward result; multiple is kept apart from the reward counts.
    /// </summary>
    public class GetShareRewardPackage
    {
        /* 积分ID */
        public int pointId = 0;
        /* 奖励 */
        public List<CommonReward> rewards;
        /* 倍率 */
        public int multiple = 0;
    }
}
