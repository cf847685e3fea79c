/*
 * Shows the fan-match leaderboard: a header row for the local player and a recycled scrolling list
 * with one FansMatchRankItem per entry. SetView reads rankResult from FansMatchManager when the
 * window is enabled and again each time the manager raises FansMatchRankUpdateEvent. As the list
 * scrolls, GetCellView requests the next page through the manager. The manager appends that page
 * to the same result and raises the event again, and SetView then adds rows instead of reloading.
 * page, requestedAtCount and curListCount keep that request loop from firing twice for the same
 * data.
 */
using System;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class FansMatchRank : UIAniBaseView, IEnhancedScrollerDelegate
	{
		public UISoundButton m_btn_close_UISoundButton;
		public EnhancedScroller m_list_EnhancedScroller;
		//排名背景
		public RectTransform m_myBg_RectTransform;
		//自己排名背景
		public RectTransform m_myBg_Self_RectTransform;
		//排名前三
		public RectTransform m_myRank1_RectTransform;
		public RectTransform m_myRank2_RectTransform;
		public RectTransform m_myRank3_RectTransform;
		public Text m_myRankTex_Text;
		public Text m_myName_Text;
		public Text m_myCoin_Text;
		public Text m_myPlayCount_Text;
		public Text m_myReward_Text;
		public RectTransform m_NullNode_RectTransform;
		//榜单
		public RectTransform m_Center_RectTransform;
		public RectTransform m_noRank_RectTransform;
		public Text m_topTitle_Text;
		public Text m_matchType_Text;
		//item
		public FansMatchRankItem m_rankPre_FansMatchRankItem;
		//back
		public UISoundButton m_returnBtn_UISoundButton;
		
		public RectTransform m_MyNode_RectTransform;

		public FansMatchRankResult rankResult;
		/// <summary>
		/// page is the last page requested from the server; it starts at 1 and only GetCellView
		/// raises it.
		/// </summary>
		public int page = 1;
		/// <summary>
		/// The list length at which the last page request was sent; -1 means none since the last
		/// reload.
		/// </summary>
		private int requestedAtCount = -1;
		public int curListCount;
		public int totalPage;
		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			// After Reset, components are taken in sequence, so the order of these assignments
			// must follow the component list on the prefab.
			UIRuntimeComponents InitComponents = gameObject.GetComponent<UIRuntimeComponents>();
			InitComponents.Reset();
			m_btn_close_UISoundButton = InitComponents.CurrentObject() as UISoundButton;
			m_list_EnhancedScroller = InitComponents.CurrentObject() as EnhancedScroller;
			//排名背景
			m_myBg_RectTransform = InitComponents.CurrentObject() as RectTransform;
			//自己排名背景
			m_myBg_Self_RectTransform = InitComponents.CurrentObject() as RectTransform;
			//排名前三
			m_myRank1_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_myRank2_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_myRank3_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_myRankTex_Text = InitComponents.CurrentObject() as Text;
			m_myName_Text = InitComponents.CurrentObject() as Text;
			m_myCoin_Text = InitComponents.CurrentObject() as Text;
			m_myPlayCount_Text = InitComponents.CurrentObject() as Text;
			m_myReward_Text = InitComponents.CurrentObject() as Text;
			m_NullNode_RectTransform = InitComponents.CurrentObject() as RectTransform;
			//榜单
			m_Center_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_noRank_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_topTitle_Text = InitComponents.CurrentObject() as Text;
			m_matchType_Text = InitComponents.CurrentObject() as Text;
			//item
			m_rankPre_FansMatchRankItem = InitComponents.CurrentObject() as FansMatchRankItem;
			//back
			m_returnBtn_UISoundButton = InitComponents.CurrentObject() as UISoundButton;
			
			m_MyNode_RectTransform = InitComponents.CurrentObject() as RectTransform;
			
		}
		
		void RegisterButton()
		{
			UIRuntimeComponents btnComponent = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = btnComponent.ButtonList;
			// Walks the list backwards; AddButtonListener re-adds entries to the same list, but
			// Contains stops duplicates.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton button = ButtonList[i];
				AddButtonListener(button);
			}
		}
		
		void UnRegisterButton()
		{
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton button = ButtonList[i];
				RemoveButtonListener(button);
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
				// Listeners are cleared first so that calling this again does not attach
				// OnButtonClick twice.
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

		List<MButton> ButtonList = new List<MButton>();

		protected override void Awake()
		{
			base.Awake();
			// Awake calls InitView, which hides the item template and sets this window as the
			// scroller's delegate before any data is shown.
			InitView();
		}

		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(EGL.EEvent.FansMatchRankUpdateEvent, SetView);
		}

		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(EGL.EEvent.FansMatchRankUpdateEvent, SetView);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// The handler is registered before SetView so later page replies refresh this view;
			// the manager's rankResult must already be set when the window is enabled.
			RegisterEventHandler();
			SetView();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			UnRegisterEventHandler();
		}

		public override void OnAddListener()
		{
			m_btn_close_UISoundButton.RemoveAllListeners();
			m_btn_close_UISoundButton.AddListener(CloseWindow);
			m_returnBtn_UISoundButton.RemoveAllListeners();
			m_returnBtn_UISoundButton.AddListener(CloseWindow);
		}

		public override void OnRemoveListener()
		{
		}

		public void CloseWindow()
		{
			// The lobby is opened only when the match list is not underneath this window.
			if (!DDZUIMgr.Instance.GetWindowActive<FansMatchList>())
			{
				DDZUIMgr.Instance.OpenWindow<UILobbyView>();
			}

			DDZUIMgr.Instance.CloseWindow<FansMatchRank>();
		}
		
		public void InitView()
		{
			m_rankPre_FansMatchRankItem.gameObject.SetActiveEx(false);
			m_noRank_RectTransform.gameObject.SetActiveEx(false);
			// The return button is shown only when the match list window is not active.
			m_returnBtn_UISoundButton.gameObject.SetActiveEx(!DDZUIMgr.Instance.GetWindowActive<FansMatchList>());
			m_myRankTex_Text.text = "";
			m_list_EnhancedScroller.Delegate = this;
		}

		public void SetView()
		{
			rankResult = MonoSingleton<FansMatchManager>.Instance.rankResult;
			curListCount = rankResult.ranklist.Count;
			totalPage = rankResult.totalPage;
			if (rankResult.matchMode == 1)
			{
				m_matchType_Text.text = "积分";
			}
			else
			{
				m_matchType_Text.text = "局数";
			}
			m_topTitle_Text.text = "排行榜";
			m_myBg_RectTransform.gameObject.SetActiveEx(true);
			m_myBg_Self_RectTransform.gameObject.SetActiveEx(false);
			// Ranks 1 to 3 show a medal object; only ranks above 3 write the number, and 0 or
			// below shows the not-entered text.
			m_myRank1_RectTransform.gameObject.SetActiveEx(rankResult.rank == 1);
			m_myRank2_RectTransform.gameObject.SetActiveEx(rankResult.rank == 2);
			m_myRank3_RectTransform.gameObject.SetActiveEx(rankResult.rank == 3);
			if (rankResult.rank <= 0)
			{
				m_myRankTex_Text.text = "未参赛";
			}
			else if (rankResult.rank > 3)
			{
				m_myRankTex_Text.text = rankResult.rank.ToString();
			}

			m_myName_Text.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 6);
			m_myCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(rankResult.buyinScore);
			m_myPlayCount_Text.text = rankResult.matchScore.ToString();
			m_myReward_Text.text = GameCommon.ConvertLongNum2DisplayStr(rankResult.rewardChip);
			
			// An empty list shows the empty node and skips the scroller update.
			if (curListCount <= 0)
			{
				m_NullNode_RectTransform.gameObject.SetActiveEx(true);
				m_Center_RectTransform.gameObject.SetActiveEx(false);
				return;
			}
			else
			{
				m_NullNode_RectTransform.gameObject.SetActiveEx(false);
				m_Center_RectTransform.gameObject.SetActiveEx(true);
			}
			// Page 1 rebuilds the whole list and clears requestedAtCount; later pages only add the
			// new rows to the scroller.
			if (page == 1)
			{
				requestedAtCount = -1;
				m_list_EnhancedScroller.ClearAll();
				m_list_EnhancedScroller.ReloadData();
			}
			else
			{
				m_list_EnhancedScroller.AddData();
			}
		}

		#region EnhancedScroller Handling

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			return curListCount;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			// Every row has the same fixed height of 80.
			return 80;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			FansMatchRankItem cellView = scroller.GetCellView(m_rankPre_FansMatchRankItem) as FansMatchRankItem;
			cellView.transform.name = string.Format("cellView_{0}", dataIndex);
			cellView.SetDate(rankResult.ranklist[dataIndex], dataIndex);
			cellView.gameObject.SetActiveEx(true);
			// The next page is requested when the row one page from the end is built. Example: 40
			// entries and perPageCount 20 trigger at dataIndex 20, and requestedAtCount stops a
			// second request until the list grows.
			if (dataIndex == curListCount - rankResult.perPageCount)
			{
				if (page < totalPage && requestedAtCount != curListCount)
				{
					requestedAtCount = curListCount;
					page++;
					MonoSingleton<FansMatchManager>.Instance.SendMsgRank(rankResult.roomId, rankResult.anchorId, page);
				}
			}
			return cellView;
		}

		#endregion
	}
}
