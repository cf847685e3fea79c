/*
 * Feature switches that the lobby data carries as HallInfoVo.switchConf. Most are int flags.
 * fankuiclosed is a public field rather than a property, guandanDesc and shareswitchpic are
 * strings, and fullPay is a bool.
 */
namespace DDZ.UI
{
    public class SwitchConf
    {        
        //吐槽是否可用
        public int fankuiclosed;

        public int showMjIcon { get; set; }
        /* 捕鱼相关配置  */
        //当前配置捕鱼是否可用
        public int showFishIcon { get; set; }

        public int fishOpenGameNum { get; set; }
        
        //实名认证开关 
        public int showVerifySwitch { get; set; }

        public int subscription { get; set; }

        /// <summary>
        /// totalVerifySwitch sits alongside showVerifySwitch and chargeVerifySwitch as a separate
        /// int; none of the three is derived from another.
        /// </summary>
        public int totalVerifySwitch { get; set; }
        //首充次充实名认证开关
        public int chargeVerifySwitch { get; set; }
        //豪礼赛转盘开关
        public int tableRedPacket {get; set; }
        //过滤机器人开关
        public int noAutoFish {get; set; }

        public int openturntable {get; set; }



        public int nofriendsroom { get; set; }
        
        //捕鱼游戏开放
        public int fish_farmclosed { get; set; }
        //通用分享图
        public string shareswitchpic { get; set; }
        //广告模块封锁
        public int adclosed { get; set; }
        //直播间开关
        public int showLiveIcon { get; set; }  
        public int isStreamer { get; set; }
        //禁用改名
        public int changeNameEntryClosed { get; set; }

        //服务器配置：得到新手引导首次清空table筹码开关状态值
        public int newHeadSwitch { get; set; }

        //捕鱼当前配置活动开关
        public int fishaction {get; set; }

        //免费看视频开关
        public int adaction { get; set; }

        /// <summary>
        /// 掼蛋弹窗
        /// </summary>
        public string guandanDesc { get; set; }

        /// <summary>
        /// 玩家取得破产资格是否需要满足全额支付，true走支付优化逻辑
        /// </summary>
        public bool fullPay { get; set; }
    }
}
