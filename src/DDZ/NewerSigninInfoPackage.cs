/*
 * NewerSigninInfoPackage carries a NewerSigninInfoResult whose dailyRewardInfos list holds
 * NewerSigninInfoItem entries. The result keeps its flags as ints rather than bools, and hasCount
 * is a long.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class NewerSigninInfoPackage : BaseNetReadPackage
    {
        public NewerSigninInfoResult result { get; set; }

    }

    public class NewerSigninInfoResult
    {
        public string action { get; set; } // 操作指令
        public int gameId { get; set; } // 游戏id
        public string clientId { get; set; } // 用户客户端id
        public int userId { get; set; } // 用户id
        public int open { get; set; } // 是否新手签到1开启0关闭
        public List<string> extraRewardInfo { get; set; }
        public int curReward { get; set; }//领奖day
        public int rewardType { get; set; }//0不包含推广福利,1包含--前端不使用，已默认不包含推广福利
        public int leftTime { get; set; }//领奖剩余时间  秒
        public long hasCount { get; set; }//命运券个数
        public int showAd { get; set; }//是否显示广告
        public int buttonState { get; set; }//按钮状态 不用
        public int canEnterRoom { get; set; }//是否可以领取成功   能进场
        public string help { get; set; }
        public List<NewerSigninInfoItem> dailyRewardInfos { get; set; }

    }

    public class NewerSigninInfoItem
    {
        public string pic { get; set; }
        public long count { get; set; }
        public int state { get; set; }
        public int multiple { get; set; }
        /// <summary>
        /// An int flag rather than a bool, like the other state fields here.
        /// </summary>
        public int isSpecialReward { get; set; }
        public string countDesc { get; set; }
        public string countForVideoDesc { get; set; }
        
        /// <summary>
        /// Formats only count, state and multiple, for example count:100,state:1,multiple:2. pic,
        /// isSpecialReward and both description strings are left out.
        /// </summary>
        public override string ToString()
        {
            return $"count:{this.count},state:{this.state},multiple:{this.multiple}";
        }
    }
}
