/*
 * Shows a bankruptcy revive gift popup for the GDY table. It fills two gift slots from
 * GDYManager.bankruptInfo.reviveBundle, runs a countdown that closes the window when it ends, and
 * sends buy clicks to StoreMgr by diamond exchange, a confirmation tip or a direct purchase. The
 * _isCharging flag ties these together: a buy click sets it, and while it is set, new clicks, the
 * close button and the timeout close are all ignored. Store results arrive through the events
 * registered in OnAddListener. Holding the long_press element for over 0.2 s hides the whole popup
 * until release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ {
	public class UIGDYResurgenceGiftBView : UIBaseView
	{
		/// <summary>
		/// Slot of the gift last clicked (0 or 1), or -1 when none; BuySuccess only reports a
		/// purchase while this is not -1.
		/// </summary>
		private int _curClick = -1;
		private GameObject DDZ_zhaocaishu_libao_diaopai;
		private GameObject caishen_GameObject;
		private Image bg_Image;
		private QUICountdown _clockCountdown;
		/// <summary>
		/// Set by a gift click; cleared by user cancel, tip cancel, a failed buy result after a 10
		/// s delay, or a successful close.
		/// </summary>
		private bool _isCharging;
		/// <summary>
		/// Makes ConfirmChargeing restart the countdown with reviveTimeOut only once per window,
		/// even if it is called again.
		/// </summary>
		private bool _hasReCountDown;
		public MButton m_btn_diamond_MButton;
		public Text m_txtDiamond_Text;
		
		private Transform _btnLongPress;  
        private Transform bgRoot;  
        private Transform contentRoot;  
        private bool isLongPress = false;  
        private float curLongPressTime = 0;  
        /// <summary>
        /// Seconds of holding before the popup hides; measured with unscaled time, so
        /// Time.timeScale does not change it.
        /// </summary>
        private const float longPressDurationTime = 0.2f;  
        /// <summary>
        /// Set once the hide has happened, so Update stops adding time until the next pointer down.
        /// </summary>
        private bool isHideContentRoot = false; 
		public override void initView()
		{
			base.initView();

			bgRoot = transform.Find("BGRoot");
			contentRoot = transform.Find("ContentRoot");
			
			// Every widget lives under ContentRoot, so it has to be found before any of these
			// lookups.
			var close_btn = contentRoot.Find("close_btn").GetComponent<Button>();
			close_btn.onClick.AddListener(CloseWindowOnlyByBtn);
			// Must be assigned before RefreshUI runs, because RefreshUI attaches the pointer
			// handlers to it.
			_btnLongPress = contentRoot.Find("long_press");
			DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
			bg_Image = contentRoot.Find("bg").GetComponent<Image>();
			caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;
			m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<MButton>();
			m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
			var goldReliveData = MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle;
			// RefreshUI also creates and starts the countdown, so _clockCountdown is only usable
			// after this call.
			RefreshUI();
			_isCharging = false;
			_hasReCountDown = false;
			// Analytics are sent only when the bundle exists, upFlag or downFlag is set, and
			// upDownInfo is present.
			if (goldReliveData != null)
			{
				if (goldReliveData.upFlag || goldReliveData.downFlag)
				{    // up或者down的时候才统计。
					if (goldReliveData.upDownInfo != null)
					{
						MonoSingleton<GAHelper>.Instance.GAResurgenceGift(goldReliveData);
					}
				}
			}
			
			//处理每日礼包明日预告提示
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long maxChip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                long maxDiamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;

                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxChip);
                // With no diamond reward, the diamond row is hidden and the coin row is centred at
                // x 0. Otherwise the coin row shifts to x -46 to sit beside the diamond row.
                if (maxDiamond == 0)
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);
                }
                else
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxDiamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46, -16.4f);
                }
                GameObjectEx.SetActiveEx(DDZ_zhaocaishu_libao_diaopai, true);
            }
            caishen_GameObject.gameObject.SetActive(true);
            contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png", ImageSizeType.None, null, false); 

            // Resets ContentRoot to the centre of its anchors.
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            m_btn_diamond_MButton.AddListener(_ => { OnbtnBuyDiamond(); });
		}

		/// <summary>
		/// Time builds up only while the pointer is held and the popup is still shown. With 0.016 s
		/// frames, the 13th frame reaches 0.208 s, which is past 0.2, so the background and content
		/// scale to zero.
		/// </summary>
		void Update() 
        { 
            if (isLongPress && isHideContentRoot == false)  
            {  
                curLongPressTime += Time.unscaledDeltaTime;  
                if (curLongPressTime > longPressDurationTime)  
                {  
                    bgRoot.localScale = Vector3.zero;  
                    contentRoot.localScale = Vector3.zero; 
                    isHideContentRoot = true; 
                }   
            } 
        }

		/// <summary>
		/// Runs when enough diamonds are held for an exchange, and on UI_PAY_QUERY_SUCC_SHOW_STORE.
		/// The first call replaces the bankruptTimeOut countdown with one of reviveTimeOut; every
		/// call tracks the click and sends bankrupt_charging for this room, table and seat.
		/// </summary>
		private void ConfirmChargeing()
		{
			if (!_hasReCountDown)
			{
				_clockCountdown.Stop();
				_clockCountdown.Play(
					MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveTimeOut, 
					CountdownFormat.SS, -1, CountDownTimeFinish, null,null,null, true);
				_hasReCountDown = true;    // 用户点击一次充值按钮之后，重新for进度条倒计时
			}		
			var trackArgs = new[] { "card1", "click_pay" };
			MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", trackArgs);
			TableMsgSender.Instance.SendBankrupt("bankrupt_charging", MonoSingleton<RoomMgr>.Instance.curRoomId,
                MonoSingleton<GDYManager>.Instance.tableInfo.tableId,
                MonoSingleton<GDYManager>.Instance.mySeatId);
		}
		// 用户取消充值
		private void CancleChargeing()
		{
			QDebug.LogError("xxxxxx, receive event UI_PAY_CANCEL_BY_USER");
			// Clearing the flag unlocks the close button and buy buttons, though OnClickBuyBtn
			// still refuses once the countdown shows below 1.
			_isCharging = false;
		}
		
		// 充值成功
		private void BuySuccess(string proId)
		{
			// Charge-success analytics go out for any result while a gift is selected, but the
			// window closes only when the returned id matches the clicked product.
			if (_curClick != -1)
			{
				var prod = GetOneGiftData(_curClick);
				if(prod != null)
				{
					MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", prod.productId, prod.price.ToString());
					if (proId == prod.productId)
					{
						CloseWindowBySuccess();
					}
				}
			}
		}

		/// <summary>
		/// Builds gift slots 0 and 1, then starts the countdown and attaches the long-press
		/// handlers. Each click closure captures its own copy, index, so each button passes its own
		/// slot rather than the shared loop variable.
		/// </summary>
		private void RefreshUI()
		{
			Transform contentRoot = transform.Find("ContentRoot");
			for (int i = 0; i < 2; i++)
			{
				var index = i;
				Transform curGiftTrans = contentRoot.Find(string.Format("right/gift_{0}", index));
				Text price = curGiftTrans.Find("buy_btn/price").GetComponent<Text>();
				Text price_diamond = curGiftTrans.Find("buy_btn/price_diamond").GetComponent<Text>();
				Text rate = curGiftTrans.Find("main/discount/Text").GetComponent<Text>();
				Text chip1 = curGiftTrans.Find("main/content/Text").GetComponent<Text>();
				Text chip2 = curGiftTrans.Find("main/content/Text2").GetComponent<Text>();
				
				curGiftTrans.Find("buy_btn").GetComponent<Button>().onClick.AddListener(()=> { OnClickBuyBtn(index); });
				
				var tmp = GetOneGiftData(index);
				// Texts stay unfilled unless the bundle has exactly two products, since
				// GetOneGiftData returns null otherwise.
				if (tmp != null)
				{
					rate.text = string.Format($"<size=40>{tmp.rate}</size>倍");
					chip1.text = GameCommon.ConvertLongNum2DisplayStrStore(tmp.privilegeChipCount);
					chip2.text = GameCommon.ConvertLongNum2DisplayStrStore(tmp.chipCount);

					// Exchange gifts are priced in diamonds and show the diamond label; other
					// gifts show a cash price.
					if (tmp.buyType == "exchange")
					{
						price.gameObject.SetActiveEx(false);
						price_diamond.gameObject.SetActiveEx(true);
						price_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(tmp.price);
					}
					else
					{
						price.gameObject.SetActiveEx(true);
						price_diamond.gameObject.SetActiveEx(false);
						price.text = string.Format($"{tmp.price}元");
					}
					// The show event is logged once per refresh, from slot 0 only.
					if (index == 0)
					{
						MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", tmp.productId, tmp.price.ToString());
					}
				}
			}
			var countdownTrans = contentRoot.Find("CountDownTime");
			countdownTrans.gameObject.SetActive(true);
			_clockCountdown = countdownTrans.GetComponent<QUICountdown>();
			_clockCountdown.InitUI("", "", 3); //補齊若要用用再補前綴
			_clockCountdown.SetLeftAndRightStr("","s","0");
			// When this countdown ends it calls CountDownTimeFinish, which closes the window
			// unless a purchase is in progress.
			_clockCountdown.Play(MonoSingleton<GDYManager>.Instance.bankruptInfo.bankruptTimeOut, CountdownFormat.SS, -1, CountDownTimeFinish, null,null,null, true);
			EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerDown +=new EventTriggerListener.PointerEventDelegate(OnPointerDown_Handler);
            EventTriggerListener.GetListener(_btnLongPress.gameObject).onPointerUp +=new EventTriggerListener.PointerEventDelegate(OnPointerUp_Handler);
            UpdateUserDataInfo();

		}

		/// <summary>
		/// Does nothing while _isCharging is set. Otherwise it hides any notice tip, closes the
		/// window, clears bankruptInfo and tracks the timeout.
		/// </summary>
		public void CountDownTimeFinish(object param)
		{
			if (_isCharging)
			{
				// 充值时禁止自动消失
				return;
			}
			MonoSingleton<UINoticeTip>.Instance.HideTip();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView>(true);
			MonoSingleton<GDYManager>.Instance.bankruptInfo = null;
			var trackArgs = new[] { "card1", "close_window_by_time_over" };
			MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", trackArgs);
		}
		

		/// <summary>
		/// Expects index 0 or 1 and reads bankruptInfo without a null check, so it must run while
		/// bankruptInfo is still set.
		/// </summary>
		private ResurgenceGiftProduct GetOneGiftData(int index)
		{
			ResurgenceGiftData goldReliveData = null;
            goldReliveData = MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle;
			if (goldReliveData != null && goldReliveData.newProducts != null && goldReliveData.newProducts.Count == 2)
			{
				return goldReliveData.newProducts[index];
			}
			return null;
		}
		
		/// <summary>
		/// Refuses input while charging or once the countdown shows below 1. _isCharging is set
		/// before any branch runs.
		/// </summary>
		private void OnClickBuyBtn(int index)
		{
			// 正在充值或进度条走完，不走充值流程
			if (_isCharging || _clockCountdown.GetCurrentNum() < 1)
			{
				return;
			}
			var prod = GetOneGiftData(index);
			if (prod != null)
			{
				SoundMgr.Instance.PlayVoice("btn_click_positive");
				_curClick = index;
				_isCharging = true;  // 表示进入充值流程
				// Exchange path: with enough diamonds, the countdown restarts and the exchange is
				// bought at once. Otherwise the store is asked for a payment method, given the
				// price and current diamonds.
				if (prod.buyType == "exchange")
				{
					if (UserData.Instance.diamond >= prod.price)
					{
						ConfirmChargeing();
						MonoSingleton<StoreMgr>.Instance.BuyProduct(
							prod.buyType,
							prod.productId,
							prod.price.ToString(),
							"revive",
							"1",
							"",
							SKProductType.XYNormal
						);
					}
					else
					{
						string info = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(prod.buyType, prod.productId, prod.des, prod.price.ToString(), "", "", "1",
											"gdy");
						MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(prod.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", info);
					}
					MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", prod.productId, prod.price.ToString(),
						new List<string>() { "param01", prod.discount.ToString() });
					return;
				}
				// With confirmation on, buying waits for the tip. For price 6 the tip offers 6
				// yuan for 6 × 1000 = 6000 diamonds.
				if (MonoSingleton<GDYManager>.Instance.bankruptInfo.reviveBundle.showConfirmation)
				{
				
					StartCoroutine(LoadUIRechargeTip($"是否用【<color=#FB4949>{prod.price}</color>元】充值【<color=#FB4949>{prod.price * 1000L}</color>钻石】？\n" + "充值成功后将为您自动购买该礼包", prod));
					return;
				}
				// Without confirmation, the product is bought directly.
				MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", prod.productId, prod.price.ToString());
				MonoSingleton<StoreMgr>.Instance.BuyProductDirect(
					prod.productId,prod.price.ToString(),
					"revive",
					"1",
					"",
					SKProductType.XYNormal
				);
			}
		}
		
		/// <summary>
		/// Clears the flag before closing and drops bankruptInfo, so a later bankruptcy starts with
		/// fresh data.
		/// </summary>
		private void CloseWindowBySuccess()
		{
			_isCharging = false;
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView>(true);
			MonoSingleton<GDYManager>.Instance.bankruptInfo = null;
			var trackArgs = new[] { "card1", "success_pay" };
			MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", trackArgs);
		}

		/// <summary>
		/// Besides closing, it sends bankrupt_process for this table and seat.
		/// </summary>
		private void CloseWindowOnlyByBtn()
		{
			// 充值时禁止手动关闭
			if (_isCharging)
			{
				return;
			}
			SoundMgr.Instance.PlayVoice("btn_click_negative");
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYResurgenceGiftBView>(true);
			MonoSingleton<GDYManager>.Instance.bankruptInfo = null;
			var trackArgs = new[] { "card1", "close_window_by_user" };
			MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "gdyBankrupt", trackArgs);
			TableMsgSender.Instance.SendBankrupt("bankrupt_process", MonoSingleton<RoomMgr>.Instance.curRoomId,
                MonoSingleton<GDYManager>.Instance.tableInfo.tableId,
                MonoSingleton<GDYManager>.Instance.mySeatId);
            // 清除快速开始礼包
			MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
		}
		
		/// <summary>
		/// Waits one frame, then loads the tip prefab and places it under the TopLayer object.
		/// Confirming runs the same direct purchase as the no-confirmation path; cancelling unlocks
		/// the buttons.
		/// </summary>
		private IEnumerator LoadUIRechargeTip(string content,ResurgenceGiftProduct data)
		{
			yield return null;
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab",
				typeof(GameObject),
				pref =>
				{
					GameObject topLayer = GameObject.Find("TopLayer");
					GameObject go = UnityEngine.Object.Instantiate(pref as GameObject, topLayer.transform);
					UIRechargeTip rechargeTip = go.TryAddComponent<UIRechargeTip>();
					rechargeTip.ShowTip(content,() =>
					{
						SoundMgr.Instance.PlayVoice("btn_click_positive");
						MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
						MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId,data.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
						// Either choice destroys the tip. Cancelling also clears _isCharging.
						Destroy(go);
						go = null;
					}, ()=>
					{
						_isCharging = false;
						Destroy(go);
						go = null;
					});
				});
		}
		/// <summary>
		/// The payload's first '#'-separated field is the error code; for "3#..." the code is 3.
		/// Any nonzero code unlocks buying after 10 s, while code 0 leaves the flag for BuySuccess
		/// to handle.
		/// </summary>
		private void HandBuyResult(string param)
		{
            string[] strArray = param.Split('#');
            var errornum = int.Parse(strArray[0]);
			// 购买失败，10s后置为可用
			if (errornum != 0)
			{
				GameCommon.DelayExecute(10.0f,(object [] obj) => 
				{
					_isCharging = false;
				});
			}
		}

		/// <summary>
		/// Each press restarts the hold timer and arms Update to hide the popup.
		/// </summary>
		private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)  
        {  
            curLongPressTime = 0;  
            isLongPress = true; 
            isHideContentRoot = false; 
        }  
          
        /// <summary>
        /// Scales are restored only if the hold passed 0.2 s; a shorter tap leaves them untouched.
        /// </summary>
        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData) 
        {  
            isLongPress = false; 
            if (curLongPressTime > longPressDurationTime)  
            {  
                bgRoot.localScale = Vector3.one;  
                contentRoot.localScale = Vector3.one; 
                isHideContentRoot = false; 
            }  
            curLongPressTime = 0; 
        }

		/// <summary>
		/// Opens the diamond store and clears _curClick, so a purchase made there is not taken as a
		/// gift purchase.
		/// </summary>
		private void OnbtnBuyDiamond()
		{
			MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
			_curClick = -1;
		}

		private void UpdateUserDataInfo()
		{
			m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
		}
		/// <summary>
		/// Store purchase results, failed results, user cancels, pay-method query success and user
		/// data updates each feed the handlers above.
		/// </summary>
		public override void OnAddListener()
		{
			base.OnAddListener();
			EventCenter.Instance.Register(UIBaseWindowEvent.UI_PAY_BUY_RESULT, BuySuccess);
			EventCenter.Instance.Register(CommandId.HAND_BUY_RESULT, HandBuyResult);
			EventCenter.Instance.Register(UIBaseWindowEvent.UI_PAY_CANCEL_BY_USER,  CancleChargeing);
			EventCenter.Instance.Register(UIBaseWindowEvent.UI_PAY_QUERY_SUCC_SHOW_STORE, ConfirmChargeing);
			EventCenter.Instance.Register(UIBaseWindowEvent.UPDATE_USER_DATA, UpdateUserDataInfo);
		}

		/// <summary>
		/// Removes the same five handlers and zeroes both tomorrow-gift values, so a later opening
		/// shows no preview unless they are set again.
		/// </summary>
		public override void OnRemoveListener()
		{
			base.OnRemoveListener();
			EventCenter.Instance.Unregister(UIBaseWindowEvent.UI_PAY_BUY_RESULT, BuySuccess);
			EventCenter.Instance.Unregister(CommandId.HAND_BUY_RESULT, HandBuyResult);
			EventCenter.Instance.Unregister(UIBaseWindowEvent.UI_PAY_CANCEL_BY_USER,  CancleChargeing);
			EventCenter.Instance.Unregister(UIBaseWindowEvent.UI_PAY_QUERY_SUCC_SHOW_STORE, ConfirmChargeing);
			EventCenter.Instance.Unregister(UIBaseWindowEvent.UPDATE_USER_DATA, UpdateUserDataInfo);
			Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
		}
	}
}
