/*
 * Drives one card in the treasure box store. It fills its widgets from either a paid product
 * record or the free gift pack record, and it turns a tap on its buy button into a claim, a
 * purchase or a pay-method query. Awake binds the widgets. OnEnable and OnDisable attach and
 * detach the click handler each time the card is shown or hidden. The SetView overload last called
 * sets isFreeGiftPack and the stored record, and OnButtonClick reads both to choose its path, so
 * SetView must run before the button is tapped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ItemTreasureBoxStore : DDZMonoBehaviour
    {
        #region UIMember
        public MButton m_buyBtn_MButton;
        public GameObject m_RedPoint_GameObject;
        public GameObject m_store_btn_diamond_GameObject;
        public Image m_bg_rank_Image;
        public GameObject m_originalPricePanel_GameObject;
        public Text m_countText_Text;
        public GameObject m_gift_qipao_GameObject;
        public Text m_gift_qipaoText_Text;
        public Text m_originalCostNum_Text;
        public Text m_costNum_Text;
        public RectTransform m_costNum_RectTransform;
        public URLRawImage m_giftIcon_1_URLRawImage;
        public Image m_buyBtnImage_Image;
        public Text m_name_Text;
        public Image m_giftIcon_2_Image;
        public Coffee.UIExtensions.UIShadow m_countText_UIShadow;
        public Coffee.UIExtensions.UIShadow m_extra_giftTxt_UIShadow;
        #endregion

        private List<MButton> ButtonList = new List<MButton>();

        private enum MButtonEventID
        {
            _buyBtn = 1,
        }

        /// <summary>
        /// Outline colour given to the count and extra-gift text shadows, and only on the free gift
        /// card.
        /// </summary>
        private Color freeProductTextOutlineColor = new Color(0.4117647f, 0.5686275f, 0.8549020f);
        /// <summary>
        /// Text colour for the cost label once the free gift has been claimed.
        /// </summary>
        private Color buyButtonGrayColor = new Color(0.3411765f, 0.3411765f, 0.3411765f);
        
        /// <summary>
        /// Prefix for the background sprite path; SetView appends the product's clientParams.rank,
        /// so a rank of "2" loads UI/Atlas/TreasureBoxStore/bg_gift2.
        /// </summary>
        private readonly string bgPath = "UI/Atlas/TreasureBoxStore/bg_gift";
        private readonly string buyButtonGrayPath = "UI/Atlas/comment/button/common_graybtn";

        #region UI代码

        //初始化
        public void InitUi()
        {
            // Reset rewinds the runtime components before the reads below. The successive
            // CurrentObject calls hand back different objects in turn, so the order of these
            // assignments is tied to the order in which the objects were stored, and a mismatch
            // makes the as-casts yield null.
            var uiRunTimeObject = gameObject.GetComponent<UIRuntimeComponents>();
            uiRunTimeObject.Reset();
            m_buyBtn_MButton = uiRunTimeObject.CurrentObject() as MButton;
            m_RedPoint_GameObject = uiRunTimeObject.CurrentObject() as GameObject;
            m_store_btn_diamond_GameObject = uiRunTimeObject.CurrentObject() as GameObject;
            m_bg_rank_Image = uiRunTimeObject.CurrentObject() as Image;
            m_originalPricePanel_GameObject = uiRunTimeObject.CurrentObject() as GameObject;
            m_countText_Text = uiRunTimeObject.CurrentObject() as Text;
            m_gift_qipao_GameObject = uiRunTimeObject.CurrentObject() as GameObject;
            m_gift_qipaoText_Text = uiRunTimeObject.CurrentObject() as Text;
            m_originalCostNum_Text = uiRunTimeObject.CurrentObject() as Text;
            m_costNum_Text = uiRunTimeObject.CurrentObject() as Text;
            m_costNum_RectTransform = uiRunTimeObject.CurrentObject() as RectTransform;
            m_giftIcon_1_URLRawImage = uiRunTimeObject.CurrentObject() as URLRawImage;
            m_buyBtnImage_Image = uiRunTimeObject.CurrentObject() as Image;
            m_name_Text = uiRunTimeObject.CurrentObject() as Text;
            m_giftIcon_2_Image = uiRunTimeObject.CurrentObject() as Image;
            m_countText_UIShadow = uiRunTimeObject.CurrentObject() as Coffee.UIExtensions.UIShadow;
            m_extra_giftTxt_UIShadow = uiRunTimeObject.CurrentObject() as Coffee.UIExtensions.UIShadow;
        }
        
        #region ButtonEvent
        /// <summary>
        /// rank is the one-based list position passed to SetView, so index 0 gives rank 1. price is
        /// the diamond cost parsed from the product, and a tap compares it against the player's
        /// diamonds.
        /// </summary>
        public int rank = 0;
        public long price = 0;
        public bool isFreeGiftPack=false;
        private TreasureBoxStoreProductInfo productInfo;
        private TreasureBoxStorFreeGiftPack freeProductInfo;
        /// <summary>
        /// Copies the runtime components' button list and hooks each button to OnButtonClick;
        /// because every button is already in the copy, AddButtonListener only replaces listeners
        /// here.
        /// </summary>
        private void RegisterButton()
        {
            var uiRunTimeObject = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = new List<MButton>(uiRunTimeObject.ButtonList);
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from ButtonList; a
            // forward walk would skip the element after every removal.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
            // Once the list is null, RegisterButton must run again, as it does from OnEnable,
            // before AddButtonListener is used.
            ButtonList = null;
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clearing first keeps a single OnButtonClick handler, even though RegisterButton
                // runs from both Awake and OnEnable on the first activation.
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
            if (mButton == null) return;
            if (mButton.HasBeenClicked()) return;
            switch ((MButtonEventID) mButton.eventID)
            {
                case MButtonEventID._buyBtn:
                {
                    // Free card: asks the store manager to claim the free gift and logs a
                    // shopBox_btn analytics event with card1 and free_box. Price and diamonds are
                    // not checked on this path.
                    if (isFreeGiftPack)
                    {
                        MonoSingleton<TreasureBoxStoreMgr>.Instance.SendReqResetGetFreeGift();
                        string[] parm = {"card1", "free_box"};
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "shopBox_btn", parm);
                    }
                    else
                    {
                        // Paid card with too few diamonds: with a price of 600 against 500
                        // diamonds, it builds an exchange description of this product, asks the
                        // store manager for pay methods and returns without buying. A price equal
                        // to the balance falls through to BuyProduct.
                        if (price > UserData.Instance.diamond)
                        {
                            string payExchangeStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buy_type, productInfo.id, productInfo.name, productInfo.price_diamond, productInfo.pic, "", "1", "");
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", payExchangeStr);
                            return;
                        }
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id, productInfo.price_diamond, productInfo.name, "1", "", SKProductType.XYNormal);
                    }
                    
                    break;
                }
            }
        }
        #endregion

        #endregion

        #region EventCenter

        /// <summary>
        /// Awake runs before the first OnEnable, so the widgets are bound before any click can
        /// arrive; RegisterButton then runs again from OnEnable, which AddButtonListener tolerates.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }
        #endregion

        #region RegisterEventHandler

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        #endregion

        #region Monobehavior功能

        protected void OnEnable()
        {
            //注册事件监听
            RegisterEventHandler();
            RegisterButton();
        }

        protected void OnDisable()
        {
            //反注册事件监听
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        protected void OnDestroy()
        {

        }

        #endregion

        public void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }

        public void InitView()
        {

        }

        /// <summary>
        /// Shows a paid product at list position index. It reads desc for the name, the diamond
        /// price both as display text and as price, and the original price and discount tip from
        /// clientParams. long.Parse throws if price_diamond is not a plain integer.
        /// </summary>
        public void SetView(TreasureBoxStoreProductInfo itemInfo, int index)
        {
            rank = index + 1;
            isFreeGiftPack = false;
            productInfo = itemInfo;
            m_name_Text.text = productInfo.desc;
            price = long.Parse(productInfo.price_diamond);
            m_costNum_Text.text = GameCommon.ConvertLongNum2DisplayStr(price);
            m_giftIcon_1_URLRawImage.ImgUrl = productInfo.pic;
            m_originalCostNum_Text.text = productInfo.clientParams.originalPrice;
            // The tip is wrapped at font size 24 ahead of the fixed suffix, so a tip of "8"
            // renders as a size-24 "8" followed by the suffix.
            m_gift_qipaoText_Text.text = $"<size=24>{productInfo.clientParams.tips}</size>折";
            // Shows the count of the item whose id equals the manager's TreasureBoxId. If several
            // items match, the last one wins; if none match, the count text keeps whatever it held
            // before.
            for (int i = 0; i < productInfo.items.Count; i++)
            {
                if (productInfo.items[i].itemId == MonoSingleton<TreasureBoxStoreMgr>.Instance.TreasureBoxId)
                {
                    m_countText_Text.text = "x" + productInfo.items[i].count;
                }
            }
            GameCommon.LoadImage(m_bg_rank_Image, bgPath + productInfo.clientParams.rank);
            LoadExtraBoxImage();
        }
        
        /// <summary>
        /// Shows the free gift pack. It sets the cost text to a fixed label and hides the discount
        /// bubble, diamond icon and original-price panel. It centres the cost text at the anchor
        /// origin and switches both text shadows to the free outline colour. price is left as it
        /// was, since OnButtonClick never reads it for a free card.
        /// </summary>
        public void SetView(TreasureBoxStorFreeGiftPack itemInfo)
        {
            isFreeGiftPack = true;
            freeProductInfo = itemInfo;
            m_name_Text.text = freeProductInfo.desc;
            m_costNum_Text.text = "免费";
            m_giftIcon_1_URLRawImage.ImgUrl = freeProductInfo.pic;
            for (int i = 0; i < freeProductInfo.items.Count; i++)
            {
                if (freeProductInfo.items[i].itemId == MonoSingleton<TreasureBoxStoreMgr>.Instance.TreasureBoxId)
                {
                    m_countText_Text.text = "x" + freeProductInfo.items[i].count;
                }
            }
            
            m_gift_qipao_GameObject.SetActiveEx(false);
            m_store_btn_diamond_GameObject.SetActiveEx(false);
            m_originalPricePanel_GameObject.SetActiveEx(false);
            m_costNum_Text.alignment = TextAnchor.MiddleCenter;
            m_costNum_RectTransform.anchoredPosition = Vector2.zero;
            m_countText_UIShadow.effectColor = freeProductTextOutlineColor;
            m_extra_giftTxt_UIShadow.effectColor = freeProductTextOutlineColor;
            LoadExtraBoxImage();
            // A pack that is no longer available is drawn as claimed: grey cost text and button
            // sprite, a non-interactable button and no red point. The available branch only turns
            // the red point on and does not restore these settings.
            if (!itemInfo.available)
            {
                m_costNum_Text.color = buyButtonGrayColor;
                m_costNum_Text.text = "已领取";
                GameCommon.LoadImage(m_buyBtnImage_Image, buyButtonGrayPath);
                m_buyBtn_MButton.interactable = false;
                m_RedPoint_GameObject.SetActiveEx(false);
            }
            else
            {
                m_RedPoint_GameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Looks up the "item" config row for the store's TreasureBoxId and loads its imagePath
        /// into the second gift icon. When the row or the key is absent, the icon is left
        /// unchanged.
        /// </summary>
        private void LoadExtraBoxImage()
        {
            BaseConfigItem itemInfo;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out itemInfo, MonoSingleton<TreasureBoxStoreMgr>.Instance.TreasureBoxId))
            {
                string imagePath;
                if (itemInfo.TryGetString(out imagePath, "imagePath"))
                {
                    GameCommon.LoadImage(m_giftIcon_2_Image, imagePath);
                }
            }
        }
    }
}
