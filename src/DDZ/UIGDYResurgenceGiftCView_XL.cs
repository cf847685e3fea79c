/*
 * Shows a bankruptcy revive gift panel for the single product in
 * GDYManager_XL.bankruptInfo.reviveBundle, with a countdown and a hold-to-peek button that hides
 * the panel. initView finds the UI nodes and calls RefreshUI, which fills in the gift texts, wires
 * the buy button to index 0 and starts the countdown from bankruptTimeOut. A buy click sets
 * _isCharging and, depending on buyType and the diamond balance, buys directly, asks for a pay
 * method, or shows a confirmation tip. Event handlers registered in OnAddListener clear
 * _isCharging on cancel or on a failed result, or close the window on a matching success. Every
 * close path also clears bankruptInfo, so no gift lookup may run after a close.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class UIGDYResurgenceGiftCView_XL : UIBaseView
    {
        /// <summary>
        /// Banner node, shown only when UIBulletinActivityMgr.tomorrowGiftTip_MaxChip is nonzero
        /// when initView runs.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        /// <summary>
        /// Started in RefreshUI with bankruptTimeOut, and restarted at most once with reviveTimeOut
        /// by ConfirmChargeing.
        /// </summary>
        private QUICountdown _clockCountdown;

        /// <summary>
        /// True from a buy click until a cancel, a failed buy result, a rejected confirmation tip
        /// or a success close; while it is true, buy clicks, the close button and the countdown
        /// finish are all ignored.
        /// </summary>
        private bool _isCharging;

        /// <summary>
        /// Limits the reviveTimeOut restart in ConfirmChargeing to the first call while the window
        /// is open.
        /// </summary>
        private bool _hasReCountDown;

        private Transform _btnLongPress;
        private Transform bgRoot;
        private Transform contentRoot;
        private bool isLongPress;
        private float curLongPressTime;
        /// <summary>
        /// Seconds of unscaled time the pointer must stay down on long_press before the panel is
        /// hidden: a 0.25 s hold hides it, a 0.15 s tap does not.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        private bool isHideContentRoot;
        private Image bg_Image;
        private GameObject caishen_GameObject;
        /// <summary>
        /// Index of the gift last clicked for purchase, or -1 for none; BuySuccess ignores events
        /// while it is -1, and opening the diamond store resets it.
        /// </summary>
        private int _curClick = -1;

        public MButton m_btn_diamond_MButton = null;     // m_btn_diamond
        public Text m_txtDiamond_Text = null;     // m_txtDiamond

        public override void initView()
        {
            base.initView();

            // All of these Find paths must exist in the prefab, because the results are
            // dereferenced right away.
            bgRoot = transform.Find("BGRoot");
            contentRoot = transform.Find("ContentRoot");
           contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);


            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;

            _btnLongPress = contentRoot.Find("long_press");

            bg_Image = contentRoot.Find("bg").GetComponent<Image>();

            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;

            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();



            ResurgenceGiftData resurgenceGiftData  = null;
            // Reads bankruptInfo without a null check, so the window must only be opened while
            // bankruptInfo is set; GetOneGiftData reads it the same way.
            resurgenceGiftData = MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle;
            // RefreshUI runs before the two flags are cleared, so it must not rely on their
            // values.
            RefreshUI();
            _isCharging = false;
            _hasReCountDown = false;

          
            //破产礼包抛事件
            if (resurgenceGiftData != null && (resurgenceGiftData.upFlag || resurgenceGiftData.downFlag))
            {
                if (resurgenceGiftData.upDownInfo != null)
                {
                    MonoSingleton<GAHelper>.Instance.GAResurgenceGift(resurgenceGiftData);
                }
            }

            if(Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                var maxChip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                var maxDiamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxChip);
               
                // With no diamond reward, the diamond item is hidden and the coin item is centred
                // at x 0; otherwise the coin moves to x -46 so both items fit side by side.
                if(maxDiamond ==0)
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

            GameCommon.LoadImage(bg_Image,"UI/Atlas/ResurgenceGift/gift_b_bg.png");
            // Resets the content position on each open, so a prefab offset does not carry over.
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            // The diamond button opens the store through OnbtnBuyDiamond, which also clears
            // _curClick.
            m_btn_diamond_MButton.AddListener(_ => { OnbtnBuyDiamond(); });
        }

        void Update()//固定帧数里的时间流逝 Time.deltaTime  实际时间流逝 Time.unscaledDeltaTime
        {
            // Time accumulates only while the pointer is down and the panel is not yet hidden;
            // after the hide, nothing more happens until the pointer is released.
            if (isLongPress && !isHideContentRoot)
            {
                curLongPressTime += Time.unscaledDeltaTime;
                if (curLongPressTime > longPressDurationTime)
                {
                    // Scaling to zero hides both roots without deactivating them, so their scripts
                    // keep running; OnPointerUp_Handler restores the scale to one.
                    bgRoot.localScale = Vector3.zero;
                    contentRoot.localScale = Vector3.zero;
                    isHideContentRoot = true;
                }
            }
        }
        

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventDefine.UI_PURCHASE_BSCS, BuySuccess);//30210购买成功（破产礼包）
            EventCenter.Instance.Register(1303, HandBuyResult);
            EventCenter.Instance.Register(EventDefine.UI_PAY_CANCEL_BY_USER, CancleChargeing);//5121取消充值
            EventCenter.Instance.Register(EventDefine.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);//5122钻石余额不足，确认购买（破产礼包）
            // Event 1100 refreshes the diamond balance label.
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventDefine.UI_PURCHASE_BSCS, BuySuccess);//30210购买成功（破产礼包）
            EventCenter.Instance.Unregister(1303, HandBuyResult);
            EventCenter.Instance.Unregister(EventDefine.UI_PAY_CANCEL_BY_USER, CancleChargeing);//5121取消充值
            EventCenter.Instance.Unregister(EventDefine.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);//5122钻石余额不足，确认购买（破产礼包）
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);

            // Clears the banner amounts so the banner is not shown on a later open unless they are
            // set again.
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        #region Event

        /// <summary>
        /// Runs from the pay-confirm event, and is also called directly by OnClickBuyBtn when the
        /// diamond balance already covers the price. Only the first call restarts the countdown;
        /// every call tracks the click and sends bankrupt_charging with the current room, table and
        /// seat.
        /// </summary>
        private void ConfirmChargeing()
        {
            if (_hasReCountDown == false)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play( MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveTimeOut , CountdownFormat.SS, -1, CountDownTimeFinish);
                _hasReCountDown = true;
            }

            string[] posList = { "card1", "click_pay" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.@game,"gdyBankrupt", posList);

            TableMsgSender.Instance.SendBankrupt("bankrupt_charging", RoomMgr.Instance.curRoomId, MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId, MonoSingleton<GDYManager_XL>.Instance.mySeatId);
        }

        private void CancleChargeing()
        {
            QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
            _isCharging = false;
        }

        private void BuySuccess(string proId)
        {
            // A success event that arrives before any gift click, or after the store was opened,
            // does nothing.
            if (_curClick == -1) return;
            ResurgenceGiftProduct data = GetOneGiftData(_curClick);
            if (data != null)
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", data.productId, data.price.ToString());

                // Charge success is tracked for any success event while _curClick is set, but the
                // window closes only when the product id matches the shown gift.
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
            // The lambda below captures this local, so the buy button always buys index 0, the
            // only index GetOneGiftData can serve.
            int index = 0;
            Transform trans = transform.Find("ContentRoot/right");
            Transform giftTrans = trans.Find("gift_0");

            Text price_tag = giftTrans.Find("buy_btn/price").GetComponent<Text>();
            Text price_tag_diamond = giftTrans.Find("buy_btn/price_diamond").GetComponent<Text>();

            Text discountTxt = giftTrans.Find("main/discount/Text").GetComponent<Text>();
            Text goldTxt = giftTrans.Find("main/content/Text").GetComponent<Text>();
            Text goldTxt2 = giftTrans.Find("main/content/Text2").GetComponent<Text>();

            Button buyButton = giftTrans.Find("buy_btn").GetComponent<Button>();
            // AddListener stacks listeners, so this depends on RefreshUI being called only once,
            // from initView.
            buyButton.onClick.AddListener(() => OnClickBuyBtn(index));

            ResurgenceGiftProduct oneGiftItem = GetOneGiftData(index);
            if (oneGiftItem != null)
            {
                discountTxt.text = string.Format(string.Format("<size=38>{0}</size>倍",oneGiftItem.rate));
                goldTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(oneGiftItem.privilegeChipCount);
                goldTxt2.text = GameCommon.ConvertLongNum2DisplayStrStore(oneGiftItem.chipCount);
                // An "exchange" gift shows its price as a diamond amount; any other buyType shows
                // the price followed by 元, for example 6 becomes "6元".
                if (oneGiftItem.buyType == "exchange")
                {
                    price_tag.gameObject.SetActiveEx(false);
                    price_tag_diamond.gameObject.SetActiveEx(true);
                    price_tag_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(oneGiftItem.price);
                }
                else
                {
                    price_tag.gameObject.SetActiveEx(true);
                    price_tag_diamond.gameObject.SetActiveEx(false);
                    price_tag.text = $"{oneGiftItem.price}元";
                }

                MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", oneGiftItem.productId, oneGiftItem.price.ToString());
            }

            Transform countdownTrans = transform.Find("ContentRoot/CountDownTime");
            countdownTrans.gameObject.SetActive(true);
            _clockCountdown = countdownTrans.GetComponent<QUICountdown>();
            _clockCountdown.InitUI("", "", 3);
            _clockCountdown.SetLeftAndRightStr("", "s", "0");
            // When this countdown ends, CountDownTimeFinish closes the window unless a purchase is
            // in progress.
            _clockCountdown.Play(MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.bankruptTimeOut , CountdownFormat.SS, -1, CountDownTimeFinish);
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp += OnPointerUp_Handler;
            // Fills the diamond label at once instead of waiting for event 1100.
            UpdateUserDataInfo();
        }
        
        /// <summary>
        /// 倒计时结束
        /// </summary>
        /// <param name="param"></param>
        public  void CountDownTimeFinish(object param)
        {
            // While a charge is pending, the timeout does nothing and the window stays open.
            if (_isCharging == true)
            {
                return;
            }

            UINoticeTip.Instance.HideTip(); //隐藏充值提示文字
            DDZUIMgr.Instance.CloseWindow<UIGDYResurgenceGiftCView_XL>();

            // Cleared after the close call; any later gift lookup through
            // bankruptInfo.reviveBundle would fail.
            MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = null;
            string[] posList = { "card1", "close_window_by_time_over" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.@game, "gdyBankrupt", posList);
        }

        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            ResurgenceGiftData resurgenceGiftData  = null;
            resurgenceGiftData = MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle;

            if (resurgenceGiftData != null )
            {
                // A product is returned only when newProducts has exactly one entry, so only index
                // 0 is valid; with zero or several entries this returns null and RefreshUI and
                // OnClickBuyBtn skip the gift.
                if (resurgenceGiftData.newProducts != null && resurgenceGiftData.newProducts.Count == 1)
                {
                    return resurgenceGiftData.newProducts[index];
                }
            }

            return null;
        }
        

        private void OnClickBuyBtn(int index)
        {
            if (_isCharging == true)
            {
                return;
            }

            // Refuses to buy once the countdown shows less than 1.
            if (_clockCountdown.GetCurrentNum() < 1)
            {
                return;
            }

            ResurgenceGiftProduct oneGiftItem = GetOneGiftData(index);
            if (oneGiftItem != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                // Both fields are set before any branch, so the cancel, result and success
                // handlers see the pending purchase.
                _curClick = index;
                _isCharging = true;
                if (oneGiftItem.buyType == "exchange")
                {
                    // With enough diamonds (500 held, price 300), ConfirmChargeing runs and then
                    // the exchange purchase is sent. Otherwise a pay-method query is sent with the
                    // price and the balance, and the user's later confirmation arrives as
                    // UI_PAY_CONFIRM_BY_USER.
                    if (UserData.Instance.diamond >= oneGiftItem.price)
                    {
                        ConfirmChargeing();

                        MonoSingleton<StoreMgr>.Instance.BuyProduct(oneGiftItem.buyType, oneGiftItem.productId, oneGiftItem.price.ToString(), "revive","1");
                    }
                    else
                    {
                        string extraStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(oneGiftItem.buyType, oneGiftItem.productId, oneGiftItem.des, oneGiftItem.price.ToString(), "", "", "1", "zhy");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(oneGiftItem.price, UserData.Instance.diamond , UserData.Instance.isFullPay, "shop", extraStr);
                    }
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", oneGiftItem.productId, oneGiftItem.price.ToString(), new List<string>() { "param01", oneGiftItem.discount.ToString() });
                }
                else
                {
                    // For a non-exchange gift, showConfirmation decides whether a tip comes before
                    // BuyProductDirect; the tip offers price * 1000 diamonds, so 6 becomes 6000.
                    if (MonoSingleton<GDYManager_XL>.Instance.bankruptInfo.reviveBundle.showConfirmation)
                    {
                        StartCoroutine(LoadUIRechargeTip(string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", oneGiftItem.price, oneGiftItem.price * 1000L),oneGiftItem));
                    }
                    else
                    {
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", oneGiftItem.productId, oneGiftItem.price.ToString());
                        MonoSingleton<StoreMgr>.Instance.BuyProductDirect(oneGiftItem.productId, oneGiftItem.price.ToString(), "revive","1");
                    }
                }
            }

        }

        
        private void CloseWindowBySuccess()
        {
            // Cleared before the close, in case the view instance is reused.
            _isCharging = false;
       
            DDZUIMgr.Instance.CloseWindow<UIGDYResurgenceGiftCView_XL>();
            MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = null;
            string[] posList = { "card1", "success_pay" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.@game, "gdyBankrupt", posList);
        }

        private void CloseWindowOnlyByBtn()
        {
            if (_isCharging == true)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_negative");

            DDZUIMgr.Instance.CloseWindow<UIGDYResurgenceGiftCView_XL>();
            MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = null;
            string[] posList = { "card1", "close_window_by_user" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.@game, "gdyBankrupt", posList);

            // Unlike the success and timeout paths, a user close sends bankrupt_process and then
            // calls QuickStartResPopupMgr.QuickStartResPops.
            TableMsgSender.Instance.SendBankrupt("bankrupt_process", RoomMgr.Instance.curRoomId, MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId, MonoSingleton<GDYManager_XL>.Instance.mySeatId);
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        #endregion

        private IEnumerator LoadUIRechargeTip(string content,ResurgenceGiftProduct data)
        {
            // Waits one frame, then loads the tip prefab and instantiates it under the TopLayer
            // object, which must exist.
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab",
               typeof(GameObject), pref =>
               {
                   GameObject root = GameObject.Find("TopLayer");
                   var go = Instantiate(pref as GameObject, root.transform);

                   go.TryAddComponent<UIRechargeTip>().ShowTip(content, () =>
                   {
                       SoundMgr.Instance.PlayVoice("btn_click_positive");
                       MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                       // The accept path leaves _isCharging set; the purchase events clear it or
                       // close the window.
                       MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive","1");
                       Destroy(go);
                       go = null;
                   }, ()=>
                   {
                       // Only the reject path clears _isCharging here, which unlocks the buy and
                       // close buttons again.
                       _isCharging = false;
                       Destroy(go);
                       go = null;
                   });
                   
               },true,false);
        }

        private void HandBuyResult(string param)
        {
            // The first '#'-separated field is the result code; for any nonzero code, _isCharging
            // is cleared later through GameCommon.DelayExecute(10, ...), not immediately.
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

            // The scale is restored only if the hold passed the threshold; a short tap never
            // changed the scale, so nothing is done.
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
            // Clearing this stops a later store purchase success from being tracked as this gift
            // or from closing the window.
            _curClick = -1;
        }

        private void UpdateUserDataInfo()
        {
            // Shows the current UserData diamond balance; runs on open and on event 1100.
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        #endregion
    }
}
