/*
 * Handles the monthly card on the dizhu channel, where Init registers one handler that splits
 * replies by action name. SendYueKaStateMsg, SendYueKaMsg and SendYueKaRewardMsg request the icon
 * state, the card details and today's reward. Their replies fill stateData, fill MainData and open
 * or refresh UIYueKaView, or show a reward popup after requesting both state and details again.
 * monthlyCardOrderDeliveryRewards replies, which no method here sends, also show a popup. Any
 * reply with isOk false shows its errMsg as a tip and stops there.
 */
using System;
using Vector2 = UnityEngine.Vector2;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using FMODUnity;

namespace DDZ
{
    public class YueKaMgr : Singleton<YueKaMgr>
    {
        /// <summary>
        /// Both fields keep the latest reply even when isOk is false, because they are assigned
        /// before the check.
        /// </summary>
        public YueKaMainResult MainData;
        public YueKaStateResult stateData;

        #region MegMgr
        protected override void Init()
        {
            RegisterMsg();
        }
        /// <summary>
        /// Removes the handler that Init registered, so this instance stops receiving dizhu
        /// messages.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
        }
        #region 消息模块
        /// <summary>
        /// 初始化消息
        /// </summary>
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", BagMgrItemDatahandler);
        }
        /// <summary>
        /// 注销消息
        /// </summary>
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", BagMgrItemDatahandler);
        }
        /// <summary>
        /// 发送请求状态消息
        /// </summary>
        public void SendYueKaStateMsg()
        {
            BaseNetSendPackage sendItem = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "monthlyCardIcon");
            QMsgService.Instance.SendMsg(sendItem);
        }
        /// <summary>
        /// 发送请求数据消息
        /// </summary>
        public void SendYueKaMsg()
        {
            BaseNetSendPackage sendItem = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "monthlyCardInfo");
            QMsgService.Instance.SendMsg(sendItem);
        }
        /// <summary>
        /// 请求领取今日奖励
        /// </summary>
        public void SendYueKaRewardMsg(int _type)
        {
            // cardType is set after the package is built, and the cast relies on
            // GetBaseSendPackage creating a YueKaSendActionVo from the type argument.
            BaseNetSendPackage sendItem = QMessageTools.GetBaseSendPackage<YueKaSendActionVo>("dizhu", "monthlyCardTodayRewards");
            (sendItem.@params as YueKaSendActionVo).cardType = _type;
            QMsgService.Instance.SendMsg(sendItem);
        }

        /// <summary>
        /// 消息回调
        /// </summary>
        /// <param name="netpackage"></param>
        protected void BagMgrItemDatahandler(TMsgBody netpackage)
        {
            // Replies with no parsed object are ignored for every action.
            if (netpackage.registerObj == null)
            {
                return;
            }
            if ("monthlyCardIcon".Equals(netpackage.ActionName))
            {
                stateData = (netpackage.registerObj as YueKaStatePackage).result;
                if (!stateData.isOk)
                {
                    GameCommon.ShowTips(stateData.errMsg);
                    return;
                }
                EventCenter.Instance.SendEvent(UIEvent.UICommonOperatorInfoUpLoadAndCacheData);
            }
            else if ("monthlyCardInfo".Equals(netpackage.ActionName))
            {
                MainData = (netpackage.registerObj as YueKaMainPackage).result;
                if (!MainData.isOk)
                {
                    GameCommon.ShowTips(MainData.errMsg);
                    return;
                }
                // An open window gets only a refresh event; otherwise the details are shown by
                // opening the window.
                if (DDZ.UI.DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UIYueKaView>())
                {
                    EventCenter.Instance.SendEvent(UIEvent.RefreshYueKaEvent);
                
                }
                else
                {
                    DDZ.UI.DDZUIMgr.Instance.OpenWindow<DDZ.UI.UIYueKaView>(null, null);
                }
                
            }
            else if ("monthlyCardTodayRewards".Equals(netpackage.ActionName))
            {
                YueKaRewardResult result = (netpackage.registerObj as YueKaRewardPackage).result;
                if (!result.isOk)
                {
                    GameCommon.ShowTips(result.errMsg);
                    return;
                }
                // Both state and details are requested again after a successful claim, so the icon
                // and the window update through their own replies.
                SendYueKaStateMsg();
                SendYueKaMsg();
                DDZ.UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(result.rewards, null, "确定", null, "", null, null);
            }
            else if ("monthlyCardOrderDeliveryRewards".Equals(netpackage.ActionName))
            {
                YueKaReceiveRewardResult result = (netpackage.registerObj as YueKaReceiveRewardPackage).result;
                if (!result.isOk)
                {
                    GameCommon.ShowTips(result.errMsg);
                    return;
                }
                DDZ.UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(result.rewards, null, "确定", null, "", null, null);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 在房间界面打开
        /// </summary>
        public void TableOpenView()
        {
            // While UITableJD_FansMatch is active, a tip is shown instead of requesting details.
            if (DDZ.UI.DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UITableJD_FansMatch>())
            {
                GameCommon.ShowTips("比赛结束后购买");
            }
            else
            {
                SendYueKaMsg();
            }
        }
    }
}
