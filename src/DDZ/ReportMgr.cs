/*
 * Sends two kinds of player reports on the "dizhu" message channel and keeps the server replies.
 * Init registers the reply handler, and Destroy must be called to unregister it. A "user_report"
 * reply is stored in tableReportInfo and raises REPORT_MSG_RESP. A "complain" reply is stored in
 * tableOverReportInfo and raises OVERREPORT_MSG_RESP. Listeners should read the matching field
 * once the event arrives.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class ReportMgr : Singleton<ReportMgr>
    {
        public DDZ.Table.TableSeat showSeatInfo;
        public TableReportInfo tableReportInfo;
        public TableReportInfo tableOverReportInfo;
        public DDZ.Table.TableInfo tableInfo;
        public int tableType;

        protected override void Init()
        {
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }

        //消息注册
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        //反注册
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            // RoomBaseConfMgr also registers on the "dizhu" channel, so other action names can
            // arrive here. They fall through the switch and are ignored.
            switch (netpackage.ActionName)
            {
                case "user_report":
                    // For this action, registerObj must be a TableReportPackage. Otherwise the
                    // as-cast yields null and reading result throws.
                    tableReportInfo = (netpackage.registerObj as TableReportPackage).result;
                    EventCenter.Instance.SendEvent(EventID.REPORT_MSG_RESP);
                    break;
                case "complain":
                    tableOverReportInfo = (netpackage.registerObj as TableReportPackage).result;
                    EventCenter.Instance.SendEvent(EventID.OVERREPORT_MSG_RESP);
                    break;
            }
        }

        /// <summary>
        /// The request fields are written into the package's params object, which must be a
        /// TableReportVo. The reply comes back later through RecvMsg_DiZhu_Handler.
        /// </summary>
        public void SendTableReport(int otherUserId, string otherUserName, long tableId, int roomId, List<int> reasonIds)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<TableReportVo>("dizhu", "user_report");
            TableReportVo tableReportVo = sendPackage.@params as TableReportVo;
            tableReportVo.otherUserId = otherUserId;
            tableReportVo.otherUserName = otherUserName;
            tableReportVo.tableId = tableId;
            tableReportVo.roomId = roomId;
            tableReportVo.reasonIds = reasonIds;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The two id lists are stored by reference, not copied. Changing them before the send
        /// serializes would change what is sent.
        /// </summary>
        public void SendTableOverReport(long tableId, int roomId, string gameNum, int reasonId, List<int> otherUserIdList, List<int> reportUserIdList, string reportText)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<TableOverReportVo>("dizhu", "complain");
            TableOverReportVo tableOverReportVo = sendPackage.@params as TableOverReportVo;
            tableOverReportVo.tableId = tableId;
            tableOverReportVo.roomId = roomId;
            tableOverReportVo.gameNum = gameNum;
            tableOverReportVo.reasonId = reasonId;
            tableOverReportVo.otherUserIds = otherUserIdList;
            tableOverReportVo.reportUserIds = reportUserIdList;
            tableOverReportVo.detailReason = reportText;
            QMsgService.Instance.SendMsg(sendPackage);
        }
    }
}
