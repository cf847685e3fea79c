/*
 * Read-side data classes filled from network packages. The configuration package's result holds an
 * enabled flag, the user's rank info, the rule set, rank rewards with an image base URL,
 * settlement info and tip strings. The rule set lists grades, each with a score, pictures, a
 * reward list and a bundle string, plus parallel VIP score lists. Reward entries carry an item id,
 * count, picture, description and a source item. A second package wraps the settlement result.
 */
using DDZ.UI;
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 朕的荣耀配置信息
    /// </summary>
    public class GloryRoadConfigPackage: BaseNetReadPackage
    {
        public GloryRoadConfigResult result;
    }

    public class GloryRoadConfigResult
    {
        public int enabled;
        public GloryRoadRankInfo userInfo;
        public GloryRoadRuleInfo rule;
        public string rankRewardsBaseUrl;
        public List<GloryRoadRankReward> rankRewards;
        public GloryRoadSettleInfo settleInfo;
        public List<string> tips;
    }
    public class GloryRoadRuleInfo
    {
        public List<string> basicRule;
        public string gradesPicBaseUrl;
        public string gradesFloorPicBaseUrl;
        public List<GloryRoadGradeInfo> grades;
        public List<double> vipScore;
        public List<long> vipScoreLimit;
        public string bundleBaseUrl;
    }
    public class GloryRoadGradeInfo
    {
        public int grade;
        public string name;
        public long score;
        public string pic;
        public string floorPic;
        public List<GloryRoadRewardInfo> rewards;
        public string bundle;
    }
    public class GloryRoadRewardInfo
    {
        public string itemId;
        public long count;
        public string pic;
        public string desc;
        public Reward fromItem;
    }
    public class GloryRoadRankReward
    {
        public int rank;
        public List<GloryRoadRewardInfo> rewards;
    }

    public class GloryRoadSettleInfo
    {
        public string tip;

    }
    /// <summary>
    /// 朕的荣耀名次和结算信息
    /// </summary>
    public class GloryRoadJiesuanPackage:BaseNetReadPackage
    {
        public GloryRoadJiesuanResult result;
    }
}
