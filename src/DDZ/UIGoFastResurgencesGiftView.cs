/*
 * Shows a timed revive-gift offer and closes itself when the offer's end time passes or its
 * countdown runs out. initView finds the UI nodes and calls RefreshUI, which fills the offer from
 * GoFastContrlMgr.GoFastMatchReviveInfo, starts a QUICountdown and hooks press and release on the
 * long_press node. A buy either spends diamonds directly or asks the store for a pay method. The
 * _isCharging flag is set on a buy click and cleared by cancel, success or a failed PAY_ORDER
 * result; while it is set, it blocks another buy, the close button and the countdown-end close.
 * Update runs the hold-to-hide gesture and polls the end time every frame.
 */
using System;
using UnityEngine;
using DDZ.UI;
using DDZ.Table;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class UIGoFastResurgencesGiftView : UIBaseView
    {
        /// <summary>
        /// Added to the CountDownTime node by RefreshUI, and only when gift data exists.
        /// </summary>
        private QUICountdown _clockCountdown;
        private Transform _btnLongPress;
        private Transform bgRoot;
        private Transform contentRoot;
        /// <summary>
        /// True from a buy click until a cancel event, a matching purchase success or the delayed
        /// reset after a nonzero PAY_ORDER flag.
        /// </summary>
        private bool _isCharging;//充值中
        /// <summary>
        /// Lets ChargeingRefreshCountDown restart the countdown at most once for each opening,
        /// since initView resets it to false.
        /// </summary>
        private bool _hasReCountDown;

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
            // RefreshUI reads _btnLongPress and m_txtDiamond_Text, so it must run after both are
            // found above.
            RefreshUI();
            _isCharging = false;
            _hasReCountDown = false;
            btn_buy = contentRoot.Find("right/buy_btn").GetComponent<Button>();
            btn_buy.onClick.AddListener(() => { OnClickBuyBtn(); });
            caishen_GameObject.gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png");
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
        
        #region 长按逻辑
        private bool isLongPress;
        private float curLongPressTime;
        /// <summary>
        /// Hold threshold in seconds, compared against summed unscaled delta time, so a
        /// Time.timeScale pause does not stall it.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        private bool isHideContentRoot;

        private void Update()
        {
            // While the finger stays down, unscaled time adds up; once it passes 0.2 s, both roots
            // shrink to zero scale. For example, with 0.15 s frames they hide on the second frame,
            // at 0.3 s. Setting isHideContentRoot stops further summing until the next press.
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

            // Closes the view as soon as real time passes the offer end time kept by
            // GoFastContrlMgr, even while _isCharging is set, which CountDownTimeFinish does not
            // do.
            if (Time.realtimeSinceStartup - GoFastContrlMgr.Instance.GoFastResurgenceGiftEndTime > 0)
            {
                UINoticeTip.Instance.HideTip();
                DDZUIMgr.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
            }
        }
        #endregion

        /// <summary>
        /// Each event registered here is unregistered in OnRemoveListener, so the two lists must
        /// stay in step.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(CsEvents.SuccessBuyIapByUnifySys, BuySuccess);
            EventCenter.Instance.Register(GETMESSAGE.PAY_ORDER, HandBuyResult);
            EventCenter.Instance.Register(CsEvents.UI_PAY_CANCEL_BY_USER, CancleChargeing);
            EventCenter.Instance.Register(CsEvents.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);
            EventCenter.Instance.Register(CsEvents.UI_PAY_RE_COUNTDOWN, ChargeingRefreshCountDown);
            EventCenter.Instance.Register(CsEvents.UpdateInfo, UpdateUserDataInfo);
        }
        
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(CsEvents.SuccessBuyIapByUnifySys, BuySuccess);
            EventCenter.Instance.Unregister(GETMESSAGE.PAY_ORDER, HandBuyResult);
            EventCenter.Instance.Unregister(CsEvents.UI_PAY_CANCEL_BY_USER, CancleChargeing);
            EventCenter.Instance.Unregister(CsEvents.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);
            EventCenter.Instance.Unregister(CsEvents.UI_PAY_RE_COUNTDOWN, ChargeingRefreshCountDown);
            EventCenter.Instance.Unregister(CsEvents.UpdateInfo, UpdateUserDataInfo);
            // Clearing these values keeps UIResurgenceGiftBView from showing its tag on a later
            // opening, because it reads them in initView.
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        private void ConfirmChargeing()
        {
            GoFastContrlMgr.Instance.SendGoFastReviveChargingReq();
        }

        /// <summary>
        /// Restarts the countdown from goFastReviveChargingResult.countDown; only the first
        /// UI_PAY_RE_COUNTDOWN event after opening takes effect.
        /// </summary>
        private void ChargeingRefreshCountDown()
        {
            if (!_hasReCountDown)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(GoFastContrlMgr.Instance.goFastReviveChargingResult.countDown, CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }
        }

        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            _isCharging = false;
        }

        /// <summary>
        /// Sends the analytics for any purchase success while gift data exists, but closes only
        /// when the bought product id matches the offered one.
        /// </summary>
        private void BuySuccess(string proId)
        {
            GoFastReviveInfo giftData = GoFastContrlMgr.Instance.GoFastMatchReviveInfo;
            if (giftData != null)
            {
                GAHelper.Instance.GAGiftChargeSuccess("bankruptcy", giftData.productId, giftData.price.ToString());
                if (proId == giftData.productId)
                {
                    CloseWindowBySuccess();
                }
            }
        }
        
        private Image bg_Image;
        private GameObject caishen_GameObject;
        private Button btn_buy;
        public Text m_txtDiamond_Text;
        /// <summary>
        /// Shows the revive HP, the bonus chips and the total price, which is price × count. For
        /// example, price 60 with count 2 shows 120 before display formatting. The pointer handlers
        /// are added with +=, so each extra call would add another pair.
        /// </summary>
        private void RefreshUI()
        {
            GoFastReviveInfo giftData = GoFastContrlMgr.Instance.GoFastMatchReviveInfo;
            Transform contentRoot = transform.Find("ContentRoot");
            Text reviveHp_Text = contentRoot.Find("right/gift_0/main/content/Text").GetComponent<Text>();
            Text reviveChip_Text = contentRoot.Find("right/gift_1/main/content/Text").GetComponent<Text>();
            Text price_diamond_Text = contentRoot.Find("right/buy_btn/price_diamond").GetComponent<Text>();
            if (giftData != null)
            {
                reviveHp_Text.text = string.Format("+{0}", giftData.reviveHp);
                reviveChip_Text.text = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStrStore(giftData.bonusChip));
                price_diamond_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(giftData.price * giftData.count);
                Transform countDownTrans = contentRoot.Find("CountDownTime");
                countDownTrans.gameObject.SetActive(true);
                _clockCountdown = countDownTrans.gameObject.TryAddComponent<QUICountdown>();
                _clockCountdown.InitUI();
                _clockCountdown.SetLeftAndRightStr("", "s", "0");
                _clockCountdown.Play(giftData.countDown, CountdownFormat.SS, -1, CountDownTimeFinish);
            }
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp += OnPointerUp_Handler;
            UpdateUserDataInfo();
        }
        
        /// <summary>
        /// Callback for both countdown starts; while a charge is in progress it leaves the window
        /// open, so only the end-time check in Update can close it then.
        /// </summary>
        public void CountDownTimeFinish(object param)
        {
            if (_isCharging)
            {
                return;
            }
            UINoticeTip.Instance.HideTip();
            DDZUIMgr.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
        }
        
        private void OnClickBuyBtn()
        {
            // Ignores clicks while charging or once fewer than one countdown unit remains.
            if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
            {
                return;
            }
            GoFastReviveInfo giftData = GoFastContrlMgr.Instance.GoFastMatchReviveInfo;
            if (giftData != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _isCharging = true;
                // With enough diamonds (for example 100 held against 50 × 2), buys with diamonds
                // directly. Otherwise it sends the total and the current balance to
                // SendReqStoreQueryPayMethod. In both cases _isCharging stays set until a result
                // event clears it.
                if (UserData.Instance.diamond >= giftData.price * giftData.count)
                {
                    StoreMgr.Instance.BuyProduct("exchange", giftData.productId,
                        giftData.price.ToString(), "", giftData.count.ToString(), "", SKProductType.XYNormal);
                    return;
                } 
                string categoryParams =
                    StoreMgr.Instance.GetExchangeProductInfoStr(giftData.buyType, giftData.productId, "",
                        (giftData.price*giftData.count).ToString(), "", "", "1", "bdk");
                StoreMgr.Instance.SendReqStoreQueryPayMethod(giftData.price*giftData.count, UserData.Instance.diamond,
                    UserData.Instance.isFullPay, "shop", categoryParams);
            }
        }

        private void CloseWindowBySuccess()
        {
            _isCharging = false;
            DDZUIMgr.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
        }

        /// <summary>
        /// Declines the revive: blocked while charging; otherwise it closes the view and then tells
        /// GoFastContrlMgr the player gave up.
        /// </summary>
        private void CloseWindowOnlyByBtn()
        {
            if (_isCharging)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
            GoFastContrlMgr.Instance.SendGoFastReviveGiveUpReq();
        }

        /// <summary>
        /// Reads the first '#'-separated field as an integer flag. A nonzero flag clears
        /// _isCharging only after GameCommon.DelayExecute's delay of 10, so the buy and close
        /// buttons stay locked until then. A zero flag changes nothing here.
        /// </summary>
        private void HandBuyResult(string param)
        {
            string[] array = param.Split('#');
            int flag = int.Parse(array[0]);
            if (flag != 0)
            {
                GameCommon.DelayExecute(10, (obj) =>
                {
                    _isCharging = false;
                });
            }
        }
        
        #region 长按处理
        /// <summary>
        /// Starting a press resets the timer and the hidden flag, so each hold is measured from
        /// zero.
        /// </summary>
        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
        }

        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;
            // Restores both roots only when the hold passed the threshold, which is when Update
            // hid them; a short tap leaves the scales as they are.
            if (curLongPressTime > longPressDurationTime)
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }
            curLongPressTime = 0;
        }
        #endregion
        
        #region 钻石
        private void OnbtnBuyDiamond()
        {
            StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
        }
        
        /// <summary>
        /// Also bound to CsEvents.UpdateInfo, so the balance label follows changes to the user's
        /// diamonds.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        #endregion
    }
}
