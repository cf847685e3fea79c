/*
 * Popup that offers a second, cheaper gift and sits on top of UIPochanGiftView. initView looks up
 * child nodes under ContentRoot and wires three buttons. Close shuts only this window. Give-up can
 * start a quick-start popup and then shuts both windows. Buy starts a direct purchase with the
 * second gift data held by PochanMgr. OnEnable uses PochanMgr's popup code to pick the guide or
 * no-guide layout and fills in the prices. A pay-result event whose code is 0 closes both windows;
 * the delivery messages only set a flag that is logged.
 */
using System;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    [UILayerAttribute(UILayerKind.kPopup, false)]
    [UIResAttribute("UIResources/GiftIntegrationAB/Prefabs/GuideOtherGiftWindow.prefab")]
    [HallUIAttribute("PochansGift.prefab")]
    [FullScreenUIAttribute(true)]
    public class UIGuideOtherGiftView : UIBaseView
    {
        /// <summary>
        /// Two alternative children under the buy button; OnEnable keeps exactly one of them
        /// active.
        /// </summary>
        private Transform trans_guide;
        private Transform trans_noguide;

        private Transform trans_tip;
        private Text txt_tip;
        private Text txt_original_price;
        private Text txt_other_price;
        private Button btn_giveup;
        private Button btn_buy;
        private Button btn_close;

        public override void initView()
        {
            // Every path below must exist in the prefab, because each Find result is used directly
            // and GetComponent is called on it.
            Transform rootForm = transform.Find("ContentRoot");

            trans_guide = rootForm.Find("buy/Button/otherGuide");
            trans_noguide = rootForm.Find("buy/Button/noGuide");
            trans_tip = trans_guide.Find("tipGo");
            txt_tip = trans_tip.Find("Text").GetComponent<Text>();
            txt_original_price = trans_guide.Find("guidePrice/originalPrice").GetComponent<Text>();
            txt_other_price = trans_guide.Find("guidePrice").GetComponent<Text>();

            btn_giveup = rootForm.Find("giveUp/Button").GetComponent<Button>();
            btn_buy = rootForm.Find("buy/Button").GetComponent<Button>();
            btn_close = rootForm.Find("UIWindowSmall/btn_x").GetComponent<Button>();

            // Closing here leaves UIPochanGiftView open, unlike give-up and a successful payment.
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideOtherGiftView>();
            });

            btn_giveup.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // The quick-start popup runs when partitionChip is zero or less, or when
                // showBuyuIcon is false; otherwise give-up only closes the windows.
                if (Singleton<PochanMgr>.Instance.partitionChip <= 0 || !MonoSingleton<LobbyMgr>.Instance.showBuyuIcon)
                {
                    MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
                }

                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPochanGiftView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideOtherGiftView>();
            });

            btn_buy.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QDebug.Log("UIGuideOtherGift.buy.onclick---->结算二次推送弹窗购买!");
                // Price, product id and name are read from PochanMgr when the button is clicked,
                // not when the window opens, so the purchase uses whatever gift data is current at
                // that moment.
                var price = Singleton<PochanMgr>.Instance.pochanSceondBrokeGiftData.price;
                var product_id = Singleton<PochanMgr>.Instance.pochanSceondBrokeGiftData.productId;
                var display_name = Singleton<PochanMgr>.Instance.pochanSceondBrokeGiftData.displayName;
                MonoSingleton<LORSANEXManager>.Instance.BuyDirectProduct(product_id, price, display_name, "1", AppInfoManager.HallId);
            });

            // The pay-show tracking is in initView rather than OnEnable, so re-enabling the window
            // does not send it again.
            MonoSingleton<GAHelper>.Instance.TrackPayShow("jsdoublecheck");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Popup code 2 selects the no-guide layout; any other value shows the guide layout
            // with both prices and the discount tip.
            bool isNoguide = Singleton<PochanMgr>.Instance.pochanSecondPopwndCode == 2;
            trans_noguide.gameObject.SetActive(isNoguide);
            trans_guide.gameObject.SetActive(!isNoguide);
            if(!isNoguide)
            {
                // The original price comes from PochanMgr.price, while the offer price comes from
                // the second gift data.
                txt_original_price.text = string.Format("{0}元", Singleton<PochanMgr>.Instance.price);
                txt_other_price.text = string.Format("{0}元", Singleton<PochanMgr>.Instance.pochanSceondBrokeGiftData.price);

                // The discount is a fraction scaled to a percentage, for example a discount of 0.5
                // gives "先买礼包的50%".
                txt_tip.text = string.Format("先买礼包的{0}%", Singleton<PochanMgr>.Instance.pochanSceondBrokeGiftData.discount * 100d);
            }
            
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // Each registration here is paired with an unregister using the same handler in
            // OnRemoveListener.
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

        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // prodDelivery is only set and logged, and nothing in this view branches on it.
            prodDelivery = true;
            QDebug.Log("ProdDeliveryMsgRspHandler------>in! prodDelivery=" + prodDelivery);
        }

        protected void PochanSdkPayResultHandler(string param)
        {
            // The event text is split on '#'; the first part must parse as an integer, and a
            // second part must exist because strs[1] is logged.
            string[] strs = param.Split('#');
            int code = int.Parse(strs[0]);

            QDebug.Log("GuideOtherGiftSdkPayResultHandler------>in! prodDelivery=" + prodDelivery);
            QDebug.Log("GuideOtherGiftSdkPayResultHandler------>in! code=" + code + " result1=" + strs[1]);
            // Only code 0 closes the windows; any other code leaves the popup open so the player
            // can retry or give up.
            if (code == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPochanGiftView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideOtherGiftView>();
            }
        }

        /// <summary>
        /// Starts false, becomes true on either delivery message, and is not reset anywhere in this
        /// view.
        /// </summary>
        private bool prodDelivery = false;
    }
}
