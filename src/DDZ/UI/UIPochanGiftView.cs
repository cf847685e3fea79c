/*
 * Displays a purchase offer window whose product id, name, price and chip amount come from the
 * PochanMgr singleton, and reports its show, click and success to GAHelper. Each time the view is
 * enabled it rebuilds the texts and the receive button handler and plays a scale-in animation. The
 * receive button starts a direct purchase through LORSANEXManager. Payment results arrive as event
 * 1303 carrying a '#'-separated string. A status of 0 makes each game manager whose innerTable is
 * 1 and whose result window is not active get its quit event, and then the window closes; delivery
 * messages only set a flag that gets logged.
 */
using System;
using DG.Tweening;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPochanGiftView : UIBaseView
    {
        private GameObject mask;
        private GameObject pochanWindow;
        private Button btnClose;
        private Button btnReceive;
        private Text newPrice;
        private Text originalReward;
        private Text rewardCount;
        
        /// <summary>
        /// Set to true by ProdDeliveryMsgRspHandler and cleared on every UpdateUIPoChanView; the
        /// payment callback only logs it.
        /// </summary>
        private bool prodDelivery = false;
        private bool secondGiftShowed = false;//下个礼包是否已显示
        public override void initView()
        {
            // The lookups below are relative to ContentRoot and assume these child paths exist; a
            // missing one makes Find return null and the following GetComponent call throw.
            pochanWindow = transform.Find("ContentRoot").gameObject;
            mask = transform.Find("BgRoot/mask").gameObject;
            btnClose = pochanWindow.transform.Find("btn_close").GetComponent<Button>();
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                _ = MonoSingleton<QuickStartResPopupMgr>.Instance.quickResShowList;
                // Quick-start popups run when partitionChip is zero or less or LobbyMgr's
                // showBuyuIcon is false; in either case the window then closes.
                if (Singleton<PochanMgr>.Instance.partitionChip <= 0 || !MonoSingleton<LobbyMgr>.Instance.showBuyuIcon)
                {
                    MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
                }
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPochanGiftView>(true);
            });
            btnReceive = pochanWindow.transform.Find("btn_receive").GetComponent<Button>();
            newPrice = pochanWindow.transform.Find("btn_receive/price").GetComponent<Text>();
            originalReward = pochanWindow.transform.Find("btn_receive/outPrice").GetComponent<Text>();
            rewardCount = pochanWindow.transform.Find("container/reward_count").GetComponent<Text>();
            // Pay-show tracking fires here in initView, not in UpdateUIPoChanView, which sends its
            // own gift-show event on every opening.
            MonoSingleton<GAHelper>.Instance.TrackPayShow("brupbox");
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            secondGiftShowed = false;
            UpdateUIPoChanView();
        }
        protected override void OnDisable()
        {
            ClearView();
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // Event 1303 carries the payment result string; both delivery message names route to
            // the same handler.
            EventCenter.Instance.Register(1303, PochanSdkPayResultHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1303, PochanSdkPayResultHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }
        public void ClearView()
        {

        }
        // 更新破产礼包界面
        public void UpdateUIPoChanView()
        {
            // Clearing the flag here means the payment callback's log reflects only deliveries
            // received after this opening.
            prodDelivery = false;
            string productId = Singleton<PochanMgr>.Instance.productId;
            string name = Singleton<PochanMgr>.Instance.displayName;
            string order_price = Singleton<PochanMgr>.Instance.price;
            long previousGoldNum = Singleton<PochanMgr>.Instance.originalChipAmount;
            long currentGoldNum = Singleton<PochanMgr>.Instance.chipAmount;
            newPrice.text = order_price + "元";
            // The crossed-out price is three times the sale price, e.g. price "6" gives "6元" and
            // "18元"; price must parse as an int or int.Parse throws.
            originalReward.text = ((int.Parse(order_price)) * 3).ToString() + "元";
            rewardCount.text = GameCommon.ConvertLongNum2DisplayStrStore(currentGoldNum);
            // This method runs on every enable, so old listeners are removed first to keep one
            // purchase call per click.
            btnReceive.onClick.RemoveAllListeners();
            btnReceive.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QDebug.Log("btnReceive.onclick---->pochangift!");
                var packId = AppInfoManager.HallId;
                // productId, order_price and name are locals captured when the view opens, so
                // later changes in PochanMgr do not reach an already shown button.
                MonoSingleton<LORSANEXManager>.Instance.BuyDirectProduct(productId, order_price, name, "1", packId, "",
                SKProductType.XYNormal);
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", productId, order_price);

            });

            // Scale starts at zero, grows to 1.05 over 0.24 s with OutCubic easing, then settles
            // to 1 over 0.2 s once the first tween completes.
            pochanWindow.transform.localScale = new Vector3(0f, 0f, 0f);
            pochanWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                pochanWindow.transform.DOScale(Vector3.one, 0.2f);
            });
            MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", productId, order_price);
        }
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            prodDelivery = true;
            QDebug.Log("ProdDeliveryMsgRspHandler------>in! prodDelivery=" + prodDelivery);
        }
        /// <summary> 
        /// PochanSDK支付回调
        /// </summary>
        protected void PochanSdkPayResultHandler(string param)
        {
            // param is expected as "status#detail"; a non-integer status throws in int.Parse, and
            // a string without '#' throws when phase[1] is logged.
            string[] phase = param.Split('#');
            string status1 = phase[0];
            int status2 = int.Parse(status1);
            QDebug.Log("PochanSdkPayResultHandler------>in! prodDelivery=" + prodDelivery);
            QDebug.Log("PochanSdkPayResultHandler------>in! code=" + status2 + " result1=" + phase[1]);
            // Only status 0 acts; any other code leaves the window open.
            if (status2 == 0)
            {
                // Each check sends its mode's quit event only when that mode's result window is
                // not active and its innerTable equals 1.
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>() && MonoSingleton<JingdianManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(MessageTypeEnum.JD_QUIT_OTHER);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanTDLZ>() && MonoSingleton<TiandilaiziManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(MessageTypeEnum.TDLZ_QUIT_OTHER);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanErDou>() && MonoSingleton<ErDouManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(MessageTypeEnum.RFDDZ_QUIT_OTHER);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanNormal4>() && MonoSingleton<Normal4Manager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(MessageTypeEnum.PDK_QUIT_OTHER);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanBigbang>() && MonoSingleton<DDZBigBangManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(MessageTypeEnum.DDZ_BIG_BANG_INNER_QUIT_OTHER);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGuanEgg>() && MonoSingleton<DDZGuanEggManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(MessageTypeEnum.DDZ_BIG_BANG_INNER_QUIT_OTHER);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanSuperGuanEgg>() && MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(MessageTypeEnum.DDZ_BIG_BANG_INNER_QUIT_OTHER);
                }
                // 关闭界面
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPochanGiftView>(true);
                // Success tracking reads product id and price from PochanMgr again at callback
                // time rather than using the values captured for the button.
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", Singleton<PochanMgr>.Instance.productId, Singleton<PochanMgr>.Instance.price);
            }
        }
    }
}
