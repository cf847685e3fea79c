/*
 * Declares the reply shapes for the Canju level mode. Each package class derives from
 * BaseNetReadPackage and adds one `result` property typed as its matching payload class, so a
 * reply is read into the package and the caller works with `result`. The payloads carry the hall
 * switches, the level list with stamina and recovery timing, the level start and table data with
 * both hands, the ways to restore stamina, the settlement, the AI's next play and the level
 * editor's hands. Apart from the nested heart-restore configs, the classes only hold values and
 * have no behaviour.
 */
using JetBrains.Annotations;
using System.Collections.Generic;

namespace DDZ
{
    #region Canju

    /// <summary>
    /// Canju大厅入口信息返回值
    /// </summary>
    public class DDZCanjuHallInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Same single-property pattern as every package below, so a new reply type needs a package
        /// class and a payload class declared as a pair.
        /// </summary>
        public DDZCanjuHallInfo result { get; set; }
    }
    /// <summary>
    /// Canju大厂关卡列表返回值
    /// </summary>
    public class DDZCanjuLevelInfoPackage : BaseNetReadPackage
    {
        public DDZCanjuLevelInfo result { get; set; }
    }
    /// <summary>
    /// Canju大厂关卡列表开始挑战返回值
    /// </summary>
    public class DDZCanjuLevelStartInfoPackage : BaseNetReadPackage
    {
        public DDZCanjuLevelStartInfo result { get; set; }
    }
    /// <summary>
    /// Canju牌桌信息返回值
    /// </summary>
    public class DDZCanjuGameStartInfoPackage : BaseNetReadPackage
    {
        public DDZCanjuGameStartInfo result { get; set; }
    }
    /// <summary>
    /// Canju获取体力返回值
    /// </summary>
    public class DDZCanjuGetHeartInfoPackage : BaseNetReadPackage
    {
        public DDZCanjuGetHeartInfo result { get; set; }
    }
    /// <summary>
    /// Canju单个体力补充返回值
    /// </summary>
    public class DDZCanjuSingleHeartInfoPackage : BaseNetReadPackage
    {
        public DDZCanjuSingleHeartInfo result { get; set; }
    }
    /// <summary>
    /// Canju结算返回值
    /// </summary>
    public class DDZCanjuJiesuanInfoPackage : BaseNetReadPackage
    {
        public DDZCanjuJiesuanInfo result { get; set; }
    }
    /// <summary>
    /// Canju出牌AI算法返回值
    /// </summary>
    public class DDZCanjuAIPackage : BaseNetReadPackage
    {
        public DDZCanjuAIOutCard result { get; set; }
    }
    /// <summary>
    /// Canju关卡编辑器返回值
    /// </summary>
    public class DDZCanjuEditorPackage : BaseNetReadPackage
    {
        public DDZCanjuEditorInfo result { get; set; }
    }

    /// <summary>
    /// Canju大厅入口信息返回结果
    /// </summary>
    public class DDZCanjuHallInfo
    {
        //结束详情切换开关，兼容第一版与无尽关的结算
        public int oldEndgameSwitch { get; set; }

        //结束详情切换开关，V2版为显示新样式
        public int endgameV2Switch { get; set; }
    }

    /// <summary>
    /// Canju挑战关信息返回结果
    /// </summary>
    public class DDZCanjuLevelInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public string clientId { get; set; }
        /// <summary>
        /// A string here while totalLevel is an int, so comparing current progress with the total
        /// needs a conversion first.
        /// </summary>
        public string currentLevel { get; set; }
        public int totalLevel { get; set; }
        public List<string> bigRound { get; set; }
        public int diamond { get; set; }
        public int hp { get; set; }
        /// <summary>
        /// cdSwitch turns the timed recovery described by the next three fields on or off.
        /// </summary>
        public bool cdSwitch { get; set; }
        public int cd { get; set; }//挑战关等级每多少秒恢复1点体力
        public int hpLimit { get; set; }//体力上限
        /// <summary>
        /// With cd 300 and cdRemain 120, the next point arrives in 120 seconds and each one after
        /// that takes another 300 seconds, until hp reaches hpLimit.
        /// </summary>
        public int cdRemain { get; set; }//剩余恢复时间
        public string markedLevel { get; set; }//被禁的关卡编号
        public string markUrl { get; set; }//注释图片
        /// <summary>
        /// An int flag, not a bool, so check it against 1 rather than treating any non-zero value
        /// as shown.
        /// </summary>
        public int easyMode { get; set; }//是否显示简单模式 0代表不显示，1代表显示
    }
    /// <summary>
    /// Canju挑战关牌桌信息返回结果
    /// </summary>
    public class DDZCanjuLevelStartInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public string clientId { get; set; }
        public string goal { get; set; }
        public List<UI.Reward> rewards { get; set; }
        /// <summary>
        /// An int in this payload, while DDZCanjuGameStartInfo carries hpCost as a string, so the
        /// two values cannot be assigned to each other directly.
        /// </summary>
        public int hpCost { set; get; }
    }
    public class DDZCanjuGameStartInfo
    {
        public string action { set; get; }
        public int gameId { set; get; }
        public int userId { set; get; }
        public string clientId { set; get; }
        public int levelId { get; set; }
        public string hpCost { get; set; }
        public int levelCount { get; set; }
        /// <summary>
        /// Both hands arrive as lists of int card values; DDZCanjuEditorInfo uses the same two-list
        /// shape, so the same hand-handling code can read either.
        /// </summary>
        public List<int> landlordHand { get; set; }
        public List<int> farmerHand { get; set; }
        public int challengeCount { get; set; }
        public int clearGamerCount { get; set; }
        public int hp { get; set; }
        public string predata { get; set; }
    }
    public class GetHeartAd
    {
        /// <summary>
        /// The `@` prefix lets the C# keyword `switch` serve as the property name, so it matches a
        /// payload key of that name.
        /// </summary>
        public int @switch { get; set; }
        public int limit { get; set; }
        public int hpRestored { get; set; }
    }
    public class GetHeartCountDown
    {
        public int @switch { get; set; }
        public int limit { get; set; }
        public int hpRestored { get; set; }

        /// <summary>
        /// Only this config and GetHeartStandardGame declare cost without the CanBeNull annotation
        /// used on the diamond and purchase configs.
        /// </summary>
        public int cost { get; set; }
    }
    public class GetHeartDiamond
    {
        public int @switch { get; set; }
        public int limit { get; set; }
        public int hpRestored { get; set; }
        [CanBeNull] //没有填用了服务器为null
        public int cost { get; set; }
        /// <summary>
        /// Together with cost, this ties the diamond restore option to a product.
        /// </summary>
        public string productId { get; set; }
    }
    public class GetHeartPurchase
    {
        public int @switch { get; set; }
        public int limit { get; set; }
        public int hpRestored { get; set; }
        [CanBeNull] //没有填用了服务器为null
        public int cost { get; set; }

        public string productId { get; set; }

    }
    public class GetHeartShare
    {
        public int @switch { get; set; }
        public int limit { get; set; }
        public int hpRestored { get; set; }

        //预留体力分享点位id，目前应该分享的项写死等点击分享再处理
        public string sharePointId { get; set; }
    }
    public class GetHeartStandardGame
    {
        public int @switch { get; set; }
        public int limit { get; set; }
        public int hpRestored { get; set; }
        public int cost { get; set; }//消耗的体力数量
    }
    public class DDZCanjuSingleHeartInfo
    {
        /// <summary>
        /// Carries only the two balances a single stamina restore touches: diamonds and stamina.
        /// </summary>
        public int diamond { get; set; }
        public int hp { get; set; }
    }
    public class DDZCanjuGetHeartInfo
    {
        public string action { set; get; }
        public int gameId { set; get; }
        public int userId { set; get; }
        public string clientId { set; get; }
        //以下为其他获取体力方式的读数据
        public GetHeartAd ad { get; set; }
        public int userAdRestoredCount { get; set; }
        public bool adEnable { get; set; }

        /// <summary>
        /// The countdown option has no user counter or enable flag of its own, unlike the other
        /// methods.
        /// </summary>
        public GetHeartCountDown countDown { get; set; }

        public GetHeartDiamond diamond { get; set; }
        public int userDiamondRestoredCount { get; set; }
        public bool diamondEnable { get; set; }
        public GetHeartPurchase purchase { get; set; }
        public int userPurchaseRestoredCount { get; set; }
        public bool purchaseEnable { get; set; }
        public GetHeartShare share { get; set; }
        public int userShareRestoredCount { get; set; }
        public bool shareEnable { get; set; }
        public GetHeartStandardGame standardGame { get; set; }
        /// <summary>
        /// The standard-game option keeps two counters, games played and restores granted, unlike
        /// the single counter of the other methods.
        /// </summary>
        public int userStandardGamePlayedCount { get; set; }
        public int userStandardGameRestoredCount { get; set; }
        public bool standardGameEnable { get; set; }
    }
    public class DDZCanjuJiesuanInfo
    {
        public string action { set; get; }
        public int gameId { set; get; }
        public int userId { set; get; }
        public string clientId { set; get; }
        public string levelId { set; get; }
        /// <summary>
        /// valid, playerStatus and playTime describe how the level run ended; rank is a double, not
        /// an int.
        /// </summary>
        public bool valid { set; get; }
        public int playerStatus { get; set; }
        public int playTime { get; set; }
        public double rank { get; set; }
    }
    public class DDZCanjuAIOutCard
    {
        /// <summary>
        /// The AI's chosen play as a list of int card values, in the same encoding as the hands.
        /// </summary>
        public List<int> aiOutCard { set; get; }
    }
    public class DDZCanjuEditorInfo
    {
        public List<int> landlordHand { get; set; }
        public List<int> farmerHand { get; set; }
        /// <summary>
        /// state and success come back together from the editor call along with the resulting
        /// hands.
        /// </summary>
        public int state { set; get; }
        public bool success { get; set; }
    }
    #endregion
}
