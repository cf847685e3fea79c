/*
 * Drives a two-tab event screen: a battle-pass reward track with an experience bar and a
 * challenge/task panel, plus coin, diamond and event-currency counters. Awake binds the widgets,
 * registers the buttons, builds the scroll list, fades the view in and picks the opening tab from
 * the manager's red-point state. Most data comes from the FireBattlePassMgr singleton's
 * fireBattlePassRewardPackageResult, and OpenBattlePass/RefreshDataInfo redraw from it. Event
 * handlers refresh parts of the screen after purchases and reward claims. One countdown coroutine
 * is kept in tCoroutine and replaced on every restart.
 */
using DDZ.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class ZhouNianBattlePassView316 : UIBaseView
	{
		public UnityEngine.UI.Text m_txtDate_Text;
		public UnityEngine.GameObject m_DualDanNewYearChallenge_GameObject;
		public UnityEngine.UI.Text m_txtCoin_Text;
		public UnityEngine.UI.Text m_txtDiamond_Text;
		public UnityEngine.UI.Text m_txtPeach_Text;
		public UnityEngine.CanvasGroup m_ContentRoot_CanvasGroup;
		public UnityEngine.CanvasGroup m_BgRoot_CanvasGroup;
		public UnityEngine.GameObject m_tab1RedPoint_GameObject;
		public UnityEngine.GameObject m_tab2RedPoint_GameObject;
		public UnityEngine.GameObject m_tab1_txt_GameObject;
		public UnityEngine.GameObject m_tab1_txt_unSelect_GameObject;
		public UnityEngine.GameObject m_tab2_txt_GameObject;
		public UnityEngine.GameObject m_tab2_txt_unSelect_GameObject;
		public UnityEngine.GameObject m_getAllBtnReward_GameObject;
		public UnityEngine.GameObject m_buyCommonBtn_GameObject;
		public UnityEngine.UI.Slider m_expSlider_Slider;
		public UnityEngine.RectTransform m_expSlider_RectTransform;
		public UnityEngine.GameObject m_ItemRewardBig_GameObject;
		public UnityEngine.GameObject m_rewardBtnRedPoint_GameObject;
		public ItemRewardFirePass m_ItemRewardBig_ItemRewardFirePass;
		public UnityEngine.UI.Image m_vipImg_Image;
		public UnityEngine.UI.Text m_vipTxt_Text;
		public UnityEngine.GameObject m_BubbleTips_GameObject;
		public UnityEngine.UI.Image m_tips_img_reward_Image;
		public UnityEngine.UI.Text m_bubbleTips_text_name_Text;
		public UnityEngine.UI.Text m_bubbleTips_text_des_Text;

		/// <summary>
		/// The "root2" child of the big reward item, found in InitScrollableView; ScrollValueChange
		/// shows or hides it as the list nears its right end.
		/// </summary>
		private UnityEngine.GameObject m_ItemRewardBigReward_GameObject;

		public override void initView()
		{
			base.initView();
			InitUi();
		}

		/// <summary>
		/// Each field takes the next CurrentObject value after Reset, so the order of these lines
		/// must match the order of the UIRuntimeComponents list. Inserting or moving a line shifts
		/// every later field onto the wrong object, and the "as" casts then give null.
		/// </summary>
		public void InitUi()
		{
			UIRuntimeComponents componentOfType = this.gameObject.GetComponent<UIRuntimeComponents>();
			componentOfType.Reset();
			this.m_txtDate_Text = componentOfType.CurrentObject() as UnityEngine.UI.Text;
			this.m_DualDanNewYearChallenge_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_txtCoin_Text = componentOfType.CurrentObject() as UnityEngine.UI.Text;
			this.m_txtDiamond_Text = componentOfType.CurrentObject() as UnityEngine.UI.Text;
			this.m_txtPeach_Text = componentOfType.CurrentObject() as UnityEngine.UI.Text;
			this.m_ContentRoot_CanvasGroup = componentOfType.CurrentObject() as UnityEngine.CanvasGroup;
			this.m_BgRoot_CanvasGroup = componentOfType.CurrentObject() as UnityEngine.CanvasGroup;
			this.m_tab1RedPoint_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_tab2RedPoint_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_tab1_txt_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_tab1_txt_unSelect_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_tab2_txt_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_tab2_txt_unSelect_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_getAllBtnReward_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_buyCommonBtn_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_expSlider_Slider = componentOfType.CurrentObject() as UnityEngine.UI.Slider;
			this.m_expSlider_RectTransform = componentOfType.CurrentObject() as UnityEngine.RectTransform;
			this.m_ItemRewardBig_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_rewardBtnRedPoint_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_ItemRewardBig_ItemRewardFirePass = componentOfType.CurrentObject() as ItemRewardFirePass;
			this.m_vipImg_Image = componentOfType.CurrentObject() as UnityEngine.UI.Image;
			this.m_vipTxt_Text = componentOfType.CurrentObject() as UnityEngine.UI.Text;
			this.m_BubbleTips_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_tips_img_reward_Image = componentOfType.CurrentObject() as UnityEngine.UI.Image;
			this.m_bubbleTips_text_name_Text = componentOfType.CurrentObject() as UnityEngine.UI.Text;
			this.m_bubbleTips_text_des_Text = componentOfType.CurrentObject() as UnityEngine.UI.Text;
			this.m_ItemRewardFirePass_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
			this.m_MScrollView = componentOfType.CurrentObject() as MScrollView;
			this.m_Content_RectTransform = componentOfType.CurrentObject() as UnityEngine.RectTransform;
			this.m_MScrollView_RectTransform = componentOfType.CurrentObject() as UnityEngine.RectTransform;
			this.m_UIFireBattlePassView_GameObject = componentOfType.CurrentObject() as UnityEngine.GameObject;
		}


		/// <summary>
		/// The ButtonList field is set to the component's own ButtonList, so AddButtonListener's
		/// Contains check stops a button from being added twice. Each button's old listeners are
		/// replaced by OnButtonClick.
		/// </summary>
		private void RegisterButton()
		{
			UIRuntimeComponents uIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
			this.ButtonList = uIRuntimeComponents.ButtonList;

			for (int i = this.ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = this.ButtonList[i];
				this.AddButtonListener(mButton);
			}
		}

		/// <summary>
		/// The loop runs backwards because RemoveButtonListener removes each button from the list
		/// being walked.
		/// </summary>
		private void UnRegisterButton()
		{
			for (int i = this.ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = this.ButtonList[i];
				this.RemoveButtonListener(mButton);
			}

			this.ButtonList.Clear();
			this.ButtonList.TrimExcess();
		}

		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (!this.ButtonList.Contains(mButton))
				{
					this.ButtonList.Add(mButton);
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
				this.ButtonList.Remove(mButton);
			}
		}
		/// <summary>
		/// Values count up from Bg = 1, so btnClose = 2 and so on up to _detailBtn = 11; these must
		/// match the eventID set on each MButton. Bg has no case and only hides the bubble.
		/// </summary>
		private enum MButtonEventID
		{
			Bg = 1,
			btnClose,
			btnHelp,
			btn_coin,             // 金币充值
			btn_diamond,          // 钻石充值
			btn_peach,            // 超值大礼包
			tab1,
			tab2,
			_getAllBtnReward,     // 领取奖励相关
			_buyCommonBtn,        // 购买奖励
			_detailBtn,           // 详情按钮
		}

		private List<MButton> ButtonList = new List<MButton>();

		/// <summary>
		/// The one running time-left countdown; it is stopped before each restart so that two never
		/// write m_txtDate_Text at once.
		/// </summary>
		private Coroutine tCoroutine;

		/// <summary>
		/// InitScrollableView must run before the tab is chosen, because OnBtnTab1Clicked reaches
		/// RefreshDataInfo, which needs loopItem_width and the big item's "root2" child.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			this.RegisterButton();
			this.UpdateUserDataInfo();
			m_ItemRewardBig_ItemRewardFirePass.InitUi();
			this.m_DualDanNewYearChallenge_GameObject.AddComponent(typeof(DualDanNewYearChallengeView));

			Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskInfoVo();
			InitScrollableView();

			// DOFade(...).From() starts both groups at alpha 0 and tweens them back to their set
			// alpha over 0.3 s.
			m_ContentRoot_CanvasGroup.DOFade(0f, 0.3f).From();
			m_BgRoot_CanvasGroup.DOFade(0f, 0.3f).From();

			SoundMgr.Instance.StopAllVoice();
			SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId], true, true);

			// Both lookups use the current periodId as the key, so that period must exist in
			// ActivityConfig.BgmDic and ActivityItemIdDic.
			MonoSingleton<FireBattlePassMgr>.Instance.expId = ActivityConfig.ActivityItemIdDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId];
			// When the tasks tab has a red point, the button at index 7 of ButtonList goes to
			// OnButtonClick, and that button's eventID picks the branch; otherwise the pass tab
			// opens.
			if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1)
			{
				OnButtonClick(ButtonList[7]);
			}
			else
			{
				OnBtnTab1Clicked();
			}

			// Runs after the tab set-up, so in pop mode the view is built in full before it is
			// shrunk away.
			this.CheckPopMode();
			EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_tongxingzhen");
		}

		protected override void OnDestroy()
		{
			// Mirrors the scene name sent at the end of Awake. ClearData runs last, after the
			// buttons, countdown and sound no longer use the manager.
			EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
			base.OnDestroy();
			this.UnRegisterButton();

			if (this.tCoroutine != null)
			{
				this.StopCoroutine(this.tCoroutine);
			}
			SoundMgr.Instance.StopEffAudio();

			MonoSingleton<FireBattlePassMgr>.Instance.ClearData();
		}

		/// <summary>
		/// Each registration here must have a matching Unregister in OnRemoveListener with the same
		/// event and handler.
		/// </summary>
		public override void OnAddListener()
		{
			EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENTASK, new EventCenter.EventNoneHandler(this.OpenTaskPanel));
			EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, new EventCenter.EventNoneHandler(this.OpenBattlePass));
			// Event 1100 refreshes the coin and diamond counters.
			EventCenter.Instance.Register(1100, new EventCenter.EventNoneHandler(this.UpdateUserDataInfo));
			EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_BUYEXP, new EventCenter.EventObjectHandler(this.UpdateInfoAfterBuyExp));

			EventCenter.Instance.Register(UIEventType.UI_FIREPASS_GETSINGLEREWARD, new EventCenter.EventObjectHandler(this.GetSingleReward));
			EventCenter.Instance.Register(UIEventType.UI_FIREPASS_GETALLREWARD, new EventCenter.EventNoneHandler(this.GetAllReward));
			EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, new EventCenter.EventNoneHandler(this.RechargeSuccess));
			EventCenter.Instance.Register(UIEventType.UI_VIPSTATE_REFRESH, new EventCenter.EventNoneHandler(this.RechargeVipState));
			EventCenter.Instance.Register(UIEventType.UI_FIREPASS_CLICKITEM, new EventCenter.EventIntHandler(this.ResetBubble));
		}

		public override void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_OPENTASK, new EventCenter.EventNoneHandler(this.OpenTaskPanel));
			EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, new EventCenter.EventNoneHandler(this.OpenBattlePass));
			EventCenter.Instance.Unregister(1100, new EventCenter.EventNoneHandler(this.UpdateUserDataInfo));
			EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_BUYEXP, new EventCenter.EventObjectHandler(this.UpdateInfoAfterBuyExp));

			EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_GETSINGLEREWARD, new EventCenter.EventObjectHandler(this.GetSingleReward));
			EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_GETALLREWARD, new EventCenter.EventNoneHandler(this.GetAllReward));
			EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, new EventCenter.EventNoneHandler(this.RechargeSuccess));
			EventCenter.Instance.Unregister(UIEventType.UI_VIPSTATE_REFRESH, new EventCenter.EventNoneHandler(this.RechargeVipState));
			EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_CLICKITEM, new EventCenter.EventIntHandler(this.ResetBubble));
		}

		private void UpdateInfo()
		{
			m_txtPeach_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DualDanTaskMgr>.Instance.fireworkCount);
		}
		/// <summary>
		/// Refreshes the counters. When the payload is a FireBattlePassBuyExpResult, it also shows
		/// a popup of rsp.buyExp units of the current period's item.
		/// </summary>
		private void UpdateInfoAfterBuyExp(object ob)
		{
			UpdateInfo();
			UpdateUserDataInfo();
			FireBattlePassBuyExpResult rsp = ob as FireBattlePassBuyExpResult;
			if (rsp != null)
			{
				List<RewardItem> list = new List<RewardItem>() { new RewardItem(ActivityConfig.ActivityItemIdDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId], rsp.buyExp, "", 0) };
				Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(list, null, 3);
			}
		}

		/// <summary>
		/// Before the switch, every click sends UI_FIREPASS_CLICKITEM with 0, which ResetBubble
		/// treats as "hide the bubble". Clicks are dropped when HasBeenClicked reports true.
		/// </summary>
		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null || mButton.HasBeenClicked()) return;
			EventCenter.Instance.SendEvent(UIEventType.UI_FIREPASS_CLICKITEM, 0);
			MButtonEventID eventID = (MButtonEventID)mButton.eventID;
			switch (eventID)
			{

				// After closing, two other managers are asked to re-request their state.
				case MButtonEventID.btnClose:
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouNianBattlePassView316>();
					Singleton<AmusementParkMgr>.Instance.ReqAmusementParkEntranceInfo();
					MonoSingleton<DaFuWengMgr>.Instance.SendRedPointInfo();
						break;
				case MButtonEventID.btnHelp:
					Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("fireworksOrder");
					break;
				case MButtonEventID.tab1:
					this.OnBtnTab1Clicked();
					break;
				case MButtonEventID.tab2:
					this.OnBtnTab2Clicked();
					break;
				case MButtonEventID.btn_coin:
					MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
					break;
				case MButtonEventID.btn_diamond:
					MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
					break;
				case MButtonEventID.btn_peach:
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhouNianBattlePassBuyProducts>();
					break;
				case MButtonEventID._buyCommonBtn:
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UZhouNianBattlePassBuy>();
					break;
				case MButtonEventID._getAllBtnReward:
					MonoSingleton<FireBattlePassMgr>.Instance.SendReqAllReward();
					break;
				case MButtonEventID._detailBtn:
					// The callback sets vipBonusList before InitContent, so the detail view builds
					// from this period's VIP bonus list; the list can be null when no result is
					// loaded.
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view) =>
					{
						(view as UITurntableGameDetailView).vipBonusList= MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK;
						(view as UITurntableGameDetailView).InitContent();
					});
					var whiteParams = new string[] { "card1", "vip" };
					MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "fireworks", whiteParams);
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Also runs on event 1100 and after an experience purchase.
		/// </summary>
		private void UpdateUserDataInfo()
		{
			m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
			m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
		}

		/// <summary>
		/// The pass panel is made active before OpenBattlePass, because OpenBattlePass only
		/// restarts the countdown and redraws the track when that panel's activeSelf is true.
		/// </summary>
		private void OnBtnTab1Clicked()
		{
			m_UIFireBattlePassView_GameObject.SetActiveEx(true);
			m_DualDanNewYearChallenge_GameObject.SetActiveEx(false);

			m_tab1_txt_GameObject.SetActiveEx(true);
			m_tab1_txt_unSelect_GameObject.SetActiveEx(false);
			m_tab2_txt_GameObject.SetActiveEx(false);
			m_tab2_txt_unSelect_GameObject.SetActiveEx(true);

			OpenBattlePass();
			var whiteParams = new string[] { "card1", "battle_pass", "card2", "prize" };
			MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", whiteParams);
		}

		/// <summary>
		/// Only swaps panels and labels. The countdown and counters keep whatever the last
		/// OpenBattlePass or OpenTaskPanel set.
		/// </summary>
		private void OnBtnTab2Clicked()
		{
			m_UIFireBattlePassView_GameObject.SetActiveEx(false);
			m_DualDanNewYearChallenge_GameObject.SetActiveEx(true);

			m_tab1_txt_GameObject.SetActiveEx(false);
			m_tab1_txt_unSelect_GameObject.SetActiveEx(true);
			m_tab2_txt_GameObject.SetActiveEx(true);
			m_tab2_txt_unSelect_GameObject.SetActiveEx(false);
			var whiteParams = new string[] { "card1", "battle_pass", "card2", "tasks" };
			MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", whiteParams);
		}

		/// <summary>
		/// Handler for UI_DUALDANPEACH_OPENTASK. It forwards an update to the task panel, then
		/// shows exp, the countdown and both tab red points, with the same values OpenBattlePass
		/// uses.
		/// </summary>
		private void OpenTaskPanel()
		{
			EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANTASK_UPDATEINFO);
			m_txtPeach_Text.text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
			if (this.tCoroutine != null)
			{
				this.StopCoroutine(this.tCoroutine);
			}
			tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime, "剩余时间："));
			m_tab1RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.battlePass == 1);
			m_tab2RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1);
		}
		/// <summary>
		/// Also the UI_DUALDANPEACH_OPENBATTLEPASS handler. When the tasks tab is showing, only the
		/// counter and red points change; the track is redrawn only while the pass panel is active.
		/// </summary>
		private void OpenBattlePass()
		{
			m_txtPeach_Text.text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
			m_tab1RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.battlePass == 1);
			m_tab2RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1);
			if (m_UIFireBattlePassView_GameObject.activeSelf)
			{
				if (this.tCoroutine != null)
				{
					this.StopCoroutine(this.tCoroutine);
				}
				tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime, "剩余时间："));
				RefreshDataInfo();
			}
		}

		/// <summary>
		/// In pop mode the view is shrunk to zero scale rather than closed, and the buy window
		/// opens over it; RechargeSuccess later closes both.
		/// </summary>
		private void CheckPopMode()
		{
			if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
			{
				transform.localScale = Vector3.zero;
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UZhouNianBattlePassBuy>();
			}
		}
		/// <summary>
		/// Acts only while the buy window is open, so payments made elsewhere are ignored. In pop
		/// mode both windows close and UI_PUSH_WINDOW_CLOSED is sent; otherwise the pass info is
		/// requested again.
		/// </summary>
		private void RechargeSuccess()
		{
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UZhouNianBattlePassBuy>())
			{
				GameCommon.ShowTips("充值成功");
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UZhouNianBattlePassBuy>();
				if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
				{
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouNianBattlePassView316>();
					EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
				}
				else
				{
					MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
				}
			}
		}

		#region scroll view
		[SerializeField]
		public UnityEngine.GameObject m_ItemRewardFirePass_GameObject;
		[SerializeField]
		public MScrollView m_MScrollView;
		/// <summary>
		/// Width of one reward cell. The 120 default is replaced by the template's width in
		/// InitScrollableView, and it scales both the exp bar and the scroll-to-level maths.
		/// </summary>
		private float loopItem_width = 120f;
		[SerializeField]
		public UnityEngine.RectTransform m_Content_RectTransform;
		[SerializeField]
		public UnityEngine.RectTransform m_MScrollView_RectTransform;
		[SerializeField]
		public UnityEngine.GameObject m_UIFireBattlePassView_GameObject;

		/// <summary>
		/// Reads the cell width from the item template and caches the big item's "root2" child
		/// once; if no "root2" is found, the field stays null.
		/// </summary>
		void InitScrollableView()
		{
			loopItem_width = m_ItemRewardFirePass_GameObject.GetComponent<RectTransform>().sizeDelta.x;
			if (m_ItemRewardBigReward_GameObject == null)
			{
				if (m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>().TryGetComponentByName<UnityEngine.GameObject>("root2",out UnityEngine.GameObject reward))
				{
					m_ItemRewardBigReward_GameObject = reward;
				}
				
			}
		}

		/// <summary>
		/// itemIndex is zero-based and levels are one-based, so cell 0 shows level 1.
		/// TryAddComponent lets a reused cell keep or gain its ItemRewardFirePass before it is
		/// filled.
		/// </summary>
		private void RefreshRewardItem(MScrollView.ItemInfo itemInfo)
		{
			var item = itemInfo.itemGO;
			int dataIndex = itemInfo.itemIndex;
			var pass = item.TryAddComponent<ItemRewardFirePass>();
			pass.InitUi();
			item.SetActive(true);
			pass.SetData(dataIndex + 1);
		}

		/// <summary>
		/// The exp bar value is ((level − 1) + (exp − rewards[level−1].exp) /
		/// rewards[level].deltaExp) / (maxLevel − 1). For example, maxLevel 10, level 3,
		/// rewards[2].exp 300, exp 350 and rewards[3].deltaExp 100 give (2 + 0.5) / 9 ≈ 0.278.
		/// </summary>
		private void RefreshDataInfo()
		{
			RechargeVipState();

			int currentLevel = MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
			int lastLevel = MonoSingleton<FireBattlePassMgr>.Instance.GetLastLevel();

			// If exp has not changed since the last snapshot, or the last level was already max,
			// the bar is set at once. Otherwise it starts at the old value and tweens to the new
			// one.
			if (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() == MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() || lastLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
			{
				if (currentLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
				{
					m_expSlider_Slider.value = 1;
				}
				else
				{
					// At level 0 the subtracted threshold is 0 and the level term is −1, so
					// progress is exp / rewards[0].deltaExp − 1 before the division by maxLevel −
					// 1.
					float x = ((currentLevel - 1) * 1f + (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() - ((currentLevel == 0) ? 0 : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[currentLevel - 1].exp)) * 1f / (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[currentLevel].deltaExp)) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
					m_expSlider_Slider.value = x;
				}
			}
			else
			{
				// Same formula fed with GetLastLevel and GetLastExp, so the bar first shows where
				// it stood before the latest gain.
				float x = ((lastLevel - 1) * 1f + (MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() - ((lastLevel == 0) ? 0 : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[lastLevel - 1].exp)) * 1f / (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[lastLevel].deltaExp)) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
				m_expSlider_Slider.value = x;
				// After 0.5 s the bar tweens over 0.5 s to the current value. The slider check
				// uses Unity's object truth test, so the tween is skipped if the slider was
				// destroyed during the wait.
				GameCommon.DelayExecute(0.5f, (para) =>
				{
					// At max level the bar is tweened to 1, and the formula below is skipped.
					if (currentLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
					{
						m_expSlider_Slider.DOValue(1, 0.5f);
					}

					else if (m_expSlider_Slider)
					{
						float x2 = ((currentLevel - 1) * 1f + (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() - ((currentLevel == 0) ? 0 : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[currentLevel - 1].exp)) * 1f / (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[currentLevel].deltaExp)) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
						m_expSlider_Slider.DOValue(x2, 0.5f);
					}
				});
			}

			int max = MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel();

			// 滚动条生成
			m_MScrollView.InitForLoop(m_ItemRewardFirePass_GameObject, 1, max, RefreshRewardItem);
			// Removing before adding keeps one ScrollValueChange subscription however many times
			// this method runs.
			m_MScrollView.onValueChanged.RemoveListener(ScrollValueChange);
			m_MScrollView.onValueChanged.AddListener(ScrollValueChange);
			// The bar spans maxLevel − 1 cell widths and starts half a cell in. With maxLevel 30
			// and width 120, it is 3480 wide at x 60.
			m_expSlider_RectTransform.sizeDelta = new Vector2(max * this.loopItem_width - this.loopItem_width, m_expSlider_RectTransform.sizeDelta.y);
			m_expSlider_RectTransform.localPosition = new Vector2(this.loopItem_width / 2, m_expSlider_RectTransform.localPosition.y);

			int index;
			// index comes from HasNotGetReward and is used again further down to choose the scroll
			// position.
			bool isHas = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out index);
			m_getAllBtnReward_GameObject.SetActive(isHas);
			m_rewardBtnRedPoint_GameObject.SetActive(isHas);

			// 是否解锁高级通行证
			bool isUnlocked = MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState();
			// The buy button only shows while the pass is still locked.
			m_buyCommonBtn_GameObject.SetActive(!isUnlocked);

			// 大额奖励固定奖励
			if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null &&
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count != 0 &&
                m_ItemRewardBig_ItemRewardFirePass)
			{
				// Each named child is optional; a name that is not found just skips that step.
				UIRuntimeComponents components = m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
				if (components.TryGetComponentByName<UnityEngine.GameObject>("root2", out UnityEngine.GameObject reward2))
				{
					reward2.SetActiveEx(true);
				}

				if (components.TryGetComponentByName<UnityEngine.GameObject>("finalRewardGo", out UnityEngine.GameObject finalRewardGo))
				{
					 finalRewardGo.SetActiveEx(true);
				}

				if (components.TryGetComponentByName<UnityEngine.UI.Text>("finalRewardTipTxt", out UnityEngine.UI.Text finalRewardTipTxt))
				{ 
					 finalRewardTipTxt.text = "目前累计";
				}

				if (components.TryGetComponentByName<UnityEngine.UI.Text>("finalRewardNumTxt", out UnityEngine.UI.Text finalRewardNumTxt))
				{
					 finalRewardNumTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count);
				}
			}

			// 初始化转轴位置
			float XValue = 0;
			// Normalised scroll position that puts the list two cells before index, clamped at 0
			// below and capped at 1. With index 7, width 120, content 3600 and view 1200, it gives
			// 5 × 120 / 2400 = 0.25.
			XValue = (index - 2 > 0 ? index - 2 : 0) * this.loopItem_width / (m_Content_RectTransform.sizeDelta.x - m_MScrollView_RectTransform.sizeDelta.x);
			XValue = CommonTools.MathMin(XValue, 1);
			m_ItemRewardBig_GameObject.SetActive(true);
			if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null && MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen)
			{
				// On the first open the list jumps near the end, then after 0.5 s scrolls back to
				// the start. firstOpen is cleared so this only runs once.
				m_MScrollView.ScrollToForLoop(max - 2, 0.15f);
				Timer.DelayCallBack(0.5f, (_) =>
				{
					isShowingAnimation = true;
					m_MScrollView.ScrollToForLoop(0, 1);
				});
				MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen = false;
			}
			else
			{
				// At index 0 or 1 the list is left where it is.
				if (index > 1)
				{
					m_MScrollView.ScrollToForLoop(index - 2, 0.5f);
				}
			}
			// Sets the big item from the computed position at once, since the scroll animations
			// only report later through ScrollValueChange.
			ShowItemRewardBig(XValue);
		}
		/// <summary>
		/// oldDir holds the previous x, so the sign of the difference gives the scroll direction.
		/// "root2" shows when moving right past 0.98 and hides when moving left below it;
		/// isShowRewardBig stops repeated SetActive calls.
		/// </summary>
		private void ScrollValueChange(Vector2 ve2)
		{
			ShowItemRewardBig(ve2.x);
			if (ve2.x - oldDir >= 0)
			{
				if (ve2.x >= 0.98f && !this.isShowRewardBig)
				{
					m_ItemRewardBigReward_GameObject.SetActive(true);
					this.isShowRewardBig = true;
				}
			}
			else if (ve2.x - oldDir < 0)
			{
				if (ve2.x < 0.98f && this.isShowRewardBig)
				{
					m_ItemRewardBigReward_GameObject.SetActive(false);
					this.isShowRewardBig = false;
				}
			}
			oldDir = ve2.x;
			
			// Any scroll hides the item tip bubble.
			if (this.m_BubbleTips_GameObject.activeSelf)
			{
				this.m_BubbleTips_GameObject.SetActiveEx(false);
			}
		}

		#endregion

		#region 大额奖励
		/// <summary>
		/// Finds the level at the right edge of the view, then shows the next multiple of
		/// (childCount − 1) above it, capped at max level. With x 0.25, content 3600, view 1200,
		/// width 120 and 11 children: level = floor(1800 / 120) = 15, and startLevel = (15 / 10 +
		/// 1) × 10 = 20.
		/// </summary>
		private void ShowItemRewardBig(float x)
		{
			if (m_ItemRewardBig_ItemRewardFirePass != null)
			{
				var scrollerViewSize = this.m_MScrollView_RectTransform.sizeDelta;
				int level = System.Convert.ToInt32(System.Math.Floor((x * (this.m_Content_RectTransform.sizeDelta.x - scrollerViewSize.x) + scrollerViewSize.x) / this.loopItem_width));
				int childNum = this.m_Content_RectTransform.childCount - 1;
				int startLevel = ((level / childNum) + 1) * childNum;
				startLevel = CommonTools.MathMin(startLevel, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
				m_ItemRewardBig_ItemRewardFirePass.SetData(startLevel);
			}
		}
		/// <summary>
		/// Whether "root2" is currently shown by ScrollValueChange.
		/// </summary>
		private bool isShowRewardBig;
		// 大额奖励相关
		private bool isShowingAnimation;
        /// <summary>
        /// Scroll x from the previous ScrollValueChange, used only to tell the direction.
        /// </summary>
        private float oldDir;
        #endregion

        /// <summary>
        /// Re-checks for unclaimed rewards to update the claim-all button. pak.index is zero-based,
        /// so the big item is refreshed only when its level equals index + 1.
        /// </summary>
        private void GetSingleReward(object ob)
		{
			FireBattlePassGetSingleRewardPackageResult pak = ob as FireBattlePassGetSingleRewardPackageResult;
			int cIndex;
			bool isHas = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out cIndex);
			m_getAllBtnReward_GameObject.SetActive(isHas);
			m_rewardBtnRedPoint_GameObject.SetActive(isHas);
			if (pak != null)
			{
				if (m_ItemRewardBig_ItemRewardFirePass.GetLevel() == pak.index + 1)
				{
					m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
				}
			}
		}

		/// <summary>
		/// After a claim-all nothing is left unclaimed, so the button and red point are hidden
		/// without asking the manager.
		/// </summary>
		private void GetAllReward()
		{
			m_getAllBtnReward_GameObject.SetActive(false);
			m_rewardBtnRedPoint_GameObject.SetActive(false);
			m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
		}

		/// <summary>
		/// PrivilegeLevel picks both the icon file and the vipRewardK entry. If the result or the
		/// list is null, the ?. chain yields null and string.Format shows an empty percent.
		/// </summary>
		private void RechargeVipState()
		{
			GameCommon.LoadImage(this.m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel));
			this.m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]);
		}
		/// <summary>
		/// 1 shows the bubble at the manager's tipsPos and fills it from the "item" config; the
		/// name and desc fields stay unchanged when missing. 2 opens the buy window and leaves the
		/// bubble as it is. Any other value, including the 0 from OnButtonClick, hides it.
		/// </summary>
		private void ResetBubble(int isOpen)
        {
			switch (isOpen)
			{
				case 1:
					this.m_BubbleTips_GameObject.SetActiveEx(true);
					this.m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<FireBattlePassMgr>.Instance.tipsPos;
					if (MonoSingleton<FireBattlePassMgr>.Instance.TipsItemIdInfo!=null)
					{
						FireBattlePassPopupsInfo popInfo = MonoSingleton<FireBattlePassMgr>.Instance.TipsItemIdInfo;
						GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", popInfo.itemId);
						BaseConfigItem baseConfigItem;
						if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out baseConfigItem,popInfo.itemId))
						{
							if (baseConfigItem.TryGetString(out string name, "name"))
							{
								m_bubbleTips_text_name_Text.text = name;
							}
							if (baseConfigItem.TryGetString(out string des, "desc"))
							{
								m_bubbleTips_text_des_Text.text = des;
							}
						}
					}
						
				break;
				case 2:
					// 跳转界面
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UZhouNianBattlePassBuy>();
				break;
				default:
					this.m_BubbleTips_GameObject.SetActiveEx(false);
				break;

			}
		}

	}
}
