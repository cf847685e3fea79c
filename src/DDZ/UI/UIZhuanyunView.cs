/*
 * Shows a paid offer whose room name, price, reward and product come from ZhuanyunMgr, with a
 * pop-in animation. initView caches the widgets and wires the close button once, and
 * UpdateUIZhuanyunView fills the labels and rebinds the purchase button on each enable.
 * OnAddListener and OnRemoveListener subscribe the SDK pay result on event 1303 and the two
 * delivery messages. A pay result with code 0 sends return-to-table events for each game mode
 * still at its table without its settlement window, logs the success and closes the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Text.RegularExpressions;

namespace DDZ.UI
{
    public class UIZhuanyunView : UIBaseView
    {
        private GameObject mask;
        private GameObject zhuanyunWindow;
        private GameObject wan;
        private GameObject yi;
        private Button btnClose;
        private Button btnReceive;
        private Text roomName;
        private Text roomName2;
        private Text price;
        private Text rewardCount;
        private bool prodDelivery;

        public override void initView()
        {
            zhuanyunWindow = transform.Find("ContentRoot/zhuanyun").gameObject;
            mask = transform.Find("BgRoot/mask").gameObject;
            wan = zhuanyunWindow.transform.Find("reward/wan").gameObject;
            yi = zhuanyunWindow.transform.Find("reward/yi").gameObject;
            btnClose = zhuanyunWindow.transform.Find("btn_close").GetComponent<Button>();
            // Closing triggers QuickStartResPops unless all three hold: partitionChip is positive,
            // showBuyuIcon is set, and the quick-start queue holds exactly one entry. The window
            // closes in every case.
            btnClose.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Queue<UIQuickStartResPopupsData> dataList = QuickStartResPopupMgr.Instance.quickResShowList;
                if (PochanMgr.Instance.partitionChip <= 0 || !LobbyMgr.Instance.showBuyuIcon || dataList.Count != 1)
                {
                    QuickStartResPopupMgr.Instance.QuickStartResPops();
                }
                DDZUIMgr.Instance.CloseWindow<UIZhuanyunView>();
            });

            btnReceive = zhuanyunWindow.transform.Find("btn_receive").GetComponent<Button>();
            price = zhuanyunWindow.transform.Find("tag/price").GetComponent<Text>();
            roomName = zhuanyunWindow.transform.Find("bg/container/roomName").GetComponent<Text>();
            roomName2 = zhuanyunWindow.transform.Find("bg/container/roomName2").GetComponent<Text>();
            rewardCount = zhuanyunWindow.transform.Find("reward/reward_count").GetComponent<Text>();
            // This show tracking runs in initView, whereas GAGiftShow runs on every
            // UpdateUIZhuanyunView call.
            GAHelper.Instance.TrackPayShow("desgb");
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateUIZhuanyunView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        /// <summary>
        /// Registration and removal are kept symmetric: event 1303 and both delivery message names
        /// use the same handler methods, so removal detaches exactly what was added.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(1303, ZhuanyunSdkPayResultHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1303, ZhuanyunSdkPayResultHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }
        public void UpdateUIZhuanyunView()
        {
            // The flag is cleared on each show so a delivery seen during an earlier showing is not
            // carried over.
            prodDelivery = false;

            // The last three characters of roomName go to roomName2 and the rest to roomName; a
            // seven-character name splits 4 + 3. A name shorter than three characters makes
            // Substring throw.
            roomName.text = ZhuanyunMgr.Instance.roomName.Substring(0, ZhuanyunMgr.Instance.roomName.Length - 3);
            roomName2.text = ZhuanyunMgr.Instance.roomName.Substring(ZhuanyunMgr.Instance.roomName.Length - 3);
            price.text = "充值" + ZhuanyunMgr.Instance.productPrice + "元";
            rewardCount.text = GameCommon.ConvertLongNum2DisplayStrStore(ZhuanyunMgr.Instance.coinNum);
            // The first Replace keeps only CJK characters, leaving just the unit. If the converter
            // returned "50万", this step gives "万". The branch then strips all CJK from the
            // converted text to show "50" and turns on the wan badge. If the unit is neither
            // character, the label keeps only the CJK text and both badges stay as they were.
            rewardCount.text = Regex.Replace(rewardCount.text, @"[^\u4e00-\u9fa5]", "");
            if (rewardCount.text == "万")
            {
                rewardCount.text = Regex.Replace(GameCommon.ConvertLongNum2DisplayStrStore(ZhuanyunMgr.Instance.coinNum), @"[\u4e00-\u9fa5]", "");
                wan.SetActive(true);
                yi.SetActive(false);
            }
            else if (rewardCount.text == "亿")
            {
                rewardCount.text = Regex.Replace(GameCommon.ConvertLongNum2DisplayStrStore(ZhuanyunMgr.Instance.coinNum), @"[\u4e00-\u9fa5]", "");
                wan.SetActive(false);
                yi.SetActive(true);
            }

            // The handler reads productId, price and name from ZhuanyunMgr at click time, not at
            // bind time. Listeners are cleared first because this runs on every enable.
            btnReceive.onClick.RemoveAllListeners();
            btnReceive.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QDebug.Log("btnReceive.onclick---->zhuanyun!");
                EvmeTia.LORSANEXManager.Instance.BuyDirectProduct(ZhuanyunMgr.Instance.productId, ZhuanyunMgr.Instance.productPrice, ZhuanyunMgr.Instance.productName, "1", EvmeTia.AppInfoManager.HallId, "", SKProductType.XYNormal);//支付接口            
                GAHelper.Instance.GAGiftChargeClick("field_protection", ZhuanyunMgr.Instance.productId, ZhuanyunMgr.Instance.productPrice);

            });

            GAHelper.Instance.GAGiftShow("field_protection", ZhuanyunMgr.Instance.productId, ZhuanyunMgr.Instance.productPrice);
            // Same pop-in as the other gift windows: scale from zero to 1.05 in 0.24 s with
            // OutBack easing, then 1 in 0.2 s.
            zhuanyunWindow.transform.localScale = new Vector3(0f, 0f, 0f);
            zhuanyunWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                zhuanyunWindow.transform.DOScale(Vector3.one, 0.2f);
            }); ;

        }
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // Both delivery messages only set this flag. The pay result handler just logs it and
            // does not use it to decide anything.
            prodDelivery = true;
            QDebug.Log("ProdDeliveryMsgRspHandler------>in! prodDelivery=" + prodDelivery.ToString());
        }
        protected void ZhuanyunSdkPayResultHandler(string param)
        {
            // The parameter is expected as "code#detail". Fewer than two '#'-separated parts makes
            // result[1] throw, and a non-numeric first part makes int.Parse throw.
            string[] result = param.Split('#');
            int code = int.Parse(result[0]);
            QDebug.Log("ZhuanyunSdkPayResultHandler------>in! prodDelivery=" + prodDelivery.ToString());
            QDebug.Log("ZhuanyunSdkPayResultHandler------>in! code=" + code.ToString() + " result1=" + result[1]);
            // Only code 0 acts. Any other code leaves the window open and changes nothing else.
            if (code == 0)
            {
                // Each game mode is checked independently, so several return-to-table events can
                // be sent in one call. An event fires when that mode's innerTable is 1 and its
                // settlement window is not active.
                if (!DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>() && JingdianManager.Instance.innerTable == 1)
                {
                    //当用户打完一场经典斗地主赢钱，显示结算界面后，然后点击充值，支付完成后继续打全部显示与我有关遮罩；
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
                }
                if (!DDZUIMgr.Instance.GetWindowActive<UIJiesuanTDLZ>() && TiandilaiziManager.Instance.innerTable == 1)
                {
                    //当用户打完一场天地癞子赢钱，显示结算界面后，然后点击充值，支付完成后继续打全部显示与我有关遮罩；
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TDLZ_JIESUAN_RETURN_TABLE);
                }
                if (!DDZUIMgr.Instance.GetWindowActive<UIJiesuanErDou>() && ErDouManager.Instance.innerTable == 1)
                {
                    //当用户打完一场二斗地主赢钱，显示结算界面后，然后点击充值，支付完成后继续打全部显示与我有关遮罩；
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ERDOU_JIESUAN_RETURN_TABLE);
                }
                if (!DDZUIMgr.Instance.GetWindowActive<UIJiesuanNormal4>() && Normal4Manager.Instance.innerTable == 1)
                {
                    //当用户打完一场斗地主（三混）赢钱，显示结算界面后，然后点击充值，支付完成后继续打全部显示与我有关遮罩；
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE);
                }
                if (!DDZUIMgr.Instance.GetWindowActive<UIJiesuanBigbang>() && DDZBigBangManager.Instance.innerTable == 1)
                {
                    //当用户打完一场斗地主（三混）赢钱，显示结算界面后，然后点击充值，支付完成后继续打全部显示与我有关遮罩；
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE);// 大作战与斗地主三混使用相同的事件ID
                }
                if (!DDZUIMgr.Instance.GetWindowActive<UIJiesuanGuanEgg>() && DDZGuanEggManager.Instance.innerTable == 1)
                {
                    //当用户打完一场斗地主（三混）赢钱，显示结算界面后，然后点击充值，支付完成后继续打全部显示与我有关遮罩；
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
                }
                if (!DDZUIMgr.Instance.GetWindowActive<UIJiesuanSuperGuanEgg>() && DDZSuperGuanEggManager.Instance.innerTable == 1)
                {
                    //当用户打完一场斗地主（三混）赢钱，显示结算界面后，然后点击充值，支付完成后继续打全部显示与我有关遮罩；
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
                }

                // Success is logged with the same product fields used for the show and click
                // events, then the window closes.
                GAHelper.Instance.GAGiftChargeSuccess("field_protection", ZhuanyunMgr.Instance.productId, ZhuanyunMgr.Instance.productPrice);
                DDZUIMgr.Instance.CloseWindow<UIZhuanyunView>();
            }
        }

    }
}
