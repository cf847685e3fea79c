using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 双蛋校园版本转盘请求响应数据包
    /// </summary>
    public class DualDanTurntableInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reply to the first turntable fetch. Null when the result key is missing.
        /// </summary>
        public DualDanTurntableInfo result { get; set; }
    }
    
    // 转盘信息，第一次拉取
    /// <summary>
    /// 双蛋校园版本转盘信息数据模型
    /// </summary>
    public class DualDanTurntableInfo
    {
        /// <summary>
        /// 请求是否成功
        /// true: 成功
        /// false: 失败
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// Null if absent. limit can carry -1, as noted below, but a missing key reads as 0.
        /// </summary>
        public string errMsg { get; set; }
        // 小奖池列表
        public List<RewardItem> supremeRewards { get; set; }
        //图标配置
        public List<DualDanTurntableIconInfo> iconInfo { get; set; }
        //“思考最终”奖励
        public List<long> raffleCount { get; set; }
        //“最终指针”图标
        public List<int> raffleIcon { get; set; }
        //当前指向图标
        public int pointer { get; set; }
        //商品信息
        public DualDanTurntableProduct product { get; set; }
        //每人每天最多领取售卖礼包，“-1”时跳转玩家为售卖限制，
        public int limit { get; set; }
        //是否还有礼包可售卖
        public int remainingItem { get; set; }
        //玩家当前累计输赢筹码值： 大于0则为盈利，小于0则为亏损
        public long totalChips { get; set; }
        //活动第几天
        public int first { get; set; }
        //离活动结束还有多长时间
        public long leftTime { get; set; }
        //周期标志
        public string periodId { get; set; }
    }
    
    /// <summary>
    /// 双蛋校园版本图标信息数据模型
    /// </summary>
    public class DualDanTurntableIconInfo
    {
        /// <summary>
        /// id reads 0 and name reads null when their keys are missing.
        /// </summary>
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Null, not empty, when the key is missing.
        /// </summary>
        public List<RewardItem> rewards { get; set; }
        /// <summary>
        /// 图标显示：0：灰色，1：金色，2：玫红色
        /// </summary>
        public int state { get; set; }
    }
    
    /// <summary>
    /// 双蛋校园版本商品信息数据模型
    /// </summary>
    public class DualDanTurntableProduct
    {
        // 商品ID
        public string productId { get; set; }
        // 商品名称
        public string name { get; set; }
        // 商品价格
        public int price { get; set; }
        // 图片(对应当前语言文件名)
        public string pic { get; set; }
        /// <summary>
        /// A list of Reward, unlike the RewardItem lists on the icon and turntable models.
        /// </summary>
        public List<Reward> items { get; set; }
        // 购买类型 today, 今日可购买(默认值), any, 设置为天数时0-8, 代表当前与当天开始日的相对天数
        public string buyType { get; set; }
        // 购买限制次数
        public int buyLimit { get; set; }
        // 剩余可购买数量
        public int remain { get; set; }
        // 客户端字段
        public DualDanTurntableClientParams clientParams { get; set; }
    }

    /// <summary>
    /// 客户端字段
    /// </summary>
    public class DualDanTurntableClientParams
    {
        // 原商品ID
        public string originalPrice { get; set; }
    }
    
    // 转盘返回信息：第二次拉取和抽奖返回此信息
    
    /// <summary>
    /// 双蛋校园版本转盘响应数据包
    /// </summary>
    public class DualDanTurntableRewardPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Returned by the second fetch and by each draw. Null if result is absent.
        /// </summary>
        public DualDanTurntableReward result { get; set; }
    }
    /// <summary>
    /// 双蛋校园版本转盘信息数据模型
    /// </summary>
    public class DualDanTurntableReward
    {
        /// <summary>
        /// 请求是否成功
        /// true: 成功
        /// false: 失败
        /// </summary>
        public bool isOk { get; set; }

        /// <summary>
        /// Null if absent. newIcon then reads 0, which is outside the 1, 2 and -1 it documents, and
        /// supreme, keep and stop also read 0.
        /// </summary>
        public string errMsg { get; set; }
        //1:大奖（按顺序：第一次、第三次 大奖）， 0：非大奖
        public int supreme { get; set; }
        //1:解锁新的图标， 2：解锁全部图标，失败返回-1
        public int newIcon { get; set; }
        //重置了次数，库存不足默认次数
        public int remainingItem { get; set; }
        //指向图标
        public int pointer { get; set; }
        //“思考最终”奖励
        public List<int> raffleIcon { get; set; }
        //奖励列表
        public List<RewardItem> rewards { get; set; }
        //玩家当前累计输赢筹码值： 大于0则为盈利，小于0则为亏损
        public long totalChips { get; set; }
        //是否升级, 可用终极造作先抛出等级升级弹窗
        public bool levelUp { get; set; }
        //是否帮助升级
        public bool userLevelUp { get; set; }
        //抽到新图标后的奖励
        public List<RewardItem> iconRewards { get; set; }
        //中途放弃，0：否， 1：是
        public int keep { get; set; }
        //最终奖励， 长度1-5，0为空，n为索引值，5为最终
        public List<RewardItem> finalRewards { get; set; }
        //停留在该图标-回到起点，0-8，绿色图标能中止玩家转盘
        public int stop { get; set; }
        //大奖
        public List<RewardItem> supremeRewards { get; set; }
        //活动第几天
        public int first { get; set; }
    }
}
