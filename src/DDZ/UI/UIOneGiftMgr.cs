/*
 * Listens on the "dizhu" message channel from Init. For replies with action gp_1yuan_info, it
 * stores the result, opens UIOneGiftView when the code is 0 and closes it otherwise, then raises
 * facitve_oneGift_state. SendMsgOneGiftInfo sends the matching request on the same channel, and
 * Destroy removes the handler that Init added.
 */
using DDZ.UI;

namespace DDZ.UI
{
    public class UIOneGiftMgr : Singleton<UIOneGiftMgr>
    {
        /// <summary>
        /// 新春夺宝
        /// </summary>
        public const string GP_YIYUAN_INFO = "gp_1yuan_info";

        /// <summary>
        /// Latest reply result. It is set before facitve_oneGift_state is raised, so listeners of
        /// that event can read it.
        /// </summary>
        public OneGiftInfoPackage onegiftinfo;

        protected override void Init()
        {
            base.Init();
            RegisterMsgHandler();
        }

        #region 监听
        /// <summary>
        /// 新春夺宝
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgOneGiftHandlre); //注册消息
        }
        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgOneGiftHandlre);

        }
        /// <summary>
        /// Undoes the registration made in Init by removing the same handler delegate.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsgHandler();
        }
        #endregion

        #region 消息
        /// <summary>
        /// 新春夺宝
        /// </summary>
        /// <param name="netpackage"></param>
        private void MsgOneGiftHandlre(TMsgBody netpackage)
        {
            // Actions other than GP_YIYUAN_INFO on the shared channel are ignored.
            switch (netpackage.ActionName)
            {
                case GP_YIYUAN_INFO:
                    onegiftinfo = (netpackage.registerObj as OneGiftRewardPackage).result;
                    if (onegiftinfo.code == 0)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIOneGiftView>();
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIOneGiftView>();
                    }
                    // The event is raised whether the window was opened or closed.
                    EventCenter.Instance.SendEvent(NewEventType.fubenEventType.facitve_oneGift_state);
                    break;
            }
        }
        public void SendMsgOneGiftInfo()
        {
            BaseNetSendPackage bns = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", GP_YIYUAN_INFO);
            _ = bns.@params;
            QMsgService.Instance.SendMsg(bns);
        }

        #endregion
    }
}
