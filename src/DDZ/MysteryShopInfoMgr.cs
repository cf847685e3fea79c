/*
 * Loads the mystery shop. SendMsg requests mystery_shop_v2_info on "dizhu", and HandlerMsg stores
 * the reply. On errCode 0 it either refreshes an open view and allows animation, or opens the view
 * and records the current bonus level. A nonzero errCode shows the server's message. A reply that
 * is not a MysteryShopInfoPackage shows a generic network tip.
 */
using DDZ.UI;
using LitJson;

namespace DDZ
{
    public class MysteryShopInfoMgr : MonoSingleton<MysteryShopInfoMgr>
    {
        public MysteryShopInfoVo MysteryShopInfo;
        /// <summary>
        /// Set only when the view is opened, so after later refreshes it still holds the
        /// currentBonus from that moment.
        /// </summary>
        public int preLevel;
        public int enterType=- 1;
        /// <summary>
        /// Set to true on the refresh path only; nothing in this class sets it back to false.
        /// </summary>
        public bool canShowAnimation = false;

        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", HandlerMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", HandlerMsg);
        }

        private void HandlerMsg(TMsgBody netpackage)
        {
            // A reply with no payload returns before the switch, so no tip is shown.
            if (netpackage.registerObj == null)
            {
                return;
            }

            switch (netpackage.ActionName)
            {
                case "mystery_shop_v2_info":
                   
                    // The null-conditional gives null when the payload is another type, which
                    // leads to the network tip below.
                    MysteryShopInfo = (netpackage.registerObj as MysteryShopInfoPackage)?.result;
                    if (MysteryShopInfo != null)
                    {
                        if (MysteryShopInfo.errCode == 0)
                        {
                           
                            if (DDZUIMgr.Instance.GetWindowActive<UIMysteryStoreView>())
                            {
                                canShowAnimation = true;
                                EventCenter.Instance.SendEvent(EventDefine.REFRESH_MYSTERY_SHOP_VIEW);
                            }
                            else
                            {
                                DDZUIMgr.Instance.OpenWindow<UIMysteryStoreView>();
                                preLevel = MysteryShopInfo.currentBonus;
                            }
                        }
                        else
                        {
                            GameCommon.ShowTips(MysteryShopInfo.errMsg);
                        }
                    }
                    else
                    {
                        GameCommon.ShowTips("网络连接不畅，请稍后再试");
                    }
                    break;
            }
        }

        public void SendMsg()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "mystery_shop_v2_info");
            QMsgService.Instance.SendMsg(sendPackage);
        }
    }
 }
