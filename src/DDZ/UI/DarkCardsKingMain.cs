/*
 * Drives the main window of the Dark Cards King activity. On Awake it asks DarkCardsKingMgr for
 * the activity info and routes every button listed by UIRuntimeComponents to OnButtonClick. A tab
 * button either asks the manager for data it has not cached yet and returns, or calls RefreshType
 * with that tab's key. RefreshType is also the handler for the On_Dark_Cards_King_Tab_Clicked
 * event. It updates the remaining-time label, then shows one of three child panels. Each panel is
 * loaded asynchronously from its prefab under m_right_RectTransform the first time it is needed
 * and reused after that.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	/// <summary>
	/// 暗牌之王主界面入口
	/// </summary>
	public class DarkCardsKingMain : UIAniBaseView
	{
		/// <summary>
		/// InitUi fills these fields, in this order, from UIRuntimeComponents.
		/// </summary>
		public MButton m_btn_close_MButton;
		public MButton m_MButton1_MButton;
		public MButton m_MButton2_MButton;
		public MButton m_MButton3_MButton;
		public RectTransform m_right_RectTransform;
		public Text m_endTime_Text;
		/// <summary>
		/// RegisterButton makes this field point at the component's own ButtonList, so Add, Remove
		/// and Clear here also change that list.
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();

		/// <summary>
		/// Indexes 0, 1 and 2 match the panel index used by CloseAllPanel and by RefreshHome,
		/// RefreshRank and RefreshRule.
		/// </summary>
		private readonly List<string> prefabList = new List<string>
		{
            "UI/Prefabs/View/DarkCardsKing/darkCardsKingMatch.prefab",
            "UI/Prefabs/View/DarkCardsKing/darkCardsKingRank.prefab",
            "UI/Prefabs/View/DarkCardsKing/darkCardsKingRule.prefab",
        };
		/// <summary>
		/// These stay null until their prefab's async load completes and the panel component is
		/// added.
		/// </summary>
		private DarkCardsKingMatch matchRoot;
		private DarkCardsKingRankView rankRoot;
		private DarkCardsKingRule ruleRoot;

		/// <summary>
		/// Countdown coroutine for remaining times under an hour. It is stopped before a new one
		/// starts and when the window closes.
		/// </summary>
		private Coroutine tCoroutine;

		public override void initView()
		{
			base.initView();

			InitUi();
		}

		public void InitUi()
		{
			// CurrentObject is read one entry at a time after Reset, so the order of these reads
			// must match the component's entry order. A mismatch makes the `as` cast yield null.
			var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
			uiComponents.Reset();
			m_btn_close_MButton = uiComponents.CurrentObject() as MButton;
			m_MButton1_MButton = uiComponents.CurrentObject() as MButton;
			m_MButton2_MButton = uiComponents.CurrentObject() as MButton;
			m_MButton3_MButton = uiComponents.CurrentObject() as MButton;
			m_right_RectTransform = uiComponents.CurrentObject() as RectTransform;
			m_endTime_Text = uiComponents.CurrentObject() as Text;
		}

		private void RegisterButton()
		{
			var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = uiComponents.ButtonList;
			// ButtonList is now the component's list, so AddButtonListener's Contains check finds
			// every button and only resets its listener.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				var btn = ButtonList[i];
				AddButtonListener(btn);
			}
		}

		private void UnRegisterButton()
		{
			// The loop walks backwards because RemoveButtonListener removes from this same list,
			// and reverse order keeps the indices still to visit valid.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				var btn = ButtonList[i];
				RemoveButtonListener(btn);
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

				// Clearing first means calling this more than once leaves a single OnButtonClick
				// handler.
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

			// The info request is sent before the buttons are wired. InitUi runs from the initView
			// override rather than here.
			InitView();
			RegisterButton();
		}

		#region 事件注册
		/// <summary>
		///  添加事件注册
		/// </summary>
		public void RegisterEventHandler()
		{
		}

		/// <summary>
		///  添加事件移除
		/// </summary>
		public void UnRegisterEventHandler()
		{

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
			UnRegisterButton();
		}

		#endregion

		/// <summary>
		/// These values are compared with each MButton's eventID: 1 closes the window and 2 to 4
		/// select the match, rank and rule tabs.
		/// </summary>
		private enum MButtonEventID
		{
			btn_close = 1,
			MButton1 = 2,
			MButton2 = 3,
			MButton3 = 4,
		}

		public override void OnAddListener()
		{
			EventCenter.Instance.Register(EKeyEvent.On_Dark_Cards_King_Tab_Clicked, RefreshType);
		}

		public override void OnRemoveListener()
		{
			// The same RefreshType delegate is unregistered here as was registered in
			// OnAddListener.
			EventCenter.Instance.Unregister(EKeyEvent.On_Dark_Cards_King_Tab_Clicked, RefreshType);
		}

		#region 自定义方法

		public void InitView()
		{
			MonoSingleton<DarkCardsKingMgr>.Instance.SendDarkCardsKingInfo();
		}

		public void SetView()
		{

		}

		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
				return;

			// A true result from HasBeenClicked ends handling for this click.
			if (mButton.HasBeenClicked()) return;

			switch ((MButtonEventID)mButton.eventID)
			{
				case MButtonEventID.btn_close:
					//停止协程
					if (tCoroutine != null)
					{
						StopCoroutine(tCoroutine);
					}
					// Clearing the cached rank info after closing means the next rank tab click
					// requests the list again.
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardsKingMain>(true, null);
					MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo = null;
					break;
				case MButtonEventID.MButton1:
					// With no info cached, the click only sends the request and returns. The tab
					// does not switch.
					if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingInfo == null)
					{
						MonoSingleton<DarkCardsKingMgr>.Instance.SendDarkCardsKingInfo();
						return;
					}

					RefreshType(MonoSingleton<DarkCardsKingMgr>.Instance.matchTab);
					break;
				case MButtonEventID.MButton2:
					if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo == null)
					{
						MonoSingleton<DarkCardsKingMgr>.Instance.SendDarkCardsKingRankList(1);
						return;
					}

					RefreshType(MonoSingleton<DarkCardsKingMgr>.Instance.rankTab);
					break;
				case MButtonEventID.MButton3:
					if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRuleInfo == null)
					{
						MonoSingleton<DarkCardsKingMgr>.Instance.SendDarkCardsKingRules();
						return;
					}

					RefreshType(MonoSingleton<DarkCardsKingMgr>.Instance.ruleTab);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Shows only the panel whose index equals the argument. For example, index 1 activates the
		/// rank panel and hides the match and rule panels. Panels that are not loaded yet are
		/// skipped.
		/// </summary>
		private void CloseAllPanel(int index = 0)
		{
			//匹配面板
			if (matchRoot)
				matchRoot.gameObject.SetActiveEx(index == 0);
			//排行榜面板
			if (rankRoot)
				rankRoot.gameObject.SetActiveEx(index == 1);
			//规则面板
			if (ruleRoot)
				ruleRoot.gameObject.SetActiveEx(index == 2);
		}

		private void RefreshType(string type = "")
		{
			// With 3600 or more seconds left, a static formatted time is shown. Below that, a
			// fresh countdown starts, for example from 1800, and shows a tip when it ends.
			if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingInfo.endTime >= 3600)
				m_endTime_Text.text = string.Format("剩余时间：{0}", GameUtils.GetLastTimeStrFor2Unit((int)MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingInfo.endTime, false));
			else
			{
				if (tCoroutine != null)
				{
					StopCoroutine(tCoroutine);
				}
				//倒计时
				tCoroutine = StartCoroutine(GameCommon.CountDown(m_endTime_Text, (int)MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingInfo.endTime, "剩余时间：", () =>
				{
					GameCommon.ShowTips("活动已结束");
				}));
			}

			if (MonoSingleton<DarkCardsKingMgr>.Instance.matchTab.Equals(type))
			{
				RefreshHome();
				m_MButton1_MButton.HasBeenClicked();
			}
			else if (MonoSingleton<DarkCardsKingMgr>.Instance.rankTab.Equals(type))
			{
				// If the rank list is still missing, it is requested and the method returns before
				// switching panels, so the visible panel stays as it was.
				if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo == null)
				{
					MonoSingleton<DarkCardsKingMgr>.Instance.SendDarkCardsKingRankList(1);
					return;
				}
				RefreshRank();
				m_MButton2_MButton.HasBeenClicked();
			}
			else if (MonoSingleton<DarkCardsKingMgr>.Instance.ruleTab.Equals(type))
			{
				RefreshRule();
				m_MButton3_MButton.HasBeenClicked();
			}
		}

		private void RefreshHome()
		{
			// Other panels are hidden at once, and this one appears when it is loaded or
			// refreshed.
			CloseAllPanel();
			if (matchRoot == null)
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[0], typeof(GameObject), (pref) =>
				{
					// A failed load leaves matchRoot null, so the next refresh tries the load
					// again.
					if (pref == null)
					{
						return;
					}

					var pre = pref as GameObject;
					//实例化预制体
					matchRoot = Instantiate(pre, m_right_RectTransform).AddComponent<DarkCardsKingMatch>();

					matchRoot.InitUi();
					matchRoot.RefreshData();
				}, true, false);
			else
			{
				matchRoot.RefreshData();
			}
		}

		private void RefreshRank()
		{
			// Same flow as RefreshHome, for the rank prefab at index 1.
			CloseAllPanel(1);
			if (rankRoot == null)
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[1], typeof(GameObject), (pref) =>
				{
					if (pref == null)
					{
						return;
					}

					var pre = pref as GameObject;
					//实例化预制体
					rankRoot = Instantiate(pre, m_right_RectTransform).AddComponent<DarkCardsKingRankView>();

					rankRoot.InitUi();
					rankRoot.RefreshData();
				}, true, false);
			else
			{
				rankRoot.RefreshData();
			}
		}

		private void RefreshRule()
		{
			// Same flow as RefreshHome, for the rule prefab at index 2.
			CloseAllPanel(2);
			if (ruleRoot == null)
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[2], typeof(GameObject), (pref) =>
				{
					if (pref == null)
					{
						return;
					}

					var pre = pref as GameObject;
					//实例化预制体
					ruleRoot = Instantiate(pre, m_right_RectTransform).AddComponent<DarkCardsKingRule>();

					ruleRoot.InitUi();
					ruleRoot.RefreshData();
				}, true, false);
			else
			{
				ruleRoot.RefreshData();
			}
		}
		#endregion
	}
}
