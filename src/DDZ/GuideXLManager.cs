using DDZ.Table;

namespace DDZ.UI
{
    /// <summary>
    /// 血流八宝新手引导管理类: the tutorial table of the xueliubabao modes. GuideManager replays a
    /// recorded table through the registered handlers; they queue it for GuideUITableXL. The
    /// player's moves resume the recording (event 150002, UI_TABLEXL_GUIDE_MSGCONTINUE) instead of
    /// going to the server, which has no such table.
    /// </summary>
    public class GuideXLManager : XLTableManager<GuideXLManager>
    {
        /// <summary>
        /// The guide table's events; the duobao state is the guan gong state event UITableXL sends.
        /// </summary>
        public enum GUIDEMANAGE_EVENT
        {
            GXLME_DUOBAO_STATE = EventID.EVENT_ON_UPDATE_GUAN_GONG_STATE,
        }

        public void RegisterMsg()
        {
            if (isregmsg)
                return;
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table", RecvMsg_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_Handler);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableXL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUITableXL>(null, null);
            }
        }

        public void UNRegisterMsg()
        {
            if (!isregmsg)
                return;
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table", RecvMsg_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_Handler);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        void RecvMsg_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        private void ContinueGuide()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
        }

        public void SendChuPai(int tile)
        {
            ContinueGuide();
        }

        public void SendGuo()
        {
            ContinueGuide();
        }

        public void SendHe()
        {
            ContinueGuide();
        }

        public void SendZha(int index)
        {
            ContinueGuide();
        }

        public void SendBurst(int tile)
        {
            ContinueGuide();
        }

        public void SendLingji(int step)
        {
            ContinueGuide();
        }

        public void SendHundresFlowerChoose(int tile)
        {
            ContinueGuide();
        }

        public void SendBankrupt(string actionName)
        {
            ContinueGuide();
        }

        /// <summary>
        /// Auto-play is only recorded: it must not move the recording on.
        /// </summary>
        public void SendTuoGuan(bool status)
        {
            isTuoGuan = status;
        }

        /// <summary>
        /// There is no other table to change to; the table window is kept as for a change.
        /// </summary>
        public void ChangeTable()
        {
            isSwitchTable = true;
        }

        public void HandlePlayOverWindow(XLPlayOverInfo info)
        {
            playOverInfo = info;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanXL>(null, null);
        }
    }
}
