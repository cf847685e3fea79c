/*
 * Shows a bankruptcy revive-gift popup for the dark-card table, filled from two products in
 * DarkCardManager's bankruptInfo.reviveBundle, with a countdown and the player's diamond balance.
 * initView finds the scene nodes, and RefreshUI fills both gift slots, starts the countdown and
 * hooks the long-press handlers; an optional drop-card panel uses values held by
 * UIBulletinActivityMgr. A buy click sets _isCharging, which blocks the close button and countdown
 * expiry until a success, user-cancel or failed hand-buy event clears it. Every close path clears
 * bankruptInfo, and Update also closes the window whenever the manager's showBankruptWindow flag
 * is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DDZ.Table;
using EvmeTia;
namespace DDZ
{
    /// <summary>
    /// 暗牌破产礼包B
    /// </summary>
    public class UIDarkCardResurgenceGiftBView : UIBaseView
    {

        /// <summary>
        /// Drop-card panel; it is activated only when a nonzero tomorrowGiftTip_MaxChip is pending.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        private QUICountdown _clockCountdown;           //倒计时时间
        private Transform _btnLongPress;                //隐藏按钮
        private Transform bgRoot;
        private Transform contentRoot;
        /// <summary>
        /// Index of the gift slot last clicked (0 or 1), or -1 when none; BuySuccess only acts when
        /// it is not -1.
        /// </summary>
        private int _curClick = -1;
        private bool _isCharging = false;               //付费正在进行中
        /// <summary>
        /// Ensures the countdown is restarted with chargingTimeout at most once per view, however
        /// many times ConfirmChargeing runs.
        /// </summary>
        private bool _hasReCountDown = false;
        private bool isLongPress = false;
        private float curLongPressTime = 0f;            //长按时间
        /// <summary>
        /// Hold time in unscaled seconds before the long-press hides the popup.
        /// </summary>
        private const float longPressDurationTime = 0.2f; //0.2s
        private bool isHideContentRoot = false;
        private Image bg_Image;
        private GameObject caishen_GameObject;
        public MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;
        public override void initView()
        {
            base.initView();

            // These lookups must run before RefreshUI, which reads _btnLongPress and
            // m_txtDiamond_Text.
            bgRoot = transform.Find("BGRoot");
            contentRoot = transform.Find("ContentRoot");

            //界面上的组件
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);
            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;

            _btnLongPress = contentRoot.Find("long_press");
            bg_Image = contentRoot.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;


            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();

            // bankruptInfo itself is dereferenced here and in RefreshUI without a check, so it
            // must be set before the view opens; only reviveBundle may be null.
            var info = MonoSingleton<DarkCardManager>.Instance.bankruptInfo.reviveBundle;
            RefreshUI();
            _isCharging = false;
            _hasReCountDown = false;
            if (info != null)
            {
                // Analytics for the revive gift are sent only when an up or down flag is set and
                // upDownInfo is present.
                if (info.upFlag || info.downFlag)
                {
                    if (info.upDownInfo != null)
                    {
                        MonoSingleton<GAHelper>.Instance.GAResurgenceGift(info);
                    }
                }
            }



            //判断第二天礼包是否弹过暗牌
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                //获取数值
                var _chip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                var _diamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                // The coin amount is always shown; the diamond amount decides the layout below.
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(_chip);
                // With no diamonds the diamond node is hidden and the coin sits centred at x 0;
                // otherwise the coin shifts to x -46 to make room beside the diamond.
                if (_diamond == 0)
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -16.4f);
                }
                else
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(_diamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f, -16.4f);
                }
                GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai, true);
            }
            // The tip and background image are set the same way every time, regardless of the
            // bundle contents.
            caishen_GameObject.gameObject.SetActive(true);
            contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png", ImageSizeType.None, null, false);
            // Resets the content position so the popup always opens centred.
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            this.m_btn_diamond_MButton.AddListener((a) =>
            {
                this.OnbtnBuyDiamond();
            });
        }

        private void Update()
        {
            // Time accumulates only while pressed and not yet hidden; unscaled time keeps the
            // threshold independent of Time.timeScale.
            if (isLongPress && !isHideContentRoot)
            {
                curLongPressTime += Time.unscaledDeltaTime;
                // Past 0.2 s both roots are scaled to zero rather than deactivated, so the objects
                // and the countdown keep running; isHideContentRoot stops further accumulation.
                if (curLongPressTime > longPressDurationTime)
                {
                    bgRoot.localScale = Vector3.zero;
                    contentRoot.localScale = Vector3.zero;
                    isHideContentRoot = true;
                }
            }
            // Checked every frame, so the manager can close this popup from outside by clearing
            // showBankruptWindow.
            if (!MonoSingleton<DarkCardManager>.Instance.showBankruptWindow)
            {
                MonoSingleton<UINoticeTip>.Instance.HideTip();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDarkCardResurgenceGiftBView>(true);
            }
        }
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(DDZLocalEventType.chargeSuccessed, BuySuccess);
            EventCenter.Instance.Register(DDZLocalEventType.HandBuyResult, HandBuyResult);
            EventCenter.Instance.Register(LocalNoticeType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
            EventCenter.Instance.Register(DDZLocalEventType.ConfirmChargeing, ConfirmChargeing);
            EventCenter.Instance.Register(LocalNoticeType.UI_UPDATE_USER_DATA, UpdateUserDataInfo);

        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(DDZLocalEventType.chargeSuccessed, BuySuccess);
            EventCenter.Instance.Unregister(DDZLocalEventType.HandBuyResult, HandBuyResult);
            EventCenter.Instance.Unregister(LocalNoticeType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
            EventCenter.Instance.Unregister(DDZLocalEventType.ConfirmChargeing, ConfirmChargeing);
            EventCenter.Instance.Unregister(LocalNoticeType.UI_UPDATE_USER_DATA, UpdateUserDataInfo);
            // Clears the pending drop-card values so they feed only the popup that shows them.
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        private void ConfirmChargeing()
        {
            // The first charge confirmation swaps the bankrupt countdown for the longer payment
            // window; later calls only send tracking and the server notice.
            if (!_hasReCountDown)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(MonoSingleton<DarkCardManager>.Instance.bankruptInfo.chargingTimeout, CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "click_pay" });
            // Tells the server a payment is in progress for this room, table and seat.
            TableMsgSender.Instance.SendBankrupt("dc_bankrupt_charging", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DarkCardManager>.Instance.tableInfo.tableId, MonoSingleton<DarkCardManager>.Instance.mySeatId);

        }

        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            // Clearing the flag re-enables buy clicks, the close button and countdown expiry.
            _isCharging = false;
        }

        private void BuySuccess(string proId)
        {
            // When _curClick is -1 (no gift clicked, or the diamond store was opened),
            // charge-success events are ignored.
            if (_curClick != -1)
            {
                var data = GetOneGiftData(_curClick);
                if (data != null)
                {
                    // The success analytics are sent for the clicked gift even when proId names
                    // another product; the window closes only on a matching id.
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", data.productId, data.price.ToString());
                    if (proId == data.productId)
                    {
                        CloseWindowBySuccess();
                    }
                }
            }
        }

        private void RefreshUI()
        {
            Transform transform = this.transform.Find("ContentRoot");
            // Exactly two slots, gift_0 and gift_1, are expected under ContentRoot/right.
            for (int i = 0; i < 2; i++)
            {
                // Copies the loop variable so each button's lambda captures its own slot index.
                int index = i;
                Transform transform2 = transform.Find(string.Format("right/gift_{0}", index));
                Text component = transform2.Find("buy_btn/price").GetComponent<Text>();
                Text component2 = transform2.Find("buy_btn/price_diamond").GetComponent<Text>();
                Text component3 = transform2.Find("main/discount/Text").GetComponent<Text>();
                Text component4 = transform2.Find("main/content/Text").GetComponent<Text>();
                Text component5 = transform2.Find("main/content/Text2").GetComponent<Text>();
                // Listeners are added even when the slot has no data; the click is then ignored by
                // OnClickBuyBtn.
                transform2.Find("buy_btn").GetComponent<Button>().onClick.AddListener(() => OnClickBuyBtn(index));
                ResurgenceGiftProduct oneGiftData = GetOneGiftData(index);
                if (oneGiftData != null)
                {
                    // A rate of 3 renders as "<size=40>3</size>倍", an enlarged number followed by
                    // the multiplier character.
                    component3.text = string.Format(string.Format("<size=40>{0}</size>倍", oneGiftData.rate));
                    component4.text = GameCommon.ConvertLongNum2DisplayStrStore(oneGiftData.privilegeChipCount);
                    component5.text = GameCommon.ConvertLongNum2DisplayStrStore(oneGiftData.chipCount);
                    // Exchange products are priced in diamonds and show the diamond price label;
                    // other products show a cash price in yuan.
                    if (oneGiftData.buyType == "exchange")
                    {
                        GameObjectEx.SetActiveEx(component.gameObject, false);
                        GameObjectEx.SetActiveEx(component2.gameObject, true);
                        component2.text = GameCommon.ConvertLongNum2DisplayStrNew(oneGiftData.price);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(component.gameObject, true);
                        GameObjectEx.SetActiveEx(component2.gameObject, false);
                        component.text = string.Format("{0}元", oneGiftData.price);
                    }
                    // The gift-show analytics are reported once per open, for the first slot only.
                    if (index == 0)
                    {
                        MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", oneGiftData.productId, oneGiftData.price.ToString());
                    }

                }
            }
            var clock = transform.Find("CountDownTime");
            clock.gameObject.SetActive(true);
            _clockCountdown = clock.GetComponent<QUICountdown>();
            _clockCountdown.InitUI("", "", 3);
            _clockCountdown.SetLeftAndRightStr("", "s", "0");
            // Starts the countdown from bankruptTimeout seconds; on expiry CountDownTimeFinish
            // decides whether to close.
            _clockCountdown.Play(MonoSingleton<DarkCardManager>.Instance.bankruptInfo.bankruptTimeout, CountdownFormat.SS, -1, CountDownTimeFinish);
            UI.EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown += OnPointerDown_Handler;
            UI.EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp += OnPointerUp_Handler;
            // Fills the diamond balance once here; later updates come from UI_UPDATE_USER_DATA.
            UpdateUserDataInfo();
        }
        public void CountDownTimeFinish(object param)
        {
            // Expiry during a payment is ignored so the window stays open for the payment result;
            // the countdown is not restarted here.
            if (_isCharging)
            {
                //检测付费成功没
                return;
            }
            MonoSingleton<UINoticeTip>.Instance.HideTip();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDarkCardResurgenceGiftBView>(true);
            // Clearing bankruptInfo marks the revive offer as consumed, as on every close path.
            MonoSingleton<DarkCardManager>.Instance.bankruptInfo = null;
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "close_window_by_time_over" });
        }

        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            ResurgenceGiftData data = null;
            data = MonoSingleton<DarkCardManager>.Instance.bankruptInfo.reviveBundle;
            // Data is returned only when the bundle has exactly two products; any other count
            // yields null and leaves both slots inert.
            if (data != null && data.newProducts != null && data.newProducts.Count == 2)
            {
                return data.newProducts[index];
            }
            return null;
        }

        
        private void OnClickBuyBtn(int index)
        {
            // Clicks are ignored during a payment or once the countdown shows less than one
            // second.
            if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
            {
                return;
            }
            var data = GetOneGiftData(index);
            if (data != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Recording the slot lets BuySuccess match the purchased product; _isCharging
                // stays set in every branch below until a clearing event arrives.
                _curClick = index;
                _isCharging = true;
                if (data.buyType == "exchange")
                {
                    // With enough diamonds the purchase goes through at once, after
                    // ConfirmChargeing extends the countdown and notifies the server; otherwise a
                    // pay-method query is sent with the price and current balance.
                    if (UserData.Instance.diamond >= data.price)
                    {
                        ConfirmChargeing();
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(data.buyType,data.productId,data.price.ToString(), "revive","1","",SKProductType.XYNormal);
                    }
                    else
                    {
                        string product_info = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(data.buyType, data.productId, data.des, data.price.ToString(), "", "", "1","dark_cards");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(data.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", product_info);
                    }
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), new List<string> { "param01", data.discount.ToString() });
                    return;
                }
                // Cash products may first show a recharge prompt of price yuan for price × 1000
                // diamonds, e.g. price 6 gives 6000 diamonds.
                if (MonoSingleton<DarkCardManager>.Instance.bankruptInfo.reviveBundle.showConfirmation)
                {
                    StartCoroutine(LoadUIRechargeTip(string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", data.price, data.price * 1000), data));
                }
                else//不显示充值提示框
                {
                    // Without the prompt the cash purchase starts immediately.
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                    MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive","1","",SKProductType.XYNormal);
                }
            }
        }

        private void CloseWindowBySuccess()
        {
            // Closing on success skips the failure message and quick-start popups sent by the
            // close button.
            _isCharging = false;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDarkCardResurgenceGiftBView>(true);
            MonoSingleton<DarkCardManager>.Instance.bankruptInfo = null;
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "success_pay" });
        }

        private void CloseWindowOnlyByBtn()
        {
            // The close button does nothing while a payment is pending.
            if (_isCharging)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDarkCardResurgenceGiftBView>(true);
            MonoSingleton<DarkCardManager>.Instance.bankruptInfo = null;
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "close_window_by_user" });
            //积分弹窗流程
            TableMsgSender.Instance.SendBankrupt("dc_bankrupt_failure", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DarkCardManager>.Instance.tableInfo.tableId, MonoSingleton<DarkCardManager>.Instance.mySeatId);
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        /// <summary>
        /// 加载充值提示框
        /// </summary>
        private IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            // Waits one frame before loading the recharge tip prefab.
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (pref) =>
             {
                 // The tip is parented to the scene object named TopLayer so it draws above this
                 // popup.
                 var parent = GameObject.Find("TopLayer");
                 GameObject go = UnityEngine.Object.Instantiate(pref as GameObject, parent.transform);
                 // Confirming plays the click sound, reports the click and starts the direct
                 // purchase; either choice destroys the tip.
                 GameObjectEx.TryAddComponent<UIRechargeTip>(go).ShowTip(content, () =>
                  {
                      SoundMgr.Instance.PlayVoice("btn_click_positive");
                      MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                      MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive","1","",SKProductType.XYNormal);
                      UnityEngine.Object.Destroy(go);
                      go = null;
                  }, () =>
                  {
                      UnityEngine.Object.Destroy(go);
                      go = null;
                  });
             }, true, false);
        }


        private void HandBuyResult(string param)
        {
            // The result code is the first '#'-separated field, e.g. "1#..." gives 1; a
            // non-numeric field makes int.Parse throw.
            int result = int.Parse(param.Split('#')[0]);
            // A nonzero result re-enables buying and closing after a 10-second delay; a zero
            // result leaves the flag for the charge-success event.
            if (result != 0)
            {
                GameCommon.DelayExecute(10f, new QSequence.SequenceCallback(obj =>
                {
                    _isCharging = false;
                }));
            }
        }


        void OnPointerDown_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Each press restarts the hold timer and arms the hide check in Update.
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
        }

        void OnPointerUp_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            isLongPress = false;
            // Scale is restored only if the hold passed the threshold; a short tap changes nothing
            // visible.
            if (curLongPressTime > longPressDurationTime)
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }
            curLongPressTime = 0;
        }

        void OnbtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            // Clearing _curClick keeps a later store purchase from being taken as a purchase of
            // this gift.
            _curClick = -1;
        }

        private void UpdateUserDataInfo()
        {
            // Runs from RefreshUI and on every user-data update event.
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }



    }
}
