/*
 * Shows a paid revive offer for a GoFast match, built from GoFastContrlMgr.GoFastMatchReviveInfo,
 * with a countdown and a hold-to-peek button like the bankruptcy gift panel. initView calls
 * RefreshUI to fill the chip and card amounts and start the countdown from MyReviveCountDown, then
 * wires the buy and close buttons. A buy click sets _isCharging and either buys with diamonds or
 * asks for a pay method. A pay confirmation is forwarded to the manager, and its refresh-countdown
 * event restarts the countdown once. Besides the countdown, Update closes the window once real
 * time passes GoFastResurgenceGiftEndTime.
 */
using DDZ.Table;
using DDZ.UI;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace DDZ
{
    public class UIGoFastChipResurgencesGiftView : UIBaseView
    {
        private QUICountdown _clockCountdown;

        private Transform _btnLongPress;
        private Transform bgRoot;
        private Transform contentRoot;

        /// <summary>
        /// True from a buy click until a cancel, a failed result or a success close; while true,
        /// buy clicks, the close button and the countdown finish are ignored.
        /// </summary>
        private bool _isCharging;

        /// <summary>
        /// Limits the MyReviveCountDown restart in ChargeingRefreshCountDown to the first event
        /// while the window is open.
        /// </summary>
        private bool _hasReCountDown;

        private bool isLongPress;
        private float curLongPressTime;
        /// <summary>
        /// Hold threshold in unscaled seconds; a hold longer than 0.2 s hides bgRoot and
        /// contentRoot.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        private bool isHideContentRoot;
        private Image bg_Image;
        private GameObject caishen_GameObject;
        private Button btn_buy = null;
        public Text m_txtDiamond_Text = null;     // m_txtDiamond
        public override void initView()
        {
            base.initView();

            bgRoot = transform.Find("BGRoot");
            contentRoot = transform.Find("ContentRoot");
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);

            _btnLongPress = contentRoot.Find("long_press");

            bg_Image = contentRoot.Find("bg").GetComponent<Image>();

            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;

            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();

            // RefreshUI creates the countdown only when the manager has revive info; OnClickBuyBtn
            // and ChargeingRefreshCountDown dereference _clockCountdown, so that info must be
            // present when the window opens.
            RefreshUI();
            _isCharging = false;
            _hasReCountDown = false;

            // The buy button is wired after RefreshUI, so RefreshUI must not reference btn_buy.
            btn_buy = contentRoot.Find("right/buy_btn").GetComponent<Button>();
            btn_buy.onClick.AddListener(()=> OnClickBuyBtn());
           
            caishen_GameObject.gameObject.SetActive(true);

            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png");
            // Resets the content position on each open.
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        void Update()
        {
            if (isLongPress && !isHideContentRoot)
            {
                curLongPressTime += Time.unscaledDeltaTime;
                if (curLongPressTime > longPressDurationTime)
                {
                    bgRoot.localScale = Vector3.zero;
                    contentRoot.localScale = Vector3.zero;
                    isHideContentRoot = true;
                }
            }
            // Real-time expiry check that runs every frame; unlike CountDownTimeFinish it does not
            // check _isCharging. For example, an end time of 120.0 closes the window from 120.01 s
            // after startup, even while a charge is pending.
            if (Time.realtimeSinceStartup- Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime > 0)
            {
                UINoticeTip.Instance.HideTip(); //隐藏充值提示文字
                DDZUIMgr.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
            }
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventDefine.UI_PURCHASE_BSCS, BuySuccess);//30210购买成功（破产礼包）
            EventCenter.Instance.Register(1303, HandBuyResult);
            EventCenter.Instance.Register(EventDefine.UI_PAY_CANCEL_BY_USER, CancleChargeing);//5121取消充值
            EventCenter.Instance.Register(EventDefine.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);//5122钻石余额不足，确认购买（破产礼包）
            // The manager raises this after a charging request, and the handler restarts the
            // countdown.
            EventCenter.Instance.Register(UIEventType.UI_GOFAST_REFRESH_CHARGE_COUNT_DOWN, ChargeingRefreshCountDown);//1倍免费续行通知
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventDefine.UI_PURCHASE_BSCS, BuySuccess);//30210购买成功（破产礼包）
            EventCenter.Instance.Unregister(1303, HandBuyResult);
            EventCenter.Instance.Unregister(EventDefine.UI_PAY_CANCEL_BY_USER, CancleChargeing);//5121取消充值
            EventCenter.Instance.Unregister(EventDefine.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);//5122钻石余额不足，确认购买（破产礼包）
            EventCenter.Instance.Unregister(UIEventType.UI_GOFAST_REFRESH_CHARGE_COUNT_DOWN, ChargeingRefreshCountDown);//1倍免费续行通知
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            // Resets the shared banner amounts, matching the bankruptcy gift panel, though this
            // view does not read them.
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        #region Event
        /// <summary>
        /// Only forwards the confirmation to the manager; the countdown restart waits for
        /// UI_GOFAST_REFRESH_CHARGE_COUNT_DOWN.
        /// </summary>
        private void ConfirmChargeing()
        {
            Singleton<GoFastContrlMgr>.Instance.SendGoFastChipReviveChargingReq();
        }
        private void ChargeingRefreshCountDown()
        {
            // Only the first refresh event restarts the countdown; later ones are ignored.
            if (_hasReCountDown == false)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(Singleton<GoFastContrlMgr>.Instance.MyReviveCountDown, CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }
        }
        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            _isCharging = false;
        }

        private void BuySuccess(string proId)
        {
            // There is no click guard here: any success event while revive info exists is tracked,
            // and the window closes only when the product id matches.
            GoFastReviveInfo data = Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo;
            if (data != null)
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy",data.productId, data.price.ToString());

                if (proId == data.productId)
                {
                    CloseWindowBySuccess();
                }
            }
        }

        #endregion

        #region method

        #region 关闭界面
        
        // 展示界面
        private void RefreshUI()
        {
            GoFastReviveInfo data = Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo;
            Transform trans = transform.Find("ContentRoot");
            Text goldTxt = trans.Find("right/gift_0/main/content/Text").GetComponent<Text>();
            Text cardTxt = trans.Find("right/gift_1/main/content/Text").GetComponent<Text>();
            Text price_tag = trans.Find("right/buy_btn/price_diamond").GetComponent<Text>();
            if (data != null)
            {
                // Both amounts get a "+" prefix; an armourCount of 3 shows as "+3".
                goldTxt.text = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStrStore(data.count));
                cardTxt.text = string.Format("+{0}", data.armourCount);
                price_tag.text = GameCommon.ConvertLongNum2DisplayStrStore(data.price);
                Transform countdownTrans = trans.Find("CountDownTime");
                countdownTrans.gameObject.SetActive(true);
                // Adds a QUICountdown if the node lacks one, so a missing component is created
                // rather than left null.
                _clockCountdown = countdownTrans.gameObject.TryAddComponent<QUICountdown>();
                _clockCountdown.InitUI("", "", 3);
                _clockCountdown.SetLeftAndRightStr("", "s", "0");
                _clockCountdown.Play(Singleton<GoFastContrlMgr>.Instance.MyReviveCountDown, CountdownFormat.SS, -1, CountDownTimeFinish);
            }
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp += OnPointerUp_Handler;
            UpdateUserDataInfo();
        }


        /// <summary>
        /// 倒计时结束
        /// </summary>
        /// <param name="param"></param>
        public void CountDownTimeFinish(object param)
        {
            // The countdown end is skipped while charging, but the end-time check in Update can
            // still close the window.
            if (_isCharging == true)
            {
                return;
            }

            UINoticeTip.Instance.HideTip(); //隐藏充值提示文字
            // Closing on timeout sends no give-up request, unlike the close button.
            DDZUIMgr.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
        }

        private void OnClickBuyBtn()
        {
            if (_isCharging == true)
            {
                return;
            }

            if (_clockCountdown.GetCurrentNum() < 1)
            {
                return;
            }

            GoFastReviveInfo oneGiftItem = Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo;
            if (oneGiftItem != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _isCharging = true;
                // With enough diamonds, the exchange purchase is sent right away with an empty
                // source argument; otherwise a pay-method query is sent, using the product's own
                // buyType in the extra info.
                if (UserData.Instance.diamond >= oneGiftItem.price)
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", oneGiftItem.productId, oneGiftItem.price.ToString(), "", "1");
                }
                else
                {
                    string extraStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(oneGiftItem.buyType, oneGiftItem.productId, "", oneGiftItem.price.ToString(), "", "", "1", "chip_bdk");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(oneGiftItem.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", extraStr);
                }
            }
        }

        private void CloseWindowBySuccess()
        {
            _isCharging = false;
            // A success close only hides the window; the manager's revive info is not touched
            // here.
            DDZUIMgr.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
        }

        private void CloseWindowOnlyByBtn()
        {
            if (_isCharging == true)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            // The give-up request is sent before the close, so the manager knows the revive was
            // declined.
            Singleton<GoFastContrlMgr>.Instance.SendGoFastChipReviveGiveUpReq();
            DDZUIMgr.Instance.CloseWindow<UIGoFastChipResurgencesGiftView>();
        }

        #endregion
        

        private void HandBuyResult(string param)
        {
            // The first '#'-separated field is the result code; any nonzero code clears
            // _isCharging after GameCommon.DelayExecute(10, ...).
            string[] a = param.Split('#');
            int result = int.Parse(a[0]);//0: success 1: failed 2: cancel

            if (result != 0)
            {
                GameCommon.DelayExecute(10, o =>
                {
                    _isCharging = false;
                });
            }
        }

        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            // Every press starts a new hold measurement and marks the panel as visible.
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
        }

        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;

            // The scale is restored only after a hold past the threshold; short taps leave it
            // unchanged.
            if (curLongPressTime > longPressDurationTime)
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }

            curLongPressTime = 0;
        }
        private void OnbtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
        }

        private void UpdateUserDataInfo()
        {
            // Shows the UserData diamond balance; runs on open and on event 1100.
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        #endregion
    }
}
