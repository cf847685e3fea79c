/*
 * Runs a character-reward charge activity page. It shows the spend target, progress toward it, a
 * countdown, the product cards and a 2D role model. All data comes from infoResult on the
 * ChargeCharacterGiftMgr singleton. Awake binds the serialized components, rebuilds the view from
 * that data and wires the buttons. Purchases go to StoreMgr. When the view is not opened from the
 * activity collection window, CheckPopMode switches it to a dimmed popup layout. An item tap
 * stores the item and its position in the manager, and ResetBubble reads them back to place a tip
 * bubble.
 */
using System;
using System.Collections.Generic;
using Coffee.UIExtensions;
using DG.Tweening;
using FMODUnity;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIChargeCharacterGiftView312 : UIBaseView
    {
        /// <summary>
        /// Values come from MButton.eventID: bg is 1 and each later member counts up by one, so
        /// btnBuy is 5 and _detailBtn is 6.
        /// </summary>
        private enum MButtonEventID
        {
            bg = 1,
            _backBtn,
            _closeBtn,
            _infoBtn,
            btnBuy,
            _detailBtn,
        }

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

        public Image m_tips_img_reward_Image;

        public Text m_bubbleTips_text_name_Text;

        public Text m_bubbleTips_text_des_Text;

        public GameObject m_BubbleTips_GameObject;

        public GameObject m_closeBtn_GameObject;

        /// <summary>
        /// Holds the countdown coroutine from the most recent InitView call; OnDestroy stops it.
        /// </summary>
        private Coroutine m_coroutine;

        /// <summary>
        /// After RegisterButton this is the same list object as the UIRuntimeComponents ButtonList,
        /// so removals and the Clear in UnRegisterButton also change that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset followed by repeated CurrentObject calls hands out the serialized entries in a
            // fixed order. Each field depends on its position in this sequence, so reordering or
            // removing a line shifts every later assignment.
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            component.Reset();
            m_txtDate_Text = component.CurrentObject() as Text;
            m_ui_Slider_Progress_Slider = component.CurrentObject() as Slider;
            m_ui_lab_gift_tip_Text = component.CurrentObject() as Text;
            m_ui_lab_progross_Text = component.CurrentObject() as Text;
            m_claimTxt_Text = component.CurrentObject() as Text;
            m_ProductRoot_RectTransform = component.CurrentObject() as RectTransform;
            m_btnBuy_GameObject = component.CurrentObject() as GameObject;
            m_ui_image_gotrole_GameObject = component.CurrentObject() as GameObject;
            m_ui_node_role_RectTransform = component.CurrentObject() as RectTransform;
            m_RoleArea_GameObject = component.CurrentObject() as GameObject;
            m_ContentRoot_CanvasGroup = component.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup = component.CurrentObject() as CanvasGroup;
            m_tips_img_reward_Image = component.CurrentObject() as Image;
            m_bubbleTips_text_name_Text = component.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = component.CurrentObject() as Text;
            m_BubbleTips_GameObject = component.CurrentObject() as GameObject;
            m_closeBtn_GameObject = component.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = component.ButtonList;
            // Walks backwards over the shared list. AddButtonListener skips entries already
            // present, so no duplicates are added while iterating.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes the current entry from this
            // same list.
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

                // Clearing before adding leaves exactly one OnButtonClick handler, however many
                // times a button is registered.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Uses onClick.RemoveAllListeners directly, which differs from the
                // MButton.RemoveAllListeners call used when adding.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            // Announces the scene name before base.Awake runs; OnDestroy switches it back to
            // "hall".
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_chongzhisongjuese");
            base.Awake();
            // InitView must run before the fades and the BGM lookup below. It needs infoResult to
            // already be loaded, and the BGM key also reads infoResult.periodId.
            InitView();
            RegisterButton();
            // DOFade(...).From() starts both groups at alpha 0 and tweens them back to their
            // current alpha over 0.15 seconds.
            m_ContentRoot_CanvasGroup.DOFade(0f, 0.15f).From();
            m_BgRoot_CanvasGroup.DOFade(0f, 0.15f).From();
            SoundMgr.Instance.StopAllVoice();
            // Selects the background music from ActivityConfig.BgmDic, keyed by the activity's
            // periodId.
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic[MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.periodId], true, true);
        }

        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
            // Stops only the countdown referenced by m_coroutine, which is the one started by the
            // latest InitView.
            StopCoroutine(m_coroutine);
            SoundMgr.Instance.StopRoleVoice();
        }

        public override void OnAddListener()
        {
            // A refresh event re-runs InitView, which restarts the countdown and re-binds the
            // product cards. The role model is not reloaded because the role node already has a
            // child.
            EventCenter.Instance.Register(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH, InitView);
            // After a successful payment the view only re-requests data through RefreshView. It
            // redraws when that data triggers the refresh event.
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
            DualDanChargeCharacterInfoResult infoResult = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
            // Both labels interpolate infoResult.chargeTarget into rich-text strings that use size
            // and color tags.
            m_claimTxt_Text.text = $"{infoResult.chargeTarget}元<size=28>购买所有礼包</size>";
            m_ui_lab_gift_tip_Text.text = $"购买礼包达到{infoResult.chargeTarget}元<color=#FF5515>获得永久角色</color>";
            // Each call starts a new countdown from infoResult.leftTime and overwrites m_coroutine
            // with it.
            m_coroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, infoResult.leftTime, "剩余时间：", ""));
            // Float division gives the fill ratio. For example, a chargeCount of 30 and a
            // chargeTarget of 100 gives 0.3, and the label below reads "30/100".
            m_ui_Slider_Progress_Slider.value = infoResult.chargeCount / (float)infoResult.chargeTarget;
            m_ui_lab_progross_Text.text = $"{infoResult.chargeCount}/{infoResult.chargeTarget}";
            // A null discountProduct compares as not equal to 1, so the buy-all button stays
            // hidden.
            m_btnBuy_GameObject.SetActiveEx(infoResult.discountProduct?.remain == 1);
            // A roleReceived of 1 shows the owned-role image and hides the slider. A value of 0
            // does the reverse, and any other value hides both.
            m_ui_image_gotrole_GameObject.SetActiveEx(infoResult.roleReceived == 1);
            m_ui_Slider_Progress_Slider.gameObject.SetActiveEx(infoResult.roleReceived == 0);
            UpdateProductList();
            RechargeVipState();
            // The role is loaded only while the node is empty, so later InitView calls keep the
            // existing model.
            if (m_ui_node_role_RectTransform.childCount == 0)
            {
                string itemId = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.role.itemId;
                GameCommon.LoadRole2D(m_ui_node_role_RectTransform, itemId, delegate (GameObject go)
                {
                    // Runs after the model is instantiated: it refreshes the canvas sort order and
                    // adds a ParentEventDispatcher to the role area.
                    gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                    RoleController roleComp = go.GetComponent<RoleController>();
                    m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                    GameCommon.DelayExecute(2f, delegate
                    {
                        // The bool cast uses Unity's object check, so the delayed action does
                        // nothing if the role was destroyed during the 2-second wait.
                        if ((bool)roleComp)
                        {
                            roleComp.PlayRelax(3f);
                            roleComp.SetCurrentActionDataToBase();
                        }
                    });
                });
            }

            CheckPopMode();
        }

        private void RefreshView()
        {
            // Only sends the request. The visible update depends on the manager's response.
            MonoSingleton<ChargeCharacterGiftMgr>.Instance.SendBaseReqInfo();
        }

        public void RechargeVipState()
        {
        }

        public void UpdateProductList()
        {
            // Maps the card index and the item index to a background level. Items 0, 1 and 2 of
            // the first card use levels 2, 1 and 1, and the first item of the third card uses
            // level 4. Rows cover three cards and three items each.
            List<List<int>> list = new List<List<int>>
            {
                    new List<int>{ 2,1,1},
                    new List<int>{3,1,1},
                    new List<int>{4,1,1},
             };
            for (int i = 0; i < m_ProductRoot_RectTransform.childCount; i++)
            {
                GameObject productObj = m_ProductRoot_RectTransform.GetChild(i).gameObject;
                if (!productObj.TryGetComponent<UIRuntimeComponents>(out var component))
                {
                    continue;
                }

                // Each card has its own UIRuntimeComponents, read in the same fixed order as
                // InitUi.
                component.Reset();
                Text priceText = component.CurrentObject() as Text;
                Text originalPriceText = component.CurrentObject() as Text;
                RectTransform itemRoot = component.CurrentObject() as RectTransform;
                Image productImage = component.CurrentObject() as Image;
                MButton buyButton = component.CurrentObject() as MButton;
                UIShiny uIShiny = component.CurrentObject() as UIShiny;
                // The seventh entry is read and discarded.
                component.CurrentObject();
                // Hides the cards whose index has no matching entry in productList. For example,
                // with 4 child cards and 3 products, child 3 is hidden.
                if (i >= MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList.Count && m_ProductRoot_RectTransform.childCount > MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList.Count)
                {
                    GameObjectEx.SetActiveEx(productObj, state: false);
                    continue;
                }

                ChargeCharacterProductItem chargeCharacterProductItem = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList[i];
                priceText.text = $"{chargeCharacterProductItem.price}元购买";
                originalPriceText.text = "原价:" + chargeCharacterProductItem.clientParams.originalPrice + "元";
                GameObjectEx.SetActiveEx(itemRoot.gameObject, chargeCharacterProductItem.items.Count > 0);
                // A remain of 0 or less disables the button and the shiny effect, grays the image
                // and darkens the price text to RGB 0.125.
                buyButton.interactable = chargeCharacterProductItem.remain > 0;
                uIShiny.enabled = chargeCharacterProductItem.remain > 0;
                ImageEx.SetGray(productImage, chargeCharacterProductItem.remain < 1);
                if (chargeCharacterProductItem.remain < 1)
                {
                    priceText.color = new Color(0.125f, 0.125f, 0.125f);
                }

                // Clears earlier listeners so repeated InitView calls do not stack purchase
                // handlers.
                buyButton.RemoveAllListeners();
                buyButton.onClick.AddListener(delegate
                {
                    // Hides any open tip bubble before starting a purchase.
                    ResetBubble(0);
                    if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult != null)
                    {
                        // While the buy-all discount is still available, a two-button prompt
                        // offers either this single card or BuyAllGift. Otherwise the single card
                        // is bought directly.
                        if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct?.remain > 0)
                        {
                            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", $"一次性购买所有礼包，仅需{MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult?.discountProduct?.price}元，购买单个礼包之后无法享受此优惠", "购买此礼包", "购买所有礼包", delegate
                            {
                                // Captured per iteration, so each card buys its own product and
                                // passes the price as a string.
                                MonoSingleton<StoreMgr>.Instance.BuyProduct(chargeCharacterProductItem.buyType, chargeCharacterProductItem.productId, chargeCharacterProductItem.price.ToString(), chargeCharacterProductItem.name);
                            }, BuyAllGift, delegate
                            {
                            });
                        }
                        else
                        {
                            MonoSingleton<StoreMgr>.Instance.BuyProduct(chargeCharacterProductItem.buyType, chargeCharacterProductItem.productId, chargeCharacterProductItem.price.ToString(), chargeCharacterProductItem.name);
                        }
                    }
                });
                for (int j = 0; j < itemRoot.childCount; j++)
                {
                    GameObject itemObj = itemRoot.GetChild(j).gameObject;
                    Image bgImage = itemObj.GetComponent<Image>();
                    // Skips item slots that lack two children (an Image at index 0 and a Text at
                    // index 1), slots with no background Image, and slots beyond the product's
                    // item list.
                    if (itemObj.transform.childCount <= 1 || !itemObj.transform.GetChild(0).TryGetComponent<Image>(out var iconImage) ||
                        !itemObj.transform.GetChild(1).TryGetComponent<Text>(out var countText) || !bgImage ||
                        j >= chargeCharacterProductItem.items.Count)
                    {
                        continue;
                    }

                    ChargeCharacterRewardItem itemTip = chargeCharacterProductItem.items[j];
                    GameCommon.LoadImageByItemId(iconImage, "item", itemTip.itemId);
                    // Looks up the level from list[i][j] and loads the matching bag background
                    // sprite path.
                    GameCommon.LoadImage(bgImage, $"UI/Atlas/bag/c_item_bg_level{list[i][j]}.png");
                    countText.text = GameCommon.ConvertLongNum2DisplayStr(itemTip.count);
                    Button btn = itemObj.GetComponent<Button>();
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(delegate
                    {
                        // The item and its world position are stored on the manager before
                        // ResetBubble(1), which reads both to fill and place the bubble.
                        MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo = itemTip;
                        MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos = itemObj.transform.position;
                        ResetBubble(1);
                    });
                }
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            base.OnButtonClick(mButton);
            // When HasBeenClicked reports true, the click is ignored after the base handling runs.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            // Every handled click closes the tip bubble first. IDs without a case below, such as
            // bg and _detailBtn, only do this.
            ResetBubble(0);
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID._backBtn:
                    CloseView();
                    break;
                case MButtonEventID._closeBtn:
                    // The close button closes the window directly and sends UI_PUSH_WINDOW_CLOSED.
                    // It does not request activity collection info as CloseView does.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeCharacterGiftView312>();
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                    break;
                case MButtonEventID._infoBtn:
                    {
                        string configKey = "chargeCharacterNiumo";
                        // If the rule config entry is missing, nothing opens and no tracking event
                        // is sent.
                        if (!Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var ruleItem, configKey))
                        {
                            break;
                        }

                        CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
                        // A missing title or content string leaves that field of
                        // CommonRuleViewData at its default.
                        if (ruleItem.TryGetString(out string title, "title"))
                        {
                            commonRuleViewData.title = title;
                        }

                        if (ruleItem.TryGetString(out string content, "content"))
                        {
                            commonRuleViewData.content = content;
                        }

                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
                        string[] extraValues = new string[2]
                        {
                            "card1",
                            "rule"
                        };
                        // Records an analytics event under "charge_character" with the two extra
                        // values above.
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "charge_character", extraValues);
                        break;
                    }
                case MButtonEventID.btnBuy:
                    BuyAllGift();
                    break;
            }
        }

        private void BuyAllGift()
        {
            if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult != null)
            {
                // Reads every purchase argument from discountProduct, the buy-all bundle, rather
                // than from a single card.
                MonoSingleton<StoreMgr>.Instance.BuyProduct(MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.buyType, MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.productId, MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.price.ToString(), MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.name);
            }
        }

        private void ResetBubble(int isOpen)
        {
            // 1 opens and positions the bubble, and any other value hides it.
            if (isOpen == 1)
            {
                m_BubbleTips_GameObject.SetActiveEx(state: true);
                m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos;
                ChargeCharacterRewardItem tipsItemIdInfo = MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo;
                // If no item has been stored, the bubble still opens at tipsPos but keeps whatever
                // it showed last.
                if (tipsItemIdInfo != null)
                {
                    GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", tipsItemIdInfo.itemId);
                    // Name and description come from the "item" config keyed by itemId. A missing
                    // entry or field leaves the previous text in place.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var item, tipsItemIdInfo.itemId))
                    {
                        if (item.TryGetString(out string itemName, "name"))
                        {
                            m_bubbleTips_text_name_Text.text = itemName;
                        }

                        if (item.TryGetString(out string itemDesc, "desc"))
                        {
                            m_bubbleTips_text_des_Text.text = itemDesc;
                        }
                    }
                }
            }
            else
            {
                m_BubbleTips_GameObject.SetActiveEx(state: false);
            }
        }

        private void CloseView()
        {
            // Asks for fresh activity collection info before closing this window.
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeCharacterGiftView312>();
        }

        private void CheckPopMode()
        {
            UIActivityCollectionView windowView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIActivityCollectionView>();
            // When the activity collection window is open, the full layout is kept and nothing
            // below runs.
            if (!(windowView == null))
            {
                return;
            }

            // Popup layout: the first background child loses its sprite and becomes black at 95%
            // opacity, and the second background child is hidden.
            Image bgImage = m_BgRoot_CanvasGroup.transform.GetChild(0).GetComponent<Image>();
            if (bgImage != null)
            {
                bgImage.sprite = null;
                bgImage.color = new Color(0f, 0f, 0f, 0.95f);
            }

            Transform bgChild = m_BgRoot_CanvasGroup.transform.GetChild(1);
            if (bgChild != null)
            {
                bgChild.gameObject.SetActive(value: false);
            }

            // Hides content children 0 through 5 inclusive, six in total.
            for (int i = 0; i <= 5; i++)
            {
                Transform contentChild = m_ContentRoot_CanvasGroup.transform.GetChild(i);
                if (contentChild != null)
                {
                    contentChild.gameObject.SetActive(value: false);
                }
            }

            m_closeBtn_GameObject.SetActive(value: true);
            DualDanChargeCharacterInfoResult infoResult = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
            if (infoResult != null)
            {
                // Collects each product's price, in productList order, for the gift recommendation
                // tip shown over the content root.
                List<int> list = new List<int>();
                for (int j = 0; j < infoResult.productList.Count; j++)
                {
                    list.Add(infoResult.productList[j].price);
                }

                Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_ContentRoot_CanvasGroup.transform, list, GiftType.ChargeRole);
            }
        }
    }
}
