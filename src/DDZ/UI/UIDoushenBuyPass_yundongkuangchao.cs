/*
 * Shows a two-option purchase popup: the left side sells the unlock product, and the right side
 * sells either the advanced-unlock product (unlock state 0) or the upgrade product (any other
 * state). On Awake each side is filled from product info cached in DoushenMgr. If nothing is
 * cached, it requests the info and waits for UI_DOUSHEN_GETPRODUCTINFO, whose handler matches the
 * product id and fills that side. Pay buttons buy whichever product info is held, and a
 * UI_DOUSHEN_BUYPRODUCT event either closes the window (state 2) or rebuilds the right side. When
 * opened with null data, a coroutine restyles the window into a pop mode and, once both products
 * are known, hands their prices to the gift recommendation tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Coffee.UIExtensions;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// Popup view whose two product slots are filled in one of two ways: directly from cached info,
    /// or later by the product-info event handler.
    /// </summary>
    public class UIDoushenBuyPass_yundongkuangchao : UIBaseView
    {
        /// <summary>
        /// InitUi reassigns every reference below in this same order from successive CurrentObject
        /// calls after Reset, so reordering these fields or the prefab's component list shifts each
        /// later assignment.
        /// </summary>
        public RectTransform m_left_RectTransform;
        public RectTransform m_right_RectTransform;
        public RectTransform m_itemPanel1_RectTransform;
        public Text m_leftDiamond_Text;
        public Text m_leftCoin_Text;
        public Text m_leftXingdou_Text;
        public Image m_payBtn1_Image;
        public Text m_price1_Text;
        public MText m_oldPrice1_MText;
        public Text m_tipsTxt1_Text;
        public RectTransform m_itemPanel2_RectTransform;
        public Text m_rightDiamond_Text;
        public Text m_rightCoin_Text;
        public Text m_rightXingdou_Text;
        public Image m_payBtn2_Image;
        public Text m_price2_Text;
        public MText m_oldPrice2_MText;
        public Text m_tipsTxt2_Text;
        public GameObject m_item1_GameObject;
        public GameObject m_item2_GameObject;
        public GameObject m_closeBtn3_GameObject;
        public RectTransform m_0_RectTransform;
        public RectTransform m_BG_black_RectTransform;
        public GameObject m_Image_GameObject;
        public GameObject m_closeBtn2_GameObject;
        public GameObject m_payBtn1_grey_GameObject;
        /// <summary>
        /// RegisterButton replaces this with the list from UIRuntimeComponents; UnRegisterButton
        /// empties it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Null until the product is cached or arrives through GetProductInfo; while null, buyFunc
        /// ignores the pay click and CheckPopMode keeps waiting.
        /// </summary>
        private CommonProductInfo leftProductInfo;
        private CommonProductInfo rightProductInfo;
        /// <summary>
        /// Ids that GetProductInfo compares against incoming info; initRight changes rightProductId
        /// according to the unlock state.
        /// </summary>
        private string leftProductId = "";
        private string rightProductId = "";


        /// <summary>
        /// 按钮类型
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// These values are compared with MButton.eventID in OnButtonClick, so they must match
            /// the ids set on the prefab's buttons.
            /// </summary>
            _closeBtn2 = 1,
            _closeBtn3 = 2,
            _payBtn1 = 3,
            _payBtn2 = 4,
        }

        /// <summary>
        /// 界面预制体初始化时的相关操作
        /// </summary>
        public override void initView()
        {
            base.initView();
            // Binds all component references; the show methods dereference them, so they need this
            // to have run first.
            InitUi();
        }

        /// <summary>
        /// 初始化所有UI组件
        /// </summary>
        public void InitUi()
        {
            // Reset rewinds the component list so the CurrentObject reads below start from its
            // first entry.
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mComponents.Reset();
            this.m_left_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_right_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_itemPanel1_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_leftDiamond_Text = mComponents.CurrentObject() as Text;
            this.m_leftCoin_Text = mComponents.CurrentObject() as Text;
            this.m_leftXingdou_Text = mComponents.CurrentObject() as Text;
            this.m_payBtn1_Image = mComponents.CurrentObject() as Image;
            this.m_price1_Text = mComponents.CurrentObject() as Text;
            this.m_oldPrice1_MText = mComponents.CurrentObject() as MText;
            this.m_tipsTxt1_Text = mComponents.CurrentObject() as Text;
            this.m_itemPanel2_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_rightDiamond_Text = mComponents.CurrentObject() as Text;
            this.m_rightCoin_Text = mComponents.CurrentObject() as Text;
            this.m_rightXingdou_Text = mComponents.CurrentObject() as Text;
            this.m_payBtn2_Image = mComponents.CurrentObject() as Image;
            this.m_price2_Text = mComponents.CurrentObject() as Text;
            this.m_oldPrice2_MText = mComponents.CurrentObject() as MText;
            this.m_tipsTxt2_Text = mComponents.CurrentObject() as Text;
            this.m_item1_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_item2_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_closeBtn3_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_0_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_BG_black_RectTransform = mComponents.CurrentObject() as RectTransform;
            this.m_Image_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_closeBtn2_GameObject = mComponents.CurrentObject() as GameObject;
            this.m_payBtn1_grey_GameObject = mComponents.CurrentObject() as GameObject;
        }
        /// <summary>
        /// 注册按钮事件
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mComponents.ButtonList;
            // AddButtonListener only adds buttons not already listed, so walking this list does
            // not change its length.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 取消注册按钮事件
        /// </summary>
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each entry from this same list;
            // going forwards would skip elements.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        /// <summary>
        /// 增加按钮事件监听
        /// </summary>
        /// <param name="mButton">按钮</param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means registering the same button twice still leaves exactly one
                // OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="mButton">按钮</param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }
        /// <summary>
        /// Fills both product sides, subscribes to product-info and purchase events, then wires the
        /// buttons.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterEventHandler();
            RegisterButton();
            
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public void InitView()
        {
           
            showProduct();
        }

        private void showProduct()
        {
            initLeft();
            initRight();
        }


        private void initLeft()
        {
            // If the info is not cached, only a request is sent here; showLeft runs later from
            // GetProductInfo when the matching id arrives.
            leftProductId = Singleton<DoushenMgr>.Instance.GetDoushenProductId_unlockCost();
            leftProductInfo = Singleton<DoushenMgr>.Instance.GetDoushenProductInfo_unlockCost();
            if (leftProductInfo == null)
            {
                Singleton<DoushenMgr>.Instance.SendReqProductInfo(leftProductId);
            }
            else
            {
                showLeft();
            }


            // Pulses the right pay button's parent between its scale and 1.1 over 0.7 s each way;
            // -1 with Yoyo loops it back and forth forever.
            m_payBtn2_Image.transform.parent.DOScale(new Vector3(1.1f,1.1f,1.1f), 0.7f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
        }

        private void initRight()
        {

            // State 0 offers the advanced-unlock product on the right. Any other state offers the
            // upgrade product and locks the left option.
            if (Singleton<DoushenMgr>.Instance.GetUnlockState() == 0)
            {
                rightProductId = Singleton<DoushenMgr>.Instance.GetDoushenProductId_advancedUnlockCost();
                rightProductInfo = Singleton<DoushenMgr>.Instance.GetDoushenProductInfo_advancedUnlockCost();
            }
            else
            {
                rightProductId = Singleton<DoushenMgr>.Instance.GetDoushenProductId_upgradeCost();
                rightProductInfo = Singleton<DoushenMgr>.Instance.GetDoushenProductInfo_upgradeCost();

                //强制尊享
                m_payBtn1_grey_GameObject.SetActiveEx(true);
                m_payBtn1_Image.GetComponent<MButton>().enabled = false;
                m_payBtn1_Image.transform.DOKill();
                Color color;
                ColorUtility.TryParseHtmlString("#071b3a", out color);
                m_price1_Text.color = color;
                UIGradient uIGradient = m_price1_Text.GetComponent<UIGradient>();
                if (uIGradient != null)
                {
                    uIGradient.enabled = false;
                }

                UIShadow uIShadow = m_price1_Text.GetComponent<UIShadow>();
                if (uIShadow != null)
                {
                    Color color2;
                    ColorUtility.TryParseHtmlString("#a6adc2", out color2);
                    uIShadow.effectColor = color2;
                }

                m_oldPrice1_MText.color = color;
                m_oldPrice1_MText.lineColor = color;
            }
            // Without cached info it requests the product and returns; showRight is then called by
            // GetProductInfo once the reply with rightProductId arrives.
            if (rightProductInfo == null)
            {
                Singleton<DoushenMgr>.Instance.SendReqProductInfo(rightProductId);
                return;
            }
            showRight();

        }

        private void showLeft()
        {
            var popups = Singleton<DoushenMgr>.Instance.GetUnlockRewardsShow();
            // Adds one fresh clone of m_item1 to itemPanel1 for each normal reward; every call
            // adds another full set.
            for (int i = 0; i < popups.normal.Count; i++)
            {
                GameObject newHead = GameObject.Instantiate(m_item1_GameObject);
                newHead.transform.SetParent(m_itemPanel1_RectTransform);
                newHead.transform.localScale = Vector3.one;
                newHead.transform.localPosition = Vector3.zero;
                showItemInfo(newHead.transform, popups.normal[i]);
                newHead.SetActive(true);
            }
            // Prices are written with a 元 suffix, for example a price of 30 shows as 30元.
            m_oldPrice1_MText.text = leftProductInfo.clientParams.originPrice + "元";
            m_price1_Text.text = leftProductInfo.price + "元";
            m_tipsTxt1_Text.text = leftProductInfo.clientParams.tips;

            // Totals over all levels are formatted by ConvertLongNum2DisplayStr and suffixed with
            // the currency names.
            m_leftDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelDiamond_normal()) + "钻石";
            m_leftCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelCoin_normal()) + "金币";
            m_leftXingdou_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelXingDou_normal()) + "星豆";

            // Reports the gift impression with the product id and price once the left side is
            // shown.
            MonoSingleton<GAHelper>.Instance.GAGiftShow("doushen", leftProductInfo.id, leftProductInfo.price);
        }

        private void showRight()
        {
            var popups = Singleton<DoushenMgr>.Instance.GetUnlockRewardsShow();

            // Reuses existing children instead of always cloning, because initRight can run again
            // after a purchase. With 5 rewards and 7 children, children 5 and 6 are hidden; with 8
            // rewards and 6 children, two clones are created.
            int length = CommonTools.MathMax(popups.advance.Count, m_itemPanel2_RectTransform.childCount);
            for (int i = 0; i < length; i++)
            {
                GameObject newHead;
                Transform item;
                // This branch is reached only when i equals childCount, so the new clone is
                // appended last and GetChild(i) below returns it.
                if (i >= m_itemPanel2_RectTransform.childCount)
                {
                    newHead = GameObject.Instantiate(m_item2_GameObject);
                    newHead.transform.SetParent(m_itemPanel2_RectTransform);
                    newHead.transform.localScale = Vector3.one;
                    newHead.transform.localPosition = Vector3.zero;
                }
                item = m_itemPanel2_RectTransform.GetChild(i);
                if (i < popups.advance.Count)
                {
                    showItemInfo(item, popups.advance[i]);
                    item.gameObject.SetActive( true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            // Same price, tip and total layout as the left side, using the advanced totals.
            m_oldPrice2_MText.text = rightProductInfo.clientParams.originPrice + "元";
            m_price2_Text.text = rightProductInfo.price + "元";
            m_tipsTxt2_Text.text = rightProductInfo.clientParams.tips;

            m_rightDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelDiamond_advanced()) + "钻石";
            m_rightCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelCoin_advanced()) + "金币";
            m_rightXingdou_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelXingDou_advanced()) + "星豆";

            MonoSingleton<GAHelper>.Instance.GAGiftShow("doushen", rightProductInfo.id, rightProductInfo.price);
        }


        /// <summary>
        /// Fills one reward item from its UIRuntimeComponents, read in order as icon, count text
        /// and description text.
        /// </summary>
        void showItemInfo(Transform item, DoushenPopupsInfo info)
        {
            UIRuntimeComponents itemMComponents = item.GetComponent<UIRuntimeComponents>();
            itemMComponents.Reset();
            Image img_Icon = itemMComponents.CurrentObject() as Image; //道具图片
            Text txt_Count = itemMComponents.CurrentObject() as Text;
            Text txt_Desc = itemMComponents.CurrentObject() as Text;

            GameCommon.SetItemCountByItemId(txt_Count, info.itemId, info.count);
           

            GameCommon.LoadImageByItemId(img_Icon, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);

            string itemName;
            // If the item name is not found in the config, the description is left untouched; on
            // reused right-side items this keeps the previous text.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName, info.itemId, "name"))
            {
                // These two ids show the formatted count before the name, for example the count
                // plus the item name.
                if (info.itemId == "item:1311" || info.itemId == "user:chip")
                {
                    txt_Desc.text =  GameCommon.ConvertLongNum2DisplayStr(info.count) + itemName;
                    return;
                }
                string desc;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out desc, info.itemId, "desc"))
                {
                    // Descriptions containing 表情 are shown in full instead of the item name.
                    if (desc.Contains("表情"))
                    {
                        txt_Desc.text = desc;
                        return;
                    }
                }

                txt_Desc.text = itemName;
            }
        }
        /// <summary>
        /// 注册事件处理函数
        /// </summary>
        public void RegisterEventHandler()
        {
            // Both handlers are removed again in OnDestroy through UnRegisterEventHandler.
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GETPRODUCTINFO, GetProductInfo);
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);

        }
        /// <summary>
        /// 取消事件处理函数
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GETPRODUCTINFO, GetProductInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);

        }

        /// <summary>
        /// Null buttons are ignored. The base handler runs first, and a click that HasBeenClicked
        /// reports is dropped before dispatch.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int buttonEventID = mButton.eventID;
            switch (buttonEventID)
            {
                case (int)MButtonEventID._payBtn1:
                    // Passing null, which happens before the product info arrives, makes buyFunc
                    // do nothing.
                    buyFunc(leftProductInfo);
                    break;
                case (int)MButtonEventID._payBtn2:
                    buyFunc(rightProductInfo);
                    break;
                // Both close buttons take the same path; closeBtn3 is the one shown in pop mode.
                case (int)MButtonEventID._closeBtn2:
                    CloseView();
                    break;
                case (int)MButtonEventID._closeBtn3:
                    CloseView();
                    break;

            }
        }

        /// <summary>
        /// Checks the left id first, so if both ids were equal only the left side would be updated.
        /// Info matching neither id is ignored.
        /// </summary>
        void GetProductInfo(System.Object ob)
        {
            CommonProductInfo info = ob as CommonProductInfo;
            if (info.id == leftProductId)
            {
                this.leftProductInfo = info;
                showLeft();
                return;
            }
            if (info.id == rightProductId)
            {
                this.rightProductInfo = info;
                showRight();
                return;
            }

        }

        void buyFunc(CommonProductInfo info)
        {
             if (info != null)
             {
                // Starts the store purchase with the product's buy type, id, price and name, then
                // reports the charge click.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price, info.name, "1", "", SKProductType.XYNormal);
                 MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("doushen", info.id, info.price);
             }
        }

        

        /// <summary>
        /// After a purchase, state 2 closes the window. Otherwise initRight reruns, which for
        /// example moves a state-0 window onto the upgrade product and locks the left option.
        /// </summary>
        void BuyProduct()
        {
            if (Singleton<DoushenMgr>.Instance.GetUnlockState() == 2)
            {
                CloseView();
            }
            else
            {
                initRight();
            }

          
        }
        void CloseView()
        {
            // Stops tweens on both pay button images before the window is closed.
            m_payBtn1_Image.transform.DOKill();
            m_payBtn2_Image.transform.DOKill();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenBuyPass_yundongkuangchao>();
             // Notifies listeners that a pushed window has closed.
             EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);

        }

      


        public override void ShowViewByData(object data)
        {
            base.ShowViewByData(data);

            // Null data marks a passive pop, which switches the layout through the coroutine.
            if (data == null)
            {
                //被动触发
                this.StartCoroutine(CheckPopMode());
            }

        }

        /// <summary>
        /// Waits one frame, then restyles the window for pop mode, waits for both products and
        /// shows the gift tip.
        /// </summary>
        public IEnumerator CheckPopMode()
        {
            yield return null;

            m_closeBtn2_GameObject.SetActive(false);

            // Hides every child of m_0 except the black background.
            for (int i = 0; i < m_0_RectTransform.childCount; i++)
            {
                if (m_0_RectTransform.GetChild(i) != m_BG_black_RectTransform)
                {
                    m_0_RectTransform.GetChild(i).gameObject.SetActive(false);
                }
            }

            CanvasGroup canvasGroup = m_BG_black_RectTransform.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                // Removing the CanvasGroup stops it from affecting the background; Destroy takes
                // effect at the end of the frame.
                GameObject.Destroy(canvasGroup);
            }
            Image image = m_BG_black_RectTransform.GetComponent<Image>();
            image.sprite = null;
            // Clears the sprite and makes the background plain black at 95% opacity.
            image.color = new Color(0, 0, 0, 0.95f);

            m_Image_GameObject.SetActive(false);

            // Shifts both panels 130 units to the right in local space. Each run of this coroutine
            // adds another 130.
            m_left_RectTransform.localPosition = new Vector3(m_left_RectTransform.localPosition.x + 130, m_left_RectTransform.localPosition.y, m_left_RectTransform.localPosition.z);
            m_right_RectTransform.localPosition = new Vector3(m_right_RectTransform.localPosition.x + 130, m_right_RectTransform.localPosition.y, m_right_RectTransform.localPosition.z);


            m_closeBtn3_GameObject.SetActive(true);

            int indexCount = 0;
            // Polls once per frame. Since the counter is compared before it increments, the loop
            // gives up after about 3600 frames (about a minute at 60 fps), and then no gift tip is
            // shown.
            while (this.leftProductInfo == null || this.rightProductInfo == null)
            {
                if (indexCount++ > 3600)
                {
                    yield break;
                }
                yield return null;
            }
            List<int> popInfo = null;
            if (this.leftProductInfo != null && this.rightProductInfo != null)
            {
                popInfo = new List<int>();
                // Prices must be integer strings for int.Parse; a value such as 6.5 throws and
                // ends the coroutine before the tip is shown.
                popInfo.Add(int.Parse(this.leftProductInfo.price));
                popInfo.Add(int.Parse(this.rightProductInfo.price));
            }


            // Anchors the tip on the panels' parent and passes the prices in left, right order.
            Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_left_RectTransform.transform.parent, popInfo, GiftType.DouShen);



        }
    }
}
