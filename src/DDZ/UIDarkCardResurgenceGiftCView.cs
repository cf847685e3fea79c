/*
 * Drives the bankruptcy revive-gift popup for the dark-card table. initView finds the UI nodes,
 * then RefreshUI fills the single gift slot from DarkCardManager's bankruptInfo.reviveBundle and
 * starts a countdown. A buy click sets _isCharging, which blocks closing until a payment event
 * clears it. Payment events arrive through EventCenter handlers registered in OnAddListener, and
 * OnRemoveListener unregisters them. The window closes in one of three ways: a matching purchase
 * success, the close button, or the countdown running out. All three clear bankruptInfo, and
 * Update also closes the window whenever the manager drops its bankrupt flag.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DDZ.Table;
using Newtonsoft.Json.Linq;
using QFramework;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace DDZ
{
    public class UIDarkCardResurgenceGiftCView : DDZ.UI.UIBaseView
    {
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        /// <summary>
        /// Countdown created in RefreshUI with bankruptTimeout and restarted in ConfirmChargeing
        /// with chargingTimeout. OnClickBuyBtn reads it to refuse purchases once it reaches zero.
        /// </summary>
        private QUICountdown _clockCountdown;
        /// <summary>
        /// True from a buy click until cancel, a failed result, a success close, or the confirm
        /// dialog's cancel. While true, the close button and the countdown's expiry do nothing.
        /// </summary>
        private bool _isCharging = false;
        private bool _hasReCountDown = false;//防止场外订单下的多次重连接通知

        private Transform _btnLongPress;
        private Transform bgRoot;
        private Transform contentRoot;
        private bool isLongPress = false;
        /// <summary>
        /// Seconds the long_press node has been held, counted in unscaled time so pausing time
        /// scale does not stop it.
        /// </summary>
        private float curLongPressTime = 0f;
        private const float longPressDurationTime = 0.2f;  // 破产特惠礼包界面长按多久隐藏按钮。
        private bool isHideContentRoot = false;

        private Image bg_Image;
        private GameObject caishen_GameObject;
        /// <summary>
        /// Index of the gift the user last tried to buy. -1 means none, and BuySuccess then ignores
        /// success events.
        /// </summary>
        private int _curClick = -1;
        public DDZ.UI.MButton m_btn_diamond_MButton;
        public UnityEngine.UI.Text m_txtDiamond_Text;

        //初始化
        public override void initView()
        {
            // bankruptInfo must already be set before the view opens, because it is read below and
            // again in RefreshUI without a null check.
            base.initView();
            bgRoot = this.transform.Find("BGRoot");
            contentRoot = transform.Find("ContentRoot");
            ////返回按钮
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);

            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            _btnLongPress = contentRoot.Find("long_press");
            bg_Image = contentRoot.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;

            //【购买钻石】
            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<DDZ.UI.MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<UnityEngine.UI.Text>();

            DDZ.Table.ResurgenceGiftData resurgenceGiftData = DDZ.UI.DarkCardManager.Instance.bankruptInfo.reviveBundle;
            // RefreshUI runs before the flags are reset, but it only reads them indirectly through
            // listeners that fire later, so the order is harmless.
            RefreshUI();
            _isCharging = false;
            _hasReCountDown = false;
            if (resurgenceGiftData != null)
            {
                // Analytics for the up/down adjustment are sent only when a flag is set and
                // upDownInfo exists to describe it.
                if (resurgenceGiftData.upFlag || resurgenceGiftData.downFlag)
                {
                    if (resurgenceGiftData.upDownInfo != null)
                    {
                        GAHelper.Instance.GAResurgenceGift(resurgenceGiftData);
                    }
                }
            }
            // A non-zero chip value means a tomorrow-gift tip is pending, so the hanging card is
            // filled in and shown. OnRemoveListener zeroes these values so the next open hides it
            // unless they are set again.
            if (DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long CHIP = DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                long DIAMOND = DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(CHIP);
                // With no diamond reward, the diamond node is hidden and the coin moves to x=0 to
                // sit centred. Otherwise the coin shifts to x=-46 to make room beside the diamond.
                if (DIAMOND == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(DIAMOND);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46, -16.4f);
                }
                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }
            caishen_GameObject.gameObject.SetActive(true);
            contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png");
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            // 底部购买钻石按钮
            m_btn_diamond_MButton.AddListener((_) =>
            {
                OnBtnBuyDiamond();
            });
        }

        /// <summary>
        /// Runs every frame. It handles the long-press hide and the external close check.
        /// </summary>
        private void Update()
        {
            //【破产礼包】长按隐藏右上角关闭按钮UI
            if (isLongPress && !isHideContentRoot)
            {
                curLongPressTime += Time.unscaledDeltaTime;
                // For example, after 0.25s of holding, both roots are scaled to zero.
                // isHideContentRoot then stops further accumulation until the next press.
                if (curLongPressTime > longPressDurationTime)
                {
                    bgRoot.localScale = Vector3.zero;
                    contentRoot.localScale = Vector3.zero;
                    isHideContentRoot = true;
                }
            }

            //角色破产标识立刻清除
            if (DDZ.UI.DarkCardManager.Instance.showBankruptWindow == false)
            {
                DDZ.UI.UINoticeTip.Instance.HideTip();
                DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftCView>();
            }
        }

        /// <summary>
        /// Each handler registered here is unregistered with the same event key in
        /// OnRemoveListener, so the two lists must be kept in step.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(this.BuySuccess));
            EventCenter.Instance.Register(1303, new EventCenter.EventStringHandler(this.HandBuyResult));
            EventCenter.Instance.Register(UIEventType.UI_PAY_CANCEL_BY_USER, new EventCenter.EventNoneHandler(this.CancleChargeing));
            EventCenter.Instance.Register(UIEventType.UI_PAY_CONFIRM_BY_USER, new EventCenter.EventNoneHandler(this.ConfirmChargeing));
            EventCenter.Instance.Register(1100, new EventCenter.EventNoneHandler(this.UpdateUserDataInfo));
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(this.BuySuccess));
            EventCenter.Instance.Unregister(1303, new EventCenter.EventStringHandler(this.HandBuyResult));
            EventCenter.Instance.Unregister(UIEventType.UI_PAY_CANCEL_BY_USER, new EventCenter.EventNoneHandler(this.CancleChargeing));
            EventCenter.Instance.Unregister(UIEventType.UI_PAY_CONFIRM_BY_USER, new EventCenter.EventNoneHandler(this.ConfirmChargeing));
            EventCenter.Instance.Unregister(1100, new EventCenter.EventNoneHandler(this.UpdateUserDataInfo));
            //切换明星筹码换了新值，第二天才会更新，临时处理
            DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        private void ConfirmChargeing()
        {
            // The countdown is restarted with chargingTimeout only on the first confirm. The
            // bankrupt_charging message below is still sent on every call.
            if (!_hasReCountDown)
            {
                _clockCountdown.Stop();
                // Stop is called before Play so the bankrupt timer does not keep running alongside
                // the new one.
                _clockCountdown.Play(DDZ.UI.DarkCardManager.Instance.bankruptInfo.chargingTimeout, CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", "card1", "click_pay");
            TableMsgSender.Instance.SendBankrupt("bankrupt_charging", DDZ.UI.RoomMgr.Instance.curRoomId, DDZ.UI.DarkCardManager.Instance.tableInfo.tableId, DDZ.UI.DarkCardManager.Instance.mySeatId);
        }

        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            // Only clears the charging lock. The countdown keeps whatever timeout it was last
            // given.
            _isCharging = false;
        }
       
        private void BuySuccess(string proId)
        {
            // Analytics fire for any success while a gift is selected. The window closes only when
            // the paid product id matches the selected gift, so other purchases leave it open.
            if (_curClick != -1)
            {
                ResurgenceGiftProduct product = GetOneGiftData(_curClick);
                
                if (product != null)
                {
                    GAHelper.Instance.GAGiftChargeSuccess("bankruptcy", product.productId, product.price.ToString());
                    if (proId == product.productId)
                        CloseWindowBySuccess();
                }
            }
        }

        private void RefreshUI()
        {
            // The popup holds exactly one gift slot, gift_0. The click lambda captures this index,
            // which stays 0.
            int index = 0;
            var transContent = transform.Find("ContentRoot");
            var trans = transContent.Find("right/gift_" + 0);
            var pricet = trans.Find("buy_btn/price").GetComponent<Text>();
            var pricetDiamond = trans.Find("buy_btn/price_diamond").GetComponent<Text>();
            var rechargeRateDetail = trans.Find("main/discount/Text").GetComponent<Text>();
            var rechargeRateChip = trans.Find("main/content/Text").GetComponent<Text>();
            var rechargeRateChip2 = trans.Find("main/content/Text2").GetComponent<Text>();

            trans.Find("buy_btn").GetComponent<Button>().onClick.AddListener(() => { OnClickBuyBtn(index); });

            ResurgenceGiftProduct productData = GetOneGiftData(index);
            if (productData != null)
            {
                // The rate goes into a rich-text size tag, so a rate of 3 renders "3倍" with a
                // larger number.
                rechargeRateDetail.text = string.Format(string.Format("<size=38>{0}</size>倍", productData.rate), new object[] { });
                rechargeRateChip.text = GameCommon.ConvertLongNum2DisplayStrStore(productData.privilegeChipCount);
                rechargeRateChip2.text = GameCommon.ConvertLongNum2DisplayStrStore(productData.chipCount);
                // "exchange" gifts are priced in diamonds and show the diamond label. Any other
                // buyType shows the price in yuan.
                if (productData.buyType == "exchange")
                {
                    pricet.gameObject.SetActiveEx(false);
                    pricetDiamond.gameObject.SetActiveEx(true);
                    pricetDiamond.text = GameCommon.ConvertLongNum2DisplayStrNew(productData.price);
                }
                else
                {
                    pricet.gameObject.SetActiveEx(true);
                    pricetDiamond.gameObject.SetActiveEx(false);
                    pricet.text = string.Format("{0}元", productData.price);
                }
                //打点曝光
                GAHelper.Instance.GAGiftShow("bankruptcy", productData.productId, productData.price.ToString());
            }
            //倒计时
            var transClockCountdown = transContent.Find("CountDownTime");
            transClockCountdown.gameObject.SetActive(true);
            _clockCountdown = transClockCountdown.GetComponent<QUICountdown>();
            _clockCountdown.InitUI("", "", 3);
            _clockCountdown.SetLeftAndRightStr("", "s", "0");
            // The countdown starts from bankruptTimeout. When it ends it calls CountDownTimeFinish
            // unless a purchase is in progress.
            _clockCountdown.Play(DDZ.UI.DarkCardManager.Instance.bankruptInfo.bankruptTimeout, CountdownFormat.SS, -1, CountDownTimeFinish);
            //长按
            DDZ.UI.EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown += OnPointerDown_Handler;
            DDZ.UI.EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp += OnPointerUp_Handler;

            // 底部钻石
            UpdateUserDataInfo();
        }

        public void CountDownTimeFinish(object param)
        {
            // An expiring timer is ignored while charging, so a payment that is still pending
            // keeps the window open past zero.
            if (_isCharging)
            {
                return;
            }
            DDZ.UI.UINoticeTip.Instance.HideTip();
            DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftCView>();
            // Clearing bankruptInfo here matters, because GetOneGiftData and ConfirmChargeing
            // dereference it and must not run afterwards.
            DDZ.UI.DarkCardManager.Instance.bankruptInfo = null;
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", "card1", "close_window_by_time_over");
        }

        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            ResurgenceGiftData giftData = null;
            giftData = DDZ.UI.DarkCardManager.Instance.bankruptInfo.reviveBundle;
            // A product is returned only when exactly one exists. With one product, index 0
            // returns it. With two or none, the result is null and the slot is left unfilled.
            if (giftData != null && giftData.newProducts != null && giftData.newProducts.Count == 1)
                return giftData.newProducts[index];

            return null;
        }
        private void OnClickBuyBtn(int index)
        {
            // Refuses a second click while charging, and also once the displayed countdown is
            // below 1.
            if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
            {
                return;
            }
            ResurgenceGiftProduct productData = GetOneGiftData(index);
            if (productData != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _curClick = index;
                // The lock is set before the branches, so it stays on while a pay-method query or
                // confirm dialog is open. Cancel events or a failed result release it.
                _isCharging = true;
                if (productData.buyType == "exchange")
                {
                    // With enough diamonds the gift is bought at once, and ConfirmChargeing first
                    // switches the timer to chargingTimeout. Otherwise StoreMgr is asked for a pay
                    // method that makes up the shortfall.
                    if (UserData.Instance.diamond >= productData.price)
                    {
                        ConfirmChargeing();
                        StoreMgr.Instance.BuyProduct(productData.buyType, productData.productId, productData.price.ToString(), "revive", "1");
                    }
                    else
                    {
                        string exchangeInfoStr = StoreMgr.Instance.GetExchangeProductInfoStr(productData.buyType, productData.productId, productData.des, productData.price.ToString(), "", "", "1", "dark_cards");
                        StoreMgr.Instance.SendReqStoreQueryPayMethod(productData.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchangeInfoStr);
                    }
                    GAHelper.Instance.GAGiftChargeClick("bankruptcy", productData.productId, productData.price.ToString(), new List<string>() { "param01", productData.discount.ToString() });
                }
                else
                {
                    // When confirmation is required, a dialog is shown first. Its prompt gives
                    // price*1000 diamonds, for example 6 yuan shown as 6000 diamonds.
                    if (DDZ.UI.DarkCardManager.Instance.bankruptInfo.reviveBundle.showConfirmation)
                    {
                        StartCoroutine(LoadUIRechargeTip(string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", productData.price, productData.price * 1000), productData));
                    }
                    else
                    {
                        GAHelper.Instance.GAGiftChargeClick("bankruptcy", productData.productId, productData.price.ToString());
                        StoreMgr.Instance.BuyProductDirect(productData.productId, productData.price.ToString(), "revive", "1");
                    }
                }
            }
        }

        private void CloseWindowBySuccess()
        {
            // Clears the lock before closing so no handler left pending sees a stale charging
            // state.
            _isCharging = false;
            DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftCView>();
            DDZ.UI.DarkCardManager.Instance.bankruptInfo = null;
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", "card1", "success_pay");
        }

        private void CloseWindowOnlyByBtn()
        {
            // Closing by hand is blocked during a purchase.
            if (_isCharging)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftCView>();
            DDZ.UI.DarkCardManager.Instance.bankruptInfo = null;
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", "card1", "close_window_by_user");
            // The server is told the revive failed before the quick-start popups are queued.
            TableMsgSender.Instance.SendBankrupt("dc_bankrupt_failure", DDZ.UI.RoomMgr.Instance.curRoomId, DDZ.UI.DarkCardManager.Instance.tableInfo.tableId, DDZ.UI.DarkCardManager.Instance.mySeatId);
            QuickStartResPopupMgr.Instance.QuickStartResPops();
        }

        private IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            // Waits one frame before loading the dialog prefab.
            yield return null;
            yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (pref) =>
            {
                // The dialog is parented under the TopLayer object so it draws above this popup.
                var roomGo = GameObject.Find("TopLayer");
                GameObject go = UnityEngine.Object.Instantiate(pref as GameObject, roomGo.transform);
                // The confirm action starts the direct purchase and leaves _isCharging on until
                // payment events arrive. The cancel action releases the lock. Both destroy the
                // dialog.
                go.TryAddComponent<DDZ.UI.UIRechargeTip>().ShowTip(content, () =>
                  {
                      SoundMgr.Instance.PlayVoice("btn_click_positive");
                      GAHelper.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                      StoreMgr.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1");
                      UnityEngine.Object.Destroy(go);
                      go = null;
                  }, () =>
                  {
                      _isCharging = false;
                      UnityEngine.Object.Destroy(go);
                      go = null;
                  });
            });
        }

        private void HandBuyResult(string param)
        {
            // param is '#'-separated, and its first field is an integer result code. A non-zero
            // code releases the charging lock after a 10-second delay. Zero leaves the lock for
            // BuySuccess to clear.
            string[] targets = param.Split('#');
            int code = int.Parse(targets[0]);
            if (code != 0)
            {
                GameCommon.DelayExecute(10f, _ =>
                {
                    _isCharging = false;
                }, null);
            }
        }

        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            // Each press restarts the timer and clears the hidden flag, so every hold is timed on
            // its own.
            curLongPressTime = 0f;
            isLongPress = true;
            isHideContentRoot = false;
        }

        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;
            // The roots are restored only if this press hid them. For example, a 0.15s tap never
            // hid anything, so nothing is rescaled.
            if (curLongPressTime > longPressDurationTime)
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }
            curLongPressTime = 0f;
        }

        /// <summary>
        /// 点击【购买钻石】按钮
        /// </summary>
        private void OnBtnBuyDiamond()
        {
            // Clearing _curClick means success events from a diamond-store purchase will not close
            // this window.
            StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }

        /// <summary>
        /// Called on open and on event 1100 to show the current diamond balance.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            // 底部钻石
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

    }

    
}
