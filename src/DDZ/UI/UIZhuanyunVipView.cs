/*
 * Shows a purchase popup for one product described by ZhuanyunMgr (room name, price, reward
 * totals, VIP level) and starts the purchase through the SDK manager when the receive button is
 * pressed. initView caches widgets and wires the close button once. Each OnEnable refills the
 * texts, rebinds the receive button, plays a scale-in tween and starts a coroutine that resizes
 * the text background once layout settles. Event 1303 carries the pay result. On code 0 the view
 * fires return-to-table events for each game whose settlement window is closed and whose
 * innerTable is 1, then closes itself.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIZhuanyunVipView : UIBaseView
    {
        /// <summary>
        /// Root of the popup content: all other widgets are found relative to it, and it is the
        /// object scaled by the open tween.
        /// </summary>
        private GameObject zhuanyunWindow;
        private Button btnClose;
        private Button btnReceive;
        private Text roomName;
        private Text roomName2;
        private Text price;
        private Text rewardCount;
        private Text vipLevelTxt;
        private Text wanhuiCoinNum;
        private Text vipExtraCoinNum;

        /// <summary>
        /// Reset to false on each refresh and set to true when a prod_delivery or prod_delivery5
        /// message arrives.
        /// </summary>
        bool prodDelivery = false;

        /// <summary>
        /// txtRoot is measured after a forced layout rebuild, and txtBg's width is derived from it
        /// in UpdateTextBgSize.
        /// </summary>
        private RectTransform txtRoot;
        private RectTransform txtBg;
        public override void initView()
        {
            zhuanyunWindow = transform.Find("ContentRoot/zhuanyun").gameObject;
            //关闭按钮
            btnClose = zhuanyunWindow.transform.Find("btn_close").GetComponent<Button>();
            // Added once in initView, so it does not stack across reopenings. The quick-start
            // popups are skipped only when partitionChip is positive, showBuyuIcon is true and the
            // list has exactly one entry. For example, partitionChip 0 always triggers them.
            btnClose.onClick.AddListener(delegate 
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                var list = MonoSingleton<QuickStartResPopupMgr>.Instance.quickResShowList;
                if (Singleton<PochanMgr>.Instance.partitionChip <= 0 || !MonoSingleton<LobbyMgr>.Instance.showBuyuIcon || list.Count != 1)
                {
                    MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
                }
                // The window closes in every case, after the quick-start branch has been decided.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuanyunVipView>();
            });
            //领取按钮
            btnReceive = zhuanyunWindow.transform.Find("btn_receive").GetComponent<Button>();

            txtRoot = zhuanyunWindow.transform.Find("bg/Text_root").GetComponent<RectTransform>();
            //价格
            price = zhuanyunWindow.transform.Find("bg/Text_root/container/price").GetComponent<Text>();
            //场次名
            roomName =  zhuanyunWindow.transform.Find("bg/Text_root/container/roomName").GetComponent<Text>();
            roomName2 =  zhuanyunWindow.transform.Find("bg/Text_root/container/roomName2").GetComponent<Text>();
            //共计奖励
            rewardCount  = zhuanyunWindow.transform.Find("bg/bg_bottom/totalCount").GetComponent<Text>();
            //VIP特权
            vipLevelTxt = zhuanyunWindow.transform.Find("bg/bg_bottom/leftShow/duosong/txt").GetComponent<Text>();
            //翻倍万能券
            wanhuiCoinNum = zhuanyunWindow.transform.Find("bg/bg_bottom/leftShow/fanbei/count").GetComponent<Text>();
            //特权多送
            vipExtraCoinNum = zhuanyunWindow.transform.Find("bg/bg_bottom/leftShow/duosong/count").GetComponent<Text>();

            // Text_bg is a sibling of Text_root under bg; its width is set from Text_root in
            // UpdateTextBgSize.
            txtBg = zhuanyunWindow.transform.Find("bg/Text_bg").GetComponent<RectTransform>();
    
            // 转运金礼包弹窗展示打点
            MonoSingleton<GAHelper>.Instance.TrackPayShow("desgb");

        }


#region 生命周期相关

        /// <summary>
        /// Refreshing here rather than in initView makes every reopening show the current
        /// ZhuanyunMgr values and replay the open tween.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateUIZhuanyunView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }


        public override void OnAddListener()
        {
            // OnRemoveListener unregisters exactly these three handlers, so any registration added
            // here needs a matching removal there.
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
#endregion
        /// <summary>
        /// Reads only ZhuanyunMgr, which must already hold the product. The text fields must have
        /// been set by initView.
        /// </summary>
        public void UpdateUIZhuanyunView()
        {
            prodDelivery = false;
            // The last three characters of roomName go to roomName2 and the rest to roomName, so a
            // nine-character name splits 6 + 3. A name shorter than three characters makes
            // Substring throw.
            roomName.text = ZhuanyunMgr.Instance.roomName.Substring(0,ZhuanyunMgr.Instance.roomName.Length-3);
            roomName2.text = ZhuanyunMgr.Instance.roomName.Substring(ZhuanyunMgr.Instance.roomName.Length-3);
            price.text =    ZhuanyunMgr.Instance.productPrice + "元";
            // coinVipTotal, coinNum and coinVipExtra all pass through the same display formatter,
            // so the three amounts share one abbreviation style.
            var totalCount = GameCommon.ConvertLongNum2DisplayStrStore(ZhuanyunMgr.Instance.coinVipTotal);
            rewardCount.text = "共" + totalCount;
            vipLevelTxt.text =  "特权" + ZhuanyunMgr.Instance.vipLevel.ToString();
            wanhuiCoinNum.text =  GameCommon.ConvertLongNum2DisplayStrStore(ZhuanyunMgr.Instance.coinNum);
            vipExtraCoinNum.text =  GameCommon.ConvertLongNum2DisplayStrStore(ZhuanyunMgr.Instance.coinVipExtra);
        
            // Cleared before adding because this runs on every OnEnable; without it, each opening
            // would add another purchase call to one click.
            btnReceive.onClick.RemoveAllListeners();
            btnReceive.onClick.AddListener(delegate 
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QDebug.Log("btnReceive.onclick---->zhuanyun!");
                // The product id, price and name are read when the button is clicked, not when the
                // listener is bound, so later changes in ZhuanyunMgr are used.
                MonoSingleton<EvmeTia.LORSANEXManager>.Instance.BuyDirectProduct(ZhuanyunMgr.Instance.productId, ZhuanyunMgr.Instance.productPrice, ZhuanyunMgr.Instance.productName, "1", EvmeTia.AppInfoManager.HallId, "", SKProductType.XYNormal);
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("field_protection",ZhuanyunMgr.Instance.productId,ZhuanyunMgr.Instance.productPrice, null);
            });

            //派点:商品展示
            MonoSingleton<GAHelper>.Instance.GAGiftShow("field_protection",ZhuanyunMgr.Instance.productId,ZhuanyunMgr.Instance.productPrice, null);
            // Starts at zero scale, grows to 1.05 over 0.24 s, then settles to 1 over 0.2 s, so
            // the window is invisible until the tween advances.
            zhuanyunWindow.transform.localScale = new Vector3(0, 0, 0);
            zhuanyunWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(()=>
            {
                zhuanyunWindow.transform.DOScale(Vector3.one, 0.2f);
            });
            // Started after the texts are assigned, so the background is sized for the new texts
            // rather than the previous ones.
            StartCoroutine(UpdateTextBgSize());
        }
        /// <summary>
        /// Both prod_delivery and prod_delivery5 route here, and the message body is not read.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            prodDelivery = true;
            QDebug.Log("ProdDeliveryMsgRspHandler------>in! prodDelivery=" + prodDelivery);
        }
        /// <summary>
        /// param is '#'-separated with an integer code first. int.Parse throws on a non-numeric
        /// code, and paramList[1] throws if no '#' is present.
        /// </summary>
        protected void ZhuanyunSdkPayResultHandler(string param)
        {
            var paramList = param.Split('#');
            var pcode = int.Parse(paramList[0]);
            QDebug.Log("ZhuanyunSdkPayResultHandler------>in! prodDelivery=" + prodDelivery);
            QDebug.Log("ZhuanyunSdkPayResultHandler------>in! code=" + pcode + " result1=" + paramList[1]);

            // ※注意：未发货直接关闭页面！防止不能再次购买场次
            if (pcode == 0)
            {
                //根据表的场次  调用结算场次接口 避免订单丢失
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>() && 
                    MonoSingleton<JingdianManager>.Instance.innerTable == 1)
                {
                    // Each game type is checked on its own: an event is sent only when that game's
                    // settlement window is not active and its manager's innerTable is 1, so
                    // several events can fire for one payment.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanTDLZ>() && 
                    MonoSingleton<TiandilaiziManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TDLZ_JIESUAN_RETURN_TABLE);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanErDou>() && 
                    MonoSingleton<ErDouManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ERDOU_JIESUAN_RETURN_TABLE);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanNormal4>() && 
                    MonoSingleton<Normal4Manager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE);
                }

                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanBigbang>() && 
                    MonoSingleton<DDZBigBangManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE);
                }
                //捉鹅蛋 
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGuanEgg>() && 
                    MonoSingleton<DDZGuanEggManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
                }
                //超级鹅蛋
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanSuperGuanEgg>() && 
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
                }
                
                //派点：调起支付成功--京钻转运
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("field_protection",ZhuanyunMgr.Instance.productId,ZhuanyunMgr.Instance.productPrice, null);
                // Only code 0 closes the window; any other code leaves it open with the receive
                // button still bound.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuanyunVipView>();
            }
        }

        /// <summary>
        /// Waits three frames so text and layout components update, then forces a rebuild so
        /// txtRoot.sizeDelta is current. The background gets 50 extra units of width and the same
        /// height, so a 300×40 root yields a 350×40 background.
        /// </summary>
        IEnumerator UpdateTextBgSize()
        {
            yield return null;
            yield return null;
            yield return null;
            LayoutRebuilder.ForceRebuildLayoutImmediate(txtRoot);
            txtBg.sizeDelta = new Vector2(txtRoot.sizeDelta.x+50, txtRoot.sizeDelta.y);
        }
        
    }
}
