/*
 * Runs a purchase window for one product held by the JiangJiangXQCMgr singleton. Awake first
 * copies the manager's zhandanNotEnough as the starting quantity. It then wires all buttons to
 * OnButtonClick, fills the quantity controls, item list and progress list, and subscribes to the
 * pay-success event. The quantity lives in the slider: dragging it or pressing minus or plus all
 * go through refreshBuyInfo, which recomputes the price and the gray states. Buying calls the
 * store directly when diamond covers the total, or else starts a pay-method query. A pay-success
 * event closes the window and re-requests the manager's base info.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class JianJiangXQCShop : UIBaseView
    {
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
        /// <summary>
        /// Holds the initial purchase quantity copied from the manager in Awake. RefreshItemInfo
        /// clamps it into 1..remain, uses it once, then sets it back to 1.
        /// </summary>
        int zhandanNotEnough = 0;
        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// Reads the seventeen widgets in the fixed order stored on UIRuntimeComponents. Reordering
        /// either side shifts every later field and makes the as-casts yield null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            this.m_shopItem_GameObject = rc.CurrentObject() as GameObject;
            this.m_shopItemContent_RectTransform = rc.CurrentObject() as RectTransform;
            this.m_buyCount_Text = rc.CurrentObject() as Text;
            this.m_buySlider_Slider = rc.CurrentObject() as Slider;
            this.m_subBtn_MButton = rc.CurrentObject() as MButton;
            this.m_addBtn_MButton = rc.CurrentObject() as MButton;
            this.m_buyBtnGray_GameObject = rc.CurrentObject() as GameObject;
            this.m_priceTxtGray_Text = rc.CurrentObject() as Text;
            this.m_buyBtn_MButton = rc.CurrentObject() as MButton;
            this.m_priceTxt_Text = rc.CurrentObject() as Text;
            this.m_canBuy_Text = rc.CurrentObject() as Text;
            this.m_progressImg_Image = rc.CurrentObject() as Image;
            this.m_progressTxt_Text = rc.CurrentObject() as Text;
            this.m_duijuCountent_RectTransform = rc.CurrentObject() as RectTransform;
            this.m_duijuItem_GameObject = rc.CurrentObject() as GameObject;
            this.m_jumpBtn_MButton = rc.CurrentObject() as MButton;
            this.m_closeShopBtn_MButton = rc.CurrentObject() as MButton;
        }

        enum MButtonEventID
        {
            subBtn = 1,
            addBtn = 2,
            buyBtn = 3,
            jumpBtn = 4,
            closeShopBtn = 5,
        }
        List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Each button is visited from the end of the list. Since each one is already
            // contained, AddButtonListener only swaps its listener for OnButtonClick.
            this.ButtonList = rc.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.AddButtonListener(button);
            }
        }
        private void UnRegisterButton()
        {
            // Goes backwards because each RemoveButtonListener call removes the element just
            // visited.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.RemoveButtonListener(button);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加按钮监听事件
        /// </summary>
        /// <param name="mButton">MButton组件</param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (this.ButtonList.Contains(mButton) == false)
                {
                    this.ButtonList.Add(mButton);
                }
                // Clears earlier listeners first, so a repeated registration still gives one
                // OnButtonClick call per click.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听事件
        /// </summary>
        /// <param name="mButton">MButton组件</param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            //注册按钮事件
            zhandanNotEnough = Singleton<JiangJiangXQCMgr>.Instance.zhandanNotEnough;
            RegisterButton();
            RefreshItemInfo();
            // Subscribed after the UI is filled; the matching unregistration runs in OnDestroy.
            RegisterEventHandler();
        }
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, paySuccess);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, paySuccess);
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
            // Resets the manager's value to 0, so a later open that does not set it starts at
            // quantity 1, because 0 clamps to 1.
            Singleton<JiangJiangXQCMgr>.Instance.zhandanNotEnough = 0;
            this.UnRegisterButton();
            this.UnRegisterEventHandler();
        }
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {

        }

        #region 控件逻辑处理方法写在这里
        //刷新数据
        public void RefreshItemInfo()
        {
            // JianJiangItemInfo, product and target are used without null checks, so the manager
            // must hold them before this window is created.
            MonsterProductInfo productInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangItemInfo.product;
            MonsterTargetInfo targetInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangItemInfo.target;

            // With no purchases left, the quantity and buy controls are hidden and the fixed
            // limit-reached message is shown. The gray buy object and its price text are not
            // changed in this branch.
            if (productInfo.remain <= 0) {
                m_subBtn_MButton.gameObject.SetActiveEx(false);
                m_addBtn_MButton.gameObject.SetActiveEx(false);
                m_buySlider_Slider.gameObject.SetActiveEx(false);
                m_buyBtn_MButton.gameObject.SetActiveEx(false);
                m_buyCount_Text.gameObject.SetActiveEx(false);
                m_canBuy_Text.text = "今日已达购买上限";
            }
            else
            {
                // Clamps into 1..remain. With remain 5, a value of 8 becomes 5 and a value of 0
                // becomes 1.
                if (zhandanNotEnough > productInfo.remain)
                {
                    zhandanNotEnough = productInfo.remain;
                }
                if (zhandanNotEnough <= 0)
                {
                    zhandanNotEnough = 1;
                }
                m_buySlider_Slider.minValue = 1;
                m_buySlider_Slider.maxValue = productInfo.remain;
                m_buySlider_Slider.gameObject.SetActiveEx(true);
                // Slider values are cast to int, which drops any fraction. refreshBuyInfo writes
                // the int back to the slider; that raises this event again only if the value
                // changed, so the re-entry stops after one extra pass.
                m_buySlider_Slider.onValueChanged.AddListener((v) => {
                    int v1 = (int)v;
                    refreshBuyInfo(v1);
                });

                refreshBuyInfo(zhandanNotEnough);
                // Reset after use so the carried-in quantity applies only to this first fill.
                zhandanNotEnough = 1;
                m_subBtn_MButton.gameObject.SetActiveEx(true);
                m_addBtn_MButton.gameObject.SetActiveEx(true);
                m_buyBtn_MButton.gameObject.SetActiveEx(true);
                m_buyCount_Text.gameObject.SetActiveEx(true);
                // Shows the amount bought over the limit: buyLimit 10 with remain 3 shows 7 of 10.
                m_canBuy_Text.text = string.Format("每日限购{0}/{1}个", productInfo.buyLimit - productInfo.remain, productInfo.buyLimit);
            }

            // Rows are built only while the container has no children, so a repeated call does not
            // duplicate them. The progress bar and its text are also set only on this first pass.
            if (m_shopItemContent_RectTransform.childCount <= 0) {
                for (int i = 0; i < productInfo.items.Count; i++) {
                    // Each product item clones the shop item template under the content container,
                    // then fills icon, count and name in the template's component order.
                    GameObject itemGo = GameObject.Instantiate(m_shopItem_GameObject, this.m_shopItemContent_RectTransform);
                    UIRuntimeComponents rc = itemGo.GetComponent<UIRuntimeComponents>();
                    rc.Reset();
                    Image imgIcon = rc.CurrentObject() as Image;
                    Text txtNum = rc.CurrentObject() as Text;
                    Text txtName = rc.CurrentObject() as Text;
                    GameObject goLine = rc.CurrentObject() as GameObject;
                    RewardItem info = productInfo.items[i];
                    GameCommon.LoadImageByItemId(imgIcon, "item", info.itemId, "imagePath");
                    txtNum.text = GameCommon.ConvertLongNum2DisplayStr(info.count);
                    GameCommon.SetTextByItemId(txtName, "item", new string[] { info.itemId, "name" });
                    // The separator line is hidden on the first item and shown on every later one.
                    goLine.gameObject.SetActiveEx(i > 0);
                    itemGo.SetActiveEx(true);
                }

                // targetInfo.now is treated as a percentage: 45 gives a fill of 0.45 and the text
                // "45%".
                m_progressImg_Image.fillAmount = targetInfo.now * 1f / 100;
                m_progressTxt_Text.text = string.Format("{0}%", targetInfo.now);

                // Adds one row per target info entry, showing its percent with a plus sign and its
                // name.
                for (int p = 0; p < targetInfo.info.Count; p++) {
                    GameObject itemGo = GameObject.Instantiate(m_duijuItem_GameObject, this.m_duijuCountent_RectTransform);
                    UIRuntimeComponents rc = itemGo.GetComponent<UIRuntimeComponents>();
                    rc.Reset();
                    DDZMirrorImage imgIcon = rc.CurrentObject() as DDZMirrorImage;
                    Text txtNum = rc.CurrentObject() as Text;
                    Text txtNum1 = rc.CurrentObject() as Text;
                    MonsterTargetGetDesc info = targetInfo.info[p];
                    string imgPath = "";
                    // Indices 0, 1 and 2 load images 1 to 3; every later index reuses image 3.
                    if (p <= 2)
                    {
                        imgPath = string.Format("Extend/Minigame/Monster/Atlas/lion_img_buy_percentage{0}.png", p + 1);
                    }
                    else {
                        imgPath = "Extend/Minigame/Monster/Atlas/lion_img_buy_percentage3.png";
                    }
                    GameCommon.LoadImage(imgIcon, imgPath);
                    txtNum.text = string.Format("+{0}%", info.percent);
                    txtNum1.text = info.name;
                    itemGo.SetActiveEx(true);
                }
            }

        }

        void refreshBuyInfo(int count) {
            // Re-reads the product on each call, so price and bounds follow the manager's current
            // data.
            MonsterProductInfo productInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangItemInfo.product;
            // The total price is unit cost times quantity: cost 20 and count 3 show 60. The gray
            // price text copies the same string.
            m_priceTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(productInfo.cost.count * count);
            m_priceTxtGray_Text.text = m_priceTxt_Text.text;
            m_buySlider_Slider.value = count;
            Image subImg = m_subBtn_MButton.gameObject.GetComponent<Image>();
            // Minus is grayed at the lower bound 1, and plus is grayed at the upper bound remain.
            // These match the early returns in OnButtonClick.
            if (count <= 1)
            {
                subImg.SetGray(true);
            }
            else
            {
                subImg.SetGray(false);
            }
            Image addImg = m_addBtn_MButton.gameObject.GetComponent<Image>();
            if (count >= productInfo.remain)
            {
                addImg.SetGray(true);
            }
            else
            {
                addImg.SetGray(false);
            }
            m_buyCount_Text.text = count.ToString();
        }

        /// <summary>
        /// Closes this window, then asks the manager to re-request base info. Any
        /// UI_GIFT_PAY_SUCCESS event reaches this, whatever prodId it carries.
        /// </summary>
        private void paySuccess(string prodId) {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JianJiangXQCShop>();
            Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterBaseInfo();
        }

        #endregion

        #region 按钮回调方法写在这里
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            var varHasBeenClicked = mButton.HasBeenClicked();
            if (varHasBeenClicked)
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.subBtn:
                    {
                        // The slider value is the current quantity. At 1 or below nothing happens;
                        // otherwise one less is applied through refreshBuyInfo, which also moves
                        // the slider.
                        int count = (int)m_buySlider_Slider.value;
                        if (count <= 1) {
                            return;
                        }
                        count--;
                        refreshBuyInfo(count);
                    }
                    break;
                case (int)MButtonEventID.addBtn:
                    {
                        int count = (int)m_buySlider_Slider.value;
                        MonsterProductInfo productInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangItemInfo.product;
                        // Stops at remain, so with remain 5 the quantity never goes past 5.
                        if (count >= productInfo.remain)
                        {
                            return;
                        }
                        count++;
                        refreshBuyInfo(count);
                    }
                    break;
                case (int)MButtonEventID.buyBtn:
                    {
                        MonsterProductInfo productInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangItemInfo.product;
                        int count = (int)m_buySlider_Slider.value;
                        // Unit cost times quantity, compared below against the user's diamond.
                        int zhandanNeedCount = productInfo.cost.count * count;
                        if (UserData.Instance.diamond >= zhandanNeedCount)
                        {
                            // When diamond covers the total, the store receives the unit cost and
                            // the quantity as strings, not the total.
                            MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buyType, productInfo.productId,productInfo.cost.count.ToString(), productInfo.name, count.ToString());
                        }
                        else
                        {
                            // When diamond is short, the quantity is stored on
                            // CountBuyProductsMgr. A pay-method query is then sent with the full
                            // total, the current diamond, the full-pay flag and the exchange info
                            // string.
                            string data = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buyType, productInfo.productId, productInfo.name, productInfo.cost.count.ToString(), null, null, count.ToString());
                            MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = count;
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(productInfo.cost.count * count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", data);
                        }
                    }
                    break;
                case (int)MButtonEventID.jumpBtn:
                    {
                        // The three quick-start calls run in this order before any window is
                        // closed.
                        QuickStartLogicCtrl.Instance.CalculateQuickStartRoom();
                        QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                        QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
                        // Closes the bag window if it is active; otherwise it closes the activity
                        // collection window.
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBagMain>())
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagMain>();
                        else
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityCollectionView>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JianJiangXQCMain>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JianJiangXQCShop>();
                        // Cancels any pending Invoke of showIdeTip on this component before the
                        // scene-change event is sent with "hall".
                        this.CancelInvoke("showIdeTip");
                        EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
                    }
                    break;
                case (int)MButtonEventID.closeShopBtn: {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JianJiangXQCShop>();
                    }
                    break;
            }
        }
        #endregion
    }
}
