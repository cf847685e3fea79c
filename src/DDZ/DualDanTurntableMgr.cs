/*
 * Holds turntable state from the "dizhu" channel and sends info replies to one of two turntable
 * windows based on periodId. A successful info reply is stored; periodId then decides which window
 * opens, or which receives an update event if it is already open. An unknown period stores the
 * data and changes no UI. A reward reply either stores the result and raises a reward event, or,
 * depending on its stop code, opens the shop or shows a tip. OpenShopView reads
 * turntableInfo.product, so it needs an earlier successful info reply.
 */
using DDZ.UI;

namespace DDZ
{
    public class DualDanTurntableMgr : Singleton<DualDanTurntableMgr>
    {
        /// <summary>
        /// Holds the last successful info result. OpenShopView reads its product field.
        /// </summary>
        public DualDanTurntableInfo turntableInfo;

        /// <summary>
        /// Replaced only on a successful reward reply; a failed reply leaves the previous value in
        /// place.
        /// </summary>
        public DualDanTurntableReward turntableReward;

        /// <summary>
        /// A copy of turntableInfo.periodId from the last successful info reply.
        /// </summary>
        private string periodId;

        protected override void Init()
        {
            RegisterMsg();
        }

        protected void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        protected void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "acFuXingTurntableInfo":
                    DualDanTurntableInfoHandler(netpackage);
                    break;
                case "acFuXingTurntableReward":
                    DualDanTurntableRewardHandler(netpackage);
                    break;
            }
        }

        private void DualDanTurntableInfoHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanTurntableInfoPackage).result;
            if (result.isOk)
            {
                turntableInfo = result;
                periodId = result.periodId;
                // Only two period ids are mapped to windows. Any other id is stored without
                // opening a window or sending an event.
                switch (periodId)
                {
                    case "20240515":
                        Turntable315Handler();
                        break;
                    case "20240615":
                        Turntable316Handler();
                        break;
                    default:
                        break;
                }
            }
        }

        private void Turntable315Handler()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIFestivalZPView>())
            {
                DDZUIMgr.Instance.OpenWindow<UIFestivalZPView>();
            }
            else
            {
                EventCenter.Instance.SendEvent(EventID.EVENT_315_ZAPAN_INFO_UPDATE);
            }
        }

        private void Turntable316Handler()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIXishenZPView>())
            {
                DDZUIMgr.Instance.OpenWindow<UIXishenZPView>();
            }
            else
            {
                // Both windows use the same update event, so a listener of either window receives
                // updates meant for both.
                EventCenter.Instance.SendEvent(EventID.EVENT_315_ZAPAN_INFO_UPDATE);
            }
        }

        private void DualDanTurntableRewardHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanTurntableRewardPackage).result;
            if (result.isOk)
            {
                turntableReward = result;
                EventCenter.Instance.SendEvent(EventID.EVENT_315_ZAPAN_REWARD);
            }
            else
            {
                // Stop code 2 opens the shop with initialVal 1, and code 3 shows the limit tip.
                // Any other failure code shows nothing.
                if (result.stop == 2)
                {
                    OpenShopView(1);
                }
                else if (result.stop == 3)
                {
                    GameCommon.ShowTips("当日消耗数量已达上限");
                }
            }
        }
        

        /// <summary>
        /// refresh defaults to 1 and is passed to the server unchanged. The reply is handled by
        /// DualDanTurntableInfoHandler.
        /// </summary>
        public void ReqDualDanTurntableInfo(int refresh = 1)
        {
            var sendVo = QMessageTools.GetBaseSendPackage<DualDanTurntableInfoSendVo>("dizhu", "acFuXingTurntableInfo");
            var param = sendVo.@params as DualDanTurntableInfoSendVo;
            param.refresh = refresh;
            QMsgService.Instance.SendMsg(sendVo);
        }
        
        /// <summary>
        /// keep and stop are passed through unchanged. The reply's own stop field decides what
        /// happens on failure.
        /// </summary>
        public void ReqDualDanTurntableReward(int keep,int stop)
        {
            var sendVo = QMessageTools.GetBaseSendPackage<DualDanTurntableRewardSendVo>("dizhu", "acFuXingTurntableReward");
            var param = sendVo.@params as DualDanTurntableRewardSendVo;
            param.keep = keep;
            param.stop = stop;
            QMsgService.Instance.SendMsg(sendVo);
        }

        public void OpenShopView(int initialVal)
        {
            // initialVal comes from the caller; the failure path in the reward handler passes 1.
            UIFestivalZPBuyViewData data = new UIFestivalZPBuyViewData();
            data.initialVal = initialVal;
            data.product = turntableInfo.product;
            DDZUIMgr.Instance.OpenWindow<UIFestivalZPBuy>(null, data);
        }
    }
}
