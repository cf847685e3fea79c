/*
 * Shows a limited-time gift event in which bought bundles add to a charge total, and reaching a
 * target amount earns a permanent role. initView binds widget references from UIRuntimeComponents
 * in a fixed order. Awake then calls InitView, which reads ChargeCharacterGiftMgr.infoResult to
 * fill texts, progress, product buttons and the role model, and CheckPopMode restyles the window
 * when it is opened on its own. Registered MButtons route through OnButtonClick, while product and
 * reward buttons get their own listeners, and every purchase goes to StoreMgr. The tip bubble
 * reads TipsItemIdInfo and tipsPos, which the reward buttons store on the manager.
 */
using DDZ.UI;
using DG.Tweening;
using FMODUnity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QFramework;
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIChargeCharacterGiftView316 : UIBaseView
    {
        #region member variable
        /// <summary>
        /// Widget references filled by InitUi. InitView and the other methods read them, so they
        /// must be assigned before InitView runs.
        /// </summary>
        public Text m_txtDate_Text;
        public Slider m_ui_Slider_Progress_Slider;
        public Text m_ui_lab_gift_tip_Text;
        public Text m_ui_lab_progross_Text;
        public Text m_claimTxt_Text;
        public RectTransform m_ProductRoot_RectTransform;
        public GameObject m_btnBuy_GameObject;
        public GameObject m_ui_image_gotrole_GameObject;
        public RectTransform m_ui_node_role_RectTransform;
        public GameObject m_RoleArea_GameObject;
        public CanvasGroup m_ContentRoot_CanvasGroup;
        public CanvasGroup m_BgRoot_CanvasGroup;
        public GameObject m_closeBtn_GameObject;
        public RectTransform m_BubbleTips_RectTransform;

        /// <summary>
        /// Values are compared against MButton.eventID in OnButtonClick. There is no case for
        /// _detailBtn, so that button only hides the bubble.
        /// </summary>
        private enum MButtonEventID
        {
            bg = 1,
            _backBtn = 2,
            _closeBtn = 3,
            _infoBtn = 4,
            btnBuy = 5,
            _detailBtn = 6,
        }
        /// <summary>
        /// RegisterButton replaces this list with the one held by the UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Handle of the countdown started in InitView, which OnDestroy passes to StopCoroutine.
        /// </summary>
        private Coroutine m_coroutine;
        #endregion

        #region unity lifecycle method

        public override void initView()
        {
            base.initView();
            InitUi();
        }


        /// <summary>
        /// Each CurrentObject call after Reset returns the next registered object, so these
        /// assignments must keep the same order as the objects on the component. A type that does
        /// not match makes the `as` cast yield null.
        /// </summary>
        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_txtDate_Text = runtimeComponents.CurrentObject() as Text;
            m_ui_Slider_Progress_Slider = runtimeComponents.CurrentObject() as Slider;
            m_ui_lab_gift_tip_Text = runtimeComponents.CurrentObject() as Text;
            m_ui_lab_progross_Text = runtimeComponents.CurrentObject() as Text;
            m_claimTxt_Text = runtimeComponents.CurrentObject() as Text;
            m_ProductRoot_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_btnBuy_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_ui_image_gotrole_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_ui_node_role_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_RoleArea_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_ContentRoot_CanvasGroup = runtimeComponents.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup = runtimeComponents.CurrentObject() as CanvasGroup;
            m_closeBtn_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_BubbleTips_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
        }

        private void RegisterButton()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            // The loop runs backwards, and AddButtonListener replaces any earlier listeners on
            // each button with OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating from the end keeps the indices of unvisited buttons valid while
            // RemoveButtonListener removes each one from this same list.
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
                // Buttons from RegisterButton are already in the list, so this only adds buttons
                // passed in from outside.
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

        protected override void Awake()
        {
            // Pairs with the "hall" name sent from OnDestroy.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_chongzhisongjuese");
            base.Awake();
            InitView();
            RegisterButton();
            // From() tweens each group from alpha 0 up to its current alpha over 0.15 seconds,
            // which fades the window in.
            m_ContentRoot_CanvasGroup.DOFade(0, 0.15f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.15f).From();
            SoundMgr.Instance.StopAllVoice();
        }

        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
            StopCoroutine(m_coroutine);
            SoundMgr.Instance.StopRoleVoice();
        }

        public override void OnAddListener()
        {
            // The refresh event re-runs the whole InitView. A payment success only asks the
            // manager for new data through RefreshView.
            EventCenter.Instance.Register(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH, InitView);
            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, RefreshView);
            EventCenter.Instance.Register(UIEventType.UI_VIPSTATE_REFRESH, RechargeVipState);
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH, InitView);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.UI_VIPSTATE_REFRESH, RechargeVipState);
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
        }

        public void InitView()
        {
            var info = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;

            m_claimTxt_Text.text = $"{info.chargeTarget}元<size=28>购买所有礼包</size>";
            m_ui_lab_gift_tip_Text.text = $"购买礼包达到{info.chargeTarget}元<color=#FFF226>获得永久角色</color>";
            // Each call to InitView starts a new countdown from info.leftTime and stores its
            // handle in m_coroutine.
            m_coroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, info.leftTime, "剩余时间：", ""));
            // Casting the target to float forces floating-point division, so a count of 30 against
            // a target of 100 gives 0.3 rather than 0.
            m_ui_Slider_Progress_Slider.value = info.chargeCount / (float)info.chargeTarget;
            m_ui_lab_progross_Text.text = $"{info.chargeCount}/{info.chargeTarget}";
            
            // A null discountProduct makes the comparison false, so the buy-all button is shown
            // only when the discount bundle exists and its remain is exactly 1.
            GameObjectEx.SetActiveEx(m_btnBuy_GameObject, info.discountProduct?.remain == 1 ? true : false);
            // The got-role mark shows when roleReceived is 1 and the slider when it is 0, so these
            // two show in place of each other. Any other value hides both.
            GameObjectEx.SetActiveEx(m_ui_image_gotrole_GameObject, info.roleReceived == 1 ? true : false);
            GameObjectEx.SetActiveEx(m_ui_Slider_Progress_Slider.gameObject, info.roleReceived == 0 ? true : false);
            UpdateProductList();
            RechargeVipState();
            // The role is loaded only while the node is empty, so later refreshes of InitView keep
            // the model that is already there.
            if (m_ui_node_role_RectTransform.childCount == 0)
            {
                var idInfo = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
                string itemID = idInfo.role.itemId;
                GameCommon.LoadRole2D(m_ui_node_role_RectTransform, itemID, (go) =>
                {
                    // Runs after the role object is created: it resets the canvas sort order, adds
                    // a ParentEventDispatcher to the role area, and after two seconds plays a
                    // relax action. The controller check skips that last step if the role has been
                    // destroyed meanwhile.
                    gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                    RoleController controller = go.GetComponent<RoleController>();
                    m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                    GameCommon.DelayExecute(2.0f, _ =>
                    {
                        if (controller)
                        {
                            controller.PlayRelax(3);
                            controller.SetCurrentActionDataToBase();
                        }
                    }, null);
                });
            }
            CheckPopMode();
        }

        /// <summary>
        /// Only sends a request to the manager. The labels are updated by InitView when the refresh
        /// event arrives.
        /// </summary>
        void RefreshView()
        {
            MonoSingleton<ChargeCharacterGiftMgr>.Instance.SendBaseReqInfo();
        }
        public void RechargeVipState()
        {
        }

        public void UpdateProductList()
        {
            // Each child of the product root is one product slot, matched by index to productList.
            // Slots past the end of the list are hidden, and children without UIRuntimeComponents
            // are left untouched.
            for (int i = 0; i < m_ProductRoot_RectTransform.childCount; i++)
            {
                GameObject buttonRoot = m_ProductRoot_RectTransform.GetChild(i).gameObject;
                if (buttonRoot.TryGetComponent<UIRuntimeComponents>(out var runtimeComponents))
                {
                    runtimeComponents.Reset();
                    // The slot's objects are read in registration order: bought text, original
                    // price, reward root, product image, buy button, shine effect. The seventh
                    // read is discarded and only moves the cursor on.
                    Text text_hasBought = runtimeComponents.CurrentObject() as Text;
                    Text text_Original = runtimeComponents.CurrentObject() as Text;
                    RectTransform rewardRoot = runtimeComponents.CurrentObject() as RectTransform;
                    var imageProduct = runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
                    MButton btnProduct = runtimeComponents.CurrentObject() as MButton;
                    Coffee.UIExtensions.UIShiny uiShiny = runtimeComponents.CurrentObject() as Coffee.UIExtensions.UIShiny;
                    runtimeComponents.CurrentObject();
                    if (i < MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList.Count)
                    {
                        var item = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList[i];

                        text_hasBought.text = $"{item.price}元购买";
                        text_Original.text = "原价:" + item.clientParams.originalPrice + "元";
                        GameObjectEx.SetActiveEx(rewardRoot.gameObject, item.items.Count > 0);
                        // A sold-out product (remain of 0 or less) gets a disabled button, no
                        // shine, a grey image and a dark grey price text.
                        btnProduct.interactable = item.remain > 0;
                        uiShiny.enabled = item.remain > 0;

                        ImageEx.SetGray(imageProduct, item.remain < 1);
                        if (item.remain < 1)
                        {
                            text_hasBought.color = new Color(0.125f, 0.125f, 0.125f);
                        }
                        btnProduct.RemoveAllListeners();
                        // item is declared inside the loop body, so each listener keeps its own
                        // product. While the discounted all-in bundle can still be bought, the
                        // click first asks whether to buy this bundle or all of them, and
                        // otherwise it buys this product directly.
                        btnProduct.onClick.AddListener(() =>
                        {
                            ResetBubble(0);
                            if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult != null)
                            {
                                if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct?.remain > 0)
                                {
                                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", $"一次性购买所有礼包，仅需{MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult?.discountProduct?.price}元，购买单个礼包之后无法享受此优惠", "购买此礼包", "购买所有礼包", () =>
                                    {
                                        MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price.ToString(), item.name, "1", "", SKProductType.XYNormal);
                                    }, BuyAllGift, () => { });
                                }
                                else
                                {
                                    MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price.ToString(), item.name, "1", "", SKProductType.XYNormal);
                                }
                            }
                        });

                        // A reward slot is filled only if it has an icon Image as child 0, a count
                        // Text as child 1, an Image on itself, and a matching entry in item.items.
                        // Other slots keep whatever they showed before.
                        for (int j = 0; j < rewardRoot.childCount; j++)
                        {
                            GameObject itemRoot = rewardRoot.GetChild(j).gameObject;
                            var imageItemBG = itemRoot.GetComponent<UnityEngine.UI.Image>();

                            if (itemRoot.transform.childCount > 1
                                && itemRoot.transform.GetChild(0).TryGetComponent<UnityEngine.UI.Image>(out var imageItem)
                                && itemRoot.transform.GetChild(1).TryGetComponent<Text>(out var textAmount)
                                && imageItemBG
                                && j < item.items.Count)
                            {
                                var data = item.items[j];
                                GameCommon.LoadImageByItemId(imageItem, "item", data.itemId, "imagePath", setNativeSize: ImageSizeType.NativeSizeScale);
                                GameCommon.LoadItemQualityBgByItemId(imageItemBG, data.itemId, data.count);
                                GameCommon.SetItemCountByItemId(textAmount, data.itemId, data.count);

                                Button btnItem = itemRoot.GetComponent<Button>();
                                btnItem.onClick.RemoveAllListeners();
                                // Stores the reward data and the slot's world position on the
                                // manager, and ResetBubble(1) reads both back to place the bubble.
                                btnItem.onClick.AddListener(() =>
                                {
                                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo = data;
                                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos = itemRoot.transform.position;
                                    ResetBubble(1);
                                });
                            }
                        }
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(buttonRoot, false);
                    }
                }
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            base.OnButtonClick(mButton);
            // When HasBeenClicked reports true, the click is ignored and the bubble is left as it
            // is.
            if (mButton.HasBeenClicked()) return;
            // Any handled click hides the tip bubble first, which is all that the bg case does.
            ResetBubble(0);
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.bg:
                    break;
                case (int)MButtonEventID._backBtn:
                    CloseView();
                    break;
                // Reads title and content from the "rule" config entry keyed "chargeCharacter".
                // Either one may be missing and is then left unset, and nothing opens if the entry
                // itself is missing.
                case (int)MButtonEventID._infoBtn:
                    string type = "chargeCharacter";
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var config, type))
                    {
                        var uiData = new CommonRuleViewData();
                        if (config.TryGetString(out var title, "title"))
                            uiData.title = title;

                        if (config.TryGetString(out var content, "content"))
                            uiData.content = content;

                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, uiData);

                        string[] paramBuildings = { "card1", "rule" };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "charge_character", paramBuildings);
                    }
                    break;
                case (int)MButtonEventID.btnBuy:
                    BuyAllGift();
                    break;
                case (int)MButtonEventID._closeBtn:
                    // Closes without the amusement park request that CloseView makes, and
                    // announces that a pushed window has closed.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeCharacterGiftView316>(true);
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                    break;
            }
        }

        private void BuyAllGift()
        {
            if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult != null)
            {
                // Buys the discounted all-in bundle with the same fixed extra arguments ("1", "",
                // XYNormal) that single product purchases use.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.buyType, MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.productId, MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.price.ToString(), MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.name, "1", "", SKProductType.XYNormal);
            }
        }

        private void ResetBubble(int isOpen)
        {
            // 1 shows the bubble, and any other value hides it. With no stored tip item, the
            // bubble is shown but not moved or updated.
            if (isOpen == 1)
            {
                GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, true);
                var item = MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo;
                if (item != null)
                {
                    GameCommon.ResetBubble
                    (
                        m_BubbleTips_RectTransform,
                        MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos,
                        item.itemId,
                        item.count
                    );
                }
            }
            else
            {
                GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, false);
            }
        }

        private void CloseView()
        {
            // Requests amusement park entrance data before closing, which the close button path
            // does not do.
            Singleton<AmusementParkMgr>.Instance.ReqAmusementParkEntranceInfo();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeCharacterGiftView316>(true);
        }

        private void CheckPopMode()
        {
            // Runs only when neither the activity collection window nor the amusement park window
            // is open, meaning this view was opened as a standalone pop-up.
            if (!(MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIActivityCollectionView>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIAmusementParkView>()))
            {
                // The first background child becomes a plain black image at 95% opacity, and the
                // second background child is hidden.
                var imageBG = m_BgRoot_CanvasGroup.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
                if (imageBG != null)
                {
                    imageBG.sprite = null;
                    imageBG.color = new Color(0, 0, 0, 0.95f);
                }

                var SuperBonusTips = m_BgRoot_CanvasGroup.transform.GetChild(1);
                if (SuperBonusTips != null)
                {
                    SuperBonusTips.gameObject.SetActive(false);
                }
                // Hides content children 0 through 5, so the content root needs at least six
                // children here. The close button then replaces the back navigation.
                for (int i = 0; i <= 5; i++)
                {
                    var target = m_ContentRoot_CanvasGroup.transform.GetChild(i);
                    if (target != null)
                    {
                        target.gameObject.SetActive(false);
                    }
                }
                m_closeBtn_GameObject.SetActive(true);

                var info = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
                if (info != null)
                {
                    // Collects product prices in list order, for example bundles at 6, 30 and 68
                    // give [6, 30, 68], and passes them to the gift recommendation tip under the
                    // content root.
                    List<int> showPrices = new List<int>();
                    for (int i = 0; i < info.productList.Count; i++)
                    {
                        showPrices.Add(info.productList[i].price);
                    }

                    Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_ContentRoot_CanvasGroup.transform, showPrices, GiftType.ChargeRole);
                }
            }
        }
        #endregion
    }
}
