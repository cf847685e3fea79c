/*
 * Runs a bankruptcy revive-gift popup. initView finds the child objects, fills two gift offers
 * from GDYManager_XL's bankruptInfo.reviveBundle, and starts a countdown that closes the popup
 * when it ends unless a purchase is pending. A buy click sets _isCharging, which blocks the close
 * button, further buy clicks and the timeout close. That flag is cleared by the cancel event, the
 * cancel branch of the recharge tip, the success close, or a delayed failed buy result. Purchase
 * and currency events arrive through EventCenter handlers registered in OnAddListener and removed
 * in OnRemoveListener. A long press on a separate control scales the background and content to
 * zero, and releasing it restores them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using DDZ.Table;

namespace DDZ
{
    public class UIGDYResurgenceGiftBView_XL : UI.UIBaseView
    {
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        /// <summary>
        /// Index of the gift whose purchase was last started (0 or 1), or -1 when none. BuySuccess
        /// does nothing while it is -1, and opening the diamond store sets it back to -1.
        /// </summary>
        private int _curClick = -1;
        /// <summary>
        /// Assigned in RefreshUI, so it must run before ConfirmChargeing or OnClickBuyBtn use the
        /// countdown.
        /// </summary>
        private QUICountdown _clockCountdown;
        private Transform _btnLongPress;
        private Transform bgRoot;
        private Transform contentRoot;
        /// <summary>
        /// True from a buy click until a cancel, a success close or a failed buy result clears it.
        /// While true, buy clicks, the close button and the timeout close are all ignored.
        /// </summary>
        private bool _isCharging = false;
        /// <summary>
        /// Makes ConfirmChargeing restart the countdown with reviveTimeOut at most once for this
        /// view.
        /// </summary>
        private bool _hasReCountDown = false;

        // 长按状态
        private bool isLongPress;
        /// <summary>
        /// Unscaled seconds the long-press control has been held since the last pointer down.
        /// </summary>
        private float curLongPressTime;
        // 长按需要的秒数
        private const float longPressDurationTime = 0.2f;
        /// <summary>
        /// Set once Update has hidden the roots, which stops further timing until the next press or
        /// release.
        /// </summary>
        private bool isHideContentRoot = false;

        private Image bg_Image;
        private GameObject caishen_GameObject;

        [HideInInspector]
        public DDZ.UI.MButton m_btn_diamond_MButton;
        [HideInInspector]
        public UnityEngine.UI.Text m_txtDiamond_Text;

        public override void initView()
        {
            base.initView();
            bgRoot = transform.Find("BGRoot");
            contentRoot = transform.Find("ContentRoot"); 

            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);
            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;

            _btnLongPress = contentRoot.Find("long_press");
            bg_Image = contentRoot.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;

            // diamond
            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<DDZ.UI.MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();

            // bankruptInfo is read without a null check, so it must be set before the view opens.
            var bankrupt = MonoSingleton<GDYManager_XL>.Instance.bankruptInfo;
            ResurgenceGiftData resurgenceGiftData = null;
            resurgenceGiftData = bankrupt.reviveBundle;
            // Runs after _btnLongPress and m_txtDiamond_Text are found, because RefreshUI hooks
            // pointer events on the first and writes the second.
            RefreshUI();

            _isCharging = false;
            _hasReCountDown = false;
            if (resurgenceGiftData != null)
            {
                // The analytics event is sent only when the bundle carries an up or down flag and
                // upDownInfo is present.
                if (resurgenceGiftData.upFlag || resurgenceGiftData.downFlag)
                {
                    if (resurgenceGiftData.upDownInfo != null) {
                        MonoSingleton<GAHelper>.Instance.GAResurgenceGift(resurgenceGiftData);
                    }
                }
            }

            // 如果是 明日福利 触发
            if(UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                // A nonzero max chip amount marks an opening from the tomorrow-gift path. The
                // hanging tag then shows that chip amount, and the diamond amount only when it is
                // nonzero.
                var curChip = UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                var curDiamond = UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(curChip);
                // With zero diamonds the diamond entry is hidden and the coin entry moves to x 0.
                // Otherwise both are shown and the coin moves to x -46 beside the diamond entry.
                if (curDiamond == 0)
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f); 
                }
                else
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(curDiamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f, -16.4f);
                }
                GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai, true);
            }

            this.caishen_GameObject.gameObject.SetActive(true);
            contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png", ImageSizeType.None,null,false);

            var rectTf = contentRoot.GetComponent<RectTransform>();
            // Resets the content position so the popup always opens at its anchor.
            rectTf.anchoredPosition = Vector2.zero;

            // 绑定 Diamond 按钮事件
            this.m_btn_diamond_MButton.AddListener(_ => {
                // Opens the store's diamond page; see OnbtnBuyDiamond for the effect on _curClick.
                this.OnbtnBuyDiamond();
            });
        }

        // 长按 bg 隐藏
        private void Update()
        {
            // Runs every frame. Once the control has been held for more than 0.2 unscaled seconds,
            // both roots are scaled to zero. Unscaled time keeps the hold timing working even when
            // Time.timeScale is zero.
            if (isLongPress && !isHideContentRoot)
            {
                curLongPressTime += Time.unscaledDeltaTime;
                if (curLongPressTime > longPressDurationTime)
                {
                    // Scaling to zero hides the roots but keeps them active, so the long-press
                    // control under contentRoot still gets its pointer-up event.
                    bgRoot.localScale = Vector3.zero;
                    contentRoot.localScale = Vector3.zero;
                    isHideContentRoot = true;
                }
            }
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            // Each registration here must match an Unregister in OnRemoveListener, or handlers
            // would keep firing after the view closes.
            EventCenter.Instance.Register(MessageType.MessageType_BuySuccess, BuySuccess);
            EventCenter.Instance.Register(MessageType.S2C_BuyResult, HandBuyResult);
            EventCenter.Instance.Register(MessageType.MessageType_CancleChargeing, CancleChargeing);
            EventCenter.Instance.Register(MessageType.MessageType_ConfirmChargeing, ConfirmChargeing);
            EventCenter.Instance.Register(MessageType.MessageType_CurrencyChange, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(MessageType.MessageType_BuySuccess, BuySuccess);
            EventCenter.Instance.Unregister(MessageType.S2C_BuyResult, HandBuyResult);
            EventCenter.Instance.Unregister(MessageType.MessageType_CancleChargeing, CancleChargeing);
            EventCenter.Instance.Unregister(MessageType.MessageType_ConfirmChargeing, ConfirmChargeing);
            EventCenter.Instance.Unregister(MessageType.MessageType_CurrencyChange, UpdateUserDataInfo);

            // Clears the tomorrow-gift amounts so a later opening shows no hanging tag unless they
            // are set again.
            UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        // 发起/确认充值, 真正充值的时候立刻停止倒计时
        private void ConfirmChargeing()
        {
            // Called from the diamond buy path and from the ConfirmChargeing event. Only the first
            // call restarts the countdown with reviveTimeOut in place of bankruptTimeOut, so
            // repeated confirmations do not keep extending the time. Every call still logs
            // analytics and sends bankrupt_charging with the room, table and seat.
            if (!_hasReCountDown)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish, null);
                _hasReCountDown = true;
            }
            
            string[] args = { "card1", "click_pay" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "gdyBankrupt", args);
            TableMsgSender.Instance.SendBankrupt("bankrupt_charging", MonoSingleton<UI.RoomMgr>.Instance.curRoomId, MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId, MonoSingleton<GDYManager_XL>.Instance.mySeatId);
        }

        // 取消充值
        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            // Only unlocks the buttons; the countdown keeps running from its current value.
            _isCharging = false;
        }

        // 充值成功
        private void BuySuccess(string proId)
        {
            // Any BuySuccess while a gift is selected logs a charge-success event for that gift.
            // The popup closes only when the reported product id matches the gift's productId.
            if(_curClick != -1)
            {
                var data = GetOneGiftData(_curClick);
                if(data != null)
                {
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", data.productId, data.price.ToString(), null);
                    if (proId == data.productId)
                    {
                        CloseWindowBySuccess();
                    }
                }
            }
        }

        // 刷新UI
        private void RefreshUI()
        {
            // Fills rows gift_0 and gift_1 under ContentRoot/right, then starts the countdown,
            // hooks the long-press handlers and shows the diamond balance.
            var content = transform.Find("ContentRoot");

            for (int i = 0; i < 2; i++)
            {
                // The copy gives each button's closure its own value. A C# for loop shares one
                // variable, so without it both buttons would pass 2 once the loop ends.
                int index = i;
                var giftItem = content.Find($"right/gift_{index}");

                var txtPrice = giftItem.Find("buy_btn/price").GetComponent<Text>();
                var txtPriceDiamond = giftItem.Find("buy_btn/price_diamond").GetComponent<Text>();

                var txtOff = giftItem.Find("main/discount/Text").GetComponent<Text>();
                var txtGold = giftItem.Find("main/content/Text").GetComponent<Text>();
                var txtGold2 = giftItem.Find("main/content/Text2").GetComponent<Text>();
                giftItem.Find("buy_btn").GetComponent<Button>().onClick.AddListener(() => OnClickBuyBtn(index));

                // Null when the bundle lacks exactly two products. The row then keeps its prefab
                // texts, but its button is still hooked.
                var data = GetOneGiftData(index);
                if (data != null)
                {
                    // A rate of 3, for example, renders "3" at size 40 followed by 倍.
                    txtOff.text = string.Format($"<size=40>{data.rate}</size>倍");
                    txtGold.text = GameCommon.ConvertLongNum2DisplayStrStore(data.privilegeChipCount);
                    txtGold2.text = GameCommon.ConvertLongNum2DisplayStrStore(data.chipCount);

                    // Exchange items are priced in diamonds and show the diamond label. Other
                    // items show the price in yuan with a 元 suffix.
                    if (data.buyType == "exchange") // 钻石购买
                    {
                        GameObjectEx.SetActiveEx(txtPrice.gameObject, false);
                        GameObjectEx.SetActiveEx(txtPriceDiamond.gameObject, true);
                        txtPriceDiamond.text = GameCommon.ConvertLongNum2DisplayStrNew(data.price);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(txtPrice.gameObject, true);
                        GameObjectEx.SetActiveEx(txtPriceDiamond.gameObject, false);
                        txtPrice.text = $"{data.price}元";
                    }
                    // The show event is logged once per refresh, for the first gift only.
                    if(index == 0)
                    {
                        MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString(), null);
                    }
                }
            }

            var CountDownTime = content.Find("CountDownTime");
            CountDownTime.gameObject.SetActive(true);
            _clockCountdown = CountDownTime.GetComponent<QUICountdown>();
            _clockCountdown.InitUI("", "", 3);
            _clockCountdown.SetLeftAndRightStr("", "s", "0");
            // The first run uses bankruptTimeOut, and CountDownTimeFinish is called when it ends.
            _clockCountdown.Play(MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.bankruptTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish, null);

            // A press and a release on the long-press control drive the hide and restore of the
            // roots.
            UI.EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown += OnPointerDown_Handler;
            UI.EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp += OnPointerUp_Handler;
            UpdateUserDataInfo();
        }

        public void CountDownTimeFinish(object param)
        {
            // While a purchase is pending, the end of the countdown is ignored and the popup stays
            // open. Unlike the close button, this path sends no bankrupt message.
            if (_isCharging)
            {
                return;
            }
            MonoSingleton<UI.UINoticeTip>.Instance.HideTip();
            MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView_XL>(true);
            // Every close path clears bankruptInfo, so GetOneGiftData must not run after a close.
            MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = null;

            string[] args = { "card1", "close_window_by_time_over" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "gdyBankrupt", args);
        }

        // 获取礼包数据
        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            var bankrupt = MonoSingleton<GDYManager_XL>.Instance.bankruptInfo;
            ResurgenceGiftData resurgenceGiftData = null;
            resurgenceGiftData = bankrupt.reviveBundle;
            // Returns a product only when newProducts holds exactly two entries, so index 0 or 1
            // is always in range. A missing bundle or any other count yields null.
            if (resurgenceGiftData != null && resurgenceGiftData.newProducts != null && resurgenceGiftData.newProducts.Count == 2)
            {
                return resurgenceGiftData.newProducts[index];
            }
            return null;
        }

        // 点击 发起购买
        private void OnClickBuyBtn(int index)
        {
            // Ignores the click while a purchase is pending, or once the countdown's current
            // number is below 1; for example, at 0 seconds left nothing happens.
            if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
            {
                return;
            }
            var data = GetOneGiftData(index);
            if (data != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Recorded so that BuySuccess can match the reported product against this gift.
                _curClick = index;
                _isCharging = true;

                // 钻石夺宝选择直接购买
                if (data.buyType == "exchange")
                {
                    // With enough diamonds, ConfirmChargeing runs first to restart the countdown
                    // and notify the server, then the purchase is sent. Otherwise a pay-method
                    // query is sent with the price and the current balance; for example, a price
                    // of 500 against a balance of 300 takes this branch.
                    if (UserData.Instance.diamond >= data.price)
                    {
                        ConfirmChargeing(); // 立刻暂停倒计时
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(data.buyType, data.productId, data.price.ToString(), "revive", "1", "");
                    }
                    else
                    {
                        string productInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(data.buyType, data.productId, data.des, data.price.ToString(), "", "", "1", "zhy");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(data.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
                    }
                    // Logged in both diamond branches, with the gift's discount passed as param01.
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), new List<string> { "param01", $"{data.discount}" });
                }
                else
                {
                    // 礼包购买
                    if (MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle.showConfirmation)
                    {
                        // The tip asks whether to pay price yuan for price*1000 diamonds; for
                        // example, 6 yuan buys 6000 diamonds. The purchase happens only from the
                        // tip's confirm callback.
                        StartCoroutine(LoadUIRechargeTip($"是否用【<color=#FB4949>{data.price}</color>元】充值【<color=#FB4949>{data.price * 1000}</color>钻石】？\n充值成功后将为您自动购买该礼包", data));
                    }
                    else
                    {
                        // Without the confirmation flag, the gift is bought directly in yuan.
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), null);
                        MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1");
                    }
                }
            }
        }

        // 充值 or 领取 成功
        private void CloseWindowBySuccess()
        {
            // Clears the lock before closing, then logs a success_pay event.
            _isCharging = false;
            MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView_XL>(true);
            MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = null;
            string[] args = { "card1", "success_pay" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "gdyBankrupt", args);
        }

        // 关闭界面
        private void CloseWindowOnlyByBtn()
        {
            // Blocked while a purchase is pending. Otherwise it closes, sends bankrupt_process,
            // and then triggers the quick-start popups.
            if (_isCharging)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView_XL>(true);
            MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = null;
            string[] args = { "card1", "close_window_by_user" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "gdyBankrupt", args);
            TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<UI.RoomMgr>.Instance.curRoomId, MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId, MonoSingleton<GDYManager_XL>.Instance.mySeatId);

            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        // =======================================钻石二次提示=============================================
        private IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            // Waits one frame, then loads the tip prefab asynchronously and parents it under the
            // scene object named TopLayer.
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), prefab =>
            {
                var UIPool = GameObject.Find("TopLayer");
                GameObject go = GameObject.Instantiate(prefab as GameObject, UIPool.transform);
                // On confirm, _isCharging stays true, so the popup stays locked until a purchase
                // event or result resolves it.
                GameObjectEx.TryAddComponent<UI.UIRechargeTip>(go).ShowTip(content, () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), null);
                    MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1");
                    // The tip is destroyed in both callbacks. Cancelling also clears
                    // _isCharging here.
                    GameObject.Destroy(go);
                    go = null;
                }, () =>
                {
                    _isCharging = false;
                    GameObject.Destroy(go);
                    go = null;
                });
            }, true, false);
        }

        // ======================================对外接口==============================================
        // 购买回调(过渡使用)
        private void HandBuyResult(string param)
        {
            // The first '#'-separated field is a numeric status. Any nonzero status clears
            // _isCharging through DelayExecute with a delay argument of 10. Status 0 leaves the
            // lock in place for BuySuccess to release.
            var paramList = param.Split('#');
            if (int.Parse(paramList[0]) != 0)
            {
                // 解锁操作按钮
                GameCommon.DelayExecute(10, (obj) =>
                {
                    _isCharging = false;
                });
            }
        }

        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            // Each press restarts timing from zero and allows Update to hide the roots again.
            curLongPressTime = 0f;
            isLongPress = true;
            isHideContentRoot = false;
        }

        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;

            // Restores only when the hold passed the threshold. A 0.1-second tap hid nothing, so
            // nothing needs restoring.
            if (curLongPressTime > longPressDurationTime)
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }
            curLongPressTime = 0f;
        }

        private void OnbtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            // Clears the selected gift so a later store BuySuccess neither logs for it nor closes
            // this popup.
            this._curClick = -1;
        }

        private void UpdateUserDataInfo()
        {
            // Called at refresh and on every currency change, so the label follows the current
            // balance.
            this.m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
