/*
 * Shows a purchase popup with two offers. The left column sells DoushenMgr's unlockCost product
 * with the normal-tier rewards. The right column sells the advancedUnlockCost product when the
 * unlock state is 0 and the upgradeCost product otherwise, always with the advanced-tier rewards.
 * Awake builds both columns from DoushenMgr's cached product info; for any product not yet cached
 * it sends a request, and the UI_DOUSHEN_GETPRODUCTINFO reply reaches GetProductInfo, which fills
 * the matching column. Pay buttons pass the stored info to StoreMgr, and the UI_DOUSHEN_BUYPRODUCT
 * event either closes the window or rebuilds the right column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenBuyPass_haiyangdamaoxian : UIBaseView
    {
        /// <summary>
        /// InitUi overwrites these references from the view's UIRuntimeComponents, so values
        /// assigned in the inspector are replaced when initView runs.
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
        public RectTransform m_0_RectTransform;
        public GameObject m_Image_GameObject;
        public RectTransform m_BG_black_RectTransform;
        public GameObject m_closeBtn2_GameObject;
        public GameObject m_closeBtn3_GameObject;
        public GameObject m_payBtn1_grey_GameObject;

        /// <summary>
        /// Holds the buttons this view listens to; RegisterButton replaces it with the component's
        /// ButtonList.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// The product ids are stored apart from the info objects so that GetProductInfo can tell
        /// which column an arriving product belongs to while the info is still null.
        /// </summary>
        private string leftProductId = "";
        private CommonProductInfo leftProductInfo;
        private string rightProductId = "";
        private CommonProductInfo rightProductInfo;
        /// <summary>
        /// These values must match the eventID set on each MButton, because OnButtonClick switches
        /// on them.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn2 = 1,
            _closeBtn3 = 2,
            _payBtn1 = 3,
            _payBtn2 = 4,
        }
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();

            // Each field takes the next object from successive CurrentObject calls after Reset.
            // The order of these assignments is what pairs a field with its object, and it differs
            // from the declaration order above. Moving one line would shift every later field onto
            // the wrong object.
            m_left_RectTransform = rc.CurrentObject() as RectTransform;
            m_right_RectTransform = rc.CurrentObject() as RectTransform;
            m_itemPanel1_RectTransform = rc.CurrentObject() as RectTransform;
            m_leftDiamond_Text = rc.CurrentObject() as Text;
            m_leftCoin_Text = rc.CurrentObject() as Text;
            m_leftXingdou_Text = rc.CurrentObject() as Text;
            m_payBtn1_Image = rc.CurrentObject() as Image;
            m_price1_Text = rc.CurrentObject() as Text;
            m_oldPrice1_MText = rc.CurrentObject() as MText;
            m_tipsTxt1_Text = rc.CurrentObject() as Text;
            m_itemPanel2_RectTransform = rc.CurrentObject() as RectTransform;
            m_rightDiamond_Text = rc.CurrentObject() as Text;
            m_rightCoin_Text = rc.CurrentObject() as Text;
            m_rightXingdou_Text = rc.CurrentObject() as Text;
            m_payBtn2_Image = rc.CurrentObject() as Image;
            m_price2_Text = rc.CurrentObject() as Text;
            m_oldPrice2_MText = rc.CurrentObject() as MText;
            m_tipsTxt2_Text = rc.CurrentObject() as Text;
            m_item1_GameObject = rc.CurrentObject() as GameObject;
            m_item2_GameObject = rc.CurrentObject() as GameObject;
            m_closeBtn3_GameObject = rc.CurrentObject() as GameObject;
            m_0_RectTransform = rc.CurrentObject() as RectTransform;
            m_BG_black_RectTransform = rc.CurrentObject() as RectTransform;
            m_Image_GameObject = rc.CurrentObject() as GameObject;
            m_closeBtn2_GameObject = rc.CurrentObject() as GameObject;
            m_payBtn1_grey_GameObject = rc.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = rc.ButtonList;
            // Runs backwards so that indices stay valid if the list changes during the loop.
            // AddButtonListener appends only buttons that are not already in the list.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks from the end because RemoveButtonListener removes each button from ButtonList
            // inside the loop. With three buttons, a forward loop would remove index 0, move to
            // index 1 and skip the button that had shifted into index 0.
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
            if (mButton == null) { return; }
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            // Clearing the listeners first means that registering the same button twice still
            // leaves a single OnButtonClick handler, so one click starts one purchase.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null) { return; }
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView reads the widget fields, since initRight greys m_payBtn1_Image and
            // recolours m_price1_Text, so InitUi must have filled them first. The event handlers
            // are registered after this first build, and replies that arrive later reach
            // GetProductInfo.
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
            // When the product info is not cached, this only sends the request. The left column
            // stays empty until GetProductInfo receives the reply and calls showLeft.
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
        }

        private void initRight()
        {
            // In unlock state 0 the right column offers the advanced unlock product. In any other
            // state it offers the upgrade product, and the left pay button is greyed out and made
            // unclickable.
            if (Singleton<DoushenMgr>.Instance.GetUnlockState() == 0)
            {
                rightProductId = Singleton<DoushenMgr>.Instance.GetDoushenProductId_advancedUnlockCost();
                rightProductInfo = Singleton<DoushenMgr>.Instance.GetDoushenProductInfo_advancedUnlockCost();
            }
            else
            {
                rightProductId = Singleton<DoushenMgr>.Instance.GetDoushenProductId_upgradeCost();
                rightProductInfo = Singleton<DoushenMgr>.Instance.GetDoushenProductInfo_upgradeCost();

                //购买按钮置灰
                GlobalFunc.Instance.SetImgGreyMaterial(this.m_payBtn1_Image, true);
                // Disabling the MButton component stops clicks on the left offer, and DOKill stops
                // any tween running on its transform.
                this.m_payBtn1_Image.GetComponent<MButton>().enabled = false;
                this.m_payBtn1_Image.transform.DOKill();
                Color color;
                // TryParseHtmlString fills color from the hex string. The same colour is then
                // applied to the current price, the old price and its strike line.
                ColorUtility.TryParseHtmlString("#404040", out color);
                this.m_price1_Text.color = color;
                // The gradient and shadow effects are switched off only when those components
                // exist, leaving just the flat colour.
                var uiGradient = this.m_price1_Text.GetComponent<Coffee.UIExtensions.UIGradient>();
                if (uiGradient != null)
                {
                    uiGradient.enabled = false;
                }
                var uiShadow = this.m_price1_Text.GetComponent<Coffee.UIExtensions.UIShadow>();
                if (uiShadow != null)
                {
                    uiShadow.enabled = false;
                }
                this.m_oldPrice1_MText.color = color;
                this.m_oldPrice1_MText.lineColor = color;
            }
             // Pulses the parent of the right pay button between its own scale and 1.1, 0.7
             // seconds each way, without end (loops -1, yoyo). This runs in both unlock states and
             // again every time initRight is called.
             this.m_payBtn2_Image.transform.parent.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.7f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

            // Uses the same request-or-show pattern as initLeft, with showRight called from
            // GetProductInfo when the product arrives later.
            if (rightProductInfo == null)
            {
                Singleton<DoushenMgr>.Instance.SendReqProductInfo(rightProductId);
            }
            else
            {
                showRight();
            }
        }

        private void showLeft()
        {
            UnlockRewardsShow info = Singleton<DoushenMgr>.Instance.GetUnlockRewardsShow();

            //检查top满足级数 增加道具栏
            for (int i = 0; i < info.normal.Count; ++i)
            {
                // Each call adds one m_item1 copy per normal reward under itemPanel1. SetParent
                // keeps the world transform by default, so local scale and position are reset
                // right after.
                GameObject top = UnityEngine.Object.Instantiate(m_item1_GameObject);
                top.transform.SetParent(m_itemPanel1_RectTransform);
                top.transform.localScale = Vector3.one;
                top.transform.localPosition = Vector3.zero;

                showItemInfo(top.transform, info.normal[i]);
               
                top.SetActive(true); 
            }

            // Prices are shown as their raw strings with the 元 suffix. leftProductInfo is non-null
            // here because initLeft and GetProductInfo call this only after setting it.
            m_oldPrice1_MText.text = leftProductInfo.clientParams.originPrice + "元";
            m_price1_Text.text = leftProductInfo.price + "元";
            m_tipsTxt1_Text.text = leftProductInfo.clientParams.tips;
            m_leftDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelDiamond_normal()) + "钻石";
            m_leftCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelCoin_normal()) + "金币";
            m_leftXingdou_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelXingDou_normal()) + "星豆";
            // Reports the display of the offer to analytics under the doushen label, with its id
            // and price.
            MonoSingleton<GAHelper>.Instance.GAGiftShow("doushen", leftProductInfo.id, leftProductInfo.price);
        }

        private void showRight()
        {
            UnlockRewardsShow info = Singleton<DoushenMgr>.Instance.GetUnlockRewardsShow();

            //检查top满足级数 增加道具栏
            int maxRang = CommonTools.MathMax(info.advance.Count, m_itemPanel2_RectTransform.childCount);
            for (int i = 0; i < maxRang; ++i)
            {
                if (i >= m_itemPanel2_RectTransform.childCount)
                {
                    //道具栏不足 增加道具栏
                    GameObject item = UnityEngine.Object.Instantiate(m_item2_GameObject);
                    item.transform.SetParent(m_itemPanel2_RectTransform);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                }

                // GetChild(i) is in range because a child was appended above whenever i reached
                // childCount.
                Transform itemTransform = m_itemPanel2_RectTransform.GetChild(i);
                if (i < info.advance.Count)
                {
                    showItemInfo(itemTransform, info.advance[i]);

                    itemTransform.gameObject.SetActive(true);
                }
                else
                {
                    itemTransform.gameObject.SetActive(false);
                }
            }
            m_oldPrice2_MText.text = rightProductInfo.clientParams.originPrice + "元";
            m_price2_Text.text = rightProductInfo.price + "元";
            m_tipsTxt2_Text.text = rightProductInfo.clientParams.tips;
            m_rightDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelDiamond_advanced()) + "钻石";
            m_rightCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelCoin_advanced()) + "金币";
            m_rightXingdou_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DoushenMgr>.Instance.GetAllLevelXingDou_advanced()) + "星豆";
            MonoSingleton<GAHelper>.Instance.GAGiftShow("doushen", rightProductInfo.id, rightProductInfo.price);
        }

        private void showItemInfo(Transform item, DoushenPopupsInfo info)
        {
            // The item prefab's objects are read in order: the icon image, then the text that
            // receives the amount, then the text that receives the name or description.
            UIRuntimeComponents rc = item.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            Image image = rc.CurrentObject() as Image;
            Text name = rc.CurrentObject() as Text;
            Text count = rc.CurrentObject() as Text;

            GameCommon.SetItemCountByItemId(name, info.itemId, info.count);
            GameCommon.LoadImageByItemId(image, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            // If the item has no configured name, the third text keeps its old content. For
            // item:1311 and user:chip, the display form of the count is put in front of the name.
            // For other items, a description containing 表情 replaces the name.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string nameText, new string[] { info.itemId, "name" }))
            {
                if (info.itemId == "item:1311" || info.itemId == "user:chip")
                {
                    count.text = GameCommon.ConvertLongNum2DisplayStr(info.count) + nameText;
                }
                else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string desc, new string[] { info.itemId, "desc" }))
                {
                    if (desc.Contains("表情"))
                    {
                        count.text = desc;
                    }
                    else
                    {
                        count.text = nameText;
                    }
                }
                else
                {
                    count.text = nameText;
                }
            }
        }

        #region 事件处理
        public void RegisterEventHandler()
        {
            // Both handlers stay registered until OnDestroy, so a product reply or purchase result
            // that arrives while the window is open updates it.
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GETPRODUCTINFO, GetProductInfo);
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GETPRODUCTINFO, GetProductInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);
        }

        #endregion
        #region 控件事件处理
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            // The base handler runs first, and then a button that reports HasBeenClicked is
            // ignored.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID._payBtn1:
                    {
                        // leftProductInfo is still null if the reply has not arrived, and buyFunc
                        // then does nothing. In non-zero unlock states this button is disabled by
                        // initRight.
                        buyFunc(leftProductInfo);
                    }
                    break;
                case (int)MButtonEventID._payBtn2:
                    {
                        buyFunc(rightProductInfo);
                    }
                    break;
                case (int)MButtonEventID._closeBtn2:
                    {
                        CloseView();
                    }
                    break;
                case (int)MButtonEventID._closeBtn3:
                    {
                        CloseView();
                    }
                    break;
                default:
                    { }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// A reply whose id matches neither column is ignored. A matching reply replaces the stored
        /// info and builds that column again.
        /// </summary>
        private void GetProductInfo(object ob)
        {
            CommonProductInfo info = ob as CommonProductInfo;
            if (info.id == leftProductId)
            {
                leftProductInfo = info;
                showLeft();
            }
            else if (info.id == rightProductId)
            {
                rightProductInfo = info;
                showRight();
            }
        }

        private void buyFunc(CommonProductInfo info)
        {
            //battlePass
            if (info != null)
            {
                // Starts the store purchase with the product's buy type, id, price and name, then
                // logs the charge click. A null info sends nothing.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price, info.name, "1", "", SKProductType.XYNormal);
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("doushen", info.id, info.price);
                return;
            }
        }

        /// <summary>
        /// After a purchase, unlock state 2 closes the window. Any other state reruns initRight,
        /// which picks the product for the new state and greys the left offer once the state is no
        /// longer 0.
        /// </summary>
        private void BuyProduct()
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
        private void CloseView()
        {
            // Kills the tweens on both pay button images, asks DDZUIMgr to close this window, and
            // then sends UI_PUSH_WINDOW_CLOSED.
            this.m_payBtn1_Image.transform.DOKill();
            this.m_payBtn2_Image.transform.DOKill();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenBuyPass_haiyangdamaoxian>();
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
        }

        public override void ShowViewByData(object data)
        {
            base.ShowViewByData(data);
            // Null data enters pop mode; any other data keeps the normal layout.
            if (data == null)
            {
                StartCoroutine(CheckPopMode());
            }
        }

        public IEnumerator CheckPopMode()
        {
            // Waits one frame before rearranging. It then hides closeBtn2, m_Image and every child
            // of m_0 except the dark background, removes the background's CanvasGroup and tints
            // its image black at 0.95 alpha.
            yield return null;

            m_closeBtn2_GameObject.SetActive(false);
            for (int i = 0; i < m_0_RectTransform.childCount; ++i)
            {
                if (m_0_RectTransform.GetChild(i) != m_BG_black_RectTransform)
                {
                    m_0_RectTransform.GetChild(i).gameObject.SetActive(false);
                }
            }
            var canvasGroup = m_BG_black_RectTransform.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
                UnityEngine.Object.Destroy(canvasGroup);
            m_BG_black_RectTransform.GetComponent<Image>().color = new Color(0, 0, 0, 0.95f);
            m_Image_GameObject.SetActive(false);
            // Moves both columns 130 units right along x and keeps their y and z.
            m_left_RectTransform.localPosition = new Vector3(m_left_RectTransform.localPosition.x + 130, m_left_RectTransform.localPosition.y, m_left_RectTransform.localPosition.z);
            m_right_RectTransform.localPosition = new Vector3(m_right_RectTransform.localPosition.x + 130, m_right_RectTransform.localPosition.y, m_right_RectTransform.localPosition.z);
            m_closeBtn3_GameObject.SetActive(true);

            // Polls once per frame until both products are known. indexCount is tested before it
            // is incremented, so the loop yields 3601 times (values 0 to 3600) and then ends the
            // coroutine without a gift tip if a product is still missing.
            int indexCount = 0;
            while (true)
            {
                if (leftProductInfo != null && rightProductInfo != null)
                {
                    break;
                }
                if (indexCount++ > 60 * 60)
                {
                    yield break;
                }
                yield return null;
            }

            List<int> shopId = null;
            // This repeats the loop's exit condition, so shopId is always built here. int.Parse
            // needs both prices to be whole-number strings; a price such as "6.5" throws and ends
            // the coroutine before ShowGiftTip.
            if (leftProductInfo != null && rightProductInfo != null)
            {
                shopId = new List<int>();
                shopId.Add(int.Parse(leftProductInfo.price));
                shopId.Add(int.Parse(rightProductInfo.price));
            }
            Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_left_RectTransform.transform.parent, shopId, GiftType.DouShen);
        }
    }
}
