/*
 * Runs a quantity-and-price purchase panel for the product held in
 * UIFishChallengeMgr.Instance.buyTicketProductInfo. It also lists the product's reward items and a
 * progress bar with percentage entries. Awake builds the layout through InitView and InitUI,
 * routes every button in the UIRuntimeComponents list to OnButtonClick, and subscribes to pay,
 * result, cancel and disconnect events; OnDestroy undoes both. The slider value is the single
 * stored quantity: the slider, the add button and the subtract button all go through
 * RefreshBuyInfo, which writes the value back and updates price text and grey states. OnClickBuy
 * either buys through StoreMgr or asks for a payment method when diamonds fall short, and each
 * success event feeds RefreshUI's running count for the daily-limit text.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Newtonsoft.Json;
using Coffee.UIExtensions;


namespace DDZ.UI
{
    public class UIFishChallengeBuyTicketView : UIAniBaseView
    {
        #region Inspector参数，绑定窗体UI控件

        /// <summary>
        /// InitUi overwrites all of these from the UIRuntimeComponents list; InitUI clones
        /// m_shopItem_GameObject and m_duijuItem_GameObject as row templates under the two content
        /// transforms.
        /// </summary>
        public GameObject m_shopItem_GameObject;
        public RectTransform m_shopItemContent_RectTransform;
        public Text m_buyCount_Text;
        public Slider m_buySlider_Slider;
        public MButton m_subBtn_MButton;
        public MButton m_addBtn_MButton;
        public GameObject m_buyBtnGray_GameObject;
        public Text m_priceTxtGray_Text;
        public MButton m_buyBtn_MButton;
        public Text m_priceTxt_Text;
        public Text m_canBuy_Text;
        public Image m_progressImg_Image;
        public Text m_progressTxt_Text;
        public RectTransform m_duijuCountent_RectTransform;
        public GameObject m_duijuItem_GameObject;
        public MButton m_jumpBtn_MButton;
        public MButton m_closeShopBtn_MButton;

        #endregion

        /// <summary>
        /// RegisterButton replaces this with a copy of the runtime component's list;
        /// UnRegisterButton empties it on destroy.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        //定义事件按钮ID
        enum MButtonEventID
        {
            subBtn = 1,         //点击购买数量减少
            addBtn = 2,         //点击购买数量增加
            buyBtn = 3,         //购买门票
            jumpBtn = 4,        //跳转按钮
            closeShopBtn = 5,   //退出兑奖商店界面
        }

        /// <summary>
        /// Not the slider's selected quantity: InitUI resets it to 0, and RefreshUI adds each
        /// successful purchase's slider value to it for the daily-limit text.
        /// </summary>
        int curBuyCount = 1;                //当前购买数量
        int minBuyCount = 1;                //最少购买数量
        int maxBuyCount = 10;                //最多购买数量

        /// <summary>
        /// Binds the control fields through InitUi after the base view has initialised.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }


        /// <summary>
        /// Reset restarts the component's object sequence, so the fields are filled in call order:
        /// reordering these lines changes which object each field receives, and an `as` cast of the
        /// wrong type leaves that field null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents.Reset();
            m_shopItem_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_shopItemContent_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            m_buyCount_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_buySlider_Slider = UIRuntimeComponents.CurrentObject() as Slider;
            m_subBtn_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            m_addBtn_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            m_buyBtnGray_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_priceTxtGray_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_buyBtn_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            m_priceTxt_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_canBuy_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_progressImg_Image = UIRuntimeComponents.CurrentObject() as Image;
            m_progressTxt_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_duijuCountent_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            m_duijuItem_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_jumpBtn_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            m_closeShopBtn_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            
        }



        #region 私有函数
        /// <summary>
        /// Every button from the runtime component is routed to OnButtonClick, which then
        /// dispatches on each button's eventID.
        /// </summary>
        void RegisterButton()
        {

            UIRuntimeComponents UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList is a copy of the runtime component's list, so Clear in UnRegisterButton
            // leaves the component's list intact.
            this.ButtonList = new List<MButton>(UIRuntimeComponents.ButtonList);
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                // The copied list already contains the button, so AddButtonListener skips the add
                // and only resets its listeners.
                this.AddButtonListener(mButton);
            }
        }

        void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the entry from ButtonList,
            // which would shift the remaining indices in a forward loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                this.RemoveButtonListener(mButton);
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

                // Clearing first means a button registered twice still ends up with exactly one
                // OnButtonClick listener.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }

        }

        //移除按钮监听
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Only clears the onClick listeners and drops the button from ButtonList; a null
                // button is ignored.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion


        //-------------------------------------------生命周期------------开始
        protected override void Awake()
        {
            // The layout is built before buttons and events are wired, so the slider range and
            // controls are ready by the first click or pay event.
            base.Awake();
            //此函数在Awake中调用，用来初始化UI上的参数，可以不用管它
            InitView();
            //注册按钮监听事件
            RegisterButton();
            //注册事件
            RegisterEventHandler();
        }


        /// <summary>
        /// 注册界面事件
        /// </summary>
        public virtual void RegisterEventHandler()
        {
            // Each registration here must be mirrored with the same delegate in
            // UnRegisterEventHandler, which OnDestroy calls. A successful gift payment refreshes
            // the limit text, 1303 results go to HandBuyResult, user cancel clears isCharging, and
            // a network disconnect closes the window.
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
            EventCenter.Instance.Register(1303, HandBuyResult);
            EventCenter.Instance.Register(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
            EventCenter.Instance.Register(UIEventType.UI_NET_DISCONNET, CloseView);
        }

        /// <summary>
        /// 反注册界面事件
        /// </summary>
        public virtual void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
            EventCenter.Instance.Unregister(1303, HandBuyResult);
            EventCenter.Instance.Unregister(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
            EventCenter.Instance.Unregister(UIEventType.UI_NET_DISCONNET, CloseView);

        }

        protected override void OnEnable() { base.OnEnable(); }
        protected override void OnDisable() { base.OnDisable(); }
        /// <summary>
        /// Handlers are detached only on destroy, so a disabled but live view keeps receiving pay
        /// and disconnect events.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            UnRegisterButton();
            UnRegisterEventHandler();
        }
        public override void OnAddListener() { }
        public override void OnRemoveListener() { }


        //-------------------------------------------生命周期-------------结束


        //-----------------------------------------按钮事件--------------开始

        public override void OnButtonClick(MButton mButton)
        {
            // Clicks that are null, or for which HasBeenClicked reports true, are ignored before
            // any dispatch.
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.addBtn:
                    {
                        GameCommon.ColorDebug("jdoe say btn_add");
                        // The slider holds the current quantity; the add step is applied to it and
                        // written back through RefreshBuyInfo.
                        int curCount = (int)m_buySlider_Slider.value;
                        CommonBuyProductInfo info = GetProductInfo();
                        // Add stops at today's remaining count or at the slider maximum, whichever
                        // comes first, so it stays within the slider range.
                        if (curCount >= info.remain || curCount >= m_buySlider_Slider.maxValue)
                        {
                            return;
                        }
                        curCount = curCount + 1;
                        RefreshBuyInfo(curCount);
                    }
                    break;
                case (int)MButtonEventID.subBtn:
                    {
                        GameCommon.ColorDebug("jdoe say btn_reduce");
                        // Subtract stops at 1, matching the slider minimum set in InitUI; for
                        // example, a value of 1 returns without change.
                        int curCount = (int)m_buySlider_Slider.value;
                        if (curCount <= 1)
                        {
                            return;
                        }
                        curCount = curCount - 1;
                        RefreshBuyInfo(curCount);
                    }
                    break;
                case (int)MButtonEventID.buyBtn:
                    {
                        GameCommon.ColorDebug("jdoe say btn_buy");
                        OnClickBuy();
                    }
                    break;

                case (int)MButtonEventID.jumpBtn:
                    {
                        GameCommon.ColorDebug("jdoe say jumpBtn");
                        // Quick-start room calculation, the start call and its statistics request
                        // run before this view and the activity collection window close, and the
                        // hall scene change is announced last.
                        QuickStartLogicCtrl.Instance.CalculateQuickStartRoom();     //计算快速匹配房间
                        QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                        QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();   //热更方法 发送快速匹配的统计
                        CloseView();
                        DDZUIMgr.Instance.CloseWindow<UIActivityCollectionView>();              //关掉活动集合界面
                        // Cancels any pending Invoke of showIdeTip on this component.
                        CancelInvoke("showIdeTip");
                        EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
                    }
                    break;

                case (int)MButtonEventID.closeShopBtn:
                    {
                        GameCommon.ColorDebug("jdoe say jumpBtn");
                        CloseView();
                    }
                    break;

            }
        }
        //-----------------------------------------按钮事件--------------结束

        //------------------------------刷新UI-----------开始
        public void InitView()
        {
            // Called from Awake; this builds the layout, unlike initView, which binds fields.
            InitUI();
        }

        public void SetView()
        {

        }


        void InitUI()
        {
            CommonBuyProductInfo info = GetProductInfo();
            CommonBuyTargetInfo target = GetTargetInfo();
            // With no purchases left today, the quantity controls and buy button are hidden and
            // only the limit message is shown.
            if (info.remain <= 0)       //当日兑换次数不足1
            {
                m_subBtn_MButton.gameObject.SetActiveEx(false);
                m_addBtn_MButton.gameObject.SetActiveEx(false);
                m_buySlider_Slider.gameObject.SetActiveEx(false);
                m_buyBtn_MButton.gameObject.SetActiveEx(false);
                m_buyCount_Text.gameObject.SetActiveEx(false);
                m_canBuy_Text.text = "今日已达购买上限";
            }
            else
            {
                // The starting quantity is the manager's gap value clamped into 1..remain. For
                // example, a gap of 30 with 500 remaining starts at 30, a gap of 0 starts at 1,
                // and a gap of 30 with 10 remaining starts at 10.
                int leftNum = GetNotEnoughNum();
                if (leftNum > info.remain)
                {
                    leftNum = info.remain;
                }
                if (leftNum <= 0)
                {
                    leftNum = 1;
                }
                m_buySlider_Slider.minValue = 1;
                // The maximum is four times the starting quantity, but at least 200, then capped
                // by today's remaining count. A start of 30 with 500 remaining gives
                // min(max(120,200),500) = 200, and a start of 30 with 50 remaining gives 50.
                m_buySlider_Slider.maxValue = Mathf.Min(Mathf.Max(leftNum * 4,200),info.remain);
                m_buySlider_Slider.gameObject.SetActiveEx(true);
                // The listener is attached before RefreshBuyInfo(leftNum) below, so setting the
                // initial value also passes through this handler, as every later drag does.
                m_buySlider_Slider.onValueChanged.AddListener((v) =>
                {
                    int curCount = (int)v;
                    RefreshBuyInfo(curCount);
                });
                RefreshBuyInfo(leftNum);
                m_subBtn_MButton.gameObject.SetActiveEx(true);
                m_addBtn_MButton.gameObject.SetActiveEx(true);
                m_buyBtn_MButton.gameObject.SetActiveEx(true);
                m_buyCount_Text.gameObject.SetActiveEx(true);
                // Shows the count already bought today out of the daily limit: buyLimit 10 with
                // remain 7 reads 3/10.
                m_canBuy_Text.text = string.Format("每日限购{0}/{1}个", info.buyLimit-info.remain,info.buyLimit);
            }
            

            // Rows are built only while the content is empty, so a repeated InitView does not
            // duplicate items or target entries, and the progress bar is only set on that first
            // build.
            if (m_shopItemContent_RectTransform.childCount <= 0)
            {
                for (int i = 0; i < info.items.Count; i++)
                {
                    var item = UnityEngine.Object.Instantiate(m_shopItem_GameObject, m_shopItemContent_RectTransform);
                    UIRuntimeComponents UIRuntimeComponents = item.GetComponent<UIRuntimeComponents>();
                    UIRuntimeComponents.Reset();
                    Image itemIcon = UIRuntimeComponents.CurrentObject() as Image;
                    Text itemCount = UIRuntimeComponents.CurrentObject() as Text;
                    Text itemName = UIRuntimeComponents.CurrentObject() as Text;
                    GameObject plSign = UIRuntimeComponents.CurrentObject() as GameObject;
                    var item1 = info.items[i];
                    GameCommon.LoadImageByItemId(itemIcon, "item", item1.itemId, "imagePath");
                    itemCount.text = GameCommon.ConvertLongNum2DisplayStr(info.items[i].count);
                    GameCommon.SetTextByItemId(itemName, "item", new string[] { item1.itemId, "name" });
                    // plSign is shown on every item row except the first.
                    plSign.SetActiveEx(i>0);
                    item.SetActiveEx(true);
                }
                // target.now is treated as a percent; multiplying by 1.0f makes the division
                // floating point, so 45 gives a fill of 0.45 instead of the integer result 0.
                m_progressImg_Image.fillAmount = target.now*1.0f/100;
                m_progressTxt_Text.text = string.Format("{0}%", target.now);
                for (int i = 0; i < target.info.Count; i++)
                {
                    var item = UnityEngine.Object.Instantiate(m_duijuItem_GameObject, m_duijuCountent_RectTransform);
                    UIRuntimeComponents UIRuntimeComponents = item.GetComponent<UIRuntimeComponents>();
                    UIRuntimeComponents.Reset();
                    DDZMirrorImage Img_Icon = UIRuntimeComponents.CurrentObject() as DDZMirrorImage;
                    Text Img_Text = UIRuntimeComponents.CurrentObject() as Text;
                    Text text_name = UIRuntimeComponents.CurrentObject() as Text;
                    var item1 = target.info[i];
                    string ImgPath = "";
                    // The first three entries use images 1, 2 and 3 in order, and every later
                    // entry reuses image 3.
                    if (i <= 2)
                    {
                        ImgPath = string.Format("Extend/Minigame/ZhouNianDaFuWeng/Atlas/buy/lion_img_buy_percentage{0}.png", i + 1);
                    }
                    else
                    {
                        ImgPath = "Extend/Minigame/ZhouNianDaFuWeng/Atlas/buy/lion_img_buy_percentage3.png";
                    }
                    GameCommon.LoadImage(Img_Icon, ImgPath,ImageSizeType.None);
                    Img_Text.text = string.Format("+{0}%", item1.percent);
                    text_name.text = item1.name;
                    item.SetActiveEx(true);
                }
            }
            // Resets the purchase counter used by RefreshUI, so counting starts from the remain
            // value read at this point.
            curBuyCount = 0;
        }
        /// <summary>
        /// Virtual so a derived view can read product, target and gap data from another source
        /// while keeping the same layout logic.
        /// </summary>
        protected virtual CommonBuyProductInfo GetProductInfo()
        {
            return UIFishChallengeMgr.Instance.buyTicketProductInfo.product;
        }
        protected virtual CommonBuyTargetInfo GetTargetInfo()
        {
            return UIFishChallengeMgr.Instance.buyTicketProductInfo.target;
        }
        protected virtual int GetNotEnoughNum()
        {
            return UIFishChallengeMgr.Instance.fishTicketStoreGap;
        }
        /// <summary>
        /// Runs on each pay-success event. Buying 2 with buyLimit 10 and remain 7 gives curBuyCount
        /// 2 and the text 5/10, and a second purchase of 1 raises it to 6/10.
        /// </summary>
        public virtual void RefreshUI()
        {
            var info = GetProductInfo();
            curBuyCount += (int)m_buySlider_Slider.value;
            m_canBuy_Text.text = string.Format("每日限购{0}/{1}个", info.buyLimit - info.remain + curBuyCount, info.buyLimit);
        }

        private void RefreshBuyInfo(int count)
        {
            var product = GetProductInfo();
            // Price is the quantity times the unit cost, for example 3 at 20 each shows 60; the
            // grey button's text is kept identical.
            m_priceTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(count * product.cost.count);
            m_priceTxtGray_Text.text = m_priceTxt_Text.text;
            // Setting the value fires onValueChanged only when it changes, so the listener's call
            // back into this method with the same count stops there.
            m_buySlider_Slider.value = count;
            Image sub = m_subBtn_MButton.gameObject.GetComponent<Image>();
            if (count <= 1)
            {
                ImageEx.SetGray(sub, true);
            }
            else
            {
                ImageEx.SetGray(sub, false);
            }
            // The add button is greyed at the same bounds the add handler checks.
            Image addBtn = m_addBtn_MButton.gameObject.GetComponent<Image>();
            // Add is greyed at today's remaining count or the slider maximum, the same bounds the add handler checks.
            if (count >= product.remain || count >= m_buySlider_Slider.maxValue)
            {
                ImageEx.SetGray(addBtn, true);
            }
            else
            {
                ImageEx.SetGray(addBtn, false);
            }
            m_buyCount_Text.text = count.ToString();
        }
        //------------------------------刷新UI-----------结束

        /// <summary>
        /// 按钮点击，事件跟踪
        /// </summary>
        protected virtual void ClickEventTrace()
        {
            // Sends a fixed analytics event on every buy click; it is virtual so a derived view
            // can send different parameters.
            string[] param = { "card1", "buy_putong" };
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "dafuweng_btn", param);
        }
        //---------------------------------------UI行为--------------开始
        /// <summary>
        /// 点击购买
        /// </summary>
        void OnClickBuy()
        {
            ClickEventTrace();
            int count = (int)m_buySlider_Slider.value;
            CommonBuyProductInfo product = GetProductInfo();
            // Set before the purchase request; HandBuyResult clears it on a non-zero result and
            // CancleChargeing clears it when the user cancels.
            isCharging = true;
            int needDiamond = product.cost.count * count;
            // Enough diamonds buys directly. Otherwise, for example cost 20 times 5 is 100 needed
            // against 80 held, the exchange info string is built, the count is stored in
            // CountBuyProductsMgr, and a payment-method query is sent with the needed and held
            // amounts.
            if (UserData.Instance.diamond >= needDiamond)
            {
                StoreMgr.Instance.BuyProduct("exchange", product.productId, product.cost.count.ToString(), product.name, count.ToString(), "", SKProductType.XYNormal);
            }
            else
            {
                string productInfo = StoreMgr.Instance.GetExchangeProductInfoStr("exchange", product.productId, product.name, product.cost.count.ToString(), "", "", count.ToString(), "");
                CountBuyProductsMgr.Instance.CountNumber = count;
                StoreMgr.Instance.SendReqStoreQueryPayMethod(needDiamond, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfo);
            }
        }


        void CloseView()
        {
            // Checking that the window is active first makes repeated calls harmless, such as a
            // disconnect arriving after the view was already closed.
            if (DDZUIMgr.Instance.GetWindowActive<UIFishChallengeBuyTicketView>())
            {
                DDZUIMgr.Instance.CloseWindow<UIFishChallengeBuyTicketView>();
            }
        }

        protected virtual void BuySuccess(string proId)
        {
            RefreshUI();
        }

        private void HandBuyResult(string param)
        {
            // Only the part before the first '#' is read. With "0#..." the charging flag stays set
            // and "5#..." clears it; a non-numeric first part makes Int32.Parse throw.
            string result = param.Split('#')[0];

            int nRet = Int32.Parse(result);
            if (nRet != 0)
            {
                isCharging = false;
            }
        }

        private void CancleChargeing()
        {
            isCharging = false;
        }
        bool isCharging = false;

        //--------------------------------------UI行为-------------结束
    }

    /// <summary>
    /// Holds plain public fields with no behaviour of its own.
    /// </summary>
    public class FishData
    {
        public string Id;
        public string Name;
        public int Star;
        public string StarName;
        public string Res;
        public string ResSmall;
    }
}
