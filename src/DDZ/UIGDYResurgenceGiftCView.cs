/*
 * Shows a single revive gift offer when the player goes bankrupt at the GDY table, and drives its
 * purchase, countdown and closing. initView finds the UI nodes and calls RefreshUI, which fills
 * the one gift slot from the manager's bankruptInfo.reviveBundle, starts the countdown and hooks
 * the long-press button. A buy click sets _isCharging, which blocks the close button and the
 * timeout until a payment event, a tip cancel or a delayed failure result clears it. Each close
 * path nulls bankruptInfo and sends a tracking event. Holding the long-press button longer than
 * 0.2 s hides the popup by scaling it to zero, and releasing it brings the popup back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniFramework.Event;
using EvmeTia;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    public class UIGDYResurgenceGiftCView : UIBaseView
    {
        //充值中
        private bool _isCharging;
        //再次倒计时
        private bool _hasReCountDown;
        //单人礼包 点击序号
        private int _curClick = -1;
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        private GameObject caishen_GameObject;
        private Image bg_Image;

        //倒计时
        private QUICountdown _clockCountdown = null;
        private Transform _btnLongPress;

        public override void initView()
        {
            base.initView();
            bgRoot = transform.Find("BGRoot");
            contentRoot = transform.Find("ContentRoot");
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);

            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            bg_Image = contentRoot.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;

            // This must be found before RefreshUI runs, because RefreshUI attaches the pointer
            // handlers to it.
            _btnLongPress = contentRoot.Find("long_press");
            
            // The diamond label must also be bound before RefreshUI, which ends by calling
            // UpdateUserDataInfo to write into it.
            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
            
            // bankruptInfo is dereferenced without a null check, here and in GetOneGiftData, so it
            // must be set before the view opens.
            ResurgenceGiftData restoreTempData = null;
            restoreTempData = MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle;
            RefreshUI();
            // Both flags are reset after RefreshUI has already started the first countdown.
            _isCharging = false;
            _hasReCountDown = false;
            // The tracking call runs only when the bundle has an up or down flag and its
            // upDownInfo is present.
            if (restoreTempData != null
                && (restoreTempData.upFlag || restoreTempData.downFlag)
                && restoreTempData.upDownInfo != null)
            {
                MonoSingleton<GAHelper>.Instance.GAResurgenceGift(restoreTempData);
            }

            // The drop-down reward panel is filled and shown only when a non-zero max chip value
            // is set on the activity manager. OnRemoveListener clears that value again.
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                var maxChip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                var maxDiamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt")
                    .GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxChip);

                // With no diamonds the diamond node is hidden and the coin sits at x = 0.
                // Otherwise the coin moves to x = -46 to make room for the diamond beside it, with
                // y = -16.4 in both cases.
                if (maxDiamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);
                }
                else 
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);

                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt")
                        .GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxDiamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f, -16.4f);
                }
                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }
            
            caishen_GameObject.gameObject.SetActive(true);
            contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png", ImageSizeType.None, null, false);

            // Resets the content panel to its anchor so that any offset left in the prefab is
            // cleared.
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            m_btn_diamond_MButton.AddListener(_ =>
                OnbtnBuyDiamond());
        }
        
        Transform bgRoot;
        Transform contentRoot;
        
        bool isLongPress = false;
        float curLongPressTime = 0;
        private const float longPressDurationTime = 0.2f;

        /// <summary>
        /// Unscaled time is used, so the hold still counts while Time.timeScale is 0. For example,
        /// at 60 fps each frame adds about 0.0167 s, so the popup hides after about 13 frames.
        /// isHideContentRoot makes the scale-to-zero happen once per hold.
        /// </summary>
        private void Update()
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
        }

        bool isHideContentRoot = false;

        #region register event
        /// <summary>
        /// Each registration here has a matching Unregister in OnRemoveListener, with the same
        /// event key and handler method.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventEnumsNormal.UI_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
            EventCenter.Instance.Register(EventEnumsNormal.RESTORE_BUY_PROP_RESPONSE, new EventCenter.EventStringHandler(HandBuyResult));
            EventCenter.Instance.Register(EventEnumsPopUps.UI_MANAGER_CHARGETIP_CANCLE, new EventCenter.EventNoneHandler(CancleChargeing));
            EventCenter.Instance.Register(EventEnumsPopUps.UI_MANAGER_CHARGETIP_CONFIRM, new EventCenter.EventNoneHandler(ConfirmChargeing));
            EventCenter.Instance.Register(EventEnumsNormal.UPDATE_USER_DATA, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventEnumsNormal.UI_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
            EventCenter.Instance.Unregister(EventEnumsNormal.RESTORE_BUY_PROP_RESPONSE, new EventCenter.EventStringHandler(HandBuyResult));
            EventCenter.Instance.Unregister(EventEnumsPopUps.UI_MANAGER_CHARGETIP_CANCLE, new EventCenter.EventNoneHandler(CancleChargeing));
            EventCenter.Instance.Unregister(EventEnumsPopUps.UI_MANAGER_CHARGETIP_CONFIRM, new EventCenter.EventNoneHandler(ConfirmChargeing));
            EventCenter.Instance.Unregister(EventEnumsNormal.UPDATE_USER_DATA, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
            // Clearing the activity manager's max values means a later opening shows the drop
            // panel only if they are set again.
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }
        #endregion

        /// <summary>
        /// 确认收费中
        /// </summary>
        private void ConfirmChargeing()
        {
            // Reached from OnClickBuyBtn when the player has enough diamonds for an exchange gift,
            // and from the charge tip's confirm event. The first call swaps the bankruptTimeOut
            // countdown for a fresh one of reviveTimeOut length.
            if (!_hasReCountDown)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }
           
            var tmp = new[] { "card1", "click_pay" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", tmp);
            // Tells the table server that this seat is now charging, using the current room, table
            // and seat ids.
            TableMsgSender.Instance.SendBankrupt("bankrupt_charging", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<GDYManager>.Instance.tableInfo.tableId, MonoSingleton<GDYManager>.Instance.mySeatId);
        }

        /// <summary>
        /// 取消收费中
        /// </summary>
        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            _isCharging = false;
        }

        /// <summary>
        /// 购买成功
        /// </summary>
        private void BuySuccess(string proId)
        {
            // After any gift click, a success event is tracked whatever proId arrives. The window
            // closes only when proId matches the clicked gift's productId.
            if (_curClick != -1)
            {
                ResurgenceGiftProduct giftDetail = GetOneGiftData(_curClick);
                if (giftDetail != null)
                {
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", giftDetail.productId, giftDetail.price.ToString(), null);
                    if (proId == giftDetail.productId)
                    {
                        CloseWindowBySuccess();
                    }
                }
            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshUI()
        {
            // The prefab has a single slot, gift_0, so the index is always 0, and the buy lambda
            // captures that value.
            int curIndex = 0;
            var content = transform.Find("ContentRoot");

            Transform giftItem = content.Find("right/gift_0");
            Text priceText = giftItem.Find("buy_btn/price").GetComponent<Text>();
            Text priceText2 = giftItem.Find("buy_btn/price_diamond").GetComponent<Text>();
            Text discountText = giftItem.Find("main/discount/Text").GetComponent<Text>();
            Text contentText1 = giftItem.Find("main/content/Text").GetComponent<Text>();
            Text contentText2 = giftItem.Find("main/content/Text2").GetComponent<Text>();
            // The listener is added on every call, and RefreshUI is called only from initView.
            giftItem.Find("buy_btn").GetComponent<Button>().onClick.AddListener(()=>
            {
                OnClickBuyBtn(curIndex);
            });

            ResurgenceGiftProduct data = GetOneGiftData(curIndex);
            if (data != null)
            {
                // The rate number is drawn at size 38, followed by the multiplier character.
                discountText.text = string.Format("<size=38>{0}</size>倍", data.rate);
                contentText1.text = GameCommon.ConvertLongNum2DisplayStrStore(data.privilegeChipCount);
                contentText2.text = GameCommon.ConvertLongNum2DisplayStrStore(data.chipCount);

                // An "exchange" gift is priced in diamonds and shows the diamond label. Any other
                // buyType is priced in money and shows the yuan label.
                if (data.buyType == "exchange")
                {
                    priceText.gameObject.SetActiveEx(false);
                    priceText2.gameObject.SetActiveEx(true);
                    priceText2.text = GameCommon.ConvertLongNum2DisplayStrNew(data.price);
                }
                else
                {
                    priceText.gameObject.SetActiveEx(true);
                    priceText2.gameObject.SetActiveEx(false);
                    priceText.text = string.Format("{0}元", data.price);
                }
                
                MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString(), null);
            }
            
            var countDownTimeTrans = content.Find("CountDownTime");
            countDownTimeTrans.gameObject.SetActive(true);
            _clockCountdown = countDownTimeTrans.GetComponent<QUICountdown>();
            _clockCountdown.InitUI("", "", 3);
            _clockCountdown.SetLeftAndRightStr("", "s", "0");
            // The first countdown uses bankruptTimeOut. When it ends, CountDownTimeFinish runs
            // unless a purchase is in progress.
            _clockCountdown.Play(MonoSingleton<GDYManager>.Instance.bankruptInfo.bankruptTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish);
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp += OnPointerUp_Handler;
            UpdateUserDataInfo();
        }

        /// <summary>
        /// 时间到关闭界面
        /// </summary>
        public void CountDownTimeFinish(object param)
        {
            // If the timer runs out during a purchase, the view stays open, and the close button,
            // a successful payment or a later timeout is needed to close it.
            if (_isCharging)
            {
                return;
            }

            MonoSingleton<UINoticeTip>.Instance.HideTip();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftCView>();
            // Clearing bankruptInfo after the close call means nothing in this view may read it
            // afterwards.
            MonoSingleton<GDYManager>.Instance.bankruptInfo = null;
            
            var tmp = new[] { "card1", "close_window_by_time_over" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", tmp);
        }

        /// <summary>
        /// 获取单个礼包的信息
        /// </summary>
        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            ResurgenceGiftData restoreTempData = null;
            restoreTempData = MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle;
            
            // A product is returned only when the list holds exactly one entry. With one entry,
            // the only valid index is 0, which is what every caller passes.
            if (restoreTempData != null && restoreTempData.newProducts != null
                                        && restoreTempData.newProducts.Count == 1)
            {
                return restoreTempData.newProducts[index];
            }
            return null;
        }
        
        /// <summary>
        /// 购买单人礼包
        /// </summary>
        private void OnClickBuyBtn(int index)
        {
            // A current countdown value below 1 means the timer has reached zero, so the buy click
            // is ignored.
            if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
            {
                return;
            }
            ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _curClick = index;
                // The flag is set before branching, so the close button and the timeout stay
                // locked during the diamond check, the pay-method query or the confirmation tip.
                _isCharging = true;

                if (data.buyType == "exchange")
                {
                    // With enough diamonds, the countdown restart and charging report happen
                    // first, and then the diamonds are spent directly. Otherwise the store is
                    // asked for a payment method for the shortfall, given the price and the
                    // current balance.
                    if (UserData.Instance.diamond >= data.price)
                    {
                        ConfirmChargeing();
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(data.buyType, data.productId, data.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                    }
                    else
                    {
                        var exchangeProduct = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(
                            data.buyType, data.productId, data.des, data.price.ToString(), "", "", "1", "gdy");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(data.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchangeProduct);
                    }
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), new List<string>{ "param01", data.discount.ToString()});
                }
                else
                {
                    // For money gifts, the bundle's showConfirmation chooses between asking first
                    // through the recharge tip and going straight to BuyProductDirect.
                    if (MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle.showConfirmation)
                    {
                        // The prompt shows the price and the diamonds it buys, at 1000 per unit.
                        // For example, a price of 6 reads as 6000 diamonds.
                        StartCoroutine(LoadUIRechargeTip(string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", data.price, data.price * 1000L), data));
                    }
                    else
                    {
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), null);
                        MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                    }
                }
            }
        }
        /// <summary>
        /// 关闭界面-付款成功
        /// </summary>
        private void CloseWindowBySuccess()
        {
            // The flag is cleared before closing, so the view's state is not left locked if it is
            // reused.
            _isCharging = false;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftCView>();
            MonoSingleton<GDYManager>.Instance.bankruptInfo = null;
            
            var tmp = new[] { "card1", "success_pay" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", tmp);
        }
        
        /// <summary>
        /// 关闭界面-(点击右上角关闭)
        /// </summary>
        private void CloseWindowOnlyByBtn()
        {
            if (_isCharging)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftCView>();
            MonoSingleton<GDYManager>.Instance.bankruptInfo = null;

            var tmp = new[] { "card1", "close_window_by_user" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", tmp);
            // Unlike the timeout path, a manual close reports "bankrupt_process" to the table
            // server and then triggers the quick-start resource popups.
            TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<GDYManager>.Instance.tableInfo.tableId, MonoSingleton<GDYManager>.Instance.mySeatId);
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        private IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            // Waits one frame before loading the tip prefab.
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (pref) =>
                {
                    // The tip is created under the scene object named TopLayer, not under this
                    // view.
                    GameObject topLayer = GameObject.Find("TopLayer");
                    GameObject go = Instantiate(pref as GameObject, topLayer.transform);
                    go.TryAddComponent<UIRechargeTip>().ShowTip(content,
                        () =>
                        {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), null);
                            MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                            // Both confirm and cancel destroy the tip; cancel also clears
                            // _isCharging, so buying is unlocked again.
                            Destroy(go);
                            go = null;
                        }, () =>
                        {
                            _isCharging = false;
                            Destroy(go);
                            go = null;
                        });
                }, true, false);
        }

        /// <summary>
        /// The param is expected as "code#...", and only the leading code is parsed. For example,
        /// "0#..." changes nothing and waits for the pay-success path, while "3#..." unlocks buying
        /// again after a 10 s delay.
        /// </summary>
        private void HandBuyResult(string param)
        {
            string[] array = param.Split('#');
            int code = int.Parse(array[0]);
            if (code != 0)
            {
                GameCommon.DelayExecute(10f, _ =>
                {
                    _isCharging = false;
                }, null);
            }
        }
        
        #region 长按组件
        
        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            // Each press starts a new hold from zero and clears the hidden marker, so Update can
            // hide the popup again.
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
        }
		
        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;
            // Scales are restored only when the hold passed the threshold. A short tap leaves them
            // untouched.
            if (curLongPressTime > longPressDurationTime)
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }
            curLongPressTime = 0;
        }
        #endregion

        #region m_btn_diamond
        public MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;
        /// <summary>
        /// Opens the in-game diamond store. Clearing _curClick stops a pay-success event from that
        /// store from being matched against the gift.
        /// </summary>
        private void OnbtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }
        #endregion
        
        private void UpdateUserDataInfo()
        {
            // Runs at the end of RefreshUI and on every UPDATE_USER_DATA event, so the label
            // follows the current diamond balance.
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
