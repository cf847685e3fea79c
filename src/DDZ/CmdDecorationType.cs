using System.Collections.Generic;

namespace DDZ
{
    /* CmdDecorationType返回Json解析对象 */

    /// <summary>
    /// 装扮类型列表
    /// </summary>
    public class DecorationTypeList
    {
        /// <summary>
        /// 动作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏侧ID
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// 装扮标签集合
        /// </summary>
        public List<BagOrDecorationTabResult> tabInfo { get; set; }
    }

    /// <summary>
    /// 装扮标签信息
    /// </summary>
    public class DecorationTab
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        public int decorationTabId { get; set; }

        /// <summary>
        /// 标签描述
        /// </summary>
        public string decorationTabDesc { get; set; }
    }


    /// <summary>
    /// Server reply carrying one tab's decoration list.
    /// </summary>
    public class DecorationResult
    {
        /// <summary>
        /// 动作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏侧ID
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// 装扮列表信息
        /// </summary>
        public DecorationList decorationInfo { get; set; }
    }

    /// <summary>
    /// 装扮列表信息
    /// </summary>
    public class DecorationList
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        public int tabId { get; set; }

        /// <summary>
        /// 背包装扮列表
        /// </summary>
        public List<DecorationItem> items { get; set; }

        /// <summary>
        /// 兑换装扮信息集合（item或product为空）
        /// </summary>
        public List<DecorationProduct> products { get; set; }
    }


    /// <summary>
    /// Server reply carrying one treasure box's info.
    /// </summary>
    public class DecorationTreasure
    {
        /// <summary>
        /// 动作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏侧ID
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        //宝箱信息

        public TreasureProduct info { get; set; }
    }

    /// <summary>
    /// A treasure box, with its price and the items it holds.
    /// </summary>
    public class TreasureProduct
    {
        /// <summary>
        /// 是否拥有该宝箱
        /// </summary>
        public bool isHave { get; set; }
        /// <summary>
        /// 产品Id
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// What buying the box costs: an item id and an amount.
        /// </summary>
        public DecorationCost cost { get; set; }

        /// <summary>
        /// 宝箱道具物品
        /// </summary>
        public List<TreasureRewards> rewards { get; set; }
    }


   

    /// <summary>
    /// One item inside a box. It uses public fields rather than properties, which Newtonsoft.Json
    /// fills the same way.
    /// </summary>
    public class TreasureRewards
    {
        /// <summary>
        /// 标签类型
        /// </summary>
        public int kindId;
        /// <summary>
        /// 标签ID
        /// </summary>
        public int tabId;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string displayName;
        /// <summary>
        /// 物品描述
        /// </summary>
        public string desc;
        /// <summary>
        ///  读取游戏资源下的装饰(相对路径,比如装扮资源在 gameres/gzres/decorationV2/big/8000089.png,这里返回格式 decorationV2/big/8000089.png)
        /// </summary>
        public string pic;
        /// <summary>
        /// 读取游戏资源下的装饰(相对路径,比如装扮资源在 gameres/gzres/decorationV2/big/8000089.png,这里返回格式 decorationV2/big/8000089.png)
        /// </summary>
        public string pic_dynamic;
        /// <summary>
        /// 获得本地的web相对路径不带文件名（适配整个变化的路径）
        /// </summary>
        public string pic_dynamic_v2;
        /// <summary>
        /// 显示名称字符颜色
        /// </summary>
        public string textColor;
    }

    /// <summary>
    /// 装扮物品展示信息
    /// </summary>
    public class DecorationShowItem
    {
        /// <summary>
        /// 自己定义
        /// </summary>
        public bool isSelected { get; set; }

        /// <summary>
        /// 拥有数量 > 0 际是拥有，0 还没拥有
        /// </summary>
        public int own { get; set; }

        /// <summary>
        /// 背包ID
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 标签类型
        /// </summary>
        public int kindId { get; set; }

        /// <summary>
        /// 标签ID
        /// </summary>
        public int tabId { get; set; }

        /// <summary>
        /// 物品单位
        /// </summary>
        public string units { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string displayName { get; set; }

        /// <summary>
        /// 物品描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 大图地址
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// web端3d商城大图
        /// </summary>
        public string pic_3d { get; set; }

        /// <summary>
        /// 读取游戏资源下的装饰(相对路径,比如装扮资源在 gameres/gzres/decorationV2/big/8000089.png,这里返回格式 decorationV2/big/8000089.png)
        /// </summary>
        public string pic_yuan { get; set; }

        /// <summary>
        /// 物品等级，取值范围a+，a，b，c，d
        /// </summary>
        public string levelType { get; set; }

        /// <summary>
        /// 显示名称字符颜色
        /// </summary>
        public string textColor { get; set; }

        /// <summary>
        /// 但前角色的动效路径
        /// </summary>
        public string pic_dynamic_v2 { get; set; }

        /// <summary>
        /// 物品数量
        /// </summary>
        public long count { get; set; }

        /// <summary>
        /// 是否佩戴
        /// </summary>
        public int isWore { get; set; }

        /// <summary>
        /// 是否为系统默认角色
        /// </summary>
        public int isSystemDefault { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        public int expires { get; set; }

        /// <summary>
        /// 兑换物品产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 说明，物品的耗尽规则，过期规则，能力，用途等说明
        /// </summary>
        public string tips { get; set; }

        /// <summary>
        /// 购买物品限时描述
        /// </summary>
        public string timeLimitDesc { get; set; }

        /// <summary>
        /// 购买物品消耗
        /// </summary>
        public DecorationCost cost { get; set; }

        /// <summary>
        /// 消耗类型，str:字符串 int:整形 可以有多种
        /// </summary>
        public string buyType { get; set; }

        /// <summary>
        /// 其他产品，目前是独立包，万人球道
        /// </summary>
        public OtherProductInfo otherProduct { get; set; }

        /// <summary>
        /// 角色是否有权限解锁
        /// </summary>
        public bool unlock { get; set; }

        /// <summary>
        /// 角色解锁名称
        /// </summary>
        public string lockName { get; set; }

        /// <summary>
        /// 角色等级
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 角色限时链接信息
        /// </summary>
        public ActiveLink activity_link { get; set; }

        /// <summary>
        /// 兑换方式
        /// </summary>
        public List<string> obtainWays { get; set; }

        /// <summary>
        /// 语音消息播报
        /// 已格式化json对象的文本信息，播放语音和消息
        /// </summary>
        public VoiceInfro voiceInfo { get; set; }

        /// <summary>
        /// 是否显示查看按钮，0-不显示，1-显示
        /// </summary>
        public int showDesButton { get; set; }

        /// <summary>
        /// 宝箱商品列表信息
        /// </summary>
        public List<Rewards> boxItems { get; set; }

        /// <summary>
        /// 当kindId=1,tabId=4时返回，有值
        /// 等级计数说明，美酒以此数累加为等级，如果有此数则等级应该按此计数
        /// </summary>
        public int countAsLevel { get; set; }

        /// <summary>
        ///  是否第一次拥有
        /// </summary>
        public bool isNew { get; set; }

        /// <summary>
        /// 技能角色碎片信息
        /// </summary>
        public JiNengRoleInfo roleInfo { get; set; }
        /// <summary>
        /// 是否有获取更多
        /// </summary>
        public string getMore { get; set; }
        /// <summary>
        /// 对应金币的id
        /// </summary>
        public string roleItemId { get; set; }
    }

    /// <summary>
    /// 角色碎片信息
    /// </summary>
    public class JiNengRoleInfo
    {
        /// <summary>
        /// 对应金币的id
        /// </summary>
        public string roleItemId { get; set; }
        /// <summary>
        /// 是否更具角色显示碎片信息，true-是，false-no
        /// </summary>
        public bool showPiece { get; set; }
        /// <summary>
        /// 是否有角色技能等详情，true-有，false-no
        /// </summary>
        public bool showDetail { get; set; }
        /// <summary>
        /// 详情红点,true-有，false-no
        /// </summary>
        public bool detailRedPoint { get; set; }
        /// <summary>
        /// 碎片信息itemId
        /// </summary>
        public string pieceItemId { get; set; }
        /// <summary>
        /// 碎片目前已有数量
        /// </summary>
        public string pieceCount { get; set; }
        /// <summary>
        /// 碎片合成需要的数量
        /// </summary>
        public string pieceNeed { get; set; }
        /// <summary>
        /// 技能说明
        /// </summary>
        public string skillTips { get; set; } 
        /// <summary>
        /// 角色等级
        /// </summary>
        public int level { get; set; }
        /// <summary>
        /// 是否展示等级
        /// </summary>
        public bool showLevel { get; set; }

    }

    /// <summary>
    /// 角色限时链接信息
    /// </summary>
    public class ActiveLink
    {
        /// <summary>
        /// 是否开启角色限时功能，true-开启，false-不开启
        /// </summary>
        public bool enabled { get; set; }
        /// <summary>
        /// 动作标识，进入页面方式
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// 限时展示参数
        /// </summary>
        public ActiveLinkParams param { get; set; }
    }

    /// <summary>
    /// 角色限时参数
    /// </summary>
    public class ActiveLinkParams
    {
        /// <summary>
        /// 限时活动描述
        /// </summary>
        public string tips { get; set; }
        /// <summary>
        /// 限时描述
        /// </summary>
        public string title { get; set; }
    }
    /// <summary>
    /// 其他产品
    /// </summary>
    public class OtherProductInfo
    {
        /// <summary>
        /// 物品产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 物品类型ID
        /// </summary>
        public int kindId { get; set; }

        /// <summary>
        /// 物品单位
        /// </summary>
        public string units { get; set; }

        /// <summary>
        /// 购买价格
        /// </summary>
        public DecorationCost cost { get; set; }
    }
    /// <summary>
    /// Voice broadcast attached to a decoration: text shown plus an audio address.
    /// </summary>
    public class VoiceInfro
    {
        /// <summary>
        /// 字符串消息，文本显示
        /// </summary>
        public string ledMsg { get; set; }
        /// <summary>
        /// 音频CDN地址
        /// </summary>
        public string voiceIdx { get; set; }
    }
    /// <summary>
    /// Jump target for a limited-time activity. This type is separate from ActiveLink, which
    /// DecorationShowItem.activity_link uses.
    /// </summary>
    public class ActivityLink
    {
        /// <summary>
        /// 跳转限时活动
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// The @ prefix is needed because params is a C# keyword; the JSON key stays params.
        /// </summary>
        public ActivityParams @params { get; set; }
    }
    /// <summary>
    /// Which tab of the bag or shop to open for the activity jump.
    /// </summary>
    public class ActivityParams
    {
        /// <summary>
        /// 默认背包5，商城6
        /// </summary>
        public int tab { get; set; }

        /// <summary>
        /// 背包对应Tab name   6 服饰 7 摆件 8 语音 9 头饰 10 背景 11 表情
        /// </summary>
        public string tabName { get; set; }
    }

    /// <summary>
    /// 装扮兑换上线消息
    /// </summary>
    public class DecorationItem : DecorationShowItem
    {

    }

    /// <summary>
    /// 装扮兑换上线消息
    /// </summary>
    public class DecorationProduct : DecorationShowItem
    {

    }

    /// <summary>
    /// 佩戴装扮信息集合
    /// </summary>
    public class DecorationAllWear
    {
        /// <summary>
        /// 动作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏侧ID
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// 佩戴装扮集合
        /// </summary>
        public List<DecorationItem> all_wear { get; set; }
    }

    /// <summary>
    /// 单个类型佩戴信息
    /// </summary>
    public class DecorationSpecWear
    {
        /// <summary>
        /// 动作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏侧ID
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// 装扮标签ID
        /// </summary>
        public int tabId { get; set; }

        /// <summary>
        /// 单个装扮佩戴物品
        /// </summary>
        public DecorationItem spec_wear { get; set; }
    }

    /// <summary>
    /// 装扮佩戴返回消息
    /// </summary>
    public class DecorationWearItem
    {
        /// <summary>
        /// 动作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏侧ID
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// Whether wearing succeeded. errorCode and errorMsg carry the cause when it did not.
        /// </summary>
        public bool result { get; set; }

        /// <summary>
        /// Error code from the server for a failed wear request.
        /// </summary>
        public int errorCode { get; set; }

        /// <summary>
        /// Error text from the server for a failed wear request.
        /// </summary>
        public string errorMsg { get; set; }
    }

    /// <summary>
    /// 兑换装扮返回消息
    /// </summary>
    public class DecorationBuyItem
    {
        /// <summary>
        /// 商品的数据集合
        /// </summary>
        public DecorationItem itemInfo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errorMsg { get; set; }
    }

    /// <summary>
    /// Server reply to a request about a decoration's new state, identified by tabId and kindId.
    /// </summary>
    public class DecorationViewNew
    {
        /// <summary>
        /// 动作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏侧ID
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// 装扮标签ID
        /// </summary>
        public int tabId { get; set; }

        /// <summary>
        /// 装扮类型ID
        /// </summary>
        public int kindId { get; set; }

        /// <summary>
        /// 结果true 成功，false 不成功
        /// </summary>
        public bool result { get; set; }
    }
}
