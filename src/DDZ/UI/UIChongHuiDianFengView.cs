/*
 * Presents a limited-time purchase offer built from ChongHuiDianFengMgr.mainData. InitView fills
 * the labels, price and icon, then starts a per-second countdown that closes the window at zero.
 * Clicks go through OnButtonClick, which buys with diamonds, asks for a payment method when
 * diamonds run short, or buys directly; the close button may then start a bankrupt follow-up. A
 * gift payment success event, registered in OnAddListener, refreshes lobby activity icons and
 * closes the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIChongHuiDianFengView : UIAniBaseView
    {
		public Text m_textRMB_buy_Text;
		public Text m_coinText_Text;
		public Text m_text_supervalue_Text;
		public Image m_icon_Image;
		public Text m_text_value_Text;
		public Text m_text_countDown_Text;
		public Text m_text_count_Text;
		public Text m_textDiaMond_buy_Text;
		public Text m_text_des_Text;
		private ChongHuiDianFengFundResult _data;
		private enum MButtonEventID
		{
			btn_buy = 1,
			btn_close = 2,
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var rComponents = gameObject.GetComponent<UIRuntimeComponents>();
            rComponents.Reset();
			m_textRMB_buy_Text = rComponents.CurrentObject() as Text;
			m_coinText_Text = rComponents.CurrentObject() as Text;
			m_text_supervalue_Text = rComponents.CurrentObject() as Text;
			m_icon_Image = rComponents.CurrentObject() as Image;
			m_text_value_Text = rComponents.CurrentObject() as Text;
			m_text_countDown_Text = rComponents.CurrentObject() as Text;
			m_text_count_Text = rComponents.CurrentObject() as Text;
			m_textDiaMond_buy_Text = rComponents.CurrentObject() as Text;
			m_text_des_Text = rComponents.CurrentObject() as Text;
        }

		#region MButton
        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            var rComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // This holds the same list object as the component, so UnRegisterButton's Clear also
            // empties the component's list. Because every button is already in it,
            // AddButtonListener's Contains check adds none.
            ButtonList = rComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating from the end lets RemoveButtonListener remove items from the list being
            // walked without skipping any.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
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
		#endregion
		
		protected override void Awake()
        {
            // The event goes out before base.Awake, and OnDestroy sends the matching change back
            // to "hall".
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_dianfeng");
            base.Awake();
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
			EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucceed);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucceed);
        }

        public void InitView()
        {
			_data = MonoSingleton<ChongHuiDianFengMgr>.Instance.mainData;
			// With no data the labels keep their prefab values and no countdown starts.
			if (_data == null) return;
            m_text_supervalue_Text.text = $"超值{_data.extraValue}倍";
            m_text_count_Text.text = $"x{_data.entryTicketCount}";
			m_coinText_Text.text = "+" +  GameCommon.ConvertLongNum2DisplayStr(_data.chipCount);
			m_text_count_Text.text = $"x{_data.entryTicketCount}";
			// priceType 2 shows only the diamond buy text and 1 only the currency buy text. Any
			// other value hides both, while the else branch below still writes currency text.
			m_textDiaMond_buy_Text.gameObject.SetActiveEx(_data.priceType == 2);
			m_textRMB_buy_Text.gameObject.SetActiveEx(_data.priceType == 1);
            if (_data.priceType == 2)
			{
				m_text_value_Text.text = GameCommon.ConvertLongNum2DisplayStr(_data.price);
				m_textDiaMond_buy_Text.text = GameCommon.ConvertLongNum2DisplayStr(_data.price);
				m_text_des_Text.text = "钻石";
			}
			else
			{
				m_text_value_Text.text = $"{_data.price}元";
				m_textRMB_buy_Text.text = $"{_data.price}元";
				m_text_des_Text.text = "价值";
			}
            GameCommon.LoadImage(m_icon_Image, "Extend/Product/Icon/" + _data.entryTicketType + ".png");
            StartCoroutine(CountDown(_data.leftSeconds));
        }
		
        private IEnumerator CountDown(long surplusTime)
        {
            long time = surplusTime;
            while (time > 0)
            {
                // time is decremented before display, so leftSeconds 300 shows 299 first. On the
                // 300th pass it shows 0, refreshes lobby icons and closes the window, and the loop
                // ends after that final wait.
                this.m_text_countDown_Text.text = GameUtils.GetLastTimeStrFor2Unit((int)--time);
                if (time <= 0)
                {
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo(null);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChongHuiDianFengView>();
                }
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
            }
        }

		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null) return;
			if (mButton.HasBeenClicked())
				return;

			switch (mButton.eventID)
			{
				// Diamond offers buy at once when the balance covers the price, for example 2000
				// diamonds against price 2000. With 1999 diamonds, a pay-method query carrying
				// price, balance and the full-pay flag is sent instead.
				case (int)MButtonEventID.btn_buy:
					if (_data.priceType == 2)
					{
						if (UserData.Instance.diamond >= _data.price)
						{
							MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", _data.productId, _data.price.ToString(), "重回巅峰", "1", "");
						}
						else
						{
							string productString = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr("exchange", _data.productId, "重回巅峰", _data.price.ToString(), "", "", "1");
							MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = 1;
							MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(_data.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productString);
						}
					}
					else
					{
						MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", _data.productId, _data.price.ToString(), "重回巅峰", "1", "");
					}
					break;
				case (int)MButtonEventID.btn_close:
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChongHuiDianFengView>();
					OpenBankruptWindow();
					break;
			}
		}

		/// <summary>
		/// Uses GameFinishGiftMgr's game-finish data to pick a follow-up after closing. Nothing
		/// happens when that data or its bankruptChipState is missing, or when the nested
		/// userInfiniteCoinInfo has userState 3 or 4.
		/// </summary>
		private void OpenBankruptWindow()
		{
			var reqData = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData;
			if (reqData == null) return;
			if (reqData.@params != null && reqData.@params.todoTask != null && reqData.@params.todoTask.@params != null && reqData.@params.todoTask.@params.userInfiniteCoinInfo != null)
			{
				if (reqData.@params.todoTask.@params.userInfiniteCoinInfo.userState == 3 || reqData.@params.todoTask.@params.userInfiniteCoinInfo.userState == 4)
				{
					return;
				}
			}
			BankruptChipState checkStatus = reqData.bankruptChipState;
			if (checkStatus == null)
				return;
			bool bHaveStartupFund = checkStatus.haveStartupFund;
			bool bHaveBankruptWnd = checkStatus.bankruptWindow;
			// A startup fund takes precedence: the fund is applied for, and the tip window is not
			// opened even if bankruptWindow is also set.
			if (bHaveStartupFund)
			{
				MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
			}
			else if (bHaveBankruptWnd)
			{
				GameCommon.ColorDebug("devuser say 打开破产推送界面");
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>();
			}
			if (bHaveStartupFund || bHaveBankruptWnd)
			{
				// Clearing the state after either action makes a later call return at the null
				// check, so the follow-up fires once per received state.
				reqData.bankruptChipState = null;
			}
		}

		public void BuySucceed(string productId)
		{
			// productId is not read, so every gift payment success event received while registered
			// closes this view.
			MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo(null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChongHuiDianFengView>();
		}

		private void TestData()
		{
			// Builds a diamond-priced sample with priceType 2, price 2000 and 300 seconds left,
			// and stores it as the manager's mainData for a later InitView to display.
			ChongHuiDianFengFundResult testData = new ChongHuiDianFengFundResult();
			testData.productId = "2000";
			testData.leftSeconds = 300;
			testData.extraValue = 200;
			testData.chipCount = 200000000;
			testData.entryTicketType = "dashi";
			testData.entryTicketCount = 20;
			testData.priceType = 2;
			testData.price = 2000;
			MonoSingleton<ChongHuiDianFengMgr>.Instance.mainData = testData;
		}
    }
}
