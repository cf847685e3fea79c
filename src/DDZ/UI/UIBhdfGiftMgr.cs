/*
 * Keeps the latest gift-bundle info, receive result and game-end result sent by the server, and
 * decides which window reacts to each. On bundle info, it shows server tips or blocks the
 * activity, refreshes an open gift window, or opens the window for the bundle's play mode. On game
 * end, it opens the matching pop view, which reads `gameEndInfo` from here. After a product
 * delivery matching a listed bundle, it requests the bundle info again. Message handlers are
 * registered in Init and removed in OnDestroy.
 */
using DDZ.UI;
using DG.Tweening;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class UIBhdfGiftMgr : MonoSingleton<UIBhdfGiftMgr>
    {
        /// <summary>
        /// Action names used both when sending requests on the "dizhu" channel and when matching
        /// replies in MsgHandle.
        /// </summary>
        public const string BHDF_GIFT_INFO = "baihua_bundle_info";
        public const string BHDF_GIFT_RECV = "baihua_bundle_get_return_chip";
        public const string BHDF_GIFT_GAMEEND = "baihua_bundle_game_win";

        public BhdfGiftInfoResult giftInfo;
        public BhdfGiftRecvResult recvInfo;
        /// <summary>
        /// Read by the game-end pop views when they initialize, so it must be set before one of
        /// them opens.
        /// </summary>
        public BhdfGiftJSInfoResult gameEndInfo;

        protected override void Init()
        {
            RegisterMsgHandler();
        }


        protected override void OnDestroy()
        {
            UnRegisterMsgHandler();
        }

        #region msg process

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandle);
            QMsgService.Instance.RegisterMsg("prod_delivery", MsgBuyProductHandle);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgHandle);
            QMsgService.Instance.UnregisterMsg("prod_delivery", MsgBuyProductHandle);
        }

        /// <summary>
        /// Replies on the "dizhu" channel with other action names fall through the switch
        /// untouched.
        /// </summary>
        void MsgHandle(TMsgBody netPackage)
        {
            switch (netPackage.ActionName)
            {
                case BHDF_GIFT_INFO:
                    // If the payload is not the expected package type, the stored info becomes
                    // null and nothing else happens.
                    giftInfo = (netPackage.registerObj as BhdfGiftInfoPackage)?.result;
                    if (giftInfo == null)
                        return;
                    // A code of -1 or lower blocks purchase: endTime is set to -1 and only the
                    // tips are shown, with no window opened or updated.
                    if (giftInfo.code <= -1)
                    {
                        //不允许购买，让活动结束 不再弹出活动
                        giftInfo.endTime = -1;
                        GameCommon.ShowTips(giftInfo.tips);
                        return;
                    }

                    // Non-empty tips are shown in place of any window update.
                    if (!string.IsNullOrEmpty(giftInfo.tips))
                    {
                        GameCommon.ShowTips(giftInfo.tips);
                        return;
                    }


                    // If any of the four gift windows is already open, an update event is sent
                    // instead of opening a second window.
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBhdfGiftView>() ||
                        MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIApdfGiftView>() ||
                        MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBdkdfGiftView>() ||
                        MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhydfGiftView>())
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_BHDF_GIFT_UPDATE);
                        return;
                    }
                    else
                    {
                        // "zhy", "bdk" and "dark_cards" choose their own views; any other value,
                        // including null, opens the default view.
                        if (giftInfo.bundlePlayMode == "zhy")
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhydfGiftView>();
                        }
                        else if (giftInfo.bundlePlayMode == "bdk")
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBdkdfGiftView>();
                        }
                        else if (giftInfo.bundlePlayMode == "dark_cards")
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIApdfGiftView>();
                        }
                        else
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBhdfGiftView>();
                        }
                    }

                    break;
                case BHDF_GIFT_RECV:
                    recvInfo = (netPackage.registerObj as BhdfGiftRecvPackage)?.result;
                    if (recvInfo == null)
                        return;
                    // Tips replace the received event, so listeners are only notified when there
                    // are no tips.
                    if (!string.IsNullOrEmpty(recvInfo.tips))
                    {
                        GameCommon.ShowTips(recvInfo.tips);
                        return;
                    }
                    
                    EventCenter.Instance.SendEvent(UIEventType.UI_BHDF_GIFT_RECVRD);

                    break;
                    
                case BHDF_GIFT_GAMEEND:
                    gameEndInfo = (netPackage.registerObj as BhdfGiftJSInfoPackage)?.result;
                    if (gameEndInfo == null)
                        return;
                    // Uses the same mode-to-view mapping as the info reply, but opens the pop
                    // views shown after a game.
                    if (gameEndInfo.bundlePlayMode == "zhy")
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhydfGiftPopView>();
                    }
                    else if (gameEndInfo.bundlePlayMode == "bdk")
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBdkdfGiftPopView>();
                    }
                    else if (gameEndInfo.bundlePlayMode == "dark_cards")
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIApdfGiftPopView>();
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBhdfGiftPopView>();
                    }
                    break;
            }
        }

        void MsgBuyProductHandle(TMsgBody netPackage)
        {
            // Does nothing until bundle info has been received. The info is requested again only
            // once, on the first bundle whose productId equals the delivered prodId, and for the
            // current play mode.
            var result = (netPackage.registerObj as ProdDeliveryPackage)?.result;
            if (giftInfo != null && result != null)
            {
                for (int i = 0; i < giftInfo.bundleList.Count; i++)
                {
                    if (result.prodId == giftInfo.bundleList[i].productId)
                    {
                        SendMsgBhdfGiftInfo(giftInfo.bundlePlayMode);
                        return;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The reply is handled under BHDF_GIFT_INFO in MsgHandle; playMode defaults to "baihua".
        /// </summary>
        public void SendMsgBhdfGiftInfo(string playMode = "baihua")
        {
            var sendPackage =
                QMessageTools.GetBaseSendPackage<BhdfGiftEnterSendPackage>("dizhu", BHDF_GIFT_INFO);
            (sendPackage.@params as BhdfGiftEnterSendPackage).playMode = playMode;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// index identifies the bundle to receive; the reply arrives as BHDF_GIFT_RECV.
        /// </summary>
        public void SendMsgBhdfRecvInfo(int index, string playMode = "baihua")
        {
            var sendPackage =
                QMessageTools.GetBaseSendPackage<BhdfGiftRvSendPackage>("dizhu", BHDF_GIFT_RECV);
            BhdfGiftRvSendPackage pak = (sendPackage.@params as BhdfGiftRvSendPackage);
            pak.bundleIndex = index;
            pak.playMode = playMode;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The reply arrives as BHDF_GIFT_GAMEEND and opens a pop view for its play mode.
        /// </summary>
        public void SendMsgGameEndInfo(int roomId)
        {
            var sendPackage =
                QMessageTools.GetBaseSendPackage<BhdfGiftGameEndSendPackage>("dizhu", BHDF_GIFT_GAMEEND);
            (sendPackage.@params as BhdfGiftGameEndSendPackage).roomId = roomId;
            QMsgService.Instance.SendMsg(sendPackage);
        }
    }
}
