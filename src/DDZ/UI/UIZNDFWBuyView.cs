// 周年大福翁扩容界面
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvmeTia;

namespace DDZ.UI
{
	/// <summary>
	/// Shows the dice-pack offer: the item bundle, the daily purchase limit and the progress bonus
	/// rows. It lets the player pick a quantity with the slider or the +/- buttons, then buys it
	/// with diamonds or through a payment-method query.
	/// </summary>
	public class UIZNDFWBuyView : UIAniBaseView
	{
		/// <summary>
		/// These values are compared with mButton.eventID in OnButtonClick, so each number must
		/// match the ID bound to that button in the prefab.
		/// </summary>
		private enum MButtonEventID
		{
			subBtn = 1,   // 组件ID(Generate UI By Tools),不要删除该行!!!
			addBtn = 2,   // 组件ID(Generate UI By Tools),不要删除该行!!!
			buyBtn = 3,   // 组件ID(Generate UI By Tools),不要删除该行!!!
			jumpBtn = 4,   // 组件ID(Generate UI By Tools),不要删除该行!!!
			closeShopBtn = 5,   // 组件ID(Generate UI By Tools),不要删除该行!!!
		}

		/// <summary>
		/// Holds the buttons wired to OnButtonClick, so OnDestroy can detach the same set it
		/// attached.
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();

		public RectTransform m_shopItemContent_RectTransform;   // 组件变量生成类型: RectTransform,如需修改,可直接修改此处;
		public Text m_buyCount_Text;   // 组件变量生成类型: Text,如需修改,可直接修改此处;
		public Slider m_buySlider_Slider;   // 组件变量生成类型: Slider,如需修改,可直接修改此处;
		public MButton m_subBtn_MButton;   // 组件变量生成类型: MButton,如需修改,可直接修改此处;
		public MButton m_addBtn_MButton;   // 组件变量生成类型: MButton,如需修改,可直接修改此处;
		public GameObject m_buyBtnGray_GameObject;   // 组件变量生成类型: GameObject,如需修改,可直接修改此处;
		public Text m_priceTxtGray_Text;   // 组件变量生成类型: Text,如需修改,可直接修改此处;
		public MButton m_buyBtn_MButton;   // 组件变量生成类型: MButton,如需修改,可直接修改此处;
		public Text m_priceTxt_Text;   // 组件变量生成类型: Text,如需修改,可直接修改此处;
		public Text m_canBuy_Text;   // 组件变量生成类型: Text,如需修改,可直接修改此处;
		public Image m_progressImg_Image;   // 组件变量生成类型: Image,如需修改,可直接修改此处;
		public Text m_progressTxt_Text;   // 组件变量生成类型: Text,如需修改,可直接修改此处;
		public RectTransform m_duijuCountent_RectTransform;   // 组件变量生成类型: RectTransform,如需修改,可直接修改此处;
		public GameObject m_duijuItem_GameObject;   // 组件变量生成类型: GameObject,如需修改,可直接修改此处;
		public MButton m_jumpBtn_MButton;   // 组件变量生成类型: MButton,如需修改,可直接修改此处;
		public MButton m_closeShopBtn_MButton;   // 组件变量生成类型: MButton,如需修改,可直接修改此处;
		public GameObject m_shopItem_GameObject;   // 组件变量生成类型: GameObject,如需修改,可直接修改此处;


		public override void initView()
		{
			base.initView();
			//自动生成类型:InitUi---StartInitUi...请勿删除本行
			InitUi();
			//自动生成类型:InitUi---EndInitUi...请勿删除本行
		}

		//自动生成类型:InitUi...请勿删除本行
		public void InitUi()
		{
			// After Reset, each CurrentObject call returns the next bound object, so the
			// assignments below must stay in the same order as the prefab's component list.
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			//添加组件RectTransform的m_shopItemContent_RectTransform成员
			uiRuntimeComponents.Reset();
			m_shopItemContent_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			//添加组件Text的m_buyCount_Text成员
			m_buyCount_Text = uiRuntimeComponents.CurrentObject() as Text;
			//添加组件Slider的m_buySlider_Slider成员
			m_buySlider_Slider = uiRuntimeComponents.CurrentObject() as Slider;
			//添加组件MButton的m_subBtn_MButton成员
			m_subBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
			//添加组件MButton的m_addBtn_MButton成员
			m_addBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
			//添加组件GameObject的m_buyBtnGray_GameObject成员
			m_buyBtnGray_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			//添加组件Text的m_priceTxtGray_Text成员
			m_priceTxtGray_Text = uiRuntimeComponents.CurrentObject() as Text;
			//添加组件MButton的m_buyBtn_MButton成员
			m_buyBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
			//添加组件Text的m_priceTxt_Text成员
			m_priceTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
			//添加组件Text的m_canBuy_Text成员
			m_canBuy_Text = uiRuntimeComponents.CurrentObject() as Text;
			//添加组件Image的m_progressImg_Image成员
			m_progressImg_Image = uiRuntimeComponents.CurrentObject() as Image;
			//添加组件Text的m_progressTxt_Text成员
			m_progressTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
			//添加组件RectTransform的m_duijuCountent_RectTransform成员
			m_duijuCountent_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			//添加组件GameObject的m_duijuItem_GameObject成员
			m_duijuItem_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			//添加组件MButton的m_jumpBtn_MButton成员
			m_jumpBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
			//添加组件MButton的m_closeShopBtn_MButton成员
			m_closeShopBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
			//添加组件GameObject的m_shopItem_GameObject成员
			m_shopItem_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
		}

		/// <summary>
		/// Wires every button listed on the view's UIRuntimeComponents to OnButtonClick; this runs
		/// from Awake.
		/// </summary>
		private void RegisterButton()
		{
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = uiRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton tempButton = ButtonList[i];
				AddButtonListener(tempButton);
			}
		}

		private void UnRegisterButton()
		{
			// Walks backwards because RemoveButtonListener removes the current entry from
			// ButtonList, and a forward walk would skip the element that shifts into the freed
			// slot.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton tempButton = ButtonList[i];
				RemoveButtonListener(tempButton);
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
				// Clearing first means that registering the same button twice still leaves exactly
				// one OnButtonClick handler on it.
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}

		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				// Detaches through onClick directly, which drops every listener on the button, not
				// only OnButtonClick.
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}

		//自动生成类型:InitData...请勿删除本行
		protected override void Awake()
		{
			// InitView reads the current product data from ZhouNianDaFuWengMgr, so that data must
			// already be loaded when this window is created.
			base.Awake();

			//自动生成类型:InitData---StartInitData...请勿删除本行
			//自动生成类型:InitData---EndInitData...请勿删除本行

			InitView();

			// Buttons and events are wired only once, in Awake; OnDestroy undoes both.
			RegisterButton();
			RegisterEventHandler();
		}

		//自动生成类型:InitEvent...请勿删除本行
		public void RegisterEventHandler()
		{
			// Attribute updates refresh the limit text, a product notify triggers a data reload,
			// and the pay result and cancel events both clear isCharging.
			EventCenter.Instance.Register(EventEnum.ET_GM_ONLINE_ATTR_UPDATE, RefreshUI);
			EventCenter.Instance.Register(EventEnum.ET_GM_REQ_PRODUCT_NOTIFY, BuySuccess);
			EventCenter.Instance.Register(EventEnum.ET_PLAT_GET_PAY_RESULT, HandBuyResult);
			EventCenter.Instance.Register(EventEnum.CANCLE_CHARGEING, CancleChargeing);
			EventCenter.Instance.Register(EventEnum.CloseZNDFWBuyView, CloseView);
		}

		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(EventEnum.ET_GM_ONLINE_ATTR_UPDATE, RefreshUI);
			EventCenter.Instance.Unregister(EventEnum.ET_GM_REQ_PRODUCT_NOTIFY, BuySuccess);
			EventCenter.Instance.Unregister(EventEnum.ET_PLAT_GET_PAY_RESULT, HandBuyResult);
			EventCenter.Instance.Unregister(EventEnum.CANCLE_CHARGEING, CancleChargeing);
			EventCenter.Instance.Unregister(EventEnum.CloseZNDFWBuyView, CloseView);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			//自动生成类型:FullScreen_SetView.StartCode---StartOnEnableFun...请勿删除本行
			//自动生成类型:FullScreen_SetView.EndCode---EndOnEnableFun...请勿删除本行
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			//自动生成类型:FullScreen_UnRegisterEventHandler.StartCode---StartOnDisableFun...请勿删除本行
			//自动生成类型:FullScreen_UnRegisterEventHandler.EndCode---EndOnDisableFun...请勿删除本行
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			//自动生成类型:FullScreen_UnRegisterEventHandler.StartCode---StartOnDestroyFun...请勿删除本行
			//自动生成类型:FullScreen_UnRegisterEventHandler.EndCode---EndOnDestroyFun...请勿删除本行
			UnRegisterButton();
			// Removes exactly the five handlers added in RegisterEventHandler, so an adapter that
			// is no longer alive never receives those events.
			UnRegisterEventHandler();
		}

		//自动生成类型:CreateOnBaseViewPublicFun.StartCode---StartOnBaseViewPublicFun...请勿删除本行
		public override void OnAddListener()
		{
			//自动生成类型:AddListenerLua.StartCode---StartOnAddListener...请勿删除本行
			//自动生成类型:AddListenerLua.EndCode---EndOnAddListener...请勿删除本行
		}

		public override void OnRemoveListener()
		{
			//自动生成类型:RemoveListenerLua.StartCode---StartOnRemoveListener...请勿删除本行
			//自动生成类型:RemoveListenerLua.EndCode---EndOnRemoveListener...请勿删除本行
		}

		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			// Returns early when the button reports a recent click, which drops repeated taps.
			if (mButton.HasBeenClicked())
			{
				return;
			}
			switch (mButton.eventID)
			{
				//自动生成类型:EventIDCallBack.StartCode---StartEventIDLua...请勿删除本行
				case 2://addBtn
					GameCommon.ColorDebug("devuser say btn_add", null);
					int addValue = (int)m_buySlider_Slider.value;
					ZNDFWDiceProductInfo diceProductInfo = ZhouNianDaFuWengMgr.Instance.zndfwDiceProductInfoResult.product;
					// The count stops at whichever is smaller, the remaining daily quota or the
					// slider maximum; with remain 5 and the slider at 5, a tap does nothing.
					if (addValue >= diceProductInfo.remain || addValue >= (int)m_buySlider_Slider.maxValue)
					{
						return;
					}
					addValue++;
					// RefreshBuyInfo also moves the slider, so the slider, the count text and the
					// price stay in step.
					RefreshBuyInfo(addValue);
					break;
				case 1://subBtn
					GameCommon.ColorDebug("devuser say btn_reduce", null);
					int subValue = (int)m_buySlider_Slider.value;
					// One is the lowest quantity, which matches the slider minimum set in InitUI.
					if (subValue <= 1)
					{
						return;
					}
					subValue--;
					RefreshBuyInfo(subValue);
					break;
				case 3://buyBtn
					GameCommon.ColorDebug("devuser say btn_buy", null);
					OnClickBuy();
					break;
				case 4://jumpBtn
					GameCommon.ColorDebug("devuser say jumpBtn", null);
					// Starts a quick-start game, closes this view, the main view and the activity
					// collection, then sends the hall return event.
					QuickStartLogicCtrl.Instance.CalculateQuickStartRoom();
					QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
					QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZNDFWBuyView>();
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZNDFWMainView>();
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityCollectionView>();
					// Cancels any pending Invoke of showIdeTip on this component so that it cannot
					// fire after the windows close.
					CancelInvoke("showIdeTip");
					EventCenter.Instance.SendEvent(Event_num.EVENT_RETURN_BTN_ONCLICK, "hall");
					break;
				case 5://closeShopBtn
					GameCommon.ColorDebug("devuser say jumpBtn", null);
					// Closes only this window, leaving the main view open.
					CloseView();
					break;
					//自动生成类型:EventIDCallBack.EndCode---EndEventIDLua...请勿删除本行
			}
		}
		
		//自动生成类型:BaseViewPublicFun...请勿删除本行
		//自动生成类型:CreateOnBaseViewPublicFun.EndCode---EndOnBaseViewPublicFun...请勿删除本行

		#region 自定义public方法

		public void InitView()
		{
			InitUI();
		}

		public void SetView()
		{

		}

		#endregion 自定义public方法

		#region 自定义逻辑方法
		/// <summary>
		/// curBuyCount, minBuyCount and maxBuyCount are not read in this class; the quantity in use
		/// lives in m_buySlider_Slider.value.
		/// </summary>
		private int curBuyCount = 1;
		private int minBuyCount = 1;
		private int maxBuyCount = 10;
		/// <summary>
		/// Cleared while a purchase request is being sent and set again by a delayed callback in
		/// OnClickBuy.
		/// </summary>
		private bool canBuy = true;
		/// <summary>
		/// Holds the suggested starting quantity only while InitUI runs.
		/// </summary>
		private int zhandanNotEnough = 0;
		//初始化UI
		private void InitUI() 
		{
			ZNDFWDiceProductInfo diceProductInfo = ZhouNianDaFuWengMgr.Instance.zndfwDiceProductInfoResult.product;
			ZNDFWTargetInfo targetInfo = ZhouNianDaFuWengMgr.Instance.zndfwDiceProductInfoResult.target;
			// When the daily quota is used up, the quantity and buy controls are hidden and only
			// the limit message is shown.
			if (diceProductInfo.remain <= 0)
			{
				m_subBtn_MButton.gameObject.SetActiveEx(false);
				m_addBtn_MButton.gameObject.SetActiveEx(false);
				m_buySlider_Slider.gameObject.SetActiveEx(false);
				m_buyBtn_MButton.gameObject.SetActiveEx(false);
				m_buyCount_Text.gameObject.SetActiveEx(false);
				m_canBuy_Text.text = "今日已达购买上限";
			}
			else
			{
				// The starting quantity is buyDiceDelta clamped into 1..remain: delta 7 with
				// remain 3 gives 3, and delta 0 gives 1.
				zhandanNotEnough = ZhouNianDaFuWengMgr.Instance.buyDiceDelta;
				if (zhandanNotEnough > diceProductInfo.remain)
				{
					zhandanNotEnough = diceProductInfo.remain;
				}
				if (zhandanNotEnough <= 0)
				{
					zhandanNotEnough = 1;
				}
				m_buySlider_Slider.minValue = 1;
				// The slider maximum is capped at 1000 even when more remain; remain 4 gives a
				// range of 1..4.
				m_buySlider_Slider.maxValue = Mathf.Min(1000, diceProductInfo.remain);
				m_buySlider_Slider.gameObject.SetActiveEx(true);
				// Dragging the slider passes the truncated integer to RefreshBuyInfo, which
				// updates the price and the button states.
				m_buySlider_Slider.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<float>((v)=> {
					int intV = (int)v;
					RefreshBuyInfo(intV);
				}));
				RefreshBuyInfo(zhandanNotEnough);
				// Reset after use so the field holds no stale suggestion.
				zhandanNotEnough = 1;
				m_subBtn_MButton.gameObject.SetActiveEx(true);
				m_addBtn_MButton.gameObject.SetActiveEx(true);
				m_buyBtn_MButton.gameObject.SetActiveEx(true);
				m_buyCount_Text.gameObject.SetActiveEx(true);
				// The first number is the amount already bought: buyLimit 10 with remain 4 shows
				// 6/10.
				m_canBuy_Text.text = string.Format("每日限购{0}/{1}个", diceProductInfo.buyLimit-diceProductInfo.remain, diceProductInfo.buyLimit);
			}

			// The reward and progress rows are built only when the content is empty, so calling
			// InitUI again does not duplicate them.
			if (m_shopItemContent_RectTransform.childCount <=0)
			{
				for (int i = 0; i < diceProductInfo.items.Count; i++)
				{
					GameObject huodongItemObj = GameObject.Instantiate(m_shopItem_GameObject, m_shopItemContent_RectTransform);
					UIRuntimeComponents itemCom = huodongItemObj.GetComponent<UIRuntimeComponents>();
					itemCom.Reset();
					Image itemIcon = itemCom.CurrentObject() as Image;
					Text itemCount = itemCom.CurrentObject() as Text;
					Text itemName = itemCom.CurrentObject() as Text;
					GameObject itemJiaImg = itemCom.CurrentObject() as GameObject;
					RewardItem rewardItem = diceProductInfo.items[i];
					GameCommon.LoadImageByItemId(itemIcon, "item", rewardItem.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
					itemCount.text = GameCommon.ConvertLongNum2DisplayStr(rewardItem.count);
					GameCommon.SetTextByItemId(itemName, "item", new string[] { rewardItem.itemId, "name" });
					// itemJiaImg is shown on every item except the first.
					itemJiaImg.SetActiveEx(i > 0);
					huodongItemObj.SetActiveEx(true);
				}
				// targetInfo.now is a percentage: 45 gives a fill of 0.45 and the text "45%".
				this.m_progressImg_Image.fillAmount = targetInfo.now * 1.0f / 100.0f;
				this.m_progressTxt_Text.text = string.Format("{0}%", targetInfo.now);
				for (int i = 0; i < targetInfo.info.Count; i++)
				{
					GameObject duijuItemObj = GameObject.Instantiate(m_duijuItem_GameObject, m_duijuCountent_RectTransform);
					UIRuntimeComponents itemCom = duijuItemObj.GetComponent<UIRuntimeComponents>();
					itemCom.Reset();
					DDZMirrorImage progressImg = itemCom.CurrentObject() as DDZMirrorImage;
					Text progressValueTxt = itemCom.CurrentObject() as Text;
					Text progressDescTxt = itemCom.CurrentObject() as Text;
					ZNDFWTargetGetDesc targetGetDesc = targetInfo.info[i];
					string progressImgPath = "";
					// Rows 0–2 use images percentage1–3, and every later row reuses percentage3.
					if (i <= 2)
					{
						progressImgPath = string.Format("Extend/Minigame/ZhouNianDaFuWeng/Atlas/buy/lion_img_buy_percentage{0}.png", (i + 1));
					}
					else
					{
						progressImgPath = "Extend/Minigame/ZhouNianDaFuWeng/Atlas/buy/lion_img_buy_percentage3.png";
					}
					GameCommon.LoadImage(progressImg, progressImgPath, ImageSizeType.None);
					progressValueTxt.text = string.Format("+{0}%", targetGetDesc.percent);
					progressDescTxt.text = targetGetDesc.name;
					duijuItemObj.SetActiveEx(true);
				}
			}


		}
		/// <summary>
		/// 刷新限购显示
		/// </summary>
		private void RefreshUI()
		{
			ZNDFWDiceProductInfo diceProductInfo = ZhouNianDaFuWengMgr.Instance.zndfwDiceProductInfoResult.product;
			// Recomputes only the bought/limit text from the manager's current product data.
			m_canBuy_Text.text = string.Format("每日限购{0}/{1}个", diceProductInfo.buyLimit - diceProductInfo.remain, diceProductInfo.buyLimit);
		}

		private void RefreshBuyInfo(int count)
		{
			ZNDFWDiceProductInfo diceProductInfo = ZhouNianDaFuWengMgr.Instance.zndfwDiceProductInfoResult.product;
			// The price is the unit cost times the quantity: a cost of 20 with count 3 shows 60,
			// and the gray price text mirrors it.
			this.m_priceTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(diceProductInfo.cost.count * count);
			this.m_priceTxtGray_Text.text = m_priceTxt_Text.text;
			// Setting the slider fires onValueChanged when the value changes, which calls this
			// method again once; the repeat sets the same value, so it stops there.
			this.m_buySlider_Slider.value = count;
			Image subImg = m_subBtn_MButton.gameObject.GetComponent<Image>();
			// The minus button is grayed at a quantity of 1, and the plus button once the quantity
			// reaches remain.
			if (count <= 1)
			{
				subImg.SetGray(true);
			}
			else
			{
				subImg.SetGray(false);
			}
			Image addImg = m_addBtn_MButton.gameObject.GetComponent<Image>();
			if (count >= diceProductInfo.remain )
			{
				addImg.SetGray(true);
			}else
			{
				addImg.SetGray(false);
			}
			this.m_buyCount_Text.text = count.ToString();
		}

		private void OnClickBuy()
		{
			// While canBuy is false the click is ignored, which blocks repeated purchase requests
			// until the delayed reset.
			if (!canBuy)
			{
				return;
			}
			// The analytics parameter depends on whether the current map type is "normal".
			string[] paramsList = new string[] { "card1", ZhouNianDaFuWengMgr.Instance.curMapType == "normal" ? "buy_putong" : "buy_gaoji" };

			GAManager.Instance.track(GAManager.EventType.game, "dafuweng_btn", paramsList);
			ZNDFWDiceProductInfoResult resultTemp = ZhouNianDaFuWengMgr.Instance.zndfwDiceProductInfoResult;
			// Returns before locking canBuy, so a missing product leaves the button usable.
			if (resultTemp == null || resultTemp.product == null)
			{
				return;
			}
			canBuy = false;
			int buyCount = (int)m_buySlider_Slider.value;
			ZNDFWDiceProductInfo diceProductInfo = resultTemp.product;
			// Cleared by HandBuyResult on a nonzero result or by CancleChargeing.
			isCharging = true;

			int needToCost = diceProductInfo.cost.count * buyCount;
			// If the player has enough diamonds, the pack is bought as a direct exchange;
			// otherwise a payment-method query is sent with the total cost and the current
			// balance.
			if (UserData.Instance.diamond >= needToCost)
			{
				StoreMgr.Instance.BuyProduct("exchange", diceProductInfo.id, diceProductInfo.cost.count.ToString(),
				diceProductInfo.name, buyCount.ToString(), "", SKProductType.XYNormal);
			}
			else
			{
				string str = StoreMgr.Instance.GetExchangeProductInfoStr("exchange", diceProductInfo.id, diceProductInfo.name,
                diceProductInfo.cost.count.ToString(), "", "", buyCount.ToString(), "");
				// Stores the chosen quantity in CountBuyProductsMgr before the payment query is
				// sent.
				CountBuyProductsMgr.Instance.CountNumber = buyCount;
				StoreMgr.Instance.SendReqStoreQueryPayMethod(needToCost, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", str);
			}
			// Unlocks the buy button again through GameCommon.DelayCallBack with a delay of 1,
			// whatever the outcome of the request.
			GameCommon.DelayCallBack(1, () => {
				canBuy = true;
			});
		}

		#endregion 自定义逻辑方法

		//自动生成类型:CreateBody.StartCode---StartBody...请勿删除本行

		#region 自动生成触发回调
		private void CloseView()
		{
			// Checks that the window is active first, so the close event does nothing when the
			// view is not shown.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZNDFWBuyView>())
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZNDFWBuyView>();
			}
		}
		private void BuySuccess(string proId)
		{
			// After a product notify, the "normal" map and dice product data are requested again,
			// regardless of curMapType.
			ZhouNianDaFuWengMgr.Instance.SendMapInfo("normal");
			ZhouNianDaFuWengMgr.Instance.SendDiceProductInfo("normal");
		}

		private bool isCharging = false;
		private void HandBuyResult(string param)
		{
			// The payload is split on '#' and its first field is parsed as an integer result code;
			// int.Parse throws on text that is not an integer.
			int result = int.Parse(param.Split('#')[0]);
			if (result != 0)
			{
				isCharging = false;
			}
		}
		private void CancleChargeing()
		{
			// Handler for the charge-cancel event.
			isCharging = false;
		}
		#endregion 自动生成触发回调
		//自动生成类型:CreateBody.EndCode---EndBody...请勿删除本行
	}
}
