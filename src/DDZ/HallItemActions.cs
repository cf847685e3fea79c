/*
 * Groups item, purchase and real-name request bodies with the reply types that read back
 * verification outcomes. Request types derive from BaseSendActionVo, either directly or through
 * ItemBuyActionVo. Reply wrappers derive from BaseNetReadPackage and hold their payload in result.
 * RealNameVerifiedPayPackage and RealNameCheckPackage share the same PayVerifiedSystemResult
 * shape. ItemBuyActionAppInfoVo extends ItemBuyActionVo, so it carries prodId and count plus its
 * own appInfo string.
 */
namespace DDZ
{
    /** 兑换成实物的action体 */
    public class Item5ExchangeActionVo : BaseSendActionVo
    {
        public long itemId { get; set; }
        /// <summary>
        /// The @ prefix is needed because params is a C# keyword; values are typed object, so each
        /// entry may hold any type.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> @params { get; set; }
    }

    /** 购买请求物品列表 */
    public class ItemBuyActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 当前物品的id
        /// </summary>
        public string prodId { get; set; }
        /// <summary>
        /// 当前购买物品的个数
        /// </summary>
        public int count { get; set; }
    }

    /** 侨票打开物品列表的action体 */
    public class ItemBuyActionAppInfoVo : ItemBuyActionVo
    {
        public string appInfo { get; set; }
    }

    /** 查看哪个组合物品快过期了的action */
    public class ItemCheckItemExpireswithTabsActionVo : BaseSendActionVo
    {
        public long itemId { get; set; }
    }

    /** 打开宝箱的action体 */
    public class ItemOpenActionVo : BaseSendActionVo
    {
        /** CG 结算打赏需要玩家id */
        public long kindId { get; set; }
        /** 选中物品的id */
        public System.Collections.Generic.List<string> selectedItemIds { get; set; }
        /** 参数字段，像goldfish游戏需要亏损奖励和可选 */
        public System.Collections.Generic.Dictionary<string, int> @params = new System.Collections.Generic.Dictionary<string, int>();
    }

    /** 参数字段，像兑换侨票选择兑换类型，类型来自约定好的枚举 */
    public class ParamsVo : BaseSendActionVo
    {
        /// <summary>
        /// Has the same list type as ItemOpenActionVo.selectedItemIds, but this class has no kindId
        /// or params.
        /// </summary>
        public System.Collections.Generic.List<string> selectedItemIds { get; set; }
    }

    /// <summary>
    /// Real-name request body; every field is a string and stays null unless set.
    /// </summary>
    public class RealNameVerified : BaseSendActionVo
    {
        /// <summary>
        /// 身份证号
        /// </summary>
        public string citizenId { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string citizenName { get; set; }
        /// <summary>
        /// 保留字段,现在客户端没有这个字段
        /// </summary>
        public string jwttoken { get; set; }
    }
    /// <summary>
    /// Request body with a single int, charge.
    /// </summary>
    public class PayVerifiedSystem : BaseSendActionVo
    {
        public int charge { get; set; }
    }

    /// <summary>
    /// 实名支付验证系统
    /// </summary>
    public class CheckVerifiedSystemActionVo : BaseSendActionVo { }

    /// <summary>
    /// Reply payload shared by two package types; code and checkCode are separate ints, and error
    /// is a string that stays null when nothing sets it.
    /// </summary>
    public class PayVerifiedSystemResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// 响应码
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// 是否实名认证
        /// </summary>
        public int checkCode { get; set; }
        public string error { get; set; }
    }

    /// <summary>
    /// Uses the same result type as RealNameCheckPackage; only the wrapper class differs.
    /// </summary>
    public class RealNameVerifiedPayPackage : BaseNetReadPackage
    {
        public PayVerifiedSystemResult result { get; set; }
    }

    public class RealNameCheckPackage : BaseNetReadPackage
    {
        public PayVerifiedSystemResult result { get; set; }
    }

    public class RealNameVerifiedPackage : BaseNetReadPackage
    {
        public RealNameVerifiedReturnVo result { get; set; }
    }

    /// <summary>
    /// Reply payload for the real-name submission; it adds gameId, clientId and loginLimitedCode to
    /// the code and error pair.
    /// </summary>
    public class RealNameVerifiedReturnVo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// 响应码
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string error { get; set; }
        public int loginLimitedCode { get; set; }
    }
}
