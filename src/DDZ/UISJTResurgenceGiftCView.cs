/*
 * Shows a single revive gift offer with a countdown, and runs its purchase flow either through
 * diamond exchange or through a direct cash payment. The _isCharging flag is set when a purchase
 * starts and is cleared by a user cancel, a declined confirmation tip, a failed buy result after a
 * delay, or success. While it is set, the close button, the timer expiry and further buy clicks do
 * nothing. Every closing path clears bankruptInfo and sends a "gdyBankrupt" tracking event. Event
 * handlers are registered in OnAddListener and removed in OnRemoveListener, which also clears the
 * tomorrow-gift tip values.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using DDZ.Table;
using Google.Protobuf;
using EvmeTia;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class UISJTResurgenceGiftCView : UIBaseView
    {
        /// <summary>
        /// Drop-card node. It is only filled and shown when tomorrowGiftTip_MaxChip is nonzero.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        /// <summary>
        /// Assigned in RefreshUI. ConfirmChargeing restarts it, and OnClickBuyBtn reads its current
        /// number to refuse clicks after expiry.
        /// </summary>
        private QUICountdown _clockCountdown;
        /// <summary>
        /// True from a buy click until success, cancel or failure. It blocks closing by button or
        /// timer and blocks repeated clicks.
        /// </summary>
        private bool _isCharging = false;
        /// <summary>
        /// Limits the countdown restart in ConfirmChargeing to once per opening of the view.
        /// </summary>
        private bool _hasReCountDown = false;
        /// <summary>
        /// 内容父节点
        /// </summary>
        private Transform contentRoot; 
	   
        // 背景主图
        private Image bg_Image; 

        private GameObject caishen_GameObject;
        
        /// <summary>
        /// 购买钻石
        /// </summary>
        public MButton m_btn_diamond_MButton;

        /// <summary>
        /// 拥有钻石数量 
        /// </summary>
        public Text m_txtDiamond_Text;
        
        /// <summary>
        /// 界面初始化
        /// </summary>
        public override void initView()
        {
            base.initView();

            // 关闭按钮
            Transform contentRoot= transform.Find("ContentRoot");
            // The close button goes through CloseWindowOnlyByBtn, which refuses to close while a
            // charge is pending.
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(this.CloseWindowOnlyByBtn); 
            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            
            
            // 拥有钻石
            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<MButton>();
            
            
            this.contentRoot = this.transform.Find("ContentRoot");
            this.bg_Image = this.contentRoot.Find("bg").GetComponent<Image>();
            this.caishen_GameObject = this.bg_Image.transform.Find("caishen").gameObject;
            
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
            
            // bankruptInfo is dereferenced directly here and in GetOneGiftData, so it has to be
            // set before the view opens.
            ResurgenceGiftData bundle = null;
            bundle = MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveBundle;
            
            // Wires the buy button, fills the gift texts and starts the countdown with
            // bankruptTimeOut.
            RefreshUI();
            
            // Resets the flags so a reopened view starts with no pending charge and allows one
            // countdown restart.
            _isCharging = false;
            _hasReCountDown = false;
            
            // The revive-gift tracking event is sent only when the bundle has an up or down flag
            // and carries upDownInfo.
            if (bundle != null)
            {
                if (bundle.upFlag || bundle.downFlag)
                {
                    if (bundle.upDownInfo != null)
                    {
                        MonoSingleton<GAHelper>.Instance.GAResurgenceGift(bundle);
                    }
                }
            }

            // The tip values are set outside this view and are zeroed again in OnRemoveListener,
            // so a stale drop card is not shown on the next opening.
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long max_chip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                long max_diamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(max_chip);
                // With no diamond reward the diamond label is hidden and the coin is centred at x
                // 0. Otherwise the coin moves to x -46 so it sits beside the diamond label.
                if (max_diamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(max_diamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f,-16.4f);
                }

                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }
            
            this.caishen_GameObject.gameObject.SetActive(true);
            this.contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(this.bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png");

            // Puts the content back at its anchor origin on every initialisation.
            this.contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            this.m_btn_diamond_MButton.AddListener((mButton) => { OnbtnBuyDiamond(); });
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            // Each Register here is matched by an Unregister with the same handler in
            // OnRemoveListener.
            EventCenter.Instance.Register(EventDefine.SDK_PAYMENT_SUCCESS, BuySuccess); 
            EventCenter.Instance.Register(EventDefine.MSG_BUY_RET, HandBuyResult); 
            
            EventCenter.Instance.Register(EventDefine.UI_PAY_CANCEL_BY_USER, CancleChargeing); 
            EventCenter.Instance.Register(EventDefine.UI_PAY_CONFIRM, ConfirmChargeing); 
            
            EventCenter.Instance.Register(EventDefine.MSG_UPDATE_USER_INFO, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener(); 
            
            EventCenter.Instance.Unregister(EventDefine.SDK_PAYMENT_SUCCESS, BuySuccess); 
            EventCenter.Instance.Unregister(EventDefine.MSG_BUY_RET, HandBuyResult); 
            
            EventCenter.Instance.Unregister(EventDefine.UI_PAY_CANCEL_BY_USER, CancleChargeing); 
            EventCenter.Instance.Unregister(EventDefine.UI_PAY_CONFIRM, ConfirmChargeing);
            
            EventCenter.Instance.Unregister(EventDefine.MSG_UPDATE_USER_INFO, UpdateUserDataInfo);

            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        /// <summary>
        /// Reached directly for an exchange paid with diamonds already owned, and through
        /// UI_PAY_CONFIRM otherwise. On the first call it swaps the remaining bankrupt countdown
        /// for a fresh reviveTimeOut countdown, giving time to finish paying. It then tracks the
        /// click and reports "bankrupt_charging" for the current room, table and seat.
        /// </summary>
        private void ConfirmChargeing()
        {
            if (!_hasReCountDown)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }
            
            string[] cstmParams = { "card1", "click_pay" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", cstmParams);
            
            // 购买中，不要立刻关闭，等待购买成功或者失败再操作
            TableMsgSender.Instance.SendBankrupt("bankrupt_charging", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<TALVARIOManager>.Instance.tableInfo.tableId, MonoSingleton<TALVARIOManager>.Instance.mySeatId);
        }
        
        /// <summary>
        /// Clears the charge flag so the close button and timer expiry work again. A countdown
        /// already restarted is not reset.
        /// </summary>
        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            _isCharging = false;
        }
        
        /// <summary>
        /// -1 means no gift is selected. OnClickBuyBtn sets it, and OnbtnBuyDiamond resets it so
        /// that a purchase made in the diamond store does not close this view.
        /// </summary>
        private int _curClick = -1;
        /// <summary>
        /// While a gift is selected, success is tracked for any product id, but the window only
        /// closes when proId equals that gift's productId.
        /// </summary>
        private void BuySuccess(string proId)
        {
            if (_curClick != -1)
            {
                ResurgenceGiftProduct data = GetOneGiftData(_curClick);
                if (data != null)
                {
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", data.productId, data.price.ToString());
                    if (proId == data.productId)
                    {
                        CloseWindowBySuccess();
                        return;
                    }
                }
            }
        }
        
        void RefreshUI()
        {
            int index = 0;
            // Only the gift_0 slot is built, and it always uses index 0.
            Transform contentRoot = transform.Find("ContentRoot");
            Transform gift = contentRoot.Find("right/gift_0");
            Text txt_price = gift.Find("buy_btn/price").GetComponent<Text>();
            Text txt_price_diamond = gift.Find("buy_btn/price_diamond").GetComponent<Text>();
            Text txt_discount = gift.Find("main/discount/Text").GetComponent<Text>();
            Text chip = gift.Find("main/content/Text").GetComponent<Text>();
            Text privilegeChip = gift.Find("main/content/Text2").GetComponent<Text>();
            // The listener captures index, which is still 0 here, so the button always buys
            // product 0.
            gift.Find("buy_btn").GetComponent<Button>().onClick.AddListener(() => { OnClickBuyBtn(index); });
            ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data != null)
            {
                // A rate of 3 gives "<size=38>3</size>倍".
                txt_discount.text = String.Format(String.Format("<size={0}>{1}</size>倍", 38, data.rate), Array.Empty<object>());;
                chip.text = GameCommon.ConvertLongNum2DisplayStrStore(data.privilegeChipCount);
                privilegeChip.text = GameCommon.ConvertLongNum2DisplayStrStore(data.chipCount);
                
                // Exchange gifts show a diamond price. Other gifts show a yuan price, for example
                // price 6 gives "6元".
                if (data.buyType == "exchange")
                {
                    txt_price.gameObject.SetActiveEx(false);
                    txt_price_diamond.gameObject.SetActiveEx(true);
                    txt_price_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(data.price);
                }
                else
                {
                    txt_price.gameObject.SetActiveEx(true);
                    txt_price_diamond.gameObject.SetActiveEx(false);
                    txt_price.text = string.Format("{0}元", data.price);
                }
                
                MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString());
            }
            Transform countDown = contentRoot.Find("CountDownTime");
            countDown.gameObject.SetActive(true);
            _clockCountdown = countDown.GetComponent<QUICountdown>();
            _clockCountdown.InitUI();
            _clockCountdown.SetLeftAndRightStr("", "s");
            // First countdown of the opening. It counts bankruptTimeOut seconds and calls
            // CountDownTimeFinish at the end.
            _clockCountdown.Play(MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.bankruptTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish);
            UpdateUserDataInfo();
        }

        /// <summary>
        /// Ignored while charging, so a pending purchase is not cut off by the timer. Otherwise it
        /// hides the notice tip, closes the view, clears bankruptInfo and tracks a timeout close.
        /// </summary>
        public void CountDownTimeFinish(object param)
        {
            if (_isCharging)
                return;
            
            MonoSingleton<UINoticeTip>.Instance.HideTip();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTResurgenceGiftCView>(true);
            
            MonoSingleton<TALVARIOManager>.Instance.bankruptInfo = null;
            string[] cstmParams = { "card1", "close_window_by_time_over" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", cstmParams);
        }

        /// <summary>
        /// Returns a product only when the bundle has exactly one entry in newProducts. Otherwise
        /// it returns null, so RefreshUI leaves the texts as they are and buy clicks do nothing.
        /// </summary>
        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            ResurgenceGiftData bundle = null;
            bundle = MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveBundle;
            if (bundle != null && bundle.newProducts != null && bundle.newProducts.Count == 1)
            {
                return bundle.newProducts[index];
            }
            return null;
        }

        private void OnClickBuyBtn(int index)
        { 
            // Clicks are refused while charging or once the countdown reads below 1.
            if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
                return;
            
            ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _curClick = index;
                // Set before the branch. The pay-method query path leaves it set until a cancel
                // event, a failed result or success clears it.
                _isCharging = true;
                if (data.buyType == "exchange")
                {
                    //判断是否是补齐
                    if (UserData.Instance.diamond >= data.price)
                    {
                        this.ConfirmChargeing();//确认购买
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(data.buyType, data.productId, data.price.ToString(), "revive", "1", "");

                    }
                    else
                    {
                        string ExchangeStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(data.buyType, data.productId, data.des, data.price.ToString(), "", "", "1", "qwwes");
                        //补齐
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(data.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", ExchangeStr);
                    }
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(),
                        new List<string>() {"param01", data.discount.ToString()});
                }
                else
                {
                    // With showConfirmation set, a tip asks first. For a price of 6 it reads 6元
                    // for 6000 diamonds. Without it, the direct purchase starts immediately.
                    if (MonoSingleton<TALVARIOManager>.Instance.bankruptInfo.reviveBundle.showConfirmation) 
                        StartCoroutine(LoadUIRechargeTip($"是否用【<color=#FB4949>{data.price}</color>元】充值【<color=#FB4949>{data.price * 1000}</color>钻石】？\n充值成功后将为您自动购买该礼包", data));
                    else
                    {
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                        MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1", "");
                    }
                }
            }
        }

        /// <summary>
        /// Success path. It clears the flag before closing, clears bankruptInfo and tracks a
        /// successful payment.
        /// </summary>
        private void CloseWindowBySuccess()
        {
            _isCharging = false;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTResurgenceGiftCView>(true);
            
            MonoSingleton<TALVARIOManager>.Instance.bankruptInfo = null;
            string[] cstmParams = { "card1", "success_pay" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", cstmParams);
        }
        
        /// <summary>
        /// Manual close. Besides closing and tracking, it reports "bankrupt_process" to the table
        /// and then triggers QuickStartResPops.
        /// </summary>
        private void CloseWindowOnlyByBtn()
        {
            if (_isCharging) 
                return;
            
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTResurgenceGiftCView>(true);
            
            MonoSingleton<TALVARIOManager>.Instance.bankruptInfo = null;
            string[] cstmParams = { "card1", "close_window_by_user" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", cstmParams);
            
            TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<TALVARIOManager>.Instance.tableInfo.tableId, MonoSingleton<TALVARIOManager>.Instance.mySeatId);
            
            // 聚宝盆弹窗
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }
        
        /// <summary>
        /// Waits one frame, loads the tip prefab asynchronously and instantiates it under the
        /// "TopLayer" object. Confirm tracks the click and starts the direct purchase, leaving
        /// _isCharging set. Cancel clears the flag. Both paths destroy the tip.
        /// </summary>
        IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            yield return null;
            GameObject go = null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (UnityEngine.Object pref) =>
            {
                var TopLayer = GameObject.Find("TopLayer");
                go = UnityEngine.Object.Instantiate(pref as GameObject,TopLayer.transform);
                go.TryAddComponent<UIRechargeTip>().ShowTip(content, (() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                    MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1", "");
                    Destroy(go);
                    go = null;
                }), (() =>
                {
                    _isCharging = false;
                    Destroy(go);
                    go = null;
                }));
            });
        }

        /// <summary>
        /// Reads the first '#'-separated field as an integer result. Zero leaves the flag as it is.
        /// A nonzero value such as "1#..." clears _isCharging after 10 seconds, which keeps close
        /// and timeout blocked until then.
        /// </summary>
        private void HandBuyResult(string param)
        {
            string[] _params = param.Split('#');
            string retStr = _params[0];
            int ret = int.Parse(retStr);
            if (ret != 0)
            {
                GameCommon.DelayExecute(10f, delegate (object[] obj)
                {
                    _isCharging = false;
                });
            }
        }
        
        /// <summary>
        /// Opens the diamond store page and drops the gift selection, so BuySuccess ignores
        /// payments made there.
        /// </summary>
        private void OnbtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }
        
        /// <summary>
        /// Called from RefreshUI and on MSG_UPDATE_USER_INFO, so the balance follows changes made
        /// while the view is open.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            this.m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
