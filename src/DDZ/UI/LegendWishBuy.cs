/*
 * Lets the player choose how many units of the current legend-wish product to buy, then starts the
 * purchase. On Awake, InitUI reads the product from LegendWishMgr, works out the count range and
 * the default count, sets up the slider, and fills in the description, reward list and limit text.
 * After that, the add and reduce buttons, the slider callback and RefreshBuyInfo keep curBuyCount,
 * the slider and the price text in step. OnClickBuy sets isCharging to block repeat requests, and
 * the BuyPropSuccess, HandBuyResult and CancleBuyCharging events clear it. Button and event
 * handlers registered in Awake are removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class LegendWishBuy : UIAniBaseView
    {
        #region 控件
        public GameObject m_bg_normal_GameObject; // 普通设置节点
        public RectTransform m_rewards_RectTransform; // 奖励介绍
        public GameObject m_slider_bg_nor_GameObject; // 滑动条背景
        public Text m_text_progress_Text; // 购买数量
        public Slider m_slider_Slider; // 购买数量滑动条
        public GameObject m_img_add_gray_GameObject; // 加一按钮
        public GameObject m_img_reduce_gray_GameObject; // 减一按钮
        public GameObject m_price_GameObject;
        public Text m_text_price_Text; // 购买价格
        public RectTransform m_node_tips_RectTransform; // 提示
        public Text m_text_name_Text; // 名称
        public Text m_text_des_Text; // 描述
        public Text m_text_normal_Text; // 描述
        public RectTransform m_itemSimple_RectTransform; // 通用展示控件
        public Image m_price_icon_Image; // 价格
        public ContentSizeFitter m_node_title_normal_ContentSizeFitter; // 标题
        public Text m_txt_buy_limit_Text; // 限购信息

        public Image m_bg_buy_nor_Image; // 购买按钮背景
        #endregion
        #region 控件与枚举
        private enum MButtonEventID
        {
            btn_close = 1, // 关闭按钮
            btn_add = 2, // 增加
            btn_reduce = 3, // 减少
            btn_buy = 4, // 购买
        }

        /// <summary>
        /// Filled from UIRuntimeComponents in RegisterButton; AddButtonListener can append to it,
        /// and UnRegisterButton empties it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Clamped by the slider callback and the add and reduce handlers; it multiplies the unit
        /// cost for the total price and is the quantity sent with the purchase.
        /// </summary>
        private int curBuyCount = 1; // 当前选择的购买数量
        private int minBuyCount = 1; // 最小购买数量
        /// <summary>
        /// 50 applies only when the product is missing; otherwise InitUI replaces it with the
        /// smaller of the per-purchase limit and the remaining stock.
        /// </summary>
        private int maxBuyCount = 50; // 最大购买数量
        /// <summary>
        /// True while a purchase request is outstanding; OnClickBuy returns early while it is set.
        /// </summary>
        private bool isCharging;
        #endregion

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        #region UI
        public void InitUi()
        {
            // After Reset, CurrentObject hands back the stored objects one by one, so the order of
            // these assignments must match the order in which the objects are stored on
            // UIRuntimeComponents.
            UIRuntimeComponents UIComs = gameObject.GetComponent<UIRuntimeComponents>();
            UIComs.Reset();

            m_bg_normal_GameObject = UIComs.CurrentObject() as GameObject;
            m_rewards_RectTransform = UIComs.CurrentObject() as RectTransform;
            m_slider_bg_nor_GameObject = UIComs.CurrentObject() as GameObject;
            m_text_progress_Text = UIComs.CurrentObject() as Text;
            m_slider_Slider = UIComs.CurrentObject() as Slider;
            m_img_add_gray_GameObject = UIComs.CurrentObject() as GameObject;
            m_img_reduce_gray_GameObject = UIComs.CurrentObject() as GameObject;
            m_price_GameObject = UIComs.CurrentObject() as GameObject;
            m_text_price_Text = UIComs.CurrentObject() as Text;
            m_node_tips_RectTransform = UIComs.CurrentObject() as RectTransform;
            m_text_name_Text = UIComs.CurrentObject() as Text;
            m_text_des_Text = UIComs.CurrentObject() as Text;
            m_text_normal_Text = UIComs.CurrentObject() as Text;
            m_itemSimple_RectTransform = UIComs.CurrentObject() as RectTransform;
            m_price_icon_Image = UIComs.CurrentObject() as Image;
            m_node_title_normal_ContentSizeFitter = UIComs.CurrentObject() as ContentSizeFitter;
            m_txt_buy_limit_Text = UIComs.CurrentObject() as Text;
            m_bg_buy_nor_Image = UIComs.CurrentObject() as Image;
        }
        #endregion
        #region 基础与事件
        private void RegisterButton()
        {
            UIRuntimeComponents UIComs = gameObject.GetComponent<UIRuntimeComponents>();
            // Each button from the component's list is routed to OnButtonClick through
            // AddButtonListener.
            ButtonList = UIComs.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each entry from ButtonList
            // during the loop; a forward index would skip elements.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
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
                // The Contains check keeps a button from being listed twice, and its existing
                // listeners are cleared before OnButtonClick is added.
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);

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
            // InitView runs InitUI, which uses control fields such as m_slider_Slider and
            // m_text_normal_Text, so those must already be assigned when Awake runs.
            InitView();
            RegisterButton();
            // Paired with UnRegisterEventHandler in OnDestroy, so the purchase events stop calling
            // into this view once it is destroyed.
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventCenter.EventEnum.BuyPropSuccess, BuySuccess);// 购买成功
            EventCenter.Instance.Register(EventCenter.EventEnum.HandBuyResult, HandBuyResult);// 支付回调事件
            EventCenter.Instance.Register(EventCenter.EventEnum.CancleBuyCharging, CancleChargeing);// 取消购买支付状态
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventCenter.EventEnum.BuyPropSuccess, BuySuccess); // 购买成功
            EventCenter.Instance.Unregister(EventCenter.EventEnum.HandBuyResult, HandBuyResult);// 支付回调事件
            EventCenter.Instance.Unregister(EventCenter.EventEnum.CancleBuyCharging, CancleChargeing);// 取消购买支付状态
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

        //ButtonEvent
        public override void OnButtonClick(MButton mButton)
        {

            if (mButton == null)
            {
                return;
            }

            // Returns early when HasBeenClicked is true, so such a click reaches none of the
            // handlers below.
            if (mButton.HasBeenClicked()) { return; }

            // eventID is matched against MButtonEventID; an unknown ID falls to default and does
            // nothing.
            int tmpButtonID = mButton.eventID;
            switch (tmpButtonID)
            {
                // 增加
                case (int)MButtonEventID.btn_add:
                    GameCommon.ColorDebug("devuser say btn_add");
                    OnClickAdd();
                    break;
                // 减少
                case (int)MButtonEventID.btn_reduce:
                    GameCommon.ColorDebug("devuser say btn_reduce");
                    OnClickReduce();
                    break;
                // 购买
                case (int)MButtonEventID.btn_buy:
                    GameCommon.ColorDebug("devuser say btn_buy");
                    OnClickBuy();
                    break;
                // 关闭
                case (int)MButtonEventID.btn_close:
                    GameCommon.ColorDebug("devuser say btn_close");
                    CloseView();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region view
        public void InitView()
        {
            InitUI();
        }

        public void SetView()
        {

        }
        #endregion

        #region UI and 事件

        private void InitUI()
        {
            LegendWishInfoResult info = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            // With no wish info, the method returns before the counts, the slider or the texts are
            // set up.
            if (info == null)
                return;
            LegendWishProduct product = info.product;
            if (product == null)
            {
                maxBuyCount = 50;
            }
            else
            {
                // Example: perBuyLimit 10 with remain 3 gives 3; remain 0 gives 0, which also
                // forces curBuyCount to 0 below.
                maxBuyCount = Mathf.Min(product.perBuyLimit, product.remain);
            }

            // If the player holds fewer coin items than usePropCount, the default is the
            // shortfall: needing 5 while holding 2 selects 3, while holding 6 selects the full 5.
            if (info.coinItemCount < MonoSingleton<LegendWishMgr>.Instance.usePropCount)//钱不够，可以购买钱的差价数量
            {
                curBuyCount = MonoSingleton<LegendWishMgr>.Instance.usePropCount - info.coinItemCount;
            }
            else
            {
                curBuyCount = MonoSingleton<LegendWishMgr>.Instance.usePropCount; //钱够了，购买默认数值即可
            }
            // Example: a default of 5 with maxBuyCount 3 becomes 3.
            curBuyCount = Mathf.Min(curBuyCount, maxBuyCount);//限制下数量，不能超过限定值
            // Each initialisation starts with no purchase in flight.
            isCharging = false;

            GameObjectEx.SetActiveEx(m_bg_normal_GameObject, true);
            GameObjectEx.SetActiveEx(m_bg_buy_nor_Image.gameObject, true);

            // 是否从0
            m_text_normal_Text.text = "";
            m_slider_Slider.minValue = minBuyCount;
            m_slider_Slider.maxValue = maxBuyCount;
            m_slider_Slider.value = curBuyCount;
            // From here on, dragging the slider drives curBuyCount through OnBuyCount.
            m_slider_Slider.onValueChanged.AddListener(OnBuyCount);

            RefreshUI();
        }

        private void RefreshUI()
        {
            //购买次数
            LegendWishInfoResult info = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (info == null)
                return;
            LegendWishProduct product = info.product;
            if (product == null)
                return;

            List<LegendWishRewardInfo> products = product.items;

            string desString = "";
            // The description uses only the first two reward items: the first supplies the name
            // and number of days bought, the second the bonus item. Each part is added only when
            // its item name is found in the item config.
            if (products[0] != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemName0, products[0].itemId, "noUnitName"))
            {
                desString = string.Format("购买{0} <color=#ffffff>{1}</color> 天,", itemName0, products[0].count);
            }

            if (products[1] != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemName1, products[1].itemId, "noUnitName"))
            {
                desString += "可获赠 <color=#ffffff>1</color> 个" + itemName1;
            }
            m_text_normal_Text.text = desString;
            // Rebuilds the layout immediately so the text's RectTransform fits the new string in
            // this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_text_normal_Text.GetComponent<RectTransform>());

            // One cloned reward cell is added under m_rewards_RectTransform for each item in the
            // list.
            for (int i = 0; i < products.Count; i++)
            {
                AddReward(products[i]);
            }

            RefreshBuyInfo();

            // With remain at or below 0 the daily-limit-reached message is shown; otherwise remain
            // is shown against buyLimit, e.g. 3/5.
            if (product.remain <= 0)
            {
                m_txt_buy_limit_Text.text = "今日已达购买上限";
            }
            else
            {
                m_txt_buy_limit_Text.text = string.Format("每日限购{0}/{1}个", product.remain, product.buyLimit);
            }

            // The buy button background is grayed under the same remain <= 0 condition; OnClickBuy
            // still handles the click and shows a limit tip.
            if (product.remain <= 0)
            {
                ImageEx.SetGray(m_bg_buy_nor_Image, true);
            }
            else
            {
                ImageEx.SetGray(m_bg_buy_nor_Image, false);
            }
        }

        /// <summary>
        /// 添加奖励
        /// </summary>
        private void AddReward(LegendWishRewardInfo item)
        {
            if (item == null)
            {
                return;
            }
            // m_itemSimple_RectTransform serves as a template: each reward gets its own clone,
            // which is then explicitly activated.
            RectTransform parentSizeBg = Instantiate(m_itemSimple_RectTransform, m_rewards_RectTransform);
            GameObjectEx.SetActiveEx(parentSizeBg.gameObject, true);

            UIRuntimeComponents UIComs = parentSizeBg.GetComponent<UIRuntimeComponents>();
            // As in InitUi, the clone's objects are read in stored order: background, icon, count,
            // name, star.
            UIComs.Reset();

            Image itemBgImg = UIComs.CurrentObject() as Image;
            Image itemIconImage = UIComs.CurrentObject() as Image;
            Text txt_count = UIComs.CurrentObject() as Text;
            Text txt_name = UIComs.CurrentObject() as Text;
            GameObject img_star = UIComs.CurrentObject() as GameObject;

            txt_count.text = string.Format("{0}", item.count);
            // The star marker is shown for that single item ID only.
            GameObjectEx.SetActiveEx(img_star, item.itemId == "item:18203");
            GameCommon.LoadImageByItemId(itemIconImage, "item", item.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetTextByItemId(txt_name, "item", new string[] { item.itemId, "name" });
            GameCommon.LoadItemQualityBgByItemId(itemBgImg, item.itemId, item.count);
        }


        private void OnBuyCount(float value)
        {
            // Slider values are rounded up, then clamped: 2.3 becomes 3, and anything above
            // maxBuyCount becomes maxBuyCount.
            this.curBuyCount = Mathf.CeilToInt(value);
            if (this.curBuyCount < minBuyCount)
                this.curBuyCount = minBuyCount;
            else if (this.curBuyCount > maxBuyCount)
                this.curBuyCount = maxBuyCount;
            RefreshBuyInfo();
        }

        /// <summary>
        /// 数量增减
        /// </summary>
        private void OnClickAdd()
        {
            // At the maximum the click changes nothing and the price is not refreshed.
            if (this.curBuyCount >= maxBuyCount)
                return;
            this.curBuyCount++;
            if (this.curBuyCount > maxBuyCount)
                this.curBuyCount = maxBuyCount;
            // Setting Slider.value raises onValueChanged when the value actually changes, so
            // OnBuyCount also runs and repeats the clamp and refresh.
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }
        private void OnClickReduce()
        {
            if (this.curBuyCount <= 0)
                return;
            this.curBuyCount--;
            // A decrement below minBuyCount is raised back, so a count of 1 stays 1.
            if (this.curBuyCount < minBuyCount)
                this.curBuyCount = minBuyCount;
            m_slider_Slider.value = curBuyCount;
            RefreshBuyInfo();
        }

        /// <summary>
        /// 刷新单价  总价
        /// </summary>
        private void RefreshBuyInfo()
        {
            LegendWishInfoResult info = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (info == null)
                return;
            LegendWishProduct product = info.product;
            if (product == null)
                return;

            //设置单价
            if (this.curBuyCount == 0)
            {
                // A count of 0 happens only when maxBuyCount is 0; it shows the unit cost rather
                // than a total. Otherwise a cost of 20 with count 3 shows the display form of 60.
                m_text_price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(product.cost.count) ?? "";
            }
            else
            {
                m_text_price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(product.cost.count * this.curBuyCount) ?? "";
            }

            // The gray overlays mark the bounds: the add overlay at maxBuyCount, the reduce
            // overlay at minBuyCount.
            GameObjectEx.SetActiveEx(m_img_add_gray_GameObject, this.curBuyCount >= maxBuyCount);
            GameObjectEx.SetActiveEx(m_img_reduce_gray_GameObject, this.curBuyCount <= minBuyCount);
            m_text_progress_Text.text = string.Format("数量：<color=#ffffff>{0}</color>", this.curBuyCount);

            // The price container is rebuilt so its width follows the new price text.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_price_GameObject.GetComponent<RectTransform>());
        }

        /// <summary>
        /// 购买
        /// </summary>
        private void OnClickBuy()
        {

            LegendWishInfoResult info = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (info == null)
                return;
            LegendWishProduct product = info.product;
            if (product == null)
                return;

            // A sold-out product shows a tip naming the daily limit and returns before isCharging
            // is set, so the view stays usable.
            if (product.remain <= 0)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", $"该商品每天限购{product.buyLimit}次", "确定", null);
                return;
            }

            if (isCharging)
                return;
            // Set before any request is sent; cleared only by BuySuccess, a nonzero HandBuyResult
            // code or CancleChargeing.
            isCharging = true;

            // Total in diamonds is the unit cost times the selected count, e.g. 20 × 3 = 60; it is
            // computed as a long.
            long curCost = product.cost.count * curBuyCount;
            // Without enough diamonds, the count is stored on CountBuyProductsMgr and the
            // pay-method query starts with the cost, the current balance and a product
            // description; with enough, the exchange purchase is requested directly.
            if (UserData.Instance.diamond < curCost)
            {
                string desStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(product.buyType, product.productId, product.name, product.cost.count.ToString(), "", "", curBuyCount.ToString(), "");
                MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = curBuyCount;

                // 未选择支付方式就跳到选择支付方式界面，并保存购买信息
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(curCost, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", desStr);
            }
            else
            {
                // 直接调取支付
                MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", product.productId, product.cost.count.ToString(), product.name, curBuyCount.ToString());
            }
        }

        private void CloseView()
        {
            // Closing is requested only while this window is active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishBuy>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<LegendWishBuy>();
            }
        }

        /// <summary>
        /// 处理购买道具成功
        /// </summary>
        /// <param name="proId"></param>
        private void BuySuccess(string proId)
        {
            LegendWishInfoResult info = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (info == null)
                return;
            LegendWishProduct product = info.product;
            if (product == null)
                return;

            // Any purchase success clears isCharging, but only a matching productId re-requests
            // the wish data and closes the view.
            isCharging = false;
            if (product.productId == proId)
            {
                MonoSingleton<LegendWishMgr>.Instance.SendReqLegendWishInfo();  //重新获取购买后的数据
                CloseView();
            }
        }

        /// <summary>
        /// 处理支付回调
        /// </summary>
        /// <param name="param"></param>
        private void HandBuyResult(string param)
        {
            // param is '#'-separated with the result code first; a nonzero code ends the wait,
            // while 0 leaves isCharging set until BuySuccess arrives.
            int payCode = int.Parse(param.Split('#')[0]);
            if (payCode != 0)
            {
                isCharging = false;
            }
        }

        private void CancleChargeing()
        {
            isCharging = false; // 取消购买支付状态
        }
        #endregion
    }
}
