/*
 * Season title reward data: UserTitleInfoVo wraps a Result holding the season picture, its index
 * and a list of RewardInfo, each a list of Reward items with an h5url.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UserTitleInfoVo
    {
        public Result result { get; set; }
    }

    public class Reward
    {
        /// <summary>
        /// pic_yuan is a public field while the other members are properties; count is a long.
        /// </summary>
        public string pic_yuan;
        public long count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
        public string picUrl { get; set; }
        public string name { get; set; }
        public int decorationTabId { get; set; }
        public int itemType { get; set; }
        public int removed { get; set; }
        public string fullType { get; set; }
    }

    public class RewardInfo
    {
        public List<Reward> rewards { get; set; }
        public string h5url { get; set; }
    }

    public class Result
    {
        public string seasonPic { get; set; }
        public int seasonIndex { get; set; }
        public List<RewardInfo> rewardInfo { get; set; }
    }
}
