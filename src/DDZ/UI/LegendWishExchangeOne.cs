/*
 * Lets the player pick how many units of one exchange-shop product to buy with lucky items, then
 * sends the exchange request. The product comes from LegendWishMgr.curExchangeProductData and the
 * lucky-item balance from legendWishExchangeShopResult. InitUI derives the allowed range
 * [minBuyCount, maxBuyCount] from them. The slider and the add and reduce buttons all move
 * curBuyCount inside that range and end in RefreshBuyInfo. Buying records the lucky-item cost on
 * the manager, sends the request and closes the window, and closing clears curExchangeProductData,
 * so the manager must set it again before the next open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class LegendWishExchangeOne : UIAniBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        public GameObject m_bg_normal_GameObject;
        public Text m_text_progress_Text;
        public Slider m_slider_Slider;
        public GameObject m_img_add_gray_GameObject;
        public GameObject m_img_reduce_gray_GameObject;
        public RectTransform m_node_tips_RectTransform;
        public Text m_text_name_Text;
        public Text m_text_des_Text;
        public RectTransform m_itemSimple_RectTransform;
        public Text m_txt_buy_limit_Text;
        public Image m_bg_buy_nor_Image;
        public Text m_text_price_Text;

        /// <summary>
        /// Values compared with MButton.eventID in OnButtonClick; any other ID falls through the
        /// switch and does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            btn_add = 2,
            btn_reduce = 3,
            btn_buy = 4,
        }
        /// <summary>
        /// Quantity being bought. OnBuyCount, OnClickAdd and OnClickReduce clamp it to
        /// [minBuyCount, maxBuyCount], and InitUI resets it to 1.
        /// </summary>
        int curBuyCount = 1;
        int minBuyCount = 1;
        /// <summary>
        /// Upper bound that InitUI recalculates from the purchase limit and lucky-item balance;
        /// 9999 stays only when the product is unlimited and no shop result exists.
        /// </summary>
        int maxBuyCount = 9999;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Binds the fields by pulling components from UIRuntimeComponents one after another after
        /// Reset, so this call order must match the order the components are listed there; a type
        /// mismatch makes the as-cast give null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_bg_normal_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_text_progress_Text = runtimeComponents.CurrentObject() as Text;
            m_slider_Slider = runtimeComponents.CurrentObject() as Slider;
            m_img_add_gray_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_img_reduce_gray_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_node_tips_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_text_name_Text = runtimeComponents.CurrentObject() as Text;
            m_text_des_Text = runtimeComponents.CurrentObject() as Text;
            m_itemSimple_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_txt_buy_limit_Text = runtimeComponents.CurrentObject() as Text;
            m_bg_buy_nor_Image = runtimeComponents.CurrentObject() as Image;
            m_text_price_Text = runtimeComponents.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Counts down because RemoveButtonListener deletes the current entry from ButtonList
            // during the loop; going backward keeps the remaining indices valid as the list
            // shrinks.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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
                // Listeners are removed before OnButtonClick is added, so registering the same
                // button again ends with one OnButtonClick rather than stacked handlers.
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

        protected override void Awake()
        {
            base.Awake();
            // InitView reads the current product from LegendWishMgr before the buttons are
            // registered; if no product is set, the view is left unfilled.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {

        }
        public void UnRegisterEventHandler()
        {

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
            UnRegisterButton();
            UnRegisterEventHandler();
        }
        public override void OnAddListener()
        {

        }
        public override void OnRemoveListener()
        {

        }

        public override void OnButtonClick(MButton mButton)
        {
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
                case (int)MButtonEventID.btn_add:
                    GameCommon.ColorDebug("fenrovia say btn_add");
                    OnClickAdd();
                    break;
                case (int)MButtonEventID.btn_reduce:
                    GameCommon.ColorDebug("fenrovia say btn_reduce");
                    OnClickReduce();
                    break;
                case (int)MButtonEventID.btn_buy:
                    GameCommon.ColorDebug("fenrovia say btn_buy");
                    OnClickBuy();
                    break;
                case (int)MButtonEventID.btn_close:
                    GameCommon.ColorDebug("fenrovia say btn_close");
                    CloseView();
                    break;
            }
        }
        public void InitView()
        {
            InitUI();
        }
        public void SetView()
        { }
        /// <summary>
        /// Derives the purchasable range and primes the slider. For an unlimited product (buyLimit
        /// -1) with 25 lucky items and needCount 10, maxBuyCount = floor(25/10) = 2. For a limited
        /// product with remain 1, the cap is min(1, 2) = 1. Without a shop result, the cap is 9999
        /// or remain alone.
        /// </summary>
        void InitUI()
        {
            // 获取兑换道具数据
            LegendWishExchangeShopProduct productItemData = MonoSingleton<LegendWishMgr>.Instance.curExchangeProductData;
            if (productItemData == null)
            {
                return;
            }
            // Reset so a reopened window starts from 1 instead of the last chosen quantity.
            curBuyCount = 1;
            // 显示次数UI
            LegendWishExchangeShopResult curExchangeShopResult = MonoSingleton<LegendWishMgr>.Instance.legendWishExchangeShopResult;
            // buyLimit -1 marks a product with no purchase limit, so only the lucky-item balance
            // caps the count and the limit label is blanked.
            if (productItemData.buyLimit == -1)
            {
                if (curExchangeShopResult != null)
                {
                    maxBuyCount = Mathf.FloorToInt(curExchangeShopResult.luckyItemCount / productItemData.needCount);
                }
                else
                {
                    maxBuyCount = 9999;
                }
                m_txt_buy_limit_Text.text = "";
                m_bg_buy_nor_Image.SetGray(false);
            }
            else
            {
                // 剩余数量
                if (curExchangeShopResult != null)
                {
                    maxBuyCount = Mathf.Min(productItemData.remain, Mathf.FloorToInt(curExchangeShopResult.luckyItemCount / productItemData.needCount));
                }
                else
                {
                    maxBuyCount = productItemData.remain;
                }
                m_txt_buy_limit_Text.text = string.Format($"限购：{productItemData.remain}/{productItemData.buyLimit}");
                // The buy background turns gray once nothing remains, e.g. remain 0 with buyLimit
                // 5 shows 0/5 over a gray button.
                if (productItemData.remain <= 0)
                {
                    m_bg_buy_nor_Image.SetGray(true);
                }
                else
                {
                    m_bg_buy_nor_Image.SetGray(false);
                }
            }
            m_bg_normal_GameObject.SetActiveEx(true);
            // The slider bounds mirror the count range so dragging stays inside it, and its value
            // starts at curBuyCount, which is 1 here.
            m_slider_Slider.minValue = minBuyCount;
            m_slider_Slider.maxValue = maxBuyCount;
            m_slider_Slider.value = curBuyCount;
            m_slider_Slider.onValueChanged.AddListener(OnBuyCount);
            RefreshUI();
        }

        void RefreshUI()
        {
            // 道具信息（货币或道具）
            RefreshItem();
            // 购买信息
            RefreshBuyInfo();
        }

        /// <summary>
        /// Fills the reward preview inside m_itemSimple_RectTransform, whose UIRuntimeComponents
        /// must list the background image, icon, count text, name text and gift flag in that order.
        /// </summary>
        void RefreshItem()
        {
            LegendWishExchangeShopProduct productItemData = MonoSingleton<LegendWishMgr>.Instance.curExchangeProductData;
            if (productItemData == null)
            {
                return;
            }
            // 显示道具
            m_itemSimple_RectTransform.gameObject.SetActiveEx(true);
            // 数量
            UIRuntimeComponents itemRunTime = m_itemSimple_RectTransform.GetComponent<UIRuntimeComponents>();
            itemRunTime.Reset();
            Image bg_nor = itemRunTime.CurrentObject() as Image; // 道具icon_bg
            Image icon_prop = itemRunTime.CurrentObject() as Image; // 道具图片
            Text txt_prop_num = itemRunTime.CurrentObject() as Text; // 道具数量
            Text txt_prop_name = itemRunTime.CurrentObject() as Text; // 道具名称
            GameObject gift_flag = itemRunTime.CurrentObject() as GameObject;
            // Shows the reward quantity of a single exchange; it is not multiplied by curBuyCount.
            txt_prop_num.text = GameCommon.ConvertLongNum2DisplayStrNew(productItemData.rewardsCount);
            gift_flag.SetActiveEx(false);
            // 设置预览图片
            GameCommon.LoadImageByItemId(icon_prop, "item", productItemData.rewardsItemId, "imagePath");
            // 设置名称
            GameCommon.SetTextByItemId(txt_prop_name, "item", new string[] { productItemData.rewardsItemId, "name" });
            // 展示道具背景图
            GameCommon.LoadItemQualityBgByItemId(bg_nor, productItemData.rewardsItemId, productItemData.rewardsCount);
        }

        /// <summary>
        /// Slider values are rounded up and then clamped: 2.3 becomes 3, 0.5 becomes 1 and stays at
        /// minBuyCount 1, and anything above maxBuyCount is cut down to it.
        /// </summary>
        void OnBuyCount(float value)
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

        /// <summary>
        /// Raises the count by one, capped at maxBuyCount. Writing the slider value raises
        /// onValueChanged when the value differs, which reruns OnBuyCount with the same number.
        /// </summary>
        void OnClickAdd()
        {
            curBuyCount += 1;
            if (curBuyCount > maxBuyCount)
            {
                curBuyCount = maxBuyCount;
            }
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }

        void OnClickReduce()
        {
            curBuyCount -= 1;
            if (curBuyCount < minBuyCount)
            {
                curBuyCount = minBuyCount;
            }
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }
        /// <summary>
        /// 刷新购买信息（数量、价格）
        /// </summary>
        void RefreshBuyInfo()
        {
            if (MonoSingleton<LegendWishMgr>.Instance.curExchangeProductData == null)
            {
                return;
            }
            // 按钮置灰
            m_img_add_gray_GameObject.SetActiveEx(curBuyCount >= maxBuyCount);
            m_img_reduce_gray_GameObject.SetActiveEx(curBuyCount <= minBuyCount);
            // 数量
            m_text_progress_Text.text = string.Format($"数量：<color=#ffffff>{curBuyCount}</color>");
        }

        /// <summary>
        /// The total lucky-item cost goes on the manager before the request, e.g. 3 units at
        /// needCount 10 stores 30. The request carries the product id and the unit count, and the
        /// close comes last because it clears the product.
        /// </summary>
        void OnClickBuy()
        {
            LegendWishExchangeShopProduct legendWishExchangeShopProduct = MonoSingleton<LegendWishMgr>.Instance.curExchangeProductData;
            if (legendWishExchangeShopProduct == null)
            {
                return;
            }
            MonoSingleton<LegendWishMgr>.Instance.useLuckyCount = curBuyCount * legendWishExchangeShopProduct.needCount;
            MonoSingleton<LegendWishMgr>.Instance.SendReqLegendWishExchangeOne(legendWishExchangeShopProduct.id, curBuyCount);
            CloseView();
        }

        /// <summary>
        /// Clears the selected product first, so RefreshItem, RefreshBuyInfo and OnClickBuy return
        /// early if they run afterwards. The window is closed only when DDZUIMgr reports it active.
        /// </summary>
        void CloseView()
        {
            MonoSingleton<LegendWishMgr>.Instance.curExchangeProductData = null;
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishExchangeOne>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<LegendWishExchangeOne>();
            }
        }
    }
}
