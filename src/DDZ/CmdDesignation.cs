using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 返回坨马信息
    /// </summary>
    public class DecorationDesignation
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
        /// 玩家ID
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// 其他玩家ID ，该字段存在，是查看别人装饰接口
        /// </summary>
        public int otherUserId { get; set; }

        /// <summary>
        /// 客户端唯一标识
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// 坨马列表信息
        /// </summary>
        public DecorationInfo designationList { get; set; }
    }

    /// <summary>
    /// 坨马列表信息
    /// </summary>
    public class DecorationInfo
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        public int tabId { get; set; }

        /// <summary>
        /// 装饰总数
        /// </summary>
        public int totalCount { get; set; }

        /// <summary>
        /// 已经拥有的数量
        /// </summary>
        public int haveCount { get; set; }

        /// <summary>
        /// 标签描述
        /// </summary>
        public string tabDesc { get; set; }

        /// <summary>
        /// 显示的列表
        /// </summary>
        public List<DesignationItem> items { get; set; }
    }
}
