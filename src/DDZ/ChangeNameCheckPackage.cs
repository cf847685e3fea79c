using System;

namespace DDZ
{
    /// <summary>
    /// 改名卡信息
    /// </summary>
    public class ChangeNameCheckPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reply to the name-card check; the body is in result.
        /// </summary>
        public ChangeNameCheckInfo result { get; set; }
    }

    /// <summary>
    /// 改名卡信息
    /// </summary>
    public class ChangeNameChangePackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reply to the name-change request; the body is in result.
        /// </summary>
        public ChangeNameChangeInfo result { get; set; }
    }

    /// <summary>
    /// 改名卡信息
    /// </summary>
    public class ChangeNameCheckInfo
    {
        /// <summary>
        /// 协议
        /// </summary>
        public string action { get; set; }

        /// <summary> 玩家id </summary>
        public Int32 userId { get; set; }

        /// <summary> 是否首次 </summary>
        public bool isFirst { get; set; }

        /// <summary>
        /// 描述信息
        /// </summary>
        public string desc { get; set; }
    }

    /// <summary>
    /// 改名卡信息
    /// </summary>
    public class ChangeNameChangeInfo
    {
        /// <summary>
        /// 协议
        /// </summary>
        public string action { get; set; }

        /// <summary> 玩家id </summary>
        public Int32 userId { get; set; }

        /// <summary> 状态 </summary>
        public Int32 status { get; set; }

        /// <summary>
        /// 描述信息
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 商品信息
        /// </summary>
        public ChangeNameProductInfo product { get; set; }
    }

    /// <summary>
    /// Product attached to a change reply. price is a long here, whereas the gift-bag and shark
    /// product classes hold prices as strings.
    /// </summary>
    public class ChangeNameProductInfo
    {
        /// <summary>
        /// 礼包id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 礼包名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 礼包价格
        /// </summary>
        public long price { get; set; }
    }
}
