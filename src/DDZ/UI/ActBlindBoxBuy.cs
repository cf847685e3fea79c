/*
 * Runs the purchase dialog for a blind-box activity. It binds its widgets, reads the current box
 * from ActBlindBoxMgr and requests product details, then lets the player pick a quantity with a
 * slider or the add and reduce buttons before buying. Every input path clamps the quantity in
 * curBuyCount to minBuyCount..maxBuyCount and then calls RefreshBuyInfo, which rescales prices and
 * reward counts and updates the button states. Awake registers the EventCenter handlers that bring
 * in product data and purchase results, and OnDestroy removes them. A purchase sets isCharging,
 * which blocks repeat buys until a success, a failed result or an HTTP failure message clears it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ActBlindBoxBuy : UIAniBaseView
    {
        // 控件绑定
        public GameObject m_bg_normal_GameObject;
        public GameObject m_bg_special_GameObject;
        public RectTransform m_rewards_RectTransform;
        public GameObject m_slider_bg_sp_GameObject;
        public GameObject m_slider_bg_nor_GameObject;
        public Text m_text_progress_Text;

        public Slider m_slider_Slider;
        public GameObject m_img_add_gray_GameObject;
        public GameObject m_img_reduce_gray_GameObject;
        public GameObject m_bg_buy_nor_GameObject;
        public GameObject m_bg_buy_sp_GameObject;
        public GameObject m_ori_price_GameObject;
        public GameObject m_price_GameObject;
        public Text m_text_ori_price_Text;
        public Text m_text_price_Text;
        public RectTransform m_node_tips_RectTransform;


        public Text m_text_name_Text;
        public Text m_text_des_Text;
        public Text m_text_special_Text;
        public Text m_text_normal_Text;
        public RectTransform m_itemSimple_RectTransform;
        public Image m_ori_icon_Image;
        public Image m_price_icon_Image;
        public ContentSizeFitter m_node_title_special_ContentSizeFitter;
        public ContentSizeFitter m_node_title_normal_ContentSizeFitter;

        // 自定义类字段
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Values must match the eventID set on each MButton, because OnButtonClick switches on
        /// them; an ID with no case here is ignored.
        /// </summary>
        enum MButtonEventID
        {  // 按钮的点击事件ID
            btn_close = 1,
            btn_add = 2,
            btn_reduce = 3,
            btn_buy = 4,
        }
        /// <summary>
        /// Quantity the player has chosen; every handler clamps it to the range
        /// minBuyCount..maxBuyCount before prices are shown or a purchase is sent.
        /// </summary>
        private int curBuyCount = 1;
        private int minBuyCount = 1;
        /// <summary>
        /// Overwritten in InitUI as 15 minus the number of boxes already opened, e.g. 4 opened
        /// entries leave a maximum of 11.
        /// </summary>
        private int maxBuyCount = 15;
        /// <summary>
        /// True from the moment OnClickBuy starts a purchase until BuySuccess, a non-zero
        /// HandBuyResult code or CancleChargeing resets it; while it is set, further buy clicks do
        /// nothing.
        /// </summary>
        private bool isCharging = false;
        /// <summary>
        /// One closure per reward row built in AddReward; RefreshBuyInfo runs them all so that each
        /// row's count follows the current quantity.
        /// </summary>
        private List<Action> rewardCountRefreshers = new List<Action>();
        #region 自定义类
        /// <summary>
        /// Widget fields are bound here through InitUi, which is separate from InitUI; InitUI loads
        /// activity data when Awake runs.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // After Reset, CurrentObject appears to hand out the component's stored references in
            // sequence, so the assignment order below must match the stored order; a reference of
            // the wrong type becomes null through the as cast.
            UIRuntimeComponents uiRTComponent = gameObject.GetComponent<UIRuntimeComponents>();
            uiRTComponent.Reset();

            m_bg_normal_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_bg_special_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_rewards_RectTransform = uiRTComponent.CurrentObject() as RectTransform;
            m_slider_bg_sp_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_slider_bg_nor_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_text_progress_Text = uiRTComponent.CurrentObject() as Text;

            m_slider_Slider = uiRTComponent.CurrentObject() as Slider;
            m_img_add_gray_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_img_reduce_gray_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_bg_buy_nor_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_bg_buy_sp_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_ori_price_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_price_GameObject = uiRTComponent.CurrentObject() as GameObject;
            m_text_ori_price_Text = uiRTComponent.CurrentObject() as Text;
            m_text_price_Text = uiRTComponent.CurrentObject() as Text;
            m_node_tips_RectTransform = uiRTComponent.CurrentObject() as RectTransform;


            m_text_name_Text = uiRTComponent.CurrentObject() as Text;
            m_text_des_Text = uiRTComponent.CurrentObject() as Text;
            m_text_special_Text = uiRTComponent.CurrentObject() as Text;
            m_text_normal_Text = uiRTComponent.CurrentObject() as Text;
            m_itemSimple_RectTransform = uiRTComponent.CurrentObject() as RectTransform;
            m_ori_icon_Image = uiRTComponent.CurrentObject() as Image;
            m_price_icon_Image = uiRTComponent.CurrentObject() as Image;
            m_node_title_special_ContentSizeFitter = uiRTComponent.CurrentObject() as ContentSizeFitter;
            m_node_title_normal_ContentSizeFitter = uiRTComponent.CurrentObject() as ContentSizeFitter;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents uiRTComponent = gameObject.GetComponent<UIRuntimeComponents>();
            // The component's list is adopted as this view's list, so AddButtonListener finds each
            // button already present and only rebinds its click handler.
            ButtonList = uiRTComponent.ButtonList;
            for (int i = (ButtonList.Count - 1); i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = (ButtonList.Count - 1); i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Existing listeners are removed before OnButtonClick is added, so calling this again for
        /// the same button does not add the handler a second time.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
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
        /// InitView loads data and starts the product request, then buttons and message handlers
        /// are wired; OnDestroy undoes the last two steps.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            //绑定按钮
            RegisterButton();
            //注册事件
            RegisterEventHandler();
        }
        /// <summary>
        /// EVT_RES_TRUNTABLE_CONFIG triggers RefreshUI, which reads the blind-box product result;
        /// the other three messages finish or cancel a pending purchase.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(MESSAGE_TYPE.EVT_RES_TRUNTABLE_CONFIG, RefreshUI);
            EventCenter.Instance.Register(MESSAGE_TYPE.RSP_INGAME_BUY_PRODUCT, BuySuccess);
            EventCenter.Instance.Register(MESSAGE_TYPE.NTC_PAY_SYSTEM, HandBuyResult);
            EventCenter.Instance.Register(MESSAGE_TYPE.NEW_ID_Http_FAILURE, CancleChargeing);
            
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(MESSAGE_TYPE.EVT_RES_TRUNTABLE_CONFIG, RefreshUI);
            EventCenter.Instance.Unregister(MESSAGE_TYPE.RSP_INGAME_BUY_PRODUCT, BuySuccess);
            EventCenter.Instance.Unregister(MESSAGE_TYPE.NTC_PAY_SYSTEM, HandBuyResult);
            EventCenter.Instance.Unregister(MESSAGE_TYPE.NEW_ID_Http_FAILURE, CancleChargeing);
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
            //解除按钮绑定
            UnRegisterButton();

            //移除注册的事件
            UnRegisterEventHandler();
        }

        #endregion

        #region 生命周期
        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }
        //注册按钮的点击监听事件
        public override void OnButtonClick(MButton mButton)
        {
            //为空不响应
            if (mButton == null) return;
            //已经点击确定不响应
            if (mButton.HasBeenClicked()) return;

            // eventID maps to MButtonEventID; an ID that matches no case falls through the switch
            // with no effect.
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID.btn_add:
                    {
                        GameCommon.ColorDebug("fenrovia say btn_add");
                        OnClickAdd();
                        break;
                    }
                case (int)MButtonEventID.btn_reduce:
                    {
                        GameCommon.ColorDebug("fenrovia say btn_reduce");
                        OnClickReduce();
                        break;
                    }
                case (int)MButtonEventID.btn_buy:
                    {
                        GameCommon.ColorDebug("fenrovia say btn_buy");
                        OnClickBuy();
                        break;
                    }
                case (int)MButtonEventID.btn_close:
                    {
                        GameCommon.ColorDebug("fenrovia say btn_close");
                        CloseView();
                        break;
                    }
            }
        }

        #endregion

        #region 生命周期 页面表现
        public void InitView()
        {
            InitUI();
        }
        public void SetView()
        {

        }

        /// <summary>
        /// Resets the quantity state from the current box. With no box info it returns early, which
        /// keeps the defaults of 1..15 and sends no product request.
        /// </summary>
        private void InitUI()
        {
            BlindBoxInfoResult blindBoxInfoResult = ActBlindBoxMgr.Instance.blindBoxInfoResult;
            if (blindBoxInfoResult == null) { return; }
            curBuyCount = 1;
            maxBuyCount = (15 - blindBoxInfoResult.openIndex.Count);
            isCharging = false;
            // One background of each pair is shown when the type is "legend" or "supreme"; any
            // other type hides both.
            m_bg_normal_GameObject.SetActiveEx(blindBoxInfoResult.blindBoxType == "legend");
            m_bg_special_GameObject.SetActiveEx(blindBoxInfoResult.blindBoxType == "supreme");
            m_bg_buy_nor_GameObject.SetActiveEx(blindBoxInfoResult.blindBoxType == "legend");
            m_bg_buy_sp_GameObject.SetActiveEx(blindBoxInfoResult.blindBoxType == "supreme");
            // The description texts are cleared here and filled later by RefreshUI once product
            // info is available.
            m_text_special_Text.text = "";
            m_text_normal_Text.text = "";
            // The slider range matches the clamping bounds, so dragging cannot produce a count
            // outside them; dragging calls OnBuyCount.
            m_slider_Slider.minValue = minBuyCount;
            m_slider_Slider.maxValue = maxBuyCount;
            m_slider_Slider.value = minBuyCount;
            m_slider_Slider.onValueChanged.AddListener(OnBuyCount);

            // Prices and rewards stay empty until RefreshUI runs on EVT_RES_TRUNTABLE_CONFIG and
            // finds blindBoxProductResult filled.
            ActBlindBoxMgr.Instance.SendReqProductInfo(blindBoxInfoResult.productId);
        }
        /// <summary>
        /// Builds the description line and the reward rows from the product's item list, then shows
        /// the prices for the current quantity.
        /// </summary>
        private void RefreshUI()
        {
            CommonProductInfoPackageResult productInfoResult = ActBlindBoxMgr.Instance.blindBoxProductResult;
            if (productInfoResult == null || productInfoResult.product == null) return;
            CommonProductInfo productInfo = productInfoResult.product;
            if (productInfo == null) { return; }
            List<RewardItem> items = productInfo.items;
            string descStr = "";
            // The description uses the first item's configured name and count and, when present,
            // the second item's name. A lookup that fails leaves its part out; if only the second
            // name resolves, the line holds just the gift part.
            if (items.Count > 0 && items[0] != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var str, new string[] { items[0].itemId, "noUnitName" }))
            {
                descStr = string.Format("购买{0}<color=#db6200>{1}</color>天,", str, items[0].count);
            }
            if (items.Count > 1 && items[1] != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var str2, new string[] { items[1].itemId, "noUnitName" }))
            {
                descStr += "可获赠<color=#db6200>1</color>张" + str2;
            }
            // The theme from ActBlindBoxMgr decides which of the two texts receives the
            // description; the layout is rebuilt at once so that its size matches the new text.
            if (ActBlindBoxMgr.Instance.GetBlindBoxThemeType() == "supreme")
            {
                m_text_special_Text.text = descStr;
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_text_special_Text.GetComponent<RectTransform>());
            }
            else if (ActBlindBoxMgr.Instance.GetBlindBoxThemeType() == "legend")
            {
                m_text_normal_Text.text = descStr;
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_text_normal_Text.GetComponent<RectTransform>());
            }
            // Each call appends new rows under m_rewards_RectTransform and registers another
            // refresher for each row.
            for (int i = 0; i < items.Count; i++)
            {
                AddReward(items[i]);
            }
            RefreshBuyInfo();
        }

        /// <summary>
        /// Clones the template row, reads its parts in stored order, and fills in the icon, the
        /// name and a count scaled by the quantity.
        /// </summary>
        private void AddReward(RewardItem item)
        {
            if (item == null) { return; }
            Component itemGo = Instantiate(m_itemSimple_RectTransform, m_rewards_RectTransform);
            itemGo.gameObject.SetActiveEx(true);
            UIRuntimeComponents uiRTComponent = itemGo.GetComponent<UIRuntimeComponents>();
            uiRTComponent.Reset();
            // The first stored reference is not used, so this bare call only advances past it.
            uiRTComponent.CurrentObject();
            Component icon = uiRTComponent.CurrentObject() as Image;
            Component text_count = uiRTComponent.CurrentObject() as Text;
            Component text_desc = uiRTComponent.CurrentObject() as Text;
            GameObject sp = uiRTComponent.CurrentObject() as GameObject;
            // Uses the count at creation time; the stored refresher updates these labels when the
            // count changes later.
            text_count.GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(item.count * curBuyCount);
            Text countText = text_count.GetComponent<Text>();
            // The closure captures item and reads curBuyCount each time it runs, e.g. an item with
            // count 2 shows 6 once the quantity becomes 3.
            rewardCountRefreshers.Add(() => countText.text = GameCommon.ConvertLongNum2DisplayStrNew(item.count * curBuyCount));
            sp.SetActiveEx(item.itemId == "item:18154" || item.itemId == "item:18155");
            GameCommon.LoadImageByItemId(icon.GetComponent<Image>(), "item", item.itemId, "imagePath");
            GameCommon.SetTextByItemId(text_desc.GetComponent<Text>(), "item", new[] { item.itemId, "name" });
        }
        /// <summary>
        /// Slider values round up, e.g. 3.2 becomes 4, and are then clamped to the bounds.
        /// </summary>
        private void OnBuyCount(float value)
        {
            curBuyCount = Mathf.CeilToInt(value);
            if (curBuyCount < minBuyCount)
            {
                curBuyCount = minBuyCount;
            }
            else if (curBuyCount > maxBuyCount)
            {
                curBuyCount = maxBuyCount;
            }
            RefreshBuyInfo();
        }
        private void OnClickAdd()
        {
            curBuyCount++;
            if (curBuyCount > maxBuyCount)
            {
                curBuyCount = maxBuyCount;
            }
            // Setting the slider value also fires onValueChanged when the value actually changes,
            // which runs OnBuyCount with the same count and keeps the slider and the buttons in
            // step.
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }
        private void OnClickReduce()
        {
            curBuyCount--;
            if (curBuyCount < minBuyCount)
            {
                curBuyCount = minBuyCount;
            }
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }
        /// <summary>
        /// Prices scale linearly with quantity: with an origin price of 80 and a cost of 60, a
        /// quantity of 3 shows 240 as the original price and 180 as the price.
        /// </summary>
        private void RefreshBuyInfo()
        {
            CommonProductInfoPackageResult productInfoResult = ActBlindBoxMgr.Instance.blindBoxProductResult;
            if (productInfoResult == null || productInfoResult.product == null) return;
            // originPrice is stored as text and parsed here; a non-numeric value throws from
            // int.Parse.
            m_text_ori_price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(int.Parse(productInfoResult.product.clientParams.originPrice) * curBuyCount);
            m_text_price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(productInfoResult.product.cost.count * curBuyCount);
            // Gray overlays mark the add button at the maximum and the reduce button at the
            // minimum.
            m_img_add_gray_GameObject.SetActiveEx(curBuyCount >= maxBuyCount);
            m_img_reduce_gray_GameObject.SetActiveEx(curBuyCount <= minBuyCount);
            m_text_progress_Text.text = string.Format("数量:<color=#db6200>{0}</color>", curBuyCount);
            foreach (Action refresh in rewardCountRefreshers) { refresh(); }
            // Both price containers are rebuilt so they resize to the new text length right away.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_ori_price_GameObject.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_price_GameObject.GetComponent<RectTransform>());
        }
        /// <summary>
        /// Pays directly in diamonds when the balance covers the whole quantity; otherwise it asks
        /// the store for a payment method and passes the total cost and the current balance.
        /// </summary>
        private void OnClickBuy()
        {
            if (isCharging) { return; }
            CommonProductInfoPackageResult productInfoResult = ActBlindBoxMgr.Instance.blindBoxProductResult;
            if (productInfoResult == null || productInfoResult.product == null) return;
            CommonProductInfo productInfo = productInfoResult.product;
            // The flag is set before either request, so a second click while waiting is ignored.
            isCharging = true;
            // Total cost, e.g. 60 per unit times 3 gives 180, which is compared against the
            // diamond balance.
            int costPrice = productInfo.cost.count * curBuyCount;
            if (UserData.Instance.diamond >= costPrice)
            {
                MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", productInfo.id, productInfo.cost.count.ToString(), productInfo.desc, curBuyCount.ToString(), "", SKProductType.XYNormal);
            }
            else
            {
                string productInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buy_type, productInfo.id, productInfo.desc, productInfo.cost.count.ToString(), "", "", curBuyCount.ToString());
                // On this path the quantity is also stored on CountBuyProductsMgr, next to the
                // product string.
                CountBuyProductsMgr.Instance.CountNumber = curBuyCount;
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(costPrice, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
            }
        }


        /// <summary>
        /// The close event is sent even when the window is already inactive.
        /// </summary>
        private void CloseView()
        {
            if (DDZUIMgr.Instance.GetWindowActive<ActBlindBoxBuy>())
                DDZUIMgr.Instance.CloseWindow<ActBlindBoxBuy>();//关闭当前页面
            EventCenter.Instance.SendEvent(MESSAGE_TYPE.EVT_CLOSE_BLINDBOX_SEND_GIFT);
        }
        /// <summary>
        /// Any product response releases the purchase lock, but only a matching product id credits
        /// the quantity to ActBlindBoxMgr and closes the dialog.
        /// </summary>
        private void BuySuccess(string proId)
        {
            CommonProductInfoPackageResult productInfoResult = ActBlindBoxMgr.Instance.blindBoxProductResult;
            if (productInfoResult == null || productInfoResult.product == null) return;
            isCharging = false;
            if (productInfoResult.product.id == proId)
            {
                ActBlindBoxMgr.Instance.RefreshBlindBoxItemCount(curBuyCount);
                CloseView();
            }
        }

        /// <summary>
        /// The result is a '#'-separated string whose first field is a status code. A non-zero
        /// code, e.g. "1#...", unlocks buying, while 0 leaves the lock for BuySuccess to clear.
        /// </summary>
        private void HandBuyResult(string param)
        {
            if (int.Parse(param.Split('#')[0]) != 0)
            {
                isCharging = false;
            }
        }

        private void CancleChargeing()
        {
            isCharging = false;
        }
        #endregion
    }
}
