/*
 * Runs a gift window that sells the revive bundle held in DarkCardManager.bankruptInfo at a dark
 * card table. Awake wires buttons and events, then InitView takes the bundle, closing at once if
 * there is none, and RefreshUI draws the first product, tips, countdown and press handlers. A buy
 * click sets _isCharging, which blocks closing by button or by timeout until a cancel event, a
 * failed store result or a declined confirmation clears it. The window closes on a matching
 * purchase, the close button, the countdown end, or any frame where showBankruptWindow is false.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ;

namespace DDZ.UI
{
    public class UIDarkCardResurgenceGiftView : UIBaseView
    {
        /// <summary>
        /// Values are compared with MButton.eventID in OnButtonClick; by implicit numbering
        /// ui_btn_close is 2 and ui_press is 3.
        /// </summary>
        private enum MButtonEventID
        {
            ui_item_btn1 = 1,
            ui_btn_close,
            ui_press
        }


        /// <summary>
        /// Filled from UIRuntimeComponents in RegisterButton; AddButtonListener adds a button only
        /// when it is absent, so none is stored twice.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Index of the product chosen by the last buy click, or -1 before any; BuySuccess does
        /// nothing while it is -1.
        /// </summary>
        private int _curClick = -1;
        public Image m_ui_tip_1_Image;
        public Text m_ui_tip_des_1_Text;
        public Image m_ui_tip_2_Image;
        public Text m_ui_tip_des_2_Text;
        public Image m_ui_tip_3_Image;
        public Text m_ui_tip_des_3_Text;
        public Image m_ui_icon_content1_Image;
        public GameObject m_img_pic_xin_GameObject;
        public GameObject m_img_pic_zhao_GameObject;
        public Text m_ui_cuttime_Text;

        public Image m_ui_cell_bg_Image;
        public Text m_ui_text_content1_Text;
        public MButton m_ui_press_MButton;
        public Image m_ui_cuttime_bg_Image;
        public GameObject m_icon_goldenBell_GameObject;
        public Text m_text_prob_Text;
        private QUICountdown _clockCountdown;
        /// <summary>
        /// True from a buy click until the purchase is cancelled, fails or is declined; while set,
        /// further buy clicks, the close button and the countdown end are all ignored.
        /// </summary>
        private bool _isCharging;
        /// <summary>
        /// Lets ConfirmChargeing restart the countdown only once for this window.
        /// </summary>
        private bool _hasReCountDown;
        /// <summary>
        /// Revive bundle taken in InitView; RefreshUI displays only its first product.
        /// </summary>
        private ResurgenceGiftData productData;
        /// <summary>
        /// Tip text colors for levels 1, 2 and 3, applied by ChangeTxtColor; levelColor2 is RGB
        /// 144, 12, 12 out of 255.
        /// </summary>
        private Color levelColor1 = Color.white;
        private Color levelColor2 = new Color(144f / 255f, 12f / 255f, 12f / 255f);
        private Color levelColor3 = new Color(34f / 255f, 40f / 255f, 57f / 255f);


        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// The sequence of CurrentObject calls after Reset is what pairs each field with its stored
        /// object, so moving or inserting a line shifts every later field; an as-cast yields null
        /// when the object has another type.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents ui = base.gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();

            m_ui_tip_1_Image = (ui.CurrentObject() as Image);

            m_ui_tip_des_1_Text = (ui.CurrentObject() as Text);

            m_ui_tip_2_Image = (ui.CurrentObject() as Image);

            m_ui_tip_des_2_Text = (ui.CurrentObject() as Text);

            m_ui_tip_3_Image = (ui.CurrentObject() as Image);

            m_ui_tip_des_3_Text = (ui.CurrentObject() as Text);

            m_ui_icon_content1_Image = (ui.CurrentObject() as Image);

            m_img_pic_xin_GameObject = (ui.CurrentObject() as GameObject);

            m_img_pic_zhao_GameObject = (ui.CurrentObject() as GameObject);

            m_ui_cuttime_Text = (ui.CurrentObject() as Text);

            m_ui_cell_bg_Image = (ui.CurrentObject() as Image);

            m_ui_text_content1_Text = (ui.CurrentObject() as Text);

            m_ui_press_MButton = (ui.CurrentObject() as MButton);

            m_ui_cuttime_bg_Image = (ui.CurrentObject() as Image);

            m_icon_goldenBell_GameObject = ui.CurrentObject() as GameObject;

            m_text_prob_Text = (ui.CurrentObject() as Text);


        }

        void RegisterButton()
        {
            UIRuntimeComponents ui = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ui.ButtonList;

            // AddButtonListener clears each button's listeners before adding OnButtonClick, so
            // every button ends up with exactly that one handler.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes the entry from ButtonList,
            // and a forward loop would skip the element after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }


        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first keeps repeated registration from stacking handlers, so one click
                // calls OnButtonClick once.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Buttons and events are registered before InitView, which may close the window
        /// immediately when no revive bundle exists.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            RegisterEventHandler();
            InitView();
        }

        public void RegisterEventHandler()
        {
            // These four events drive purchase success, store results and the charging flag;
            // OnDestroy unregisters the same four.
            EventCenter.Instance.Register(CMD_KINDID_DDZ_PlayerAsset.CMD_DDZ_SC_DAILY_PRODUCT_BUY_SUCCESS, BuySuccess);
            EventCenter.Instance.Register(GameEvent.STORE_HANDLE_RESULT, HandBuyResult);
            EventCenter.Instance.Register(UIEventID.UpdateBankruptBuyType, CancleChargeing);
            EventCenter.Instance.Register(UIEventID.UpdateBankruptSureType, ConfirmChargeing);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(CMD_KINDID_DDZ_PlayerAsset.CMD_DDZ_SC_DAILY_PRODUCT_BUY_SUCCESS, BuySuccess);
            EventCenter.Instance.Unregister(GameEvent.STORE_HANDLE_RESULT, HandBuyResult);
            EventCenter.Instance.Unregister(UIEventID.UpdateBankruptBuyType, CancleChargeing);
            EventCenter.Instance.Unregister(UIEventID.UpdateBankruptSureType, ConfirmChargeing);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
            this.UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
            _isCharging = false;
            _hasReCountDown = false;
            // The bundle is taken only while the dark card table window is open; otherwise
            // productData keeps its current value, null on a fresh view.
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.bankruptInfo != null && DarkCardManager.Instance.bankruptInfo.reviveBundle != null)
            {
                this.productData = DarkCardManager.Instance.bankruptInfo.reviveBundle;
            }

            // With no bundle there is nothing to sell, so the bankrupt state is dropped and the
            // window closes without drawing.
            if (productData == null)
            {
                DarkCardManager.Instance.bankruptInfo = null;
                DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftView>();
                return;
            }
            RefreshUI();
        }

        public void SetView()
        {
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Repeat clicks are screened out by MButton; ui_press has no case here because
            // RefreshUI serves that button with press listeners.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch ((MButtonEventID)mButton.eventID)
            {
                case MButtonEventID.ui_item_btn1:
                    // Index 0 matches the single product RefreshUI displays.
                    OnClickBuyBtn(0);
                    break;
                case MButtonEventID.ui_btn_close:
                    CloseWindowOnlyByBtn();
                    break;
            }
        }

        void BuySuccess(string proId)
        {
            // Only acts after a buy click. Analytics carry the tip count and the tips joined with
            // trailing underscores, e.g. tips a and b give a_b_.
            if (_curClick != -1)
            {
                ResurgenceGiftProduct prod = GetOneGiftData(_curClick);
                if (prod != null)
                {
                    DarkCardBankruptInfo _info = DarkCardManager.Instance.bankruptInfo;
                    if (_info != null)
                    {
                        List<ReviveBundleTips> tips = _info.reviveBundleTips;
                        string str = "";
                        for (int _index = 0; _index < tips.Count; _index++)
                        {
                            str = str + tips[_index].tip + "_";
                        }
                        GAHelper.Instance.GAGiftChargeSuccess("bankruptcy", prod.productId, prod.price.ToString(), new List<string>() { "card1", tips.Count.ToString(), "card2", str });
                    }
                    else
                    {
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", prod.productId, prod.price.ToString());
                    }

                }
                QDebug.Log("UIDarkCardResurgenceGiftView::BuySuccess proId is " + proId + ",data.productId" + prod.productId);
                // Closes only when the reported product id equals the chosen product's id; a
                // success for any other product leaves the window open.
                if (proId == prod.productId)
                {
                    CloseWindowBySuccess();
                }
            }
        }

        void RefreshUI()
        {
            // Nothing is drawn when the bundle has no products or bankruptInfo has already been
            // cleared.
            if (productData.newProducts == null || productData.newProducts.Count <= 0)
            {
                return;
            }
            DarkCardBankruptInfo info = DarkCardManager.Instance.bankruptInfo;
            if (info == null)
            {
                return;
            }
            List<ReviveBundleTips> tips = info.reviveBundleTips;
            ResurgenceGiftProduct data = productData.newProducts[0];
            // Room ids whose integer quotient by 10000 is 6424 select the first pair of cell and
            // timer backgrounds, e.g. 64240015 / 10000 = 6424; every other room uses the second
            // pair.
            var isAlwaysMaintain = info.roomId / 10000 == 6424;
            var cellbg = isAlwaysMaintain ? "EffPref/DDZ_RecoveryPackageQX2024/Spr/tihuan/recovery_2024_item_bg1.png" : "EffPref/DDZ_RecoveryPackageQX2024/Spr/tihuan/recovery_2024_item_bg2.png";
            GameCommon.LoadImage(m_ui_cell_bg_Image, cellbg);
            var cuttime = isAlwaysMaintain ? "EffPref/DDZ_RecoveryPackageQX2024/Spr/tihuan/time_2024_item_bg1.png" : "EffPref/DDZ_RecoveryPackageQX2024/Spr/tihuan/time_2024_item_bg2.png";
            GameCommon.LoadImage(m_ui_cuttime_bg_Image, cuttime);

            GameObjectEx.SetActiveEx(m_img_pic_xin_GameObject, true);
            GameObjectEx.SetActiveEx(m_img_pic_zhao_GameObject, false);

            // goldenBell equal to 1 shows the bell icon and its text shifted 21 units left; any
            // other value hides the icon and centres a different text.
            if (info.goldenBell == 1)
            {
                GameObjectEx.SetActiveEx(m_icon_goldenBell_GameObject, true);
                m_text_prob_Text.text = "复活后本轮不扣金币";
                this.m_text_prob_Text.transform.localPosition = new Vector3(-21, 6, 0);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_icon_goldenBell_GameObject, false);
                m_text_prob_Text.text = "继续本局游戏";
                this.m_text_prob_Text.transform.localPosition = new Vector3(0, 6, 0);
            }
            m_ui_text_content1_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.price); //直接购买
            // Up to three tip slots are shown, one per tip; tips past the third are not displayed.
            // Each tip's level picks its sprite file, e.g. level 2 loads recovery_2024_tip2.png,
            // and its text color.
            GameObjectEx.SetActiveEx(m_ui_tip_1_Image.gameObject, tips.Count >= 1);
            GameObjectEx.SetActiveEx(m_ui_tip_2_Image.gameObject, tips.Count >= 2);
            GameObjectEx.SetActiveEx(m_ui_tip_3_Image.gameObject, tips.Count >= 3);
            if (tips.Count >= 1)
            {
                int level = tips[0].level;
                string spritePath = string.Format("EffPref/DDZ_RecoveryPackageQX2024/Spr/recovery_2024_tip{0}.png", level);
                GameCommon.LoadImage(m_ui_tip_1_Image, spritePath);
                m_ui_tip_des_1_Text.text = tips[0].tip;
                ChangeTxtColor(m_ui_tip_des_1_Text, level);
            }
            if (tips.Count >= 2)
            {
                int level = tips[1].level;
                string spritePath = string.Format("EffPref/DDZ_RecoveryPackageQX2024/Spr/recovery_2024_tip{0}.png", level);
                GameCommon.LoadImage(m_ui_tip_2_Image, spritePath);
                m_ui_tip_des_2_Text.text = tips[1].tip;
                ChangeTxtColor(m_ui_tip_des_2_Text, level);
            }
            if (tips.Count >= 3)
            {
                int level = tips[2].level;
                string spritePath = string.Format("EffPref/DDZ_RecoveryPackageQX2024/Spr/recovery_2024_tip{0}.png", level);
                GameCommon.LoadImage(m_ui_tip_3_Image, spritePath);
                m_ui_tip_des_3_Text.text = tips[2].tip;
                ChangeTxtColor(m_ui_tip_des_3_Text, level);
            }

            // The countdown runs only at an open dark card table with a positive bankruptTimeout,
            // shown in the SS format with an s suffix, and calls CountDownTimeFinish when it ends.
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.bankruptInfo.bankruptTimeout > 0)
            {
                m_ui_cuttime_Text.gameObject.SetActive(true);
                _clockCountdown = this.m_ui_cuttime_Text.GetComponent<QUICountdown>();
                _clockCountdown.InitUI("", "", 3);
                _clockCountdown.SetLeftAndRightStr("", "s");
                _clockCountdown.Play(DarkCardManager.Instance.bankruptInfo.bankruptTimeout, CountdownFormat.SS, -1, CountDownTimeFinish, null, null, null, true);
            }
            else
            {
                m_ui_cuttime_Text.gameObject.SetActive(false);
            }

            if (m_ui_press_MButton != null)
            {
                // Holding the press button past the 0.2 threshold hides the whole window by
                // scaling it to zero; releasing restores its scale.
                m_ui_press_MButton.AddLongPressListener(OnLongPressHold, 0.2f);
                m_ui_press_MButton.AddPointerUpListener(OnLongPressUp);
            }

            string str = "";
            for (int _index = 0; _index < tips.Count; _index++)
            {
                str = str + tips[_index].tip + "_";
            }
            // Reports the shown gift with its discount, the tip count and the joined tips.
            GAHelper.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString(), new List<string>() { "param01", data.discount.ToString(), "card1", tips.Count.ToString(), "card2", str });
        }

        /// <summary>
        /// Levels outside 1 to 3 leave the text color unchanged.
        /// </summary>
        void ChangeTxtColor(Text txt, int level)
        {
            if (level == 1)
            {
                txt.color = levelColor1;
                return;
            }
            if (level == 2)
            {
                txt.color = levelColor2;
                return;
            }
            if (level == 3)
            {
                txt.color = levelColor3;
                return;
            }
        }

        void OnLongPressHold(MButton mButton)
        {
            transform.localScale = Vector3.zero;
        }


        void OnLongPressUp(MButton mButton)
        {
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Reads bankruptInfo directly, not productData, and returns null when the index is beyond
        /// the product list, e.g. index 0 needs at least one product.
        /// </summary>
        ResurgenceGiftProduct GetOneGiftData(int index)
        {
            var bundle = DarkCardManager.Instance.bankruptInfo.reviveBundle;
            if (bundle != null && bundle.newProducts != null && bundle.newProducts.Count > index)
            {
                return bundle.newProducts[index];
            }
            return null;
        }

        void OnClickBuyBtn(int index)
        {
            // Ignored while a purchase is pending or once the countdown reads below 1, so no
            // purchase starts as the window times out.
            if (this._isCharging || (_clockCountdown != null && _clockCountdown.GetCurrentNum() < 1))
            {
                return;
            }
            ResurgenceGiftProduct prod = GetOneGiftData(index);
            if (prod != null)
            {
                // _isCharging is set before either branch, including the not-enough-diamonds path,
                // and stays set until CancleChargeing, a failed store result or a declined
                // confirmation clears it.
                _curClick = index;
                _isCharging = true;

                // Exchange products cost diamonds: with enough, ConfirmChargeing runs and the
                // store buys at once; otherwise the store is asked for payment methods given the
                // price and current diamonds.
                if (prod.buyType == "exchange")
                {
                    if (UserData.Instance.diamond >= prod.price)
                    {
                        this.ConfirmChargeing();
                        StoreMgr.Instance.BuyProduct(prod.buyType, prod.productId, prod.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                    }
                    else
                    {
                        string info = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(prod.buyType, prod.productId, prod.des, prod.price.ToString(), "", "", "1", "dark_cards");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(prod.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", info);
                    }
                    DarkCardBankruptInfo _info = DarkCardManager.Instance.bankruptInfo;
                    if (_info != null)
                    {
                        List<ReviveBundleTips> tips = _info.reviveBundleTips;
                        string str = "";
                        for (int _index = 0; _index < tips.Count; _index++)
                        {
                            str = str + tips[_index].tip + "_";
                        }
                        GAHelper.Instance.GAGiftChargeClick("bankruptcy", prod.productId, prod.price.ToString(), new List<string>() { "param01", prod.discount.ToString(), "card1", tips.Count.ToString(), "card2", str });
                    }
                    else
                    {
                        GAHelper.Instance.GAGiftChargeClick("bankruptcy", prod.productId, prod.price.ToString(), new List<string>() { "param01", prod.discount.ToString() });
                    }
                }
                else
                {
                    // When confirmation is required, a dialog states the price and diamonds at
                    // 1000 per unit of price, e.g. price 6 reads 6000; purchase and analytics then
                    // happen in its confirm action.
                    if (DarkCardManager.Instance.bankruptInfo.reviveBundle.showConfirmation)
                    {
                        StartCoroutine(LoadUIRechargeTip(string.Format("是否用【<color=#FB4949>{0}</color>元】充值【<color=#FB4949>{1}</color>钻石】？\n充值成功后将为您自动购买该礼包", prod.price, (prod.price * 1000)), prod));
                        return;
                    }
                    DarkCardBankruptInfo _info = DarkCardManager.Instance.bankruptInfo;
                    if (_info != null)
                    {
                        List<ReviveBundleTips> tips = _info.reviveBundleTips;
                        string str = "";
                        for (int _index = 0; _index < tips.Count; _index++)
                        {
                            str = str + tips[_index].tip + "_";
                        }
                        GAHelper.Instance.GAGiftChargeClick("bankruptcy", prod.productId, prod.price.ToString(), new List<string>() { "param01", prod.discount.ToString(), "card1", tips.Count.ToString(), "card2", str });
                    }
                    else
                    {
                        GAHelper.Instance.GAGiftChargeClick("bankruptcy", prod.productId, prod.price.ToString(), null);
                    }
                    MonoSingleton<StoreMgr>.Instance.BuyProductDirect(prod.productId, prod.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                }
            }
        }

        /// <summary>
        /// Reached directly on an affordable exchange purchase and through UpdateBankruptSureType.
        /// The first call restarts the countdown with chargingTimeout; later calls leave it
        /// running.
        /// </summary>
        void ConfirmChargeing()
        {
            if (!_hasReCountDown && _clockCountdown != null)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(DarkCardManager.Instance.bankruptInfo.chargingTimeout, CountdownFormat.SS, -1, CountDownTimeFinish, null, null, null, true);
                _hasReCountDown = true;
            }
            // The table is told the player is charging only while the dark card table is open and
            // tableInfo exists.
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.tableInfo != null)
            {
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "click_pay" });
                TableMsgSender.Instance.SendBankrupt("dc_bankrupt_charging", RoomMgr.Instance.curRoomId, DarkCardManager.Instance.tableInfo.tableId, DarkCardManager.Instance.mySeatId);
            }
        }

        /// <summary>
        /// Raised through UpdateBankruptBuyType; clearing the flag re-enables buying, the close
        /// button and closing on timeout.
        /// </summary>
        void CancleChargeing()
        {
            _isCharging = false;
        }

        /// <summary>
        /// Clears the bankrupt state and the charging flag before closing; the success event is
        /// tracked only at an open dark card table.
        /// </summary>
        void CloseWindowBySuccess()
        {
            DarkCardManager.Instance.bankruptInfo = null;
            _isCharging = false;
            DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftView>();
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.tableInfo != null)
            {
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "success_pay" });
            }
        }

        void CloseWindowOnlyByBtn()
        {
            // The close button does nothing while a purchase is pending.
            if (_isCharging)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DarkCardManager.Instance.bankruptInfo = null;
            DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftView>();
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.tableInfo != null)
            {
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "close_window_by_user" });
                // Reports the revival as failed to the table; QuickStartResPops then runs after
                // the window has been closed.
                TableMsgSender.Instance.SendBankrupt("dc_bankrupt_failure", RoomMgr.Instance.curRoomId, DarkCardManager.Instance.tableInfo.tableId, DarkCardManager.Instance.mySeatId);
            }
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        public void CountDownTimeFinish(object param)
        {
            // While charging, expiry is ignored and the window stays open; ConfirmChargeing may
            // already have restarted the countdown with chargingTimeout.
            if (_isCharging)
            {
                return;
            }
            DarkCardManager.Instance.bankruptInfo = null;
            UINoticeTip.Instance.HideTip();
            DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftView>();
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.tableInfo != null)
            {
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "close_window_by_time_over" });
            }
        }

        void HandBuyResult(string param)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.tableInfo != null)
            {
                // param is split on #, with the result code first, e.g. 3#x gives 3; code 0 does
                // nothing here, any other code re-enables buying after the delay of 10 given to
                // DelayExecute.
                int resultCode = int.Parse(param.Split('#')[0]);
                if (resultCode != 0)
                {
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardBroken", new string[] { "card1", "buy_failed_from_sdkInfo", "card2", resultCode.ToString() });
                    GameCommon.DelayExecute(10, (x) =>
                    {
                        _isCharging = false;
                    });

                }
            }
        }

        void OnBtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }

        /// <summary>
        /// Checked every frame: once showBankruptWindow is false the notice tip is hidden and the
        /// window closes, leaving bankruptInfo untouched.
        /// </summary>
        void Update()
        {
            if (!DarkCardManager.Instance.showBankruptWindow)
            {
                UINoticeTip.Instance.HideTip();
                DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftView>();
            }
        }

        IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            // Waits one frame, then creates the recharge tip under the TopLayer object. Confirm
            // plays a sound, reports the click and buys directly; cancel clears _isCharging. Both
            // destroy the tip.
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (pref) =>
            {
                GameObject topLayer = GameObject.Find("TopLayer");
                GameObject go = Object.Instantiate(pref as GameObject, topLayer.transform);
                go.TryAddComponent<UIRechargeTip>().ShowTip(content,
                (() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    GAHelper.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                    MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                    Destroy(go); go = null;
                }),
                (() =>
                {
                    _isCharging = false;
                    Destroy(go); go = null;
                }));
            });
        }
    }
}
