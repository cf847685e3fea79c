/*
 * Bankruptcy revive gift popup for the XL table. initView takes reviveBundle from
 * XLManager.bankruptInfo, but only while UITableXL is active; otherwise it clears bankruptInfo and
 * closes at once. RefreshUI lays out one product or two to three products and starts a countdown
 * from bankruptTimeOut. A buy click locks the view with _isCharging and records _curClick. It then
 * sends one of four requests: a revival coin request, a free subscription revive, a direct diamond
 * purchase or a pay-method query. EventCenter events then close the window on a matching purchase,
 * extend the countdown once, or unlock after failure or cancel. Each close path clears
 * bankruptInfo and sends a matchBroken tracking event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using EvmeTia;

namespace DDZ {
    public class UIXLResurgenceGiftView : UIBaseView {

        /// <summary>
        /// Stays null when bankruptTimeOut is not positive, so every use checks it first.
        /// </summary>
        private QUICountdown _clockCountdown;
        /// <summary>
        /// Set by a buy click; while true it blocks further buys, the close button and timeout
        /// closing. Cancel, free revive, success, or a delayed reset after a failed payment clear
        /// it.
        /// </summary>
        private bool _isCharging;
        /// <summary>
        /// Ensures ConfirmChargeing restarts the countdown only once per window.
        /// </summary>
        private bool _hasReCountDown;

        private GameObject DDZ_zhaocaishu_libao_diaopai;

        private GameObject bgImage;
        private RectTransform jinZhongRect;

        private RectTransform right;
        private RectTransform countDownTimePos;

        private Button close_btn;

        public MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;

        private ResurgenceGiftData productData;

        public override void initView() {
            base.initView();

            // The bundle is only taken while the XL table window is open; in any other case
            // productData stays null and the window shuts below.
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.bankruptInfo != null && XLManager.Instance.bankruptInfo.reviveBundle != null) {
                productData = XLManager.Instance.bankruptInfo.reviveBundle;
            }

            // Returning before any Find means no buttons get listeners and RefreshUI never runs
            // with null productData.
            if (productData == null) {
                XLManager.Instance.bankruptInfo = null;
                DDZUIMgr.Instance.CloseWindow<UIXLResurgenceGiftView>(true);
                return;
            }

            Transform m_trContent = transform.Find("ContentRoot");

            close_btn = m_trContent.Find("close_btn").GetComponent<Button>();
            close_btn.onClick.AddListener(CloseWindowOnlyByBtn);

            DDZ_zhaocaishu_libao_diaopai = m_trContent.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            countDownTimePos = m_trContent.Find("CountDownTime").GetComponent<RectTransform>();

            m_btn_diamond_MButton = m_trContent.Find("btn_diamond").GetComponent<MButton>();
            m_txtDiamond_Text = m_trContent.Find("btn_diamond/_txtDiamond").GetComponent<Text>();

            // Must come after close_btn, countDownTimePos and m_txtDiamond_Text are found, because
            // RefreshUI repositions the first two and ends by writing the diamond text.
            RefreshUI();

            _isCharging = false;
            _hasReCountDown = false;

            // Reads the same reviveBundle again only to send the gift analytics, and only when an
            // up or down flag is set and upDownInfo exists.
            ResurgenceGiftData _data = null;

            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>()) {
                if (XLManager.Instance.bankruptInfo != null && XLManager.Instance.bankruptInfo.reviveBundle != null) {
                    _data = XLManager.Instance.bankruptInfo.reviveBundle;
                }
                _isCharging = false;
            }

            if (_data != null) {
                if (_data.upFlag || _data.downFlag) {
                    if (_data.upDownInfo != null) {
                        GAHelper.Instance.GAResurgenceGift(_data);
                    }
                }
            }

            // Shows the tomorrow-gift drop card only when a max chip value was set. With no
            // diamonds the diamond node is hidden and the coin sits at x 0; otherwise the coin
            // moves to x -46 beside the diamond. OnRemoveListener zeroes these values.
            if (UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0) {
                long chips = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                long diamond = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(chips);
                if (diamond == 0) {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);
                } else {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(diamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46, -16.4f);
                }
                GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai, true);
            }

            m_btn_diamond_MButton.AddListener((btn) => OnBtnBuyDiamond());
        }

        /// <summary>
        /// Each registration here has a matching Unregister in OnRemoveListener; adding an event in
        /// one place without the other leaves a handler pointing at a closed view.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();

            EventCenter.Instance.Register(EGlobalEvent.PayOrderSuccess, BuySuccess);
            EventCenter.Instance.Register(EGlobalEvent.PayOrderFail, HandBuyResult);
            EventCenter.Instance.Register(EGlobalEvent.NetCancelChargeing, CancleChargeing);
            EventCenter.Instance.Register(EGlobalEvent.NetConfirmChargeing, ConfirmChargeing);
            EventCenter.Instance.Register(EGlobalEvent.ReviveFree, ReviveFree);
            EventCenter.Instance.Register(EGlobalEvent.UpdateUserDataInfo, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            EventCenter.Instance.Unregister(EGlobalEvent.PayOrderSuccess, BuySuccess);
            EventCenter.Instance.Unregister(EGlobalEvent.PayOrderFail, HandBuyResult);
            EventCenter.Instance.Unregister(EGlobalEvent.NetCancelChargeing, CancleChargeing);
            EventCenter.Instance.Unregister(EGlobalEvent.NetConfirmChargeing, ConfirmChargeing);
            EventCenter.Instance.Unregister(EGlobalEvent.ReviveFree, ReviveFree);
            EventCenter.Instance.Unregister(EGlobalEvent.UpdateUserDataInfo, UpdateUserDataInfo);

            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;

        }

        /// <summary>
        /// Ignored while _curClick is -1, meaning no gift buy is pending. The window closes only
        /// when the paid product id equals the selected gift's productId, so unrelated purchases
        /// leave it open.
        /// </summary>
        void BuySuccess(string proId)
        {
            if (_curClick != -1) {
                ResurgenceGiftProduct data = GetOneGiftData(_curClick);
                if (data != null) {
                    GAHelper.Instance.GAGiftChargeSuccess("bankruptcy", data.productId, data.price.ToString(), null);
                }

                QDebug.Log("UIXLResurgenceGiftView::BuySuccess proId is " + proId + ",data.productId" + data.productId);
                if (proId == data.productId) {
                    CloseWindowBySuccess();
                }
            }
        }

        /// <summary>
        /// Server-confirmed free revive: clears state, closes and reports success_free.
        /// </summary>
        void ReviveFree()
        {
            XLManager.Instance.bankruptInfo = null;
            _isCharging = false;
            DDZUIMgr.Instance.CloseWindow<UIXLResurgenceGiftView>(true);
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.tableInfo != null) {
                string[] args = new string[] { "card1", "success_free" };
                GAManager.Instance.track(GAManager.EventType.game, "matchBroken", args);
            }
        }

        void RefreshUI()
        {
            // With no second product, the single-gift smallRoot layout is used and its buy button
            // is bound to index 0. Otherwise bigRoot binds gifts 0 to 2 and places them for three;
            // with no third product, line2 is hidden and gift_0 and gift_1 are re-placed for two.
            if (productData.product2 == null) {
                var smallRoot = transform.Find("ContentRoot/smallRoot").gameObject;
                var product = smallRoot.transform.Find("right/gift_0").gameObject;
                var buy = product.transform.Find("buy_btn").GetComponent<Button>();

                int temp = 0;
                buy.onClick.AddListener(() => OnClickBuyBtn(temp));
                RefreshOneGiftUI(0, product);

                GameObjectEx.SetActiveEx(smallRoot, true);
                GameObjectEx.SetActiveEx(transform.Find("ContentRoot/bigRoot").gameObject, false);

                var close_btn = this.close_btn.GetComponent<RectTransform>();
                close_btn.anchoredPosition = new Vector2(315.2f, 210.2f);
                this.countDownTimePos.anchoredPosition = new Vector2(-159, -206);
            } else {
                var bigRoot = transform.Find("ContentRoot/bigRoot");
                int itemNum = 3;
                for (int index = 0; index < itemNum; index++) {
                    var product = bigRoot.Find(string.Format("right/gift_{0}", index));
                    var buy = product.Find("buy_btn").GetComponent<Button>();
                    // Copies the loop index so each lambda captures its own value; capturing index
                    // directly would give every button the final value 3.
                    int temp = index;
                    buy.onClick.AddListener(() => OnClickBuyBtn(temp));
                    RefreshOneGiftUI(index, product.gameObject);
                }

                GameObjectEx.SetActiveEx(bigRoot.gameObject, true);
                GameObjectEx.SetActiveEx(transform.Find("ContentRoot/smallRoot").gameObject, false);
                GameObjectEx.SetActiveEx(bigRoot.Find("right/line2").gameObject, true);

                var close_btn = this.close_btn.GetComponent<RectTransform>();
                close_btn.anchoredPosition = new Vector2(468.2f, 214.6f);
                bigRoot.Find("right/gift_0").GetComponent<RectTransform>().anchoredPosition = new Vector2(-109, 0);
                bigRoot.Find("right/gift_1").GetComponent<RectTransform>().anchoredPosition = new Vector2(115.4f, 0);
                bigRoot.Find("right/line1").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 20.1f);
                this.countDownTimePos.anchoredPosition = new Vector2(-298, -206);

                // RefreshOneGiftUI already hid gift_2 because GetOneGiftData(2) returned null;
                // this only fixes the spacing of the remaining two.
                if (productData.product3 == null) {
                    GameObjectEx.SetActiveEx(bigRoot.Find("right/line2").gameObject, false);
                    bigRoot.Find("right/gift_0").GetComponent<RectTransform>().anchoredPosition = new Vector2(-49.3f, 0);
                    bigRoot.Find("right/gift_1").GetComponent<RectTransform>().anchoredPosition = new Vector2(251.71f, 0);
                    bigRoot.Find("right/line1").GetComponent<RectTransform>().anchoredPosition = new Vector2(105, 20.1f);
                }
            }

            var _objCountdown = transform.Find("ContentRoot/CountDownTime");
            // The countdown runs only with a positive bankruptTimeOut, shows seconds with an "s"
            // suffix and calls CountDownTimeFinish when it ends.
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.bankruptInfo != null && XLManager.Instance.bankruptInfo.bankruptTimeOut > 0) {
                _objCountdown.gameObject.SetActive(true);
                _clockCountdown = _objCountdown.GetComponent<QUICountdown>();
                _clockCountdown.InitUI("", "", 3);
                _clockCountdown.SetLeftAndRightStr("", "s", "0");
                _clockCountdown.Play(XLManager.Instance.bankruptInfo.bankruptTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish, null, null, null, true);
            } else {
                _objCountdown.gameObject.SetActive(false);
            }
            UpdateUserDataInfo();
        }

        /// <summary>
        /// Fills one gift slot from product1 to product3 by index, or hides the slot when that
        /// product is null.
        /// </summary>
        void RefreshOneGiftUI(int index, GameObject root)
        {
            ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data != null) {
                GameObjectEx.SetActiveEx(root, true);
                root.transform.Find("tagBg/tagName").GetComponent<Text>().text = data.tag;
                var realPrice = root.transform.Find("buy_btn/cur_price/price").GetComponent<Text>();

                var icon = root.transform.Find("buy_btn/cur_price/diamond").GetComponent<Image>();

                var RealProductImage = root.transform.Find("productImg").GetComponent<Image>();
                // The bell icon path is capped at 3: a goldenBellCount of 2 loads icon_jzz_2.png,
                // while 5 loads icon_jzz_3.png.
                string path = string.Format("UI/Atlas/XLResurgenceGift/icon_jzz_{0}.png", data.goldenBellCount);
                if (data.goldenBellCount >= 3) {
                    path = "UI/Atlas/XLResurgenceGift/icon_jzz_3.png";
                }
                GameCommon.LoadImage(RealProductImage, path, ImageSizeType.NativeSize, null, false);

                var discount = root.transform.Find("main/discount/Text").GetComponent<Text>();
                var content = root.transform.Find("main/content/Text").GetComponent<Text>();

                var curCoinTransform = root.transform.Find("buy_btn/cur_price");
                var qixingRecoverTransform = root.transform.Find("buy_btn/qxRevival");

                // Only the first slot can show the revival coin button or the free price; other
                // slots always show the diamond price.
                if (data.isQXRevivalCoin && index == 0) {
                    GameObjectEx.SetActiveEx(curCoinTransform.gameObject, false);
                    if (qixingRecoverTransform)
                        GameObjectEx.SetActiveEx(qixingRecoverTransform.gameObject, true);
                  
                    discount.text = string.Format(string.Format("{0}",
                        (data.discount / 10 / 10.0f)));
                    content.text = data.des;
                    GAHelper.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString(), null);
                } else {
                    GameObjectEx.SetActiveEx(curCoinTransform.gameObject, true);
                    if (qixingRecoverTransform)
                        GameObjectEx.SetActiveEx(qixingRecoverTransform.gameObject, false);

                    // A first gift with free revives left shows "免费" (free) and hides the diamond
                    // icon instead of a price.
                    if (data.freeReviveCount > 0 && index == 0) {
                        realPrice.text = "免费  ";
                        GameObjectEx.SetActiveEx(icon.gameObject, false);
                    } else {
                        realPrice.text = GameCommon.ConvertLongNum2DisplayStr(data.price);
                        GameObjectEx.SetActiveEx(icon.gameObject, true);
                    }

                    var rectTransform = realPrice.GetComponent<RectTransform>();
                    // Resizes the price label to its text width plus 2 so the layout follows the
                    // number's length.
                    rectTransform.sizeDelta = new Vector2(realPrice.preferredWidth + 2, rectTransform.sizeDelta.y);
                    discount.text = string.Format(string.Format("{0}",
                        (data.discount / 10 / 10.0f)));
                    content.text = data.des;

                    // Show analytics are sent for the first gift only.
                    if (index == 0) {
                        GAHelper.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString(), null);
                    }
                }
            } else {
                GameObjectEx.SetActiveEx(root, false);
            }
        }

        /// <summary>
        /// Maps slot indexes 0, 1 and 2 to product1, product2 and product3; any other index, or
        /// missing productData, gives null.
        /// </summary>
        ResurgenceGiftProduct GetOneGiftData(int index)
        {
            if (productData != null) {
                switch (index) {
                    case 0:
                        return productData.product1;

                    case 1:
                        return productData.product2;

                    case 2:
                        return productData.product3;
                }
            }
            return null;
        }

        /// <summary>
        /// Index of the gift whose purchase is pending; -1 means none.
        /// </summary>
        private int _curClick = -1;
        void OnClickBuyBtn(int index)
        {
            // Clicks are ignored while a payment is in progress or once a running countdown reads
            // below 1.
            if (_isCharging || (_clockCountdown != null && _clockCountdown.GetCurrentNum() < 1)) {
                return;
            }

            ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data != null) {
                _curClick = index;
                _isCharging = true;
                GAHelper.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), null);

                // The first gift goes down the revival coin path or the free subscription revive
                // path when flagged. Every other buy spends diamonds directly if the balance
                // covers the price, or else asks the store for a pay method with the price and
                // current balance.
                if (data.isQXRevivalCoin && index == 0) {//充值启星钻石
                    XLManager.Instance.SendRevivalCoinQixing();
                } else if (data.freeReviveCount > 0 && index == 0) {
                    XLManager.Instance.SendIOSSubscribeRevice(data.freeReviveEpt);
                } else {
                    if (UserData.Instance.diamond >= data.price) {
                        //钻石足够，直接购买
                        ConfirmChargeing();
                        StoreMgr.Instance.BuyProduct("exchange",
                            data.productId, data.price.ToString(), data.des, "1", "", SKProductType.XYNormal);
                    } else {
                        string str =
                            StoreMgr.Instance.GetExchangeProductInfoStr(data.buyType, data.productId,
                                data.des, data.price.ToString(), "", "", "1", "qixing");
                        StoreMgr.Instance.SendReqStoreQueryPayMethod(data.price, UserData.Instance.diamond,
                            UserData.Instance.isFullPay, "shop", str);
                    }
                }
            }
        }

        /// <summary>
        /// On its first call, restarts a running countdown with reviveTimeOut to give time to
        /// finish paying; this reads bankruptInfo, so it must still be set. It also tracks
        /// click_pay and sends bankrupt_charging while the table is open.
        /// </summary>
        void ConfirmChargeing() {
            if (!_hasReCountDown && _clockCountdown != null) {
                _clockCountdown.Stop();
                _clockCountdown.Play(XLManager.Instance.bankruptInfo.reviveTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish, null, null, null, true);
                _hasReCountDown = true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.tableInfo != null) {
                string[] args = new string[] { "card1", "click_pay" };
                GAManager.Instance.track(GAManager.EventType.game, "matchBroken", args);
                XLManager.Instance.SendBankrupt("bankrupt_charging");
            }
        }

        /// <summary>
        /// Payment cancelled, so buying and closing are allowed again.
        /// </summary>
        void CancleChargeing() {
            _isCharging = false;
        }

        void CloseWindowBySuccess() {
            XLManager.Instance.bankruptInfo = null;
            _isCharging = false;
            DDZUIMgr.Instance.CloseWindow<UIXLResurgenceGiftView>(true);
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.tableInfo != null) {
                string[] args = new string[] { "card1", "success_pay" };
                GAManager.Instance.track(GAManager.EventType.game, "matchBroken", args);
            }
        }

        /// <summary>
        /// Does nothing during a payment. Otherwise it plays the negative click sound and clears
        /// the bankruptcy state. It reports the close and sends bankrupt_process while the table is
        /// open, then runs QuickStartResPops.
        /// </summary>
        void CloseWindowOnlyByBtn()
        {
            if (_isCharging) {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            XLManager.Instance.bankruptInfo = null;
            DDZUIMgr.Instance.CloseWindow<UIXLResurgenceGiftView>(true);
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.tableInfo != null) {
                string[] args = new string[] { "card1", "close_window_by_user" };
                GAManager.Instance.track(GAManager.EventType.game, "matchBroken", args);
                XLManager.Instance.SendBankrupt("bankrupt_process");
            }
            QuickStartResPopupMgr.Instance.QuickStartResPops();
        }

        /// <summary>
        /// Skipped while charging, so a countdown that ends mid-payment leaves the window open;
        /// otherwise it hides any notice tip and closes with a time_over report.
        /// </summary>
        public void CountDownTimeFinish(object param)
        {
            if (_isCharging) {
                return;
            }
            XLManager.Instance.bankruptInfo = null;
            UINoticeTip.Instance.HideTip();
            DDZUIMgr.Instance.CloseWindow<UIXLResurgenceGiftView>(true);
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.tableInfo != null) {
                string[] args = new string[] { "card1", "close_window_by_time_over" };
                GAManager.Instance.track(GAManager.EventType.game, "matchBroken", args);
            }
        }

        /// <summary>
        /// The first '#'-separated part of param is parsed as the error code, and int.Parse throws
        /// if it is not an integer. A nonzero code is reported, and _isCharging is cleared through
        /// DelayExecute with 10. All of this happens only while the table is open with tableInfo
        /// set.
        /// </summary>
        void HandBuyResult(string param)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.tableInfo != null) {
                int error_code = int.Parse(param.Split('#')[0]);
                if (error_code != 0) {
                    string[] args = new string[] { "card1", "buy_failed_from_sdkInfo", "card2", error_code.ToString() };
                    GAManager.Instance.track(GAManager.EventType.game, "matchBroken", args);
                    GameCommon.DelayExecute(10, (object[] param1) => {
                        _isCharging = false;
                    }, null);
                }
            }
        }

        /// <summary>
        /// Resets _curClick so that a later PayOrderSuccess from the diamond store is not matched
        /// against a gift.
        /// </summary>
        private void OnBtnBuyDiamond()
        {
            StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }

        /// <summary>
        /// Called at the end of RefreshUI and on UpdateUserDataInfo events to show the current
        /// diamond balance.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
