using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// The table chat box: asks the server for the voice and emoji lists of the current table
    /// ("table" / "chat_box"), keeps them for the chat panel, and sends the player's chat
    /// ("table" / "chat"). The panel learns of the lists by OnChatBoxResultNtf and of its own chat
    /// coming back from the table ("table_chat") by OnChatResultNtf; every chat at the table goes to its sender's seat.
    /// </summary>
    public class ChatMgr : MonoSingleton<ChatMgr>
    {
        private ChatBoxData chatBoxData;
        private int roomId;
        private long tableId;

        public void Startup()
        {
            QMsgService.Instance.RegisterMsg("table", TableMsgHandler);
            QMsgService.Instance.RegisterMsg("table_chat", TableChatMsgHandler);
        }

        /// <summary>
        /// The player left the table: the lists kept for it are dropped and asked for again at the
        /// next table.
        /// </summary>
        public void ResetTableIDAndRoomID()
        {
            roomId = 0;
            tableId = 0;
            chatBoxData = null;
        }

        public void SendChatBoxMsg()
        {
            roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
            tableId = Singleton<PersonalInfoMgr>.Instance.GetCurTableId();
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GetChatVo>("table", "chat_box");
            GetChatVo vo = package.@params as GetChatVo;
            vo.roomId = roomId;
            vo.tableId = tableId;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendChatReq(int index, int kindId, string msg, bool ignoreGender, bool isPartner, string voiceId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<TableChatActionVo>("table", "chat");
            TableChatActionVo vo = package.@params as TableChatActionVo;
            vo.roomId = roomId;
            vo.tableId = tableId;
            vo.msg = msg;
            vo.voiceIdx = index;
            vo.kindId = kindId;
            vo.ignoreGender = ignoreGender;
            vo.isPartner = isPartner;
            vo.voiceId = voiceId;
            QMsgService.Instance.SendMsg(package);
        }

        public List<TabListData> GetTabList(ChatType type)
        {
            return GetChatData(type)?.tabList;
        }

        public TabListData GetTabData(ChatType type, string chatType)
        {
            return GetChatData(type)?.tabList?.Find(tab => tab.chatType == chatType);
        }

        public List<ChatInfo> GetChatInfo(ChatType type, string chatType)
        {
            return GetChatData(type)?.list?.FindAll(info => info.chatType == chatType);
        }

        private ChatData GetChatData(ChatType type)
        {
            if (chatBoxData == null)
                return null;
            return type == ChatType.Voice ? chatBoxData.voice : type == ChatType.Emoji ? chatBoxData.emoji : null;
        }

        private void TableMsgHandler(TMsgBody netpackage)
        {
            if (netpackage.ActionName != "chat_box")
                return;
            chatBoxData = (netpackage.registerObj as ChatPackage)?.result?.chatBoxData;
            EventCenter.Instance.SendEvent(EventId.DDZEvents.OnChatBoxResultNtf);
        }

        private void TableChatMsgHandler(TMsgBody netpackage)
        {
            TableChatResult result = (netpackage.registerObj as TableChatPackage)?.result;
            if (result == null)
                return;
            if (result.userId == UserData.Instance.userId)
                EventCenter.Instance.SendEvent(EventId.DDZEvents.OnChatResultNtf);
            // The sender's seat shows the phrase or the emoji (the heads' PlayerChat handlers).
            string msg = result.msg ?? "";
            EventCenter.Instance.SendEvent(EventId.PlayerChat, new PlayChatData
            {
                userId = result.userId, chatSeatId = result.seatId, chatVoiceIndex = result.voiceIdx, chatKindId = result.kindId,
                chatId = msg.Split(':')[0], isEmoji = msg.EndsWith(":emojiBtn"), ignoreGender = result.ignoreGender,
                text = result.text, voiceId = result.voiceId,
            });
        }
    }
}
