/*
 * Season rank data: the segment, star progress, rank, season and issue numbers, and reward
 * descriptions. Most numbers are nullable, so a missing value stays null rather than becoming 0.
 * The two total counts are plain ints that default to 0. SeasonReward ties reward displays and
 * CommonReward lists to a list of segment ints.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class SegmentInfoVo
    {
        //段位(赛季头衔下标值)
        public int? segment { get; set; }

        //当前星星数
        public int? currentStar { get; set; }

        //一个新段位需要的总星星数
        public int? totalStar { get; set; }

        //上局加的星星数
        public int? stars { get; set; }

        //玩家排名
        public int? rank { get; set; }

        //赛季次数
        public int? seasonNum { get; set; }
        //期次
        public int? issueNum { get; set; }
        //开始时间
        public string starTime { get; set; }
        //结束时间
        public string endTime { get; set; }
        //是否有奖池资源
        public bool? hasPoolReward { get; set; }
        //总共玩的局数
        public int totalPlayCount { get; set; }
        //总共胜利的局数
        public int totalWinCount { get; set; }
        //赛季头部关卡奖池奖励描述
        public MainPicture mainPicture { get; set; }
        /// <summary>
        /// A second picture pair of the same MainPicture type as mainPicture.
        /// </summary>
        public MainPicture mainPicture2 { get; set; }

        public List<SeasonReward> seasonRewards { get; set; }

    }

	/// <summary>
	/// 赛季头部关卡奖池奖励描述
	/// </summary>
	public class MainPicture
    {
        public string poolPic { get; set; }
        public string  seasonPic { get; set; }
    }

	/// <summary>
	/// 赛季头衔奖励 
	/// </summary>
	public class SeasonReward
	{
	    public string h5url { get; set; }
	    public List<RewardShow> rewardShow { get; set; }
	    public List<CommonReward> rewards { get; set; }
	    public List<int> segments { get; set; }
	    public string title { get; set; }
	}

    public class RewardShow
    {
        public string desc { get; set; }
        public string url { get; set;}
    }
}
