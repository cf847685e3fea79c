/*
 * Handles magic expressions at the card table. Init reads a saved preference for ShowTipWindow and
 * registers ParseData_TableCall on the "table_call" channel. That handler sends each incoming
 * message down one of three paths by action name. Both display paths write the sender seat, target
 * seat, kind and cost into the single shared tableSmiliesData object and then raise
 * MAGIC_SMILES__NORMAL_SEND_RESULT, so listeners read the data from that object rather than from
 * the event. Outgoing expressions go through SendMsg_Smilies, which builds either a normal seated
 * packet or an observer packet depending on XLManager.isOBTable.
 */
using System;
using DDZ.Table;
using UnityEngine;
using LitJson;
namespace DDZ
{
    /// <summary>
    /// 魔法表情管理
    /// </summary>
    public class MagicSmilesMgr : Singleton<MagicSmilesMgr>
    {
        /// <summary>
        /// 道具魔法表情的路径
        /// </summary>
        public string magicExpressionPath; //道具魔法表情
        /// <summary>
        /// me 到 left玩家表情
        /// </summary>
        public string magicExpressionMeToLeftPointPath;//me 到 left玩家表情
        /// <summary>
        /// Guard flag that stops RegisterMsg and UnregisterMsg from adding or removing the handler
        /// twice in a row; each method flips it only after its service call.
        /// </summary>
        private bool isRegisterMsg = false;

        protected override void Init()
        {
            // A missing key reads as the default 0, so the tip window stays enabled until some
            // nonzero value is stored; this assignment replaces the field initializer's true.
            ShowTipWindow = PlayerPrefs.GetInt("SHOW_MAGIC_SMILES_TIP_WINDOW", 0) == 0;
            RegisterMsg();
        }

        /// <summary>
        /// 点击作出询问是否显示tip
        /// </summary>

        public bool ShowTipWindow = true;
        /// <summary>
        /// One instance is reused and overwritten by every displayed expression, so a listener must
        /// read it while handling the event, before the next message replaces the values.
        /// </summary>
        public TableSmiliesData tableSmiliesData = new TableSmiliesData();
        /// <summary>
        /// 注册消息监听
        /// </summary>
        public void RegisterMsg()
        {
            if (isRegisterMsg)
                return;
            QMsgService.Instance.RegisterMsg("table_call", ParseData_TableCall);
            isRegisterMsg = true;
        }
        /// <summary>
        /// 反注册消息监听
        /// </summary>
        public void UnregisterMsg()
        {
            if (!isRegisterMsg)
                return;
            QMsgService.Instance.UnregisterMsg("table_call",ParseData_TableCall);
            isRegisterMsg = false;
        }

        /// <summary>
        /// 解析表情返回数据
        /// </summary>
        /// <param name="netpackage">返回的数据</param>
        public void ParseData_TableCall(TMsgBody netpackage)
        {
            // Action names not listed below fall through and are ignored.
            switch (netpackage.ActionName)
            {

                case "magicSmiles":
                    // The cast relies on the message service having deserialized registerObj into
                    // the package type that matches this action name.
                    ProcessMsg_TableCall_Smiles(((netpackage.registerObj as TableCallSmilePackage)).result);
                    break;
                case "magicSmiles_update":
                    TableCallSmileUpDate result = ((netpackage.registerObj as TableCallSmileUpDatePackage)).result;
                    // Count updates only go to DecorationMgr; nothing is written to
                    // tableSmiliesData and no display event is raised.
                    Singleton<DecorationMgr>.Instance.UpDateMagicExpressionForUser(result.kindId, result.count);
                    
                    break;
                case "defend_ob_magic":
                    XLDefendObMagicInfo tableCallObMagicInfo = (netpackage.registerObj as TableCallObMagicPackage).result;
                    HandleSmilesFromOb(tableCallObMagicInfo);
                    break;

            }
        }

        private void HandleSmilesFromOb(XLDefendObMagicInfo tableCallSmileOb)
        {
            // An observer has no seat, so -1 stands in for the sender seat; directCost is not set
            // here and keeps whatever the last seated message wrote.
            tableSmiliesData.fromSeatId = -1;
            tableSmiliesData.toSeatId = tableCallSmileOb.toSeat;
            tableSmiliesData.kindId = tableCallSmileOb.kindId;
            EventCenter.Instance.SendEvent(EventDefine.MAGIC_SMILES__NORMAL_SEND_RESULT);
        }

        /// <summary>
        /// 新的表情播放功能
        /// </summary>
        /// <param name="strResult"></param>
        public void ProcessMsg_TableCall_Smiles(TableCallSmile strResult)
        {
            HandleSmiles(strResult);
        }
        private void HandleSmiles(TableCallSmile tableCallSmile)
        {
            // Expressions from blocked users return before the counter, so they are neither
            // counted nor shown.
            if (Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Contains(tableCallSmile.userId))
                return;
            // The per-user counter lives in PersonalInfoMgr, is created at 1 on a user's first
            // expression and is never reset here.
            if (Singleton<PersonalInfoMgr>.Instance.chatCount.ContainsKey(tableCallSmile.userId))
                Singleton<PersonalInfoMgr>.Instance.chatCount[tableCallSmile.userId] += 1;
            else
                Singleton<PersonalInfoMgr>.Instance.chatCount.Add(tableCallSmile.userId, 1);
            // Equality makes the block event fire once, when the count first reaches the limit:
            // with a limit of 3, the third expression fires it and the fourth (count 4) does not.
            if (Singleton<PersonalInfoMgr>.Instance.chatCount[tableCallSmile.userId] == Singleton<PersonalInfoMgr>.Instance.chatBlockLimit)
            {
                PlayChatData playchatdata = new PlayChatData();
                playchatdata.userId = tableCallSmile.userId;
                playchatdata.chatSeatId = tableCallSmile.fromseat;
                playchatdata.isMagicChat = true;
                playchatdata.chatCount = Singleton<PersonalInfoMgr>.Instance.chatCount[tableCallSmile.userId];
                EventCenter.Instance.SendEvent(EventDefine.ON_MAGICCHAT_BLOCK, playchatdata);
            }
            // There is no return after the block event, so the expression that reached the limit
            // is still stored and shown.
            tableSmiliesData.fromSeatId = tableCallSmile.fromseat;
            tableSmiliesData.toSeatId = tableCallSmile.toseat;
            tableSmiliesData.kindId = tableCallSmile.kindId;
            tableSmiliesData.directCost = tableCallSmile.directCost;
            EventCenter.Instance.SendEvent(EventDefine.MAGIC_SMILES__NORMAL_SEND_RESULT);
        }
        /// <summary>
        /// 发送魔法表情消息
        /// </summary>
        /// <param name="smilies"></param>
        public void SendMsg_Smilies(string smilies, int toseat, int number, int kindId,int directCost,long tableId, int mySeatId,int roomId=0)
        {
            // Seated players use the normal packet; observer tables use the observer packet, which
            // carries no seat id or room override.
            if (!DDZ.UI.XLManager.Instance.isOBTable)
            {
                SendMsg_Smilies_Normal(smilies, toseat, number, kindId, directCost, tableId, mySeatId, roomId);
                return;
            }
            SendMsg_Smilies_Ob(smilies, toseat, number, kindId, directCost, tableId);
        }
        public void SendMsg_Smilies_Normal(string smilies, int toseat, int number, int kindId, int directCost, long tableId, int mySeatId, int roomId = 0)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<TableCallSmiliesActionVo>("table_call", "magicSmiles");
            TableCallSmiliesActionVo actionVo = sendPackage.@params as TableCallSmiliesActionVo;
            // The room id defaults to the current room and is replaced only when a nonzero roomId
            // is passed; for example, roomId 0 sends curRoomId.
            actionVo.roomId = DDZ.UI.RoomMgr.Instance.curRoomId;
            if (roomId != 0)
            {
                actionVo.roomId = roomId;
            }

            actionVo.tableId = tableId;
            actionVo.seatId = mySeatId;
            actionVo.smilies = smilies;
            actionVo.toseat = toseat;
            actionVo.number = number;
            actionVo.kindId = kindId;
            actionVo.directCost = directCost;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// This sends action defend_ob_magic, the same action name that ParseData_TableCall routes
        /// to HandleSmilesFromOb.
        /// </summary>
        public void SendMsg_Smilies_Ob(string smilies, int toSeat, int number, int kindId, int directCost, long tableId)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<DefendingAnchorObMagicVo>("table_call", "defend_ob_magic");
            DefendingAnchorObMagicVo actionVo = sendPackage.@params as DefendingAnchorObMagicVo;
            actionVo.roomId = DDZ.UI.RoomMgr.Instance.curRoomId;
            actionVo.tableId = tableId;
            actionVo.smilies = smilies;
            actionVo.toSeat = toSeat;
            actionVo.kindId = kindId;
            actionVo.directCost = directCost;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// 发送魔法表情所需数据
        /// </summary>
        public class TableSmiliesData
        {
            /// <summary>
            /// Holds -1 when the expression came from an observer, as set in HandleSmilesFromOb.
            /// </summary>
            public int fromSeatId;
            public int toSeatId;
            public int kindId;
            public int directCost;
        }
    }
}
