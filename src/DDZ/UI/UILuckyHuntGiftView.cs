/*
 * Offers up to two lucky hunt gift packs from UILuckyHuntMgr.luckyHuntShopResult and runs their
 * purchase. A buy tap marks a purchase as pending through _isCharging and curProductId. It then
 * hands off to StoreMgr as a direct buy, a diamond exchange, or a pay-method query when diamonds
 * are short. The payment events registered in OnEnable clear the flag on a cancel or a non-zero
 * result. A success for the pending product refreshes the hunt data and the red point, then closes
 * the view. CloseView does nothing while a purchase is pending.
 */
using DDZ;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using EvmeTia;
namespace DDZ.UI
{
	public class UILuckyHuntGiftView : UIAniBaseView
	{
		public UnityEngine.RectTransform m_content_RectTransform;
		public UnityEngine.RectTransform m_title_RectTransform;
		public UnityEngine.GameObject m_gift_0_GameObject;
		public UnityEngine.GameObject m_gift_1_GameObject;

		public override void initView()
		{
			base.initView();
			InitUi();
		}
		public void InitUi()
		{
			UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			mUIRuntimeComponents.Reset();

			m_content_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
			m_title_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
			m_gift_0_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_gift_1_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;

		}

		List<MButton> ButtonList = new List<MButton>();
		/// <summary>
		/// Id of the pack whose purchase is pending; BuySuccess acts only on this id.
		/// </summary>
		private string curProductId = "";
		private enum MButtonEventID
		{
			closeBtn = 1,
		}
		private void RegisterButton()
		{
			UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = mUIRuntimeComponents.ButtonList;
			for (var i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}
		private void UnRegisterButton()
		{
			for (var i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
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
			base.Awake();
			InitView();
			RegisterButton();
		}
		/// <summary>
		/// These handlers are registered in OnEnable and removed in OnDisable, so payment outcomes
		/// reach this view only while it is enabled.
		/// </summary>
		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
			EventCenter.Instance.Register(1303, HandBuyResult);
			EventCenter.Instance.Register(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
			EventCenter.Instance.Register(UIEventType.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);
		}
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
			EventCenter.Instance.Unregister(1303, HandBuyResult);
			EventCenter.Instance.Unregister(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
			EventCenter.Instance.Unregister(UIEventType.UI_PAY_CONFIRM_BY_USER, ConfirmChargeing);
		}
		protected override void OnEnable()
		{
			base.OnEnable();
			RegisterEventHandler();
			SetView();
		}
		protected override void OnDisable()
		{
			base.OnDisable();
			UnRegisterEventHandler();
		}
		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton();
		}

		public override void OnAddListener()
		{
		}
		public override void OnRemoveListener()
		{
		}

		/// <summary>
		/// Set by a buy tap and cleared by a cancel, a non-zero result code or a matching success.
		/// While set, it blocks further buy taps and closing.
		/// </summary>
		private bool _isCharging = false;//是否正在购买中
		public void InitView()
		{
			_isCharging = false;
			curProductId = "";
			LuckyHuntShopResult result = UILuckyHuntMgr.Instance.luckyHuntShopResult;
			// A missing or failed shop result returns here and leaves the gift slots and title as
			// they were.
			if (result == null || result.code != 0)
				return;

			List<PropItem> propList = result.products;

			// One product shows only slot 0, and two or more show both slots. Products after the
			// second are not displayed.
			m_gift_0_GameObject.SetActiveEx(propList.Count >= 1);
			m_gift_1_GameObject.SetActiveEx(propList.Count >= 2);
			if (propList.Count >= 1)
				UpdateGiftItem(m_gift_0_GameObject, propList[0]);
			//计算中间的文字位置preX
			int preX = -262;
			if (propList.Count >= 2)
			{
				preX = -430;
				UpdateGiftItem(m_gift_1_GameObject, propList[1]);
			}
			// The title's x is -262 with one product and -430 with two or more; for example, two
			// products place it at (-430, 0, 0).
			m_title_RectTransform.localPosition = new Vector3(preX, 0, 0);
			m_title_RectTransform.gameObject.SetActiveEx(true);
		}

		public void SetView()
		{
		}

		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
				return;

			if (mButton.HasBeenClicked())
				return;

			int subId = mButton.eventID;
			switch (subId)
			{
				case (int)MButtonEventID.closeBtn:
					CloseView();
					break;
				default:
					break;
			}
		}

		public void CloseView()
		{
			if (_isCharging)
				return;
			if (DDZUIMgr.Instance.GetWindowActive<UILuckyHuntGiftView>())
			{
				DDZUIMgr.Instance.CloseWindow<UILuckyHuntGiftView>();
			}
		}


		public void UpdateGiftItem(GameObject obj, PropItem data)
		{
			if (obj == null || data == null)
				return;

			// Widgets are taken in sequence from the pack's own component list.
			UIRuntimeComponents mUIRuntimeComponents = obj.GetComponent<UIRuntimeComponents>();
			mUIRuntimeComponents.Reset();
			// The first entry is read and discarded so that the reads below line up with their
			// widgets.
			mUIRuntimeComponents.CurrentObject();
			Text price_Text = mUIRuntimeComponents.CurrentObject() as Text;
			Text stripThroughtPrice_Text = mUIRuntimeComponents.CurrentObject() as Text;
			MButton buy_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
			Text price1_Text = mUIRuntimeComponents.CurrentObject() as Text;
			Text stripThroughtPrice1_Text = mUIRuntimeComponents.CurrentObject() as Text;
			Text desc_Text = mUIRuntimeComponents.CurrentObject() as Text;
			Text propCount_Text = mUIRuntimeComponents.CurrentObject() as Text;
			Image prop_Image = mUIRuntimeComponents.CurrentObject() as Image;

			//计算prop数量/类型
			for (int i = 0; i < data.items.Count; i++)
			{
				// The chip item fills the description text, and any other item sets the count and
				// the icon. With several non-chip items, the last one is what stays shown.
				PropInfo item = data.items[i];
				bool isChip = item.itemId == "user:chip";
				if (isChip)
				{
					desc_Text.text = "到手" + GameCommon.ConvertLongNum2DisplayStrStore(item.count);
				}
				else
				{
					propCount_Text.text = string.Format("x{0}", item.count);
					GameCommon.LoadImageByItemId(prop_Image, "item", item.itemId, "imagePath");
				}
			}

			//判断购买方式
			if(data.buy_type == "exchange")
			{
				// Exchange packs show the diamond price and its crossed-out original price. Other
				// packs show the price in yuan.
				price_Text.gameObject.SetActiveEx(false);
				price1_Text.gameObject.SetActiveEx(true);
				stripThroughtPrice1_Text.gameObject.SetActiveEx(true);
				price1_Text.text = data.price_diamond ?? "";
				stripThroughtPrice1_Text.text = "原价：" + data.clientParams?.originalPrice;
			}
			else
			{
				price_Text.gameObject.SetActiveEx(true);
				price1_Text.gameObject.SetActiveEx(false);
				stripThroughtPrice1_Text.gameObject.SetActiveEx(false);
				price_Text.text = data.price + "元";
				stripThroughtPrice_Text.text = "原价：" + data.clientParams?.originalPrice + "元";
			}
			buy_MButton.RemoveAllListeners();
			buy_MButton.onClick.AddListener(() => {
				GameCommon.ColorDebug("coder say 购买商品");
				// Ignores taps while any purchase from this view is pending, including one started
				// from the other slot.
				if (_isCharging)
					return;
				_isCharging = true;
				curProductId = data.id;
				if (data.buy_type == "exchange")
				{
					// price_diamond must be an integer string here; int.Parse throws on anything
					// else.
					int price = int.Parse(data.price_diamond);
					// With enough diamonds the exchange is bought directly. Otherwise StoreMgr is
					// asked for a pay method, given the price and the current balance.
					if (UserData.Instance.diamond >= price)
					{
						MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", data.id, data.price_diamond, data.desc, "1", "", SKProductType.XYNormal);
					}
					else
					{
						string data2 = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr("exchange", data.id, "", data.price_diamond, data.pic, "", "1");
						MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", data2);
					}
				}
				else
				{
					// Non-exchange packs are bought directly with the cash price.
					MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", data.id, data.price, data.desc, "1", "", SKProductType.XYNormal);
				}
			});
		}

		//购买成功
		public void BuySuccess(string prodId)
		{
			// A success for any other product is ignored and leaves _isCharging as it is.
			if (prodId == curProductId)
			{
				// The flag is cleared before CloseView is called, since CloseView returns early
				// while it is set.
				_isCharging = false;
				//还有重新拉去数据
				UILuckyHuntMgr.Instance.SendMsgGetInfo(0);
				RedPointMgr.Instance.SendOneRedPoint("luckyHunt");
				CloseView();
			}
		}
		private void CancleChargeing()
		{
			_isCharging = false;
		}
		private void HandBuyResult(string param)
		{
			// Results that arrive while this view is inactive are ignored.
			if (DDZUIMgr.Instance.GetWindowActive<UILuckyHuntGiftView>())
			{
				// The first '#'-separated part is the result code. For example, a param starting
				// "2#" clears the flag, while a code of 0 leaves it set for BuySuccess.
				string[] array = param.Split('#');
				int resultCode = int.Parse(array[0]);
				
				if (resultCode != 0)
				{
					_isCharging = false;
				}
			}
		}

		private void ConfirmChargeing()
		{
		}
	}

}
