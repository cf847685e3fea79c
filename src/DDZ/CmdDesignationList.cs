using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 称号物品项
    /// </summary>
    public class DesignationItem
    {
        /// <summary>
        /// 背包ID
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// 标签类型
        /// </summary>
        public int kindId { get; set; }

        /// <summary>
        /// 成品显示名称
        /// </summary>
        public string displayName { get; set; }

        /// <summary>
        /// 成品单位
        /// </summary>
        public string units { get; set; }

        /// <summary>
        /// 物品描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 缩略图地址
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 大图地址
        /// </summary>
        public string pic_yuan { get; set; }

        /// <summary>
        /// 成品物品数量
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 操作点击接口
        /// </summary>
        public List<ItemAction> actions { get; set; }

        /// <summary>
        ///是否佩戴 1已佩戴 0没佩戴
        /// </summary>
        public int isWore { get; set; }

        /// <summary>
        ///是否获得 1已得 0没得
        /// </summary>
        public int isHave { get; set; }

        /// <summary>
        /// 案例标签ID
        /// </summary>
        public int decorationTabId { get; set; }

        /// <summary>
        ///标签描述
        /// </summary>
        public string decorationTabDesc { get; set; }

        /// <summary>
        ///是否系统默认装扮 0-不是 1-是
        /// </summary>
        public int isSystemDefault { get; set; }

        /// <summary>
        ///装扮有效期
        /// </summary>
        public int expires { get; set; }

        /// <summary>
        ///兑换物品产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        ///兑换物品价格
        /// </summary>
        public string price { get; set; }

        /// <summary>
        /// Structured price of the item. The string price above carries the price as text.
        /// </summary>
        public DecorationCost cost { get; set; }

        /// <summary>
        ///消耗类型
        /// </summary>
        public string buyType { get; set; }

        /// <summary>
        ///排序ID
        /// </summary>
        public int sortId { get; set; }

        /// <summary>
        /// 角色是否有权限解锁
        /// </summary>
        public bool unlock { get; set; }

        /// <summary>
        /// 角色等级
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// Dynamic display type as sent by the server.
        /// </summary>
        public int dynamicType { get; set; }

        /// <summary>
        /// Level counter as sent by the server, matching DecorationShowItem.countAsLevel.
        /// </summary>
        public int countAsLevel { get; set; }
    }

    /// <summary>
    /// 限时装扮
    /// </summary>
    public class DecorationVideo
    {
        /// <summary>
        /// 背包ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 标签类型
        /// </summary>
        public int kindId { get; set; }

        /// <summary>
        /// 成品显示名称
        /// </summary>
        public string displayName { get; set; }

        /// <summary>
        /// 成品单位
        /// </summary>
        public string units { get; set; }

        /// <summary>
        /// 物品描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 成品物品数量
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 操作点击接口
        /// </summary>
        public List<ItemAction> actions { get; set; }

        /// <summary>
        ///是否佩戴 1已佩戴 0没佩戴
        /// </summary>
        public int isWore { get; set; }

        /// <summary>
        /// 案例标签ID
        /// </summary>
        public int decorationTabId { get; set; }

        /// <summary>
        ///标签描述
        /// </summary>
        public string decorationTabDesc { get; set; }

        /// <summary>
        ///是否系统默认装扮 0-不是 1-是
        /// </summary>
        public int isSystemDefault { get; set; }

        /// <summary>
        ///装扮有效期
        /// </summary>
        public int expires { get; set; }

        /// <summary>
        ///排序ID
        /// </summary>
        public int sortId { get; set; }

        /// <summary>
        /// 总的可试用次数
        /// </summary>
        public int totalFreeTimes { get; set; }

        /// <summary>
        /// 试用剩余次数
        /// </summary>
        public int remainFreeTimes { get; set; }
    }

    /// <summary>
    /// 动作
    /// </summary>
    public class ItemAction
    {
        /// <summary>
        /// 点击操作
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 物品类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 操作按钮的名称
        /// </summary>
        public string name { get; set; }
    }

    /// <summary>
    /// 兑换消耗
    /// </summary>
    public class DecorationCost
    {
        /// <summary>
        /// 消耗物品ID
        /// </summary>
        public string itemId { get; set; }

        /// <summary>
        /// 价格数值
        /// </summary>
        public int count { get; set; }
    }

    /// <summary>
    /// 金币不足的商品
    /// </summary>
    public class CostShortgeProduct
    {
        /// <summary>
        ///兑换物品产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        ///兑换物品价格
        /// </summary>
        public string price { get; set; }

        /// <summary>
        ///钻石价格
        /// </summary>
        public string priceDiamond { get; set; }

        /// <summary>
        ///商品描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        ///商品显示名称
        /// </summary>
        public string displayName { get; set; }

        /// <summary>
        /// 代充抽奖券数量
        /// </summary>
        public int chipCount { get; set; }
    }

    /// <summary>
    /// 产品信息
    /// </summary>
    public class SelectProductData
    {
        /// <summary>
        /// Product chosen for purchase, with its cost.
        /// </summary>
        public string productId;
        public DecorationCost cost;
    }

    /// <summary>
    /// 物品信息
    /// </summary>
    public class SelectItemData
    {
        /// <summary>
        /// Here itemId is an int, while the server models above carry item ids as strings.
        /// </summary>
        public int itemId;
        public int kindId;
        public bool isTimeLimit;
        public List<string> obtainWays;
    }

    /// <summary>
    /// Display data for a worn item: kind, web picture, dynamic effect path and name colour.
    /// </summary>
    public class WoreItemData
    {
        public int kindId;
        public string webPic;
        public string pic_dynamic_v2;
        public string textColor;
    }
}
