/*
 * Reply shapes for the ad lottery. AdLotteryInfoPackage wraps a result whose info holds the button
 * switch, title animation urls, free and remaining times, the prize list and the scrolling LED
 * lines. AdLotteryRewardsPackage wraps the rewards granted by one draw. Every member is a get/set
 * property, unlike the plain fields used by most other reply types in this code.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace DDZ
{
    public class AdLotteryInfoPackage : BaseNetReadPackage
    {
        public AdLotteryInfoResult result { set; get; }
    }
    public class AdLotteryInfoResult
    {
        public string action { set; get; }

        public int userId { set; get; }

        public string clientId { set; get; }

        public AdLotteryInfo info { set; get; }
    }
    public class AdLotteryInfo
    {
        //开关（根据开关确定幸运夺宝按钮是否显示）
        public int @switch { set; get; }
        //子标题动图
        public string subTitleUrl { set; get; }
        //限量单位标题动图
        public string limitTitleUrl { set; get; }
        //限量单位图标动图
        public string limitShowUrl { set; get; }
        //免费次数
        public int freeTimes { set; get; }
        //剩余次数
        public int remainTimes { set; get; }
        //奖品列表
        public List<AdLotteryRewards> rewards { set; get; }
        //跑灯
        public List<GetAdLotteryLed> led { set; get; }
    }

    public class GetAdLotteryLed
    {
        //名字
        public string name { set; get; }
        //描述信息
        public string desc { set; get; }
        //限量数量
        public int count { set; get; }
    }
    /// <summary>
    /// A prize shown in the list; besides the fields of AdLotteryReward it carries a unit and a
    /// limit for physical prizes.
    /// </summary>
    public class AdLotteryRewards
    {
        //限量单位数量
        public int count { set; get; }
        //道具ID
        public string itemId { set; get; }
        //名字
        public string desc { set; get; }
        //图片
        public string pic { set; get; }
        //单位
        public string unit { set; get; }
        //实物奖品限额
        public int limit { set; get; }
    }

    public class AdLotteryRewardsPackage : BaseNetReadPackage
    {
        public AdLotteryRewardsResult result { set; get; }
    }
    public class AdLotteryRewardsResult
    {
        public List<AdLotteryReward> rewards { set; get; }
    }
    /// <summary>
    /// One prize granted by a draw, with the same fields as AdLotteryRewards minus unit and limit.
    /// </summary>
    public class AdLotteryReward
    {
        //限量单位数量
        public int count { set; get; }
        //道具ID
        public string itemId { set; get; }
        //名字
        public string desc { set; get; }
        //图片
        public string pic { set; get; }
    }
}
