using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 全民炼丹主界面响应信息
    /// </summary>
    public class FKLianDanMainPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the reply has no result key. Success comes through the string msg, not an isOk
        /// flag. productInfo reuses DualDanTurntableProduct, so changing that class changes this
        /// reply too. tenConsume reads 0 and vipK reads null when their keys are missing.
        /// </summary>
        public FKLianDanMainResult result { get; set; }
    }

    /// <summary>
    /// 全民炼丹主界面数据模型
    /// </summary>
    public class FKLianDanMainResult
    {
        /// <summary>
        /// 动作类型 (e.g. "hallFkLianDan") 
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 响应信息
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 活动唯一标识
        /// </summary>
        public string periodId { get; set; }

        /// <summary>
        /// 活动剩余时间（工作日三天和周末的剩余时间格式可能不同）
        /// </summary>
        public int leftTime { get; set; }

        /// <summary>
        /// 十次所需消耗
        /// </summary>
        public int tenConsume { get; set; }

        /// <summary>
        /// 炼丹游戏信息
        /// </summary>
        public FKLianDanMainInfo info { get; set; }

        /// <summary>
        /// vip玩家所对应1-10的vip等级
        /// </summary>
        public List<int> vipK { get; set; }

        /// 商品信息
        public DualDanTurntableProduct productInfo { get; set; }
    }

    /// <summary>
    /// 炼丹游戏信息
    /// </summary>
    public class FKLianDanMainInfo
    {
        /// <summary>
        /// 火属性炉的奖励信息
        /// </summary>
        public FKLianDanMainFireInfo fire { get; set; }

        /// <summary>
        /// 金属性炉的奖励信息
        /// </summary>
        public FKLianDanMainOtherInfo gold { get; set; }

        /// <summary>
        /// 雷属性炉的奖励信息
        /// </summary>
        public FKLianDanMainOtherInfo thunder { get; set; }

        /// <summary>
        /// 水属性炉的奖励信息
        /// </summary>
        public FKLianDanMainOtherInfo water { get; set; }

        /// <summary>
        /// 木属性炉的奖励信息
        /// </summary>
        public FKLianDanMainOtherInfo wood { get; set; }
    }

    /// <summary>
    /// 火属性炉的信息
    /// </summary>
    public class FKLianDanMainFireInfo
    {
        /// <summary>
        /// 总开炉次数
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 已开炉次数
        /// </summary>
        public int now { get; set; }

        /// <summary>
        /// 用户泡泡石数量
        /// </summary>
        public long userChipCount { get; set; }

        /// <summary>
        /// 是否是第一次开炉
        /// </summary>
        public bool isFirst { get; set; }

        /// <summary>
        /// 首次奖励
        /// </summary>
        public List<Reward> rewards { get; set; }
    }

    /// <summary>
    /// 其他属性炉的信息
    /// </summary>
    public class FKLianDanMainOtherInfo
    {
        /// <summary>
        /// 奖励展示
        /// </summary>
        public List<Reward> rewards { get; set; }
    }

    /// <summary>
    /// 全民炼丹开炉请求结果响应信息
    /// </summary>
    public class FKLianDanResPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when absent. fire reuses FKLianDanMainFireInfo, so it carries the same total, now,
        /// chip count and first-open flag as the main reply. raffleCoin and tenConsume read 0 if
        /// missing.
        /// </summary>
        public FKLianDanResResult result { get; set; }
    }

    /// <summary>
    /// 全民炼丹开炉请求结果数据模型
    /// </summary>
    public class FKLianDanResResult
    {
        /// <summary>
        /// 动作类型 (e.g. "hallFkLianDan") 
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 响应信息 (e.g. "ok" or "error")
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 本次抽奖消耗的筹码数量
        /// </summary>
        public int raffleCoin { get; set; }

        /// <summary>
        /// 十次抽奖所需消耗
        /// </summary>
        public int tenConsume { get; set; }

        /// <summary>
        /// 炉子内部信息展示
        /// </summary>
        public List<Reward> stoveResult { get; set; }

        /// <summary>
        /// 记录炼丹抽奖后对应炉子的奖励信息
        /// </summary>
        public List<Reward> rewards { get; set; }

        /// <summary>
        /// 火属性炉的信息
        /// </summary>
        public FKLianDanMainFireInfo fire { get; set; }
    }
}
