/*
 * Shows a purchase dialog for one store exchange product, letting the player pick a count from 1
 * to 99 and showing the rewards, total price and diamond balance. Awake wires every button to
 * OnButtonClick and subscribes the balance refresh to event 1100; OnDestroy undoes both. SetData
 * must run before the count or buy buttons are used, because every price update reads
 * selectBuyProduct. Buying calls StoreMgr directly when the balance covers the total; otherwise it
 * asks StoreMgr for payment methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using System;

namespace DDZ.UI
{
	public class UIBuyProductIndirection : UIAniBaseView
	{
		private List<MButton> ButtonList = new List<MButton>();

		//选中的购买数量
		private int selectBuyNum = 1;

		public Text m_countTxt_Text;

		public Text m_Price_Text;

		public RectTransform m_Items_RectTransform;

		public GameObject m_item_GameObject;

		public GameObject m_gift_GameObject;

		public Text m_txtDiamond_Text;

		//当前选中购买的产品
		StoreProductExchangeItem selectBuyProduct;

		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi(){
			// UIRuntimeComponents hands out its objects in a fixed sequence after Reset, so these
			// assignments must stay in the component's order; a mismatch makes the as-cast yield
			// null.
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			uiRuntimeComponents.Reset();
			m_countTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_Price_Text = uiRuntimeComponents.CurrentObject() as Text;
			m_Items_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			m_item_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_gift_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
			m_txtDiamond_Text = uiRuntimeComponents.CurrentObject() as Text;
		}

		private void RegisterButton(){
			UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// Adopts the component's own list object; AddButtonListener's Contains check keeps the
			// same buttons from being added twice.
			ButtonList = uiRuntimeComponents.ButtonList;
			int buttonIndex = ButtonList.Count - 1;
			while (buttonIndex >= 0)
			{
				MButton mButton = ButtonList[buttonIndex];
				AddButtonListener(mButton);
				buttonIndex--;
			}
		}

		private void UnRegisterButton(){
			// Walks backwards because RemoveButtonListener removes each entry from the list being
			// iterated.
			for (int num = ButtonList.Count - 1; num >= 0; num--)
			{
				MButton mButton = ButtonList[num];
				RemoveButtonListener(mButton);
			}
			// Because ButtonList is the component's list, clearing it also empties the component's
			// button list.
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
				// Clearing first leaves exactly one OnButtonClick handler even when a button is
				// registered again.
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

		protected override void Awake(){
			base.Awake();
			// InitView writes to the text fields, so they must already be assigned when Awake
			// runs.
			InitView();
			RegisterButton();
			RegisterEventHandler();
		}

		protected override void OnDestroy(){
			base.OnDestroy();
			UnRegisterButton();
			UnRegisterEventHandler();
		}

		private void RegisterEventHandler(){
			EventCenter.Instance.Register(1100, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
		}

		private void UnRegisterEventHandler(){
			EventCenter.Instance.Unregister(1100, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
		}

		public void InitView(){
			m_countTxt_Text.text = selectBuyNum.ToString();
			UpdateUserDataInfo();
		}

		public void SetData(StoreProductExchangeItem data){
			selectBuyProduct = data;
			m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(selectBuyProduct.price * selectBuyNum);
			// Existing children are hidden and then reused by index; only rewards beyond the
			// current child count instantiate new items, and leftover children stay hidden.
			GameCommon.HideAllChild(m_Items_RectTransform);
			int rewardCount = selectBuyProduct.rewards.Count;
			for(int i = 0; i < rewardCount; i++)
			{
				GameObject gameObject = null;
				if (i < m_Items_RectTransform.childCount)
				{
					gameObject = m_Items_RectTransform.GetChild(i).gameObject;
				}
				else
				{
					gameObject = UnityEngine.Object.Instantiate(m_item_GameObject, m_Items_RectTransform);
				}
				//赋值
				UIRuntimeComponents obj2 = gameObject.GetComponent<UIRuntimeComponents>();
				obj2.Reset();
				Image m_icon_img = obj2.CurrentObject() as Image;
				Text m_txtCount = obj2.CurrentObject() as Text;
				Reward reward = selectBuyProduct.rewards[i];
				GameCommon.LoadImageByItemId(m_icon_img, "item", reward.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
				GameCommon.SetTextByItemId(m_txtCount, "item", new string[]
				{
					reward.itemId,
					"name"
				});
				// The gift marker is set on every pass, so its final state follows the last
				// reward: hidden with one reward, shown with two or more, untouched with none.
				if (i == 0)
				{
					GameObjectEx.SetActiveEx(m_gift_GameObject, false);
				}else
				{
					GameObjectEx.SetActiveEx(m_gift_GameObject, true);
				}
				GameObjectEx.SetActiveEx(gameObject, true);
			}

		}

		public void OnButtonClick(MButton mButton){
			if (mButton == null)
			{
				return;
			}
			if (mButton.HasBeenClicked())
			{
				return;
			}
			// The button's eventID must match the enum values declared below.
			MButtonEventID eventID = (MButtonEventID)mButton.eventID;
			switch (eventID)
			{
				case MButtonEventID.btn_close://关闭按钮被点击
					CloseView();
					break;
				case MButtonEventID.addOne:
					// The count is kept between 1 and 99; a count above 98 means it is already 99.
					if(selectBuyNum > 98){
						GameCommon.ShowTips("已达到购买上限");
						break;
					}
					selectBuyNum++;
					m_countTxt_Text.text = selectBuyNum.ToString();
					m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(selectBuyProduct.price * selectBuyNum);
					break;
				case MButtonEventID.reduceOne:
					// Decreasing stops silently at 1.
					if (selectBuyNum > 1)
					{
						selectBuyNum--;
						m_countTxt_Text.text = selectBuyNum.ToString();
						m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(selectBuyProduct.price * selectBuyNum);
					}
					break;
				case MButtonEventID.addFive:
					if(selectBuyNum > 98)
					{
						GameCommon.ShowTips ("已达到购买上限");
						break;
					}
					// Adding five clamps at 99: from 96 it would give 101, so it becomes 99; from
					// 94 it reaches exactly 99.
					if (selectBuyNum > 94)
						selectBuyNum = 99;
					else
						selectBuyNum += 5;
					m_countTxt_Text.text = selectBuyNum.ToString();
					m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(selectBuyProduct.price * selectBuyNum);
					break;
				case MButtonEventID.BuyProducts://购买按钮被点击
					if(selectBuyNum == 0)
					{
						GameCommon.ShowTips ("请选择购买数量");
						break;
					}
					// Total cost is unit price times count; for example, price 20 and count 3
					// costs 60 diamonds. With enough diamonds the purchase goes straight to
					// StoreMgr.
					if (UserData.Instance.diamond >= selectBuyProduct.price * selectBuyNum)
					{
						MonoSingleton<StoreMgr>.Instance.BuyProduct(selectBuyProduct.buyType, selectBuyProduct.productId, selectBuyProduct.price.ToString(), selectBuyProduct.name, selectBuyNum.ToString(), "",SKProductType.XYNormal);
					}
					else
					{
						string buyInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(selectBuyProduct.buyType, selectBuyProduct.productId, selectBuyProduct.name, selectBuyProduct.price.ToString(), null, null, selectBuyNum.ToString(),"");
						// Without enough diamonds, the count is stored on CountBuyProductsMgr and
						// a payment-method query is sent with the total cost and the current
						// balance.
						MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = selectBuyNum;
						MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(selectBuyProduct.price * selectBuyNum, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", buyInfo);
					}
					break;
				case MButtonEventID.btn_diamond://钻石充值
				{
					MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
					break;
				}
			}
		}

		/// <summary>
		/// Runs at Awake and on event 1100, so the balance text follows later changes.
		/// </summary>
		private void UpdateUserDataInfo(){
			m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
		}

		public void CloseView(){
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBuyProductIndirection>(true, null);
			// The close event is sent after the window has been closed.
			EventCenter.Instance.SendEvent(UIEventType.UI_BUYPRODUCT_CLOSE);
		}

		private enum MButtonEventID
		{
			/// <summary>
			/// Values start at 1 and increase by one: reduceOne 2, addOne 3, addFive 4, BuyProducts
			/// 5, btn_diamond 6.
			/// </summary>
			btn_close = 1,
			reduceOne,
			addOne,
			addFive,
			BuyProducts,
			btn_diamond
		}
	}
}
