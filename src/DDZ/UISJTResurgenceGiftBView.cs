/*
 * Shows a bankruptcy revive-gift popup with two gift offers taken from the shared bankrupt info, a
 * countdown that closes the window when it runs out, and a diamond balance with a link to the
 * diamond store. initView fills the layout and calls RefreshUI, which wires the buy buttons and
 * starts the countdown. A buy click sets _isCharging, which blocks the timeout close, the close
 * button and further clicks. The flag is cleared by a user-cancel event, a failed purchase result
 * (after a delay), cancelling the recharge prompt, or a success that closes the window. Every
 * close path sets the shared bankrupt info to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using Google.Protobuf.Collections;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = System.Object;

namespace DDZ
{
    public class UISJTResurgenceGiftBView : DDZ.UI.UIBaseView
    {
        
        /// <summary>
        /// Drop-card panel. It is shown only when a nonzero max-chip tip value is set on
        /// UIBulletinActivityMgr when the window opens.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        
        //倒计时
        private QUICountdown _clockCountdown = null;
        /// <summary>
        /// Index of the gift slot last clicked (0 or 1), or -1 when none. BuySuccess ignores
        /// purchase events while it is -1.
        /// </summary>
        private int _curClick = -1;
        /// <summary>
        /// True from a buy click until the purchase is cancelled, fails or succeeds. While set, the
        /// countdown finish, the close button and new buy clicks do nothing.
        /// </summary>
        private bool _isCharging;
        /// <summary>
        /// Makes ConfirmChargeing restart the countdown at most once while this window is open.
        /// </summary>
        private bool _hasReCountDown = false;
        
        // 布局部分
        private Transform contentRoot;
        private Image bg_Image;
        private GameObject caishen_GameObject;
        
        public MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;
        
        /// <summary>
        /// RefreshUI must run here before any buy or confirm path, because it assigns
        /// _clockCountdown, which ConfirmChargeing and OnClickBuyBtn use.
        /// </summary>
        public override void initView()
        {
            base.initView();
            var ContentRoot = transform.Find("ContentRoot");
            ContentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);
            
            DDZ_zhaocaishu_libao_diaopai = ContentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            
            // 布局部分
            contentRoot = transform.Find("ContentRoot");
            bg_Image = contentRoot.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;
            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
            
            // 复活礼包数据
            ResurgenceGiftData data = null;
            // The shared bankrupt info is dereferenced directly, so it must be set before this
            // window opens.
            data = TALVARIOManager.Instance.bankruptInfo.reviveBundle;
            
            RefreshUI();
            
            _isCharging = false;
            _hasReCountDown = false;
            if (data != null)
            {
                // The gift analytics event is sent only when an up or down flag is set and
                // upDownInfo is present.
                if (data.upFlag || data.downFlag)
                {
                    if (data.upDownInfo != null)
                    {
                        GAHelper.Instance.GAResurgenceGift(data);
                    }
                }
            }
            
            if (UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long maxChip = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                long maxDiamond = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxChip);
                // With no diamond reward, the diamond row is hidden and the coin row is centred at
                // x 0. Otherwise the coin row moves to x -46 to sit beside the diamond row.
                if (maxDiamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxDiamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f, -16.4f);
                }
                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }
            
            caishen_GameObject.gameObject.SetActive(true);
            contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png");
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            m_btn_diamond_MButton.AddListener((_)=> OnbtnBuyDiamond());
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            // HandBuyResult gets the raw '#'-separated purchase result. UpdateUserDataInfo
            // refreshes the diamond label when user data changes.
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
            EventCenter.Instance.Register(1303, HandBuyResult);
            
            EventCenter.Instance.Register(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing); // 玩家取消支付
            EventCenter.Instance.Register(UIEventType.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing); // 玩家继续支付
            
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
            EventCenter.Instance.Unregister(1303, HandBuyResult);
            
            EventCenter.Instance.Unregister(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing); // 玩家取消支付
            EventCenter.Instance.Unregister(UIEventType.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing); // 玩家继续支付
            
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            // Resetting the tip values stops a later opening of this window from showing the
            // drop-card panel with old numbers.
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }
        
        // 玩家选择确认支付
        private void ConfirmChargeing()
        {
            // On the first confirmation the countdown restarts from reviveTimeOut instead of
            // bankruptTimeOut, so the payment is not cut short by the original timer. Later
            // confirmations leave the timer running.
            if (!_hasReCountDown)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(TALVARIOManager.Instance.bankruptInfo.reviveTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }
            
            string[] args = {
                "card1",
                "click_pay"
            };
            GAManager.Instance.track(GAManager.EventType.game, "gdyBankrupt", args);
            
            // Tells the table server that this seat is in the middle of a charge.
            TableMsgSender.Instance.SendBankrupt("bankrupt_charging", RoomMgr.Instance.curRoomId, TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId);
        }
        
        // 玩家支付被取消
        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            // Clearing the flag lets the close button and buy buttons work again. If the countdown
            // ended while charging, its finish callback had already returned without closing.
            _isCharging = false;
        }
        
        // 购买成功
        private void BuySuccess(string proId)
        {
            // The charge-success analytics use the clicked gift even if the event is for another
            // product. The window closes only when the product id matches, for example _curClick 1
            // and proId equal to newProducts[1].productId.
            if (_curClick != -1)
            {
                ResurgenceGiftProduct data = GetOneGiftData(_curClick);
                if (data != null)
                {
                    GAHelper.Instance.GAGiftChargeSuccess("bankruptcy", data.productId, data.price.ToString());
                    if (proId == data.productId)
                    {
                        CloseWindowBySuccess();    
                    }
                }
            }
        }
        
        /// <summary>
        /// Called once from initView. Each call adds another click listener to both buy buttons.
        /// </summary>
        private void RefreshUI()
        {
            Transform ContentRoot = transform.Find("ContentRoot");
            for (int i = 0; i < 2; i++)
            {
                // The for-loop variable is shared across iterations, so the lambda needs its own
                // copy. Without it, both buttons would call OnClickBuyBtn(2).
                int index = i;
                Transform giftRoot = ContentRoot.Find($"right/gift_{index}");
                Text priceText = giftRoot.Find("buy_btn/price").GetComponent<Text>();
                Text priceDiamondText = giftRoot.Find("buy_btn/price_diamond").GetComponent<Text>();
                Text discountText = giftRoot.Find("main/discount/Text").GetComponent<Text>();
                Text privilegeChipCountText = giftRoot.Find("main/content/Text").GetComponent<Text>();
                Text chipCountText = giftRoot.Find("main/content/Text2").GetComponent<Text>();

                giftRoot.Find("buy_btn").GetComponent<Button>().onClick.AddListener(() => OnClickBuyBtn(index));
                
                // 根据查到的数据填充节点
                ResurgenceGiftProduct data = GetOneGiftData(index);
                if (data != null)
                {
                    // The multiplier is drawn larger than the label, so rate 3 gives
                    // "<size=40>3</size>倍".
                    discountText.text = string.Format("<size=40>{0}</size>倍", data.rate);
                    privilegeChipCountText.text = GameCommon.ConvertLongNum2DisplayStrStore(data.privilegeChipCount);
                    chipCountText.text = GameCommon.ConvertLongNum2DisplayStrStore(data.chipCount);
                    // Exchange gifts are priced in diamonds and show the diamond price text. Other
                    // gifts show a money price, for example price 6 gives "6元".
                    if (data.buyType == "exchange")
                    {
                        giftRoot.Find("buy_btn/price").gameObject.SetActiveEx(false);
                        giftRoot.Find("buy_btn/price_diamond").gameObject.SetActiveEx(true);
                        priceDiamondText.text = GameCommon.ConvertLongNum2DisplayStrNew(data.price);
                    }
                    else
                    {
                        giftRoot.Find("buy_btn/price").gameObject.SetActiveEx(true);
                        giftRoot.Find("buy_btn/price_diamond").gameObject.SetActiveEx(false);
                        priceText.text = string.Format("{0}元", data.price);
                    }

                    // The gift-show analytics event is sent only for the first slot.
                    if (index == 0)
                    {
                        GAHelper.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString(), null);
                    }
                }
            }
            
            // 倒计时显示
            Transform CountDownTime = ContentRoot.Find("CountDownTime");
            CountDownTime.gameObject.SetActive(true);
            _clockCountdown = CountDownTime.GetComponent<QUICountdown>();
            // The countdown shows whole seconds with an "s" suffix, starts from bankruptTimeOut
            // and calls CountDownTimeFinish when it ends.
            _clockCountdown.InitUI("", "", 3);
            _clockCountdown.SetLeftAndRightStr("", "s", "0");
            _clockCountdown.Play(TALVARIOManager.Instance.bankruptInfo.bankruptTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish);
            
            UpdateUserDataInfo();
        }
        
        /// <summary>
        /// While a charge is in progress the timeout does nothing. Otherwise it hides any notice
        /// tip, closes the window, clears the bankrupt info and logs the timeout.
        /// </summary>
        public void CountDownTimeFinish(System.Object param)
        {
            if (_isCharging)
                return;
            // 关闭界面
            UINoticeTip.Instance.HideTip();
            DDZUIMgr.Instance.CloseWindow<UISJTResurgenceGiftBView>();
            TALVARIOManager.Instance.bankruptInfo = null;
            string[] args = {
                "card1",
                "close_window_by_time_over"
            };
            GAManager.Instance.track(GAManager.EventType.game, "gdyBankrupt", args);
        }
       
        /// <summary>
        /// Returns a product only when the bundle has exactly two products. With one or three
        /// products every slot gets null and is left unfilled and unclickable.
        /// </summary>
        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            ResurgenceGiftData data = null;
            data = TALVARIOManager.Instance.bankruptInfo.reviveBundle;
            if (data != null && data.newProducts != null && data.newProducts.Count == 2)
            {
                return data.newProducts[index];
            }

            return null;
        }
        
        // 购买按钮点击
        private void OnClickBuyBtn(int index)
        {
            // Clicks are ignored during a charge or once the countdown shows less than one second.
            if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
                return;
            ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data == null) return;
            
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            
            _curClick = index; //标识点击
            _isCharging = true;
            
            // Diamond exchange. With enough diamonds (for example 500 held against a price of
            // 300), the charge is confirmed and the product is bought at once. Otherwise the store
            // is asked for a payment method for the shortfall.
            if (data.buyType == "exchange") // 钻石购买
            {
                if (UserData.Instance.diamond >= data.price) // 钻石足够直接调用购买接口
                {
                    // ConfirmChargeing runs before BuyProduct, so the longer timer is already
                    // running and the server is told about the charge first.
                    ConfirmChargeing();
                    StoreMgr.Instance.BuyProduct(data.buyType, data.productId, data.price.ToString(), "revive", "1");
                }
                else
                {
                    string arg = StoreMgr.Instance.GetExchangeProductInfoStr(data.buyType, data.productId, data.des, data.price.ToString(), "", "", "1", "qwwes");
                    StoreMgr.Instance.SendReqStoreQueryPayMethod(data.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", arg);   
                }
                GAHelper.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(),new List<string>{"param01",data.discount.ToString()});
            }
            else // 直接购买
            {
                // Money purchase. When the bundle asks for confirmation, a prompt offers to top up
                // price × 1000 diamonds, for example 6 元 for 6000 diamonds, before buying. Neither
                // money path calls ConfirmChargeing, so the countdown keeps its original time.
                if (TALVARIOManager.Instance.bankruptInfo.reviveBundle.showConfirmation) // 走确认界面
                {
                    StartCoroutine(LoadUIRechargeTip(String.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", data.price, data.price * 1000), data));
                }
                else // 不走确认界面
                {
                    GAHelper.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                    StoreMgr.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1");
                }
            }
        }
        
        /// <summary>
        /// The flag is cleared before closing, so any later countdown callback or close request
        /// does not count as a charge in progress.
        /// </summary>
        private void CloseWindowBySuccess()
        {
            _isCharging = false;
            DDZUIMgr.Instance.CloseWindow<UISJTResurgenceGiftBView>();
            TALVARIOManager.Instance.bankruptInfo = null;
            string[] args = {
                "card1",
                "success_pay"
            };
            GAManager.Instance.track(GAManager.EventType.game, "gdyBankrupt", args);
        }
        
        /// <summary>
        /// Ignored during a charge. It sends the bankrupt_process message to the table server and
        /// then triggers the quick-start popups, after the window is closed and the bankrupt info
        /// is cleared.
        /// </summary>
        private void CloseWindowOnlyByBtn()
        {
            if (_isCharging)
                return;
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UISJTResurgenceGiftBView>();
            TALVARIOManager.Instance.bankruptInfo = null;
            string[] args = {
                "card1",
                "close_window_by_user"
            };
            GAManager.Instance.track(GAManager.EventType.game, "gdyBankrupt", args);
            // 破产标记发消息
            TableMsgSender.Instance.SendBankrupt("bankrupt_process", RoomMgr.Instance.curRoomId, TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId);
            
            QuickStartResPopupMgr.Instance.QuickStartResPops();
        }
        
        /// <summary>
        /// Waits one frame, loads the recharge prompt prefab asynchronously and places it under the
        /// scene object named TopLayer.
        /// </summary>
        IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            yield return null;
            yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (UnityEngine.Object pref) =>
            {
                GameObject objParent = GameObject.Find("TopLayer");
                GameObject go = GameObject.Instantiate(pref as GameObject, objParent.transform);
                // Confirming buys directly without asking again. Cancelling destroys the prompt
                // and clears _isCharging, so the window can be closed or a gift bought again.
                go.TryAddComponent<UIRechargeTip>().ShowTip(content, () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    GAHelper.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                    StoreMgr.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1");
                    Destroy(go);
                    go = null;
                }, () =>
                {
                    _isCharging = false;
                    Destroy(go);
                    go = null;
                });
            });
        }
        
        /// <summary>
        /// The first '#'-separated field is the store result code. On any non-success code,
        /// _isCharging stays set for ten more seconds before it is cleared, so the timeout and
        /// close button stay blocked until then. On success the flag is left for BuySuccess to
        /// handle.
        /// </summary>
        private void HandBuyResult(string param)
        {
            string[] para = param.Split('#');
            int result = int.Parse(para[0]);
            if (result != (int)StoreResult.EStoreResult_Success)
            {
                GameCommon.DelayExecute(10f, (objs)=>
                {
                    _isCharging = false;
                });
            }
        }
        
        /// <summary>
        /// Resetting _curClick stops a later success event from being read as a purchase of the
        /// last clicked gift.
        /// </summary>
        private void OnbtnBuyDiamond()
        {
            StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }
        
        /// <summary>
        /// Called from RefreshUI when the window opens and again on each user-data update event.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
