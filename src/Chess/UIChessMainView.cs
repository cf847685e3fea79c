/*
 * Main chess panel hosting switchable tabs. OnInit queues eleven tab prefabs from "chessmainview",
 * instantiates each under contentTrans, and indexes it by the tab's own Key. LoadComplete is set
 * and the callback fires once all have loaded. OnOpen initializes every tab, shows only the entry
 * tab and subscribes to EventChessMainTabChange until OnClose. Each switch runs the current tab's
 * Leave, and its callback swaps the visible tab. The back button moves to the current tab's
 * Parent, or closes the panel from Main.
 */
using Core;
using Hall;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Chess
{
	public class UIChessMainViewData : UIPanelData
	{
		public TabKey enterTab = TabKey.Main;
	}

	public class EventChessMainTabChange
	{
		public TabKey to;
		public TabKey from;
		public Action changeCallback;
	}

	public class TabButtonData
	{
		public Action callback;
	}

	public class UIChessMainView : UIPanel
	{
		public const string Name = "UIChessMainView";

		public RectTransform contentTrans;

		private UIChessMainViewData mPrivateData = null;

		private Action backCallback;

		private Dictionary<TabKey, UITabBase> tabMap;
		private Stack<TabKey> tabStack;
		private UITabBase currentTab;

		private ResLoader resLoader = ResLoader.Allocate();

		protected override void ClearUIComponents()
		{
			// Goes through the setter, so mUIData is cleared too; the next Data read builds a
			// fresh default.
			mData = null;
		}
		public UIChessMainViewData Data
		{
			get
			{
				return mData;
			}
		}

		UIChessMainViewData mData
		{
			get
			{
				// Created lazily, so Data never returns null.
				return mPrivateData ?? (mPrivateData = new UIChessMainViewData());
			}
			set
			{
				// Keeps the base panel's data field in step with the typed copy.
				mUIData = value;
				mPrivateData = value;
			}
		}
		public bool LoadComplete { get; private set; }
		protected override void ProcessMsg(int eventId, QMsg msg)
		{
		}

		protected override void OnInit(IUIData uiData = null, Action callback = null)
		{
			LoadComplete = false;
			mData = uiData as UIChessMainViewData ?? new UIChessMainViewData();

			tabMap = new Dictionary<TabKey, UITabBase>();
			tabStack = new Stack<TabKey>();

			//资源加载
			CreateTab("tab_main");
			CreateTab("tab_chessmain");
			CreateTab("tab_chessgame");
			CreateTab("tab_chessmatch");
			CreateTab("tab_jieqimain");
			CreateTab("tab_jieqigame");
			CreateTab("tab_jieqimatch");
			CreateTab("tab_fanqigame");
			CreateTab("tab_singlemain");
			CreateTab("tab_singlegame");
			CreateTab("tab_singleendgame");
			resLoader.LoadAsync(() =>
			{
				LoadComplete = true;
				callback?.Invoke();
			});
		}

		private void CreateTab(string assetName)
		{
			resLoader.Add2Load<UITabBase>("chessmainview", assetName, (success, res) =>
			{
				var tab = Instantiate(res.Asset as UITabBase);
				tab.transform.SetParent(contentTrans, false);
				// Two prefabs with the same Key would leave only the later one in the map.
				tabMap[tab.Key] = tab;
			}, true);
		}
		public void IsLoaded()
		{
		}

		protected override void OnOpen(IUIData uiData = null)
		{
			var data = uiData as UIChessMainViewData;
			// The nullable check is null only when no UIChessMainViewData was passed, and then
			// Main is used.
			TabKey tabToEnter = data?.enterTab != null ? data.enterTab : TabKey.Main;

			//init all tabs
			foreach (var item in tabMap)
			{
				item.Value.Init();
				if (item.Key != tabToEnter)
				{
					item.Value.gameObject.SetActive(false);
				}
				else
				{
					item.Value.gameObject.SetActive(true);
					currentTab = item.Value;
					currentTab.Enter(null);
				}
			}

			TypeEventSystem.Global.Register<EventChessMainTabChange>(OnChangeTab);
		}

		protected override void OnShow()
		{
		}

		protected override void OnHide()
		{
		}

		protected override void OnClose()
		{
			TypeEventSystem.Global.UnRegister<EventChessMainTabChange>(OnChangeTab);
		}

		public void OnChangeTab(EventChessMainTabChange e)
		{
			if (!tabMap.ContainsKey(e.to))
			{
				// An unknown target key throws instead of leaving the view half switched.
				throw new Exception($"tab not exist from :{e.from} to: {e.to}");
			}

			var tab = tabMap[e.to];
			// The swap happens only when Leave invokes its callback.
			currentTab.Leave(e.from, () =>
			{
				tab.gameObject.SetActive(true);
				currentTab.gameObject.SetActive(false);
				tab.Enter(e);
				currentTab = tab;
				tabStack.Push(e.to);
			});
		}

		public void OnBackBtnClick()
		{
			if (currentTab.Key == TabKey.Main)
			{
				DLog.Log("返回大厅");
				CloseSelf();
				return;
			}
			// The parent must be a loaded tab, or this lookup throws.
			var toTabKey = currentTab.Parent;
			var toTab = tabMap[toTabKey];
			currentTab.Leave(toTabKey, () =>
			{
				toTab.gameObject.SetActive(true);
				// The event's from is read before currentTab is reassigned two lines later.
				toTab.Enter(new EventChessMainTabChange() { from = currentTab.Key, to = toTabKey });
				currentTab.gameObject.SetActive(false);
				currentTab = toTab;
			});
		}
	}
}
