/*
 * Drives the charge-rebate offer. It asks the server for the featured product offer and the rebate
 * list, opens UIChargeRebateView, runs a one-second countdown to the offer's end and updates the
 * rebate red point. All "dizhu" replies enter through ChargeRebateMgrDizhuMsgRspHandler and are
 * routed by action name. paramountData holds the current featured offer and decides both what
 * ShowChargeRebateView requests and which refresh event a list reply raises. A successful SDK
 * payment closes the offer only after a product-delivery message has set chargeRebateProdDelivery,
 * so delivery must be reported before the payment result.
 */
using System;
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
public class ChargeRebateMgr : Singleton<ChargeRebateMgr>
{
    public ChargeRebatePopWindData paramountData;
    public ChargeRebateDetailWindData detailData;
    public bool chargeRebateProdDelivery;
    public bool canPush;
    public int leftTimes;
    /// <summary>
    /// True until the first gift-info reply arrives; while true, ShowChargeRebateView asks for gift
    /// info instead of the list.
    /// </summary>
    private bool firstDeal;

    /// <summary>
    /// Registers the event and server handlers, then resets state; canPush is not reset here.
    /// </summary>
    protected override void Init()
    {
        this.RegisterEvent();
        this.RegisterMsg();
        this.paramountData = null;
        this.detailData = null;
        this.chargeRebateProdDelivery = false;
        this.leftTimes = 0;
        this.firstDeal = true;
    }
    public void Destroy()
    {
        this.UnRegisterEvent();
        this.UnRegisterMsg();
    }
    #region 事件
    public void RegisterEvent()
    {
        EventCenter.Instance.Register(1303, new EventCenter.EventStringHandler(ChargeRebateMgrSdkPayResultHandler));
    }
    public void UnRegisterEvent()
    {
        EventCenter.Instance.Unregister(1303, new EventCenter.EventStringHandler(ChargeRebateMgrSdkPayResultHandler));
    }
    #endregion
    #region 网络消息
    public void RegisterMsg()
    {
        QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(this.ChargeRebateMgrDizhuMsgRspHandler));
        QMsgService.Instance.RegisterMsg("prod_delivery", new QMsgService.MsgHandler(this.ChargeRebateProdDeliveryMsgRspHandler));
        QMsgService.Instance.RegisterMsg("prod_delivery5", new QMsgService.MsgHandler(this.ChargeRebateProdDeliveryMsgRspHandler));
    }

    public void UnRegisterMsg()
    {
        QMsgService.Instance.UnregisterMsg("dizhu", new QMsgService.MsgHandler(this.ChargeRebateMgrDizhuMsgRspHandler));
        QMsgService.Instance.UnregisterMsg("prod_delivery", new QMsgService.MsgHandler(this.ChargeRebateProdDeliveryMsgRspHandler));
        QMsgService.Instance.UnregisterMsg("prod_delivery5", new QMsgService.MsgHandler(this.ChargeRebateProdDeliveryMsgRspHandler));
    }
    /// <summary>
    /// With an offer cached, the window reopens directly. Otherwise the first call fetches gift
    /// info, which may open the offer or fall back to the list; later calls fetch the list, and its
    /// reply opens the window.
    /// </summary>
    public void ShowChargeRebateView()
    {
        if (this.paramountData != null)
        {
            DDZUIMgr.Instance.OpenWindow<UIChargeRebateView>();
        }
        else
        {
            if(this.firstDeal)
            {
                this.SendReqGetChargeRebateGiftInfo();
            }
            else
            {
                this.SendReqChargeRebateList();
            }         
        }

    }

    public void SendReqChargeRebateCheckState()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "charge_rebate_check_state");
        QMsgService.Instance.SendMsg(package);
    }

    public void SendReqGetChargeRebateGiftInfo()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "get_charge_rebate_gift_info");
        QMsgService.Instance.SendMsg(package);
    }

    public void SendReqChargeRebateGiftLeftTime()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "charge_rebate_gift_left_time");
        QMsgService.Instance.SendMsg(package);
    }

    public void SendReqChargeRebateList()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuChargerebatelistActionVo>("dizhu", "charge_rebate_list");
        DizhuChargerebatelistActionVo actionVo = package.@params as DizhuChargerebatelistActionVo;
        // The list is requested for the cached offer's productId; with no offer the field is sent
        // as an empty string.
        if (this.paramountData != null)
        {
            actionVo.productId = this.paramountData.productId;
        }
        else
        {
            actionVo.productId = "";
        }

        QMsgService.Instance.SendMsg(package);
    }

    public void SendReqChargeRebateGainReward(int taskKindId)
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuChargerebategainrewardActionVo>("dizhu", "charge_rebate_gain_reward");
        DizhuChargerebategainrewardActionVo actionVo = package.@params as DizhuChargerebategainrewardActionVo;
        actionVo.taskKindId = taskKindId;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 处理数据层的消息回应
    /// </summary>
    protected void ChargeRebateMgrDizhuMsgRspHandler(TMsgBody netpackage)
    {
        string actionName = netpackage.ActionName;

        switch (actionName)
        {
            case "charge_rebate_check_state":
                {
                    this.ChargeRebateCheckStateHanlder(netpackage);
                    break;
                }
            case "charge_rebate_gift_left_time":
                {
                    this.ChargeRebateGiftLeftTimeHanlder(netpackage);
                    break;
                }
            case "charge_rebate_list":
                {
                    this.ChargeRebateListHanlder(netpackage);
                    break;
                }
            case "charge_rebate_gain_reward":
                {
                    this.ChargeRebateGainRewardHanlder(netpackage);
                    break;
                }
            case "get_charge_rebate_gift_info":
            {
                this.GetChargeRebateGiftInfoHanlder(netpackage);
                break;
            }
        }
    }
    protected void ChargeRebateGainRewardHanlder(TMsgBody netpackage)
    {
        // After a reward claim the list is requested again so the window shows the new reward
        // states.
        this.SendReqChargeRebateList();
    }
    protected void GetChargeRebateGiftInfoHanlder(TMsgBody netpackage)
    {
        GetGiftInfoPackage actionVo = (netpackage.registerObj as ChargeRebateGetGiftInfoPackage).result;
        // The cached offer is cleared before parsing, so a reply without a matching entry leaves
        // no stale offer behind.
        this.paramountData = null;
        firstDeal = false;
        if (actionVo.popwndList != null)
        {
            // Every entry is scanned and each "popwnd.product" match overwrites the previous one,
            // so the last match wins.
            for (int i = 0; i < actionVo.popwndList.Count; i++)
            {
                ChargeRebatePopWindData data = actionVo.popwndList[i];
                if (data.typeId == "popwnd.product")
                {
                    this.paramountData = data;
                }
            }
        }

        if(this.paramountData != null)
        {
            if(actionVo.leftTime != null && this.paramountData != null)
            {
                this.paramountData.endTimeStamp = actionVo.leftTime.endTimeStamp;
                this.paramountData.severTimeStamp = actionVo.leftTime.severTimeStamp;
                // The window opens and the countdown starts only while the server-reported end
                // time is still ahead. An expired offer is dropped, clears the red point and
                // falls back to the plain rebate list.
                if(this.paramountData.endTimeStamp > this.paramountData.severTimeStamp)
                {
                    DDZUIMgr.Instance.OpenWindow<UIChargeRebateView>();
                    this.UpdateParamountLeftTime();
                    this.canPush = true;
                }
                else
                {
                    this.paramountData = null;
                    RedPointMgr.Instance.UpdateChargeRebateRedpointData(0, RedPointMgr.Instance.chargerebateCount);
                    this.SendReqChargeRebateList();
                }
            }
        }
        else
        {
            this.SendReqChargeRebateList();
        }
    }
    protected void ChargeRebateCheckStateHanlder(TMsgBody netpackage)
    {
        CheckStatePackage actionVo = (netpackage.registerObj as ChargeRebateCheckStatePackage).result;
        // The server's showState goes straight to the red point, together with its current count.
        RedPointMgr.Instance.UpdateChargeRebateRedpointData(actionVo.showState, RedPointMgr.Instance.chargerebateCount);
    }

    protected void ChargeRebateGiftLeftTimeHanlder(TMsgBody netpackage)
    {
        GiftLeftTimePackage actionVo = (netpackage.registerObj as ChargeRebateGiftLeftTimePackage).result;
        // Ignored when no offer is cached; otherwise the new times replace the old ones and the
        // window and countdown restart.
        if (actionVo.leftTime != null && this.paramountData != null)
        {
            this.paramountData.endTimeStamp = actionVo.leftTime.endTimeStamp;
            this.paramountData.severTimeStamp = actionVo.leftTime.severTimeStamp;
            DDZUIMgr.Instance.OpenWindow<UIChargeRebateView>();
            this.UpdateParamountLeftTime();
            this.canPush = true;
        }
    }
    protected void ChargeRebateListHanlder(TMsgBody netpackage)
    {
        this.detailData = (netpackage.registerObj as ChargeRebateListPackage).result;
        // detailData is stored before this check, so a reply without reward states still replaces
        // the old data but raises no event and opens no window.
        if (this.detailData.giftRewardsState == null)
        {
            return;
        }
        // With an offer cached, listeners get the give-data refresh; otherwise an open window gets
        // the current-data refresh and a closed one is opened.
        if (this.paramountData != null)
        {
            EventCenter.Instance.SendEvent(ConstValue.ChargeRebateEvt.UPDATE_CHARGEREBATE_GIVEDATA);
        }
        else
        {
            bool isActive = DDZUIMgr.Instance.GetWindowActive<UIChargeRebateView>();
            if (isActive)
            {
                EventCenter.Instance.SendEvent(ConstValue.ChargeRebateEvt.UPDATE_CHARGEREBATE_CURRENTDATA);
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UIChargeRebateView>();
            }
        }
    }
    protected void ChargeRebateMgrSdkPayResultHandler(string param)
    {
        // The payload is read as "code#text". content[1] is read for logging, so a payload without
        // '#' throws, as does a non-numeric code.
        string[] content = param.Split('#');
        int code = int.Parse(content[0]);

        QDebug.Log("ChargeRebateMgrSdkPayResultHandler------>in! code=" + code + " result1=" + content[1]);


        if (code == 0)
        {
            // Only a code of 0, with a delivery already reported and the window open, closes the
            // offer: the cache is cleared, the window closed, the countdown timer stopped, the
            // flag reset and the red point set to 1.
            if (this.chargeRebateProdDelivery && DDZUIMgr.Instance.GetWindowActive<UIChargeRebateView>())
            {
                this.paramountData = null;
                DDZUIMgr.Instance.CloseWindow<UIChargeRebateView>();
                EventCenter.Instance.RemoveTimerEvent(ConstValue.ChargeRebateEvt.TIMER_CHARGEREBATE_REFRESH_RIGHTTIME);
                this.chargeRebateProdDelivery = false;
                RedPointMgr.Instance.UpdateChargeRebateRedpointData(1, RedPointMgr.Instance.chargerebateCount);
            }
        }
    }

    protected void ChargeRebateProdDeliveryMsgRspHandler(TMsgBody netpackage)
    {
        QDebug.Log("ChargeRebateProdDeliveryMsgRspHandler--->in");
        // Both "prod_delivery" and "prod_delivery5" replies land here; the flag stays set until a
        // matching successful payment consumes it.
        this.chargeRebateProdDelivery = true;
    }

    protected void UpdateParamountLeftTime()
    {
        // Any running countdown is removed first, so repeated calls never stack two timers.
        EventCenter.Instance.RemoveTimerEvent(ConstValue.ChargeRebateEvt.TIMER_CHARGEREBATE_REFRESH_RIGHTTIME);
        // Seconds left come from the server's clock, not the device's: an end of 1000 and a server
        // time of 940 give 60.
        this.leftTimes = Singleton<ChargeRebateMgr>.Instance.paramountData.endTimeStamp - Singleton<ChargeRebateMgr>.Instance.paramountData.severTimeStamp;
        // A remainder of zero or less closes the window and clears the red point without starting
        // a timer.
        if (this.leftTimes <= 0)
        {
            DDZUIMgr.Instance.CloseWindow<UIChargeRebateView>();
            RedPointMgr.Instance.UpdateChargeRebateRedpointData(0, RedPointMgr.Instance.chargerebateCount);
        }
        else
        {
            EventCenter.Instance.SendEvent(ConstValue.ChargeRebateEvt.UPDATE_CHARGEREBATE_NOTICEDATA);

            // Fires every 1.0 seconds, with leftTimes as the last argument. Each tick decrements
            // the count and refreshes listeners; on reaching 0 it closes the window and clears the
            // red point. Starting from 60, the 60th tick takes the count from 1 to 0.
            EventCenter.Instance.SendTimerHandlerEvent(ConstValue.ChargeRebateEvt.TIMER_CHARGEREBATE_REFRESH_RIGHTTIME, delegate ()
            {
                this.leftTimes--;
                EventCenter.Instance.SendEvent(ConstValue.ChargeRebateEvt.UPDATE_CHARGEREBATE_NOTICEDATA);
                if (this.leftTimes <= 0)
                {
                    DDZUIMgr.Instance.CloseWindow<UIChargeRebateView>();
                    RedPointMgr.Instance.UpdateChargeRebateRedpointData(0, RedPointMgr.Instance.chargerebateCount);
                }           
            }, 1.0f, this.leftTimes);
        }
    }    
    #endregion
}
}
