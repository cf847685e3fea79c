/*
 * Shows a quantity picker for buying a turntable product with diamonds. InitViewByData takes the
 * view data and calls SetView. SetView clamps the starting quantity to the remaining daily
 * allowance, caps the slider, and fills in the rewards, price and diamond balance. The slider
 * holds the chosen quantity: the plus and minus buttons only move it, and OnValueChanged redraws
 * the price, count and grey states from it. Buying either spends diamonds at once and closes, or,
 * when the balance is short, asks the store for a payment method and waits for a pay-success event
 * with the same product id before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using Coffee.UIExtensions;

namespace DDZ.UI
{
	public class UIFestivalZPBuy : UIBaseView
	{

		public  UISoundButton m_ui_close_btn_UISoundButton;
		public  Text m_tips_Text;
		public  GameObject m_ui_reward1_GameObject;
		public  Image m_ui_reward1_icon_Image;
		public  Text m_ui_reward1_count_Text;
		public  Text m_ui_reward1_name_Text;
		public  GameObject m_ui_reward2_GameObject;
		public  Image m_ui_reward2_icon_Image;
		public  Text m_ui_reward2_count_Text;
		public  Text m_ui_reward2_name_Text;
		public  Text m_ui_count_Text;
		public  Slider m_ui_slider_Slider;
		public  UISoundButton m_ui_mouse_sub_btn_UISoundButton;
		public  GameObject m_ui_mouse_sub_btn_grey_GameObject;
		public  UISoundButton m_ui_mouse_add_btn_UISoundButton;
		public  GameObject m_ui_mouse_add_btn_grey_GameObject;
		public  UISoundButton m_ui_btn_buy_UISoundButton;
		public  Text m_ui_price_Text;
		public  Image m_Image;
		public  Text m_ui_daily_limit_Text;
		public  Text m_ui_tips_Text;
		public  UISoundButton m_btn_diamond_UISoundButton;
		public  Text m_txtDiamond_Text;
		public  Text m_ui_limit_Text;

		/// <summary>
		/// Set in SetView from the view data; OnValueChanged, the buy handler and OnBuySuccess read
		/// its price and product id.
		/// </summary>
		protected DualDanTurntableProduct productInfo;
		/// <summary>
		/// Starting quantity chosen in SetView; later changes live only in the slider value.
		/// </summary>
		private int curValue = 1;

		private UIFestivalZPBuyViewData BuyData;
		 public override void initView()
		{
			base.initView();
			InitUi();
		}
		public void InitUi()
		{
			// Fields are filled by reading the cached components one after another after Reset, so
			// the assignment order must match the order the cache holds them in; a mismatch makes
			// the as-casts yield null.
			UIRuntimeComponents componetsCache = gameObject.GetComponent<UIRuntimeComponents>();
			componetsCache.Reset();
			m_ui_close_btn_UISoundButton = componetsCache.CurrentObject() as UISoundButton;
			m_tips_Text = componetsCache.CurrentObject() as Text;
			m_ui_reward1_GameObject = componetsCache.CurrentObject() as GameObject;
			m_ui_reward1_icon_Image = componetsCache.CurrentObject() as Image;
			m_ui_reward1_count_Text = componetsCache.CurrentObject() as Text;
			m_ui_reward1_name_Text = componetsCache.CurrentObject() as Text;
			m_ui_reward2_GameObject = componetsCache.CurrentObject() as GameObject;
			m_ui_reward2_icon_Image = componetsCache.CurrentObject() as Image;
			m_ui_reward2_count_Text = componetsCache.CurrentObject() as Text;
			m_ui_reward2_name_Text = componetsCache.CurrentObject() as Text;
			m_ui_count_Text = componetsCache.CurrentObject() as Text;
			m_ui_slider_Slider = componetsCache.CurrentObject() as Slider;
			m_ui_mouse_sub_btn_UISoundButton = componetsCache.CurrentObject() as UISoundButton;
			m_ui_mouse_sub_btn_grey_GameObject = componetsCache.CurrentObject() as GameObject;
			m_ui_mouse_add_btn_UISoundButton = componetsCache.CurrentObject() as UISoundButton;
			m_ui_mouse_add_btn_grey_GameObject = componetsCache.CurrentObject() as GameObject;
			m_ui_btn_buy_UISoundButton = componetsCache.CurrentObject() as UISoundButton;
			m_ui_price_Text = componetsCache.CurrentObject() as Text;
			m_Image = componetsCache.CurrentObject() as Image;
			m_ui_daily_limit_Text = componetsCache.CurrentObject() as Text;
			m_ui_tips_Text = componetsCache.CurrentObject() as Text;
			m_btn_diamond_UISoundButton = componetsCache.CurrentObject() as UISoundButton;
			m_txtDiamond_Text = componetsCache.CurrentObject() as Text;
			m_ui_limit_Text = componetsCache.CurrentObject() as Text;
		}
		protected override void Awake()
		{
			base.Awake();
			// Uses fields filled by InitUi, so initView must have run before Awake or these calls
			// hit null.
			m_ui_slider_Slider.onValueChanged.AddListener(OnValueChanged);
			m_ui_close_btn_UISoundButton.AddListener(OnbtnCloseClicked, true, false);
			m_ui_mouse_sub_btn_UISoundButton.AddListener(OnbtnSubClicked);
			m_ui_mouse_add_btn_UISoundButton.AddListener(OnbtnAddClicked);
			m_ui_btn_buy_UISoundButton.AddListener(OnbtnBuyClicked);
			m_btn_diamond_UISoundButton.AddListener(OnbtnBuyDiamond);
		}
		protected override void OnEnable()
		{
			base.OnEnable();
		}
		protected override void OnDisable()
		{
			base.OnDisable();
		}
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void InitViewByData(UIBaseViewData viewData)
		{
			base.InitViewByData(viewData);
			BuyData = viewData as UIFestivalZPBuyViewData;
            SetView();
        }

        public override void OnAddListener()
        {
	        // Register and unregister calls are paired; UpdateUserDataInfo refreshes the shown
	        // diamond balance whenever event 1100 is raised.
	        EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, OnBuySuccess);
	        EventCenter.Instance.Register(1100, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, OnBuySuccess);
			EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
        }
        
		private void SetView()
		{
			// Quantity is min(initialVal, remain) and the cap is min(remain, 100): with initialVal
			// 5 and remain 3 both are 3, so the plus button greys out; with remain 150 the cap is
			// 100.
			curValue = BuyData.initialVal < BuyData.product.remain ? BuyData.initialVal : BuyData.product.remain;
			BuyData.maxVal = BuyData.product.remain > 100 ? 100 : BuyData.product.remain;
			m_ui_mouse_sub_btn_grey_GameObject.SetActiveEx(curValue <= 1);
			m_ui_mouse_add_btn_grey_GameObject.SetActiveEx(curValue >= BuyData.maxVal);
			// With nothing left to buy, the buy button is greyed and stops receiving raycasts, so
			// it cannot be clicked.
			if (BuyData.product.remain == 0)
			{
				m_ui_limit_Text.text = "购买已达上限，请明日再来~";
				m_ui_slider_Slider.maxValue = 1;
				if (m_ui_btn_buy_UISoundButton.TryGetComponent(out Image img))
				{
					img.SetGray(true);
					img.raycastTarget = false;
				}
			}
			else
			{
				// Shows the amount already bought as buyLimit minus remain, e.g. buyLimit 10 and
				// remain 3 give 7/10.
				m_ui_limit_Text.text = $"每日限购{BuyData.product.buyLimit - BuyData.product.remain}/{BuyData.product.buyLimit}个";
				m_ui_slider_Slider.maxValue = BuyData.maxVal;
				if (m_ui_btn_buy_UISoundButton.TryGetComponent(out Image img))
				{
					img.SetGray(false);
					img.raycastTarget = true;
				}
			}

			productInfo = BuyData.product;
			// Requires at least two entries in items; a shorter list throws here.
			GameCommon.LoadImageByItemId(m_ui_reward1_icon_Image, "item", productInfo.items[0].itemId);
			GameCommon.LoadImageByItemId(m_ui_reward2_icon_Image, "item", productInfo.items[1].itemId);
			m_ui_reward1_count_Text.text = curValue.ToString();
			m_ui_reward2_count_Text.text = curValue.ToString();
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string name, productInfo.items[0].itemId, "name"))
			{
				m_ui_reward1_name_Text.text = name;
            }
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string name2, productInfo.items[1].itemId, "name"))
            {
                m_ui_reward2_name_Text.text = name2;
            }
            m_ui_price_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(curValue * productInfo.price);
			m_ui_count_Text.text = $"数量：{curValue}";
			m_tips_Text.text = BuyData.title;
			// Setting the value may fire OnValueChanged, which recomputes the price and count from
			// the same quantity.
			m_ui_slider_Slider.value = curValue;
			UpdateUserDataInfo();
		}
        private void OnValueChanged(float val)
        {
	        m_ui_price_Text.text =
		        GameCommon.ConvertLongNum2DisplayStrStore((int)val * (productInfo?.price ?? 1));
	        m_ui_count_Text.text = $"数量：{(int)val}";
	        m_ui_mouse_sub_btn_grey_GameObject.SetActiveEx(val <= 1);
	        m_ui_mouse_add_btn_grey_GameObject.SetActiveEx(val >= BuyData.maxVal);
        }

        protected virtual void OnbtnCloseClicked()
		{
			DDZUIMgr.Instance.CloseWindow<UIFestivalZPBuy>();
		}
		
		private void OnbtnSubClicked()
		{
			// Keeps the quantity at 1 or above.
			if (m_ui_slider_Slider.value >= 2)
			{
				m_ui_slider_Slider.value -= 1;
			}
		}

		private void OnbtnAddClicked()
		{
			// The slider's maxValue also clamps the value, so this step never goes past the cap
			// set in SetView.
			if (m_ui_slider_Slider.value <= 99)
			{
				m_ui_slider_Slider.value += 1;
			}
		}

		private void OnbtnBuyClicked()
		{
			long remainDiamond = UserData.Instance.diamond;
			// Cost is quantity times unit price, e.g. 3 at 20 needs 60; with a balance of 50 the
			// payment-method branch runs.
			long needDiamond = (int)m_ui_slider_Slider.value * productInfo.price;
			if (needDiamond > remainDiamond)
			{
				string extraInfo = StoreMgr.Instance.GetExchangeProductInfoStr(productInfo.buyType,
					productInfo.productId, productInfo.name, productInfo.price.ToString(), "", "",
					((int)m_ui_slider_Slider.value).ToString(), "");
				// The window stays open on this branch and the count is kept for the store flow;
				// OnBuySuccess closes the window once the payment event for this product arrives.
				CountBuyProductsMgr.Instance.CountNumber = (int) m_ui_slider_Slider.value;
				StoreMgr.Instance.SendReqStoreQueryPayMethod(needDiamond, remainDiamond, UserData.Instance.isFullPay,
					"shop", extraInfo);
			}
			else
			{
				string countStr = ((int) m_ui_slider_Slider.value).ToString();
				StoreMgr.Instance.BuyProduct(productInfo.buyType, productInfo.productId, productInfo.price.ToString(),
					productInfo.name, countStr, "");

				CloseView();
			}
		}
		
		private void OnbtnBuyDiamond()
		{
			StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
		}
		
		private void UpdateUserDataInfo()
		{
			m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
		}

		protected virtual void CloseView()
		{
			DDZUIMgr.Instance.CloseWindow<UIFestivalZPBuy>();
		}

		public void OnBuySuccess(string productId)
		{
			// Pay-success events for other products are ignored, so another purchase cannot close
			// this window.
			if (productId == productInfo.productId)
			{
				CloseView();
			}
		}
	}
}
