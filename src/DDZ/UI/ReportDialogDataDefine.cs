using System.Collections.Generic;
using DDZ.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 发送游戏内举报
    /// </summary>
    public class TableReportVo : BaseSendActionVo
    {
        /// <summary>
        /// 被举报玩家id
        /// </summary>
        public int otherUserId { get; set; }

        /// <summary>
        /// 被举报玩家昵称
        /// </summary>
        public string otherUserName { get; set; }

        /// <summary>
        /// 牌桌编号
        /// </summary>
        public long tableId { get; set; }

        /// <summary>
        /// 房间Id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 举报原因id
        /// </summary>
        public List<int> reasonIds { get; set;}
    }
    /// <summary>
    /// 举报返回
    /// </summary>
    public class TableReportInfo
    {
        /// <summary>
        /// Result code of the report request, with msg as the text returned alongside it.
        /// </summary>
        public int code { get; set; }
        public string msg { get; set; }
    }

    /// <summary>
    /// 发起牌局结束后的举报请求
    /// </summary>
    public class TableOverReportVo : BaseSendActionVo
    {
        /// <summary>
        /// 牌桌编号
        /// </summary>
        public long tableId { get; set; }

        /// <summary>
        /// 房间Id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 牌局编号
        /// </summary>
        public string gameNum { get; set; }

        /// <summary>
        /// 单个举报原因
        /// </summary>
        public int reasonId { get; set; }

        /// <summary>
        /// 被举报玩家id列表
        /// </summary>
        public List<int> otherUserIds { get; set; }

        /// <summary>
        /// 被举报玩家唯一Id列表 和被举报玩家的id一一对应
        /// </summary>
        public List<int> reportUserIds { get; set; }

        /// <summary>
        /// 详细原因
        /// </summary>
        public string detailReason { get; set; }

    }
}
