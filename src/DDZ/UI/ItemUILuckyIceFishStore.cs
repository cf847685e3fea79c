/*
 * Renders one store entry for the Lucky Ice Fish shop and turns a tap on its buy button into a
 * shop request. SetView is the entry point for each mode: one overload fills a paid pack from
 * LuckyIceFishShopInfo, and the other fills the daily free pack from LuckyIceFishFreeShopItemInfo.
 * Awake must have bound the UI fields through InitUi before either overload runs. SetView records
 * isFreeGiftPack, price and productInfo, and OnButtonClick reads them to pick its request. A free
 * pack sends a free-claim request, while a paid pack either buys with diamonds or first asks the
 * store for a payment method.
 */
using System.Collections.Generic;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class ItemUILuckyIceFishStore : DDZMonoBehaviour
    {
        #region UI Param
        // gen ui code start
        public MButton m_buyBtn_MButton;
        // 钻石
        public GameObject m_store_btn_diamond_GameObject;
        public GameObject m_originalPricePanel_GameObject;
        public Text m_countText_1_Text;
        // 原价格
        public Text m_originalCostNum_Text;
        // 价格
        public Text m_costNum_Text;
        public RectTransform m_costNum_RectTransform;
        // 购买按钮
        public Image m_buyBtnImage_Image;
        // 礼包icon1
        public Image m_giftIcon_2_Image;
        // 礼包icon2
        public Image m_giftIcon_3_Image;
        public Text m_countText_2_Text;
        public Image m_infoPic_Image;
        public GameObject m_line_GameObject;
        public GameObject m_original_store_diamond_GameObject;
        public Animator m_buyBtn_Animator;
        // gen ui code end
        #endregion
        //按钮列表
        private List<MButton> ButtonList = new List<MButton>();
        private enum MButtonEventID
        {
            _buyBtn = 1
        }
        private Color freeProductTextOutlineColor = new Color(0.4117647f, 0.5686275f, 0.85490197f);
        private Color buyButtonGrayColor = new Color(0.34117648f, 0.34117648f, 0.34117648f);//免费礼包-已领取
        private readonly string bgPath = "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishStore/zgbc_title_buy_prop_fishnet";
        private readonly string buyButtonGrayPath = "UI/Atlas/comment/button/common_graybtn";//按钮置灰状态
        /// <summary>
        /// One-based position of a paid pack, set by SetView from the list index; the free pack
        /// never sets it.
        /// </summary>
        public int rank;
        /// <summary>
        /// Diamond cost copied from productInfo.price by the paid SetView; the free overload leaves
        /// it untouched, and the click handler never reads it for a free pack.
        /// </summary>
        public long price;
        /// <summary>
        /// Chooses the click branch, and the parent view's refresh uses it to find the free entry
        /// among its children; each SetView overload sets it before anything else.
        /// </summary>
        public bool isFreeGiftPack;
        // gen ui code start
        public void InitUi()
        {
            // Reset comes first so the sequence of CurrentObject calls starts over, and the line
            // order below pairs each field with its object, so reordering these lines changes
            // which object each field receives.
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_buyBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            m_store_btn_diamond_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_originalPricePanel_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_countText_1_Text = runtimeComponents.CurrentObject() as Text;
            m_originalCostNum_Text = runtimeComponents.CurrentObject() as Text;
            m_costNum_Text = runtimeComponents.CurrentObject() as Text;
            m_costNum_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_buyBtnImage_Image = runtimeComponents.CurrentObject() as Image;
            m_giftIcon_2_Image = runtimeComponents.CurrentObject() as Image;
            m_giftIcon_3_Image = runtimeComponents.CurrentObject() as Image;
            m_countText_2_Text = runtimeComponents.CurrentObject() as Text;
            m_infoPic_Image = runtimeComponents.CurrentObject() as Image;
            m_line_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_original_store_diamond_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_buyBtn_Animator = runtimeComponents.CurrentObject() as Animator;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The handler list is taken from the runtime components, so the Contains check in
            // AddButtonListener finds each button already present and only rewires its listener.
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // Walking backwards keeps the loop valid while RemoveButtonListener removes entries
            // from this same list.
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
                // Clearing listeners before adding means a repeated call for the same button does
                // not stack a second OnButtonClick.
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
        public void OnButtonClick(MButton mButton)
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
                case (int)MButtonEventID._buyBtn:
                    // The free branch never touches productInfo, which the free SetView leaves
                    // unset.
                    if (isFreeGiftPack)
                    {
                        MonoSingleton<LuckyIceFishMgr>.Instance.SendShopReqFreeInfo();
                    }
                    else
                    {
                        // Only a strictly larger price counts as short: price 500 with 300
                        // diamonds queries a pay method, while 500 with 500 diamonds buys
                        // directly.
                        if (price > UserData.Instance.diamond)
                        {
                            // The product description passed along with the pay-method query is
                            // built from the paid pack's fields, so the paid SetView must have run
                            // first.
                            string extendInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buyType, productInfo.productId, productInfo.name, productInfo.price.ToString(), "", "", "1", "");

                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", extendInfoStr);
                        }
                        else
                        {
                            MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buyType, productInfo.productId, productInfo.price.ToString(), productInfo.name, "1", "", SKProductType.XYNormal);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        // gen ui code end
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }
        protected void OnDestroy()
        {
            UnRegisterButton();
        }
        public void InitView()
        {
        }
        private LuckyIceFishShopInfo productInfo;
        public void SetView(LuckyIceFishShopInfo itemInfo, int index)
        {
            // The background image number is rank + 1, so index 0 gives rank 1 and loads bgPath +
            // "2.png", which leaves "1.png" for the free pack.
            rank = index + 1;
            isFreeGiftPack = false;
            productInfo = itemInfo;
            price = productInfo.price;
            m_costNum_Text.text = GameCommon.ConvertLongNum2DisplayStr(price);
            GameCommon.LoadImage(m_infoPic_Image, $"{bgPath}{rank + 1}.png");

            //因代码BUG设置为从大到小
            if (itemInfo.rewards.Count > 1)
            {
                GameCommon.LoadImageByItemId(m_giftIcon_2_Image, "item", itemInfo.rewards[1].itemId, "imagePath");
                GameCommon.LoadImageByItemId(m_giftIcon_3_Image, "item", itemInfo.rewards[0].itemId, "imagePath");
                m_countText_2_Text.text = $"{GameCommon.ConvertLongNum2DisplayStrNew(itemInfo.rewards[0].count)}";
                m_countText_1_Text.text = $"{GameCommon.ConvertLongNum2DisplayStrNew(itemInfo.rewards[1].count)}";
            }
            // The original price is shown as the raw string from the product's client parameters,
            // without number formatting.
            m_originalCostNum_Text.text = productInfo.clientParams.originalPrice;
        }
        public void SetView(LuckyIceFishFreeShopItemInfo itemInfo)
        {
            // Set first so that a click arriving after this call takes the free-claim branch.
            isFreeGiftPack = true;
            m_costNum_Text.text = "免费领取";
            m_originalCostNum_Text.text = $"每日限领1次";

            // With the diamond icon hidden, both labels are centred and moved to x = 0, keeping
            // their y, so the text sits in the middle of the button.
            m_store_btn_diamond_GameObject.SetActiveEx(false);
            m_costNum_Text.alignment = TextAnchor.MiddleCenter;
            m_originalCostNum_Text.alignment = TextAnchor.MiddleCenter;
            m_costNum_RectTransform.anchoredPosition = new Vector2(0, m_costNum_RectTransform.anchoredPosition.y);

            RectTransform rt = m_originalCostNum_Text.GetComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(0, rt.anchoredPosition.y);

            GameCommon.LoadImage(m_infoPic_Image, bgPath + "1.png");
            m_original_store_diamond_GameObject.SetActiveEx(false);
            m_line_GameObject.SetActiveEx(false);
            // Shine and the original-price panel only show while remain is above 0, so any remain
            // of 0 or below hides both.
            if (m_buyBtnImage_Image.TryGetComponent(out UIShiny uiShiny))
            {
                uiShiny.enabled = itemInfo.remain > 0;
            }
            m_originalPricePanel_GameObject.SetActiveEx(itemInfo.remain > 0);
            //因代码BUG设置为从大到小
            if (itemInfo.rewards.Count > 1)
            {
                GameCommon.LoadImageByItemId(m_giftIcon_2_Image, "item", itemInfo.rewards[1].itemId, "imagePath");
                GameCommon.LoadImageByItemId(m_giftIcon_3_Image, "item", itemInfo.rewards[0].itemId, "imagePath");
                m_countText_2_Text.text = $"{GameCommon.ConvertLongNum2DisplayStrNew(itemInfo.rewards[0].count)}";
                m_countText_1_Text.text = $"{GameCommon.ConvertLongNum2DisplayStrNew(itemInfo.rewards[1].count)}";
            }
            // Only a remain of exactly 0 switches to the claimed state: gray label text, a
            // non-interactable gray button moved to (0, -5), and the button animator stopped.
            if (itemInfo.remain == 0)
            {
                m_costNum_Text.color = buyButtonGrayColor;
                m_costNum_Text.text = "已领取";
                m_buyBtn_MButton.interactable = false;
                m_costNum_RectTransform.anchoredPosition = new Vector2(0, -5);
                m_buyBtnImage_Image.SetGray(true);
                m_buyBtn_Animator.enabled = false;
            }

        }
    }
}
