/*
 * Shows the charge-for-character gift activity panel: progress toward a charge target, a
 * countdown, a row of gift packs, a discounted buy-all bundle and a 2D role preview. Every value
 * comes from ChargeCharacterGiftMgr.infoResult. InitView pushes that data into widgets bound by
 * InitUi, and it runs again on the role-change event, while the refresh event only asks the
 * manager to send its request again. Pack and reward buttons get their own listeners, and the
 * other buttons go through OnButtonClick by eventID. The reward tip bubble gets its item and
 * position through the manager's TipsItemIdInfo and tipsPos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UIChargeCharacterGiftView315 : UIBaseView
    {

        // UI组件定义
        public UnityEngine.UI.Text m_txtDate_Text;
        public UnityEngine.UI.Slider m_ui_Slider_Progress_Slider;
        public UnityEngine.UI.Text m_ui_lab_gift_tip_Text;
        public UnityEngine.UI.Text m_ui_lab_progross_Text;
        public UnityEngine.UI.Text m_claimTxt_Text;
        public UnityEngine.RectTransform m_ProductRoot_RectTransform;
        public UnityEngine.GameObject m_btnBuy_GameObject;
        public UnityEngine.GameObject m_ui_image_gotrole_GameObject;
        public UnityEngine.RectTransform m_ui_node_role_RectTransform;
        public UnityEngine.GameObject m_RoleArea_GameObject;
        public UnityEngine.CanvasGroup m_ContentRoot_CanvasGroup;
        public UnityEngine.CanvasGroup m_BgRoot_CanvasGroup;
        public UnityEngine.UI.Image m_tips_img_reward_Image;
        public UnityEngine.UI.Text m_bubbleTips_text_name_Text;
        public UnityEngine.UI.Text m_bubbleTips_text_des_Text;
        public UnityEngine.GameObject m_BubbleTips_GameObject;
        public UnityEngine.GameObject m_closeBtn_GameObject;

        /// <summary>
        /// Each CurrentObject call after Reset hands back the next bound entry, so the order of
        /// these assignments must match the order the components were registered on the prefab.
        /// Inserting or reordering a field here shifts every later binding.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_txtDate_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_ui_Slider_Progress_Slider = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Slider;
            m_ui_lab_gift_tip_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_ui_lab_progross_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_claimTxt_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_ProductRoot_RectTransform = uiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_btnBuy_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_ui_image_gotrole_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_ui_node_role_RectTransform = uiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_RoleArea_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_ContentRoot_CanvasGroup = uiRuntimeComponents.CurrentObject() as UnityEngine.CanvasGroup;
            m_BgRoot_CanvasGroup = uiRuntimeComponents.CurrentObject() as UnityEngine.CanvasGroup;
            m_tips_img_reward_Image = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_bubbleTips_text_name_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_bubbleTips_text_des_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_BubbleTips_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_closeBtn_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
        }

		/// <summary>
		/// Values run from bg = 1 up to _detailBtn = 6 and are compared against MButton.eventID. bg
		/// and _detailBtn have no branch in OnButtonClick.
		/// </summary>
		enum MButtonEventID
		{
            bg = 1,
			_backBtn,
			_closeBtn,
			_infoBtn,
			btnBuy,
			_detailBtn,
        }
		List<MButton> ButtonList = new List<MButton>();
		/// <summary>
		/// Holds the countdown started in InitView so that OnDestroy can stop it.
		/// </summary>
		private Coroutine m_coroutine;

		/// <summary>
		/// Binds the serialized widgets only. Filling them with data happens in InitView.
		/// </summary>
		public override void initView()
		{
			base.initView();
            InitUi();
		}

		private void RegisterButton()
		{
			UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
			// After this line ButtonList is the component's own list, not a copy. Because of that,
			// the Contains check in AddButtonListener finds every button and adds nothing new.
			ButtonList = uiRuntimeComponents.ButtonList;
			// The loop runs backward, matching UnRegisterButton, which removes entries from the
			// same list while it walks it.
			for (int i = ButtonList.Count-1; i >= 0; i--)
			{
				MButton value = ButtonList[i];
				AddButtonListener(value);
			}
		}

		private void UnRegisterButton()
		{
			for (int i = ButtonList.Count-1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}
			// Since ButtonList may be the UIRuntimeComponents list, clearing it here also empties
			// that list.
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
				// Clearing first means a button registered twice still calls OnButtonClick only
				// once per click.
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
			// The window-change event is sent before base.Awake. OnDestroy sends the matching
			// "hall" event.
			EventCenter.Instance.SendEvent(ALL_EVENT_ID.CHANGE_WINDOW, "huodong_chongzhisongjuese");
			base.Awake();
			InitView();
            RegisterButton();

            // With DOTween's From(), both groups start fully transparent and fade up to their
            // current alpha over 0.15 s.
            m_ContentRoot_CanvasGroup.DOFade(0, 0.15f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.15f).From();
            SoundMgr.Instance.StopAllVoice();
            // The background music is chosen by the activity period. It requires infoResult and a
            // BgmDic entry for its periodId to exist before the view wakes.
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic[MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.periodId], true, true);
		}

		protected override void OnDestroy()
		{
			EventCenter.Instance.SendEvent(ALL_EVENT_ID.CHANGE_WINDOW, "hall");
			base.OnDestroy();
			UnRegisterButton();
			// Stops the countdown coroutine stored by InitView.
			StopCoroutine(m_coroutine);
            SoundMgr.Instance.StopRoleVoice();

        }

        public override void OnAddListener()
        {
            // A role change runs the full InitView again. The role model itself is kept, because
            // InitView only loads it when the role node is empty.
            EventCenter.Instance.Register(ALL_EVENT_ID.CHANGE_DUAL_DAN_GiFT_ROLE, InitView);
			// Refreshing only sends the manager's base info request and does not redraw anything
			// here.
			EventCenter.Instance.Register(ALL_EVENT_ID.REFRESH_CHARGE_CHARACTER_ACTIVITY, RefreshView);
            EventCenter.Instance.Register(ALL_EVENT_ID.REFRESH_CHARGE_VIP, RechargeVipState);
            EventCenter.Instance.Register(ALL_EVENT_ID.RESET_BUBBLE_TIP, ResetBubble);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(ALL_EVENT_ID.CHANGE_DUAL_DAN_GiFT_ROLE, InitView);
			EventCenter.Instance.Unregister(ALL_EVENT_ID.REFRESH_CHARGE_CHARACTER_ACTIVITY, RefreshView);
            EventCenter.Instance.Unregister(ALL_EVENT_ID.REFRESH_CHARGE_VIP, RechargeVipState);
            EventCenter.Instance.Unregister(ALL_EVENT_ID.RESET_BUBBLE_TIP, ResetBubble);
        }

        /// <summary>
        /// Fills the view from infoResult and needs the InitUi bindings in place. Each call starts
        /// a new countdown coroutine and keeps only the latest handle in m_coroutine.
        /// </summary>
        public void InitView()
        {
            var logicData = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
			m_claimTxt_Text.text = $"{logicData.chargeTarget}元<size=28>购买所有礼包</size>";
			m_ui_lab_gift_tip_Text.text = $"购买礼包达到{logicData.chargeTarget}元<color=#FF5515>获得永久角色</color>";
            m_coroutine =StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, logicData.leftTime, "剩余时间：", ""));
            // Example: a charge count of 30 against a target of 60 sets the slider to 0.5 and the
            // label to "30/60".
            m_ui_Slider_Progress_Slider.value = logicData.chargeCount / (float)logicData.chargeTarget;
			m_ui_lab_progross_Text.text = $"{logicData.chargeCount}/{logicData.chargeTarget}";

			// The buy-all button shows only when a discount product exists and its remain is
			// exactly 1. A null discountProduct compares as false, so the button is hidden.
			GameObjectEx.SetActiveEx(m_btnBuy_GameObject, logicData.discountProduct?.remain == 1);
			GameObjectEx.SetActiveEx(m_ui_image_gotrole_GameObject, logicData.roleReceived == 1);
			// The got-role badge and the progress slider are mutually exclusive, keyed on
			// roleReceived 1 versus 0.
			GameObjectEx.SetActiveEx(m_ui_Slider_Progress_Slider.gameObject, logicData.roleReceived == 0);

            UpdateProductList();

			RechargeVipState();

            // The role loads only once per view. Later InitView calls find a child under the node
            // and skip the load.
            if (m_ui_node_role_RectTransform.childCount == 0)
            {
                string roleId = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.role.itemId;
                GameCommon.LoadRole2D(m_ui_node_role_RectTransform, roleId, (go) =>
                {
                    // The loaded role adds canvases, so the sort order is recalculated once it
                    // arrives.
                    gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();

                    RoleController _roleController = go.GetComponent<RoleController>();
                    m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                    GameCommon.DelayExecute(2, (object[] obj) =>
                    {
                        // This is Unity's destroyed-object check, because the view or role may be
                        // gone after the 2-unit delay. SetCurrentActionDataToBase runs only after
                        // the relax animation starts.
                        if (_roleController)
                        {
                            _roleController.PlayRelax(3f, true);
                            _roleController.SetCurrentActionDataToBase();
                        }
                    }, null);
                }, false, false, true);
            }

            CheckPopMode();
        }

        void RefreshView()
        {
            MonoSingleton<ChargeCharacterGiftMgr>.Instance.SendBaseReqInfo();
        }

		void RechargeVipState()
		{
		}

        /// <summary>
        /// Slots are fixed children of ProductRoot and are matched by index to productList.
        /// Example: with 4 slots and 3 products, slot 3 is hidden.
        /// </summary>
        void UpdateProductList()
        {
            for (int i = 0; i < m_ProductRoot_RectTransform.childCount; i++)
            {
                GameObject productItem = m_ProductRoot_RectTransform.GetChild(i).gameObject;
                if (productItem.TryGetComponent(out UIRuntimeComponents uiRuntimeComponents))
				{
					uiRuntimeComponents.Reset();
					UnityEngine.UI.Text txtRmb = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
					UnityEngine.UI.Text txtPrimePRice = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
					RectTransform imgReward = uiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
					UnityEngine.UI.Image imgBg = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
					MButton mbtn = uiRuntimeComponents.CurrentObject() as MButton;
					var uiShiny = uiRuntimeComponents.CurrentObject() as Coffee.UIExtensions.UIShiny;
					// The seventh bound entry is read only to advance the cursor and is not used.
					uiRuntimeComponents.CurrentObject();
					if (i < MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList.Count)
					{
						var item = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList[i];
						txtRmb.text = $"{item.price}元购买";
						txtPrimePRice.text = "原价:" + item.clientParams.originalPrice + "元";

						// The reward strip shows only for packs that contain items.
						GameObjectEx.SetActiveEx(imgReward.gameObject, item.items.Count > 0);

						// A sold-out pack has remain below 1. Its button is disabled, its shine is
						// off, its background is grayed and its price text is darkened to a
						// near-black grey.
						mbtn.interactable = item.remain > 0;
						uiShiny.enabled = item.remain > 0;

						imgBg.SetGray(item.remain < 1);
						if (item.remain < 1)
						{
							txtRmb.color = new Color(0.125f, 0.125f, 0.125f);
						}
						mbtn.RemoveAllListeners();
						// The item variable is declared inside the loop, so each slot's listener
						// buys its own pack.
						mbtn.onClick.AddListener(() =>
						{
							ResetBubble(0);
							if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult != null)
							{
								// While the discount bundle still has stock, the player is asked
								// to choose between this single pack and the bundle. The prompt
								// warns that a single purchase loses the bundle price. If the
								// bundle has no stock, the pack is bought directly.
								if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct?.remain > 0)
								{
									MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", $"一次性购买所有礼包，仅需{MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult?.discountProduct?.price}元，购买单个礼包之后无法享受此优惠",
									"购买此礼包", "购买所有礼包",
									() =>
									{
										MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price.ToString(), item.name, "1", "", SKProductType.XYNormal);
									},
									() =>
									{
										BuyAllGift();
									},
									() =>
									{
									}, true);
								}
								else
								{
									MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId, item.price.ToString(), item.name, "1", "", SKProductType.XYNormal);
								}
							}
						});
						for (int j = 0; j < imgReward.childCount; j++)
						{
							GameObject rewardItem = imgReward.GetChild(j).gameObject;
							Image itemQualityBg = rewardItem.GetComponent<Image>();
							// A reward cell is filled only if it has at least two children, an
							// icon Image first and a count Text second, plus its own quality
							// Image, and only while j is within the pack's items. Other cells keep
							// their prefab content.
							if (rewardItem.transform.childCount > 1 &&
								rewardItem.transform.GetChild(0).TryGetComponent<Image>(out Image itemIconImg) &&
								rewardItem.transform.GetChild(1).TryGetComponent<Text>(out Text itemNumTxt) &&
								itemQualityBg && j < item.items.Count)
							{
								var reward = item.items[j];

								//奖励信息
								GameCommon.LoadImageByItemId(itemIconImg, "item", reward.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);

								GameCommon.LoadItemQualityBgByItemId(itemQualityBg, reward.itemId, reward.count);
								GameCommon.SetItemCountByItemId(itemNumTxt, reward.itemId, reward.count);

								Button btnClick = rewardItem.GetComponent<Button>();
								btnClick.onClick.RemoveAllListeners();

								// The click stores the reward and the cell's world position on the
								// manager, and ResetBubble(1) reads both back. The reward and
								// rewardItem variables are per iteration, so each cell reports its
								// own reward.
								btnClick.onClick.AddListener(() =>
                                {
									MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo = reward;
									MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos = rewardItem.transform.position;
									ResetBubble(1);
                                });
							}
						}
					}
					else
					{
						GameObjectEx.SetActiveEx(productItem, false);
					}
				}
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // The base handler runs before the repeat-click guard.
            base.OnButtonClick(mButton);
            // 防止重复点击
            if (mButton.HasBeenClicked())
            {
                return;
            }

            // Any accepted button click hides the reward bubble.
            ResetBubble(0);

            var eventId = mButton.eventID;
            // These are independent if checks, not else-ifs. Each eventID still matches at most
            // one branch.
            if (eventId == (int)MButtonEventID._backBtn)
            {
                CloseView();
            }
            if (eventId == (int)MButtonEventID._infoBtn)
            {
                string key = "chargeCharacterTianzhu";
                BaseConfigItem configItem;
                // The rule window opens only if the "rule" config has this key. A missing title or
                // content leaves that field of CommonRuleViewData at its default, and the
                // analytics event is sent only when the window opens.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out configItem, key))
                {
                    var ruleData = new CommonRuleViewData();
                    if (configItem.TryGetString(out string v, "title"))
                    {
                        ruleData.title = v;
                    }
                    if (configItem.TryGetString(out string vv, "content"))
                    {
                        ruleData.content = vv;
                    }
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, ruleData);
                    string[] arr = { "card1", "rule" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "charge_character", arr);
                }
            }

            if(eventId == (int)MButtonEventID.btnBuy)
            {
                BuyAllGift();
            }

            if (eventId == (int)MButtonEventID._closeBtn)
            {
                // The close button closes this window and then asks for the gift detail view. The
                // back button goes through CloseView instead.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeCharacterGiftView315>();
                EventCenter.Instance.SendEvent(ALL_EVENT_ID.OPEN_CHARGE_CHARACTER_GIFT_DETAIL);
            }
        }

        /// <summary>
        /// Buys the discount bundle with quantity "1". It only checks infoResult for null and then
        /// reads discountProduct directly.
        /// </summary>
        void BuyAllGift()
        {
            if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult != null)
            {
                MonoSingleton<StoreMgr>.Instance.BuyProduct(MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.buyType,
                MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.productId, MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.price.ToString(),
                MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.name, "1", "", SKProductType.XYNormal);
            }
        }

        /// <summary>
        /// The tip bubble is shown when isOpen is 1 and hidden for any other value. The item and
        /// position come from the manager fields set by a reward click.
        /// </summary>
        void ResetBubble(int isOpen)
		{
			if (isOpen == 1)
			{
                GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, true);
				m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos;
                if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo != null)
				{
					var item = MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo;
					GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", item.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
					// Name and description change only when the item config has them, otherwise
					// the bubble keeps its previous text.
					if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem configItem, item.itemId))
					{
						if (configItem.TryGetString(out string nameStr, new string[] { "name" }))
						{
							m_bubbleTips_text_name_Text.text = nameStr;
						}
						if (configItem.TryGetString(out string descStr, new string[] { "desc" }))
						{
							m_bubbleTips_text_des_Text.text = descStr;
						}
					}
                }
			}
			else
			{
				GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, false);
			}
		}

		private void CloseView()
		{
			// Asks for the activity collection info again before closing, so the collection view
			// can update after this panel is gone.
			Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeCharacterGiftView315>();
		}

        /// <summary>
        /// Runs only when the view is not open inside the activity collection window. In that case
        /// the background becomes near-opaque black (alpha 0.95) and the mask at background child 1
        /// is hidden. Content children 0 through 5 are also hidden, so the content root needs at
        /// least six children.
        /// </summary>
        void CheckPopMode()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIActivityCollectionView>() == null)
            {
                Image bg = m_BgRoot_CanvasGroup.transform.GetChild(0).GetComponent<Image>();
                if (bg != null)
                {
                    bg.sprite = null;
                    bg.color = new Color(0, 0, 0, 0.95f);
                }

                Transform UiMaskImg = m_BgRoot_CanvasGroup.transform.GetChild(1);
                if (UiMaskImg != null)
                {
                    UiMaskImg.gameObject.SetActive(false);
                }

                for (int i = 0; i <= 5; i++)
                {
                    Transform index = m_ContentRoot_CanvasGroup.transform.GetChild(i);
                    if (index != null)
                    {
                        index.gameObject.SetActive(false);
                    }
                }
                m_closeBtn_GameObject.SetActive(true);
                DualDanChargeCharacterInfoResult logicData = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
                if (logicData != null)
                {
                    // Collects each pack's price in productList order and passes the list to the
                    // gift recommendation tip under the content root.
                    List<int> prices = new List<int>();
                    for (int i = 0; i < logicData.productList.Count; i++)
                    {
                        prices.Add(logicData.productList[i].price);
                    }
                    Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_ContentRoot_CanvasGroup.transform, prices, GiftType.ChargeRole);
                }
            }
        }
    }
}
