/*
 * Drives a ranking page whose tab buttons (round results, challengers, substitutes) share one
 * DefendingAnchorRankList. Tab clicks and page-arrow clicks are only forwarded to the callbacks
 * set by SetClickAction and SetClickPageCal. The owner then loads the data and calls SelectTab,
 * which switches the header labels, list contents, list height, tab highlights and round paging
 * controls for that tab. The empty-state background and text appear whenever the supplied list is
 * null or has no entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	/// <summary>
	/// DefendingAnchorRankPage
	/// </summary>
	public class DefendingAnchorRankPage : DDZMonoBehaviour
	{
		DefendingAnchorTabButton _roundButton;
		DefendingAnchorTabButton _defendingButton;
		DefendingAnchorTabButton _attackerButton;
		DefendingAnchorTabButton _substituteButton;

		public Text _text1;
		public Text _text2;
		public Text _text3;
		public GameObject _bottomText;
		public GameObject _bottomBG;

		DefendingAnchorRankList _rankScroller;
		DefendingAnchorRankItem _itemPrefab;

		/// <summary>
		/// Column header labels. The round tab uses defensivedStr, attackerStr and resultStr. The
		/// challenge and substitute tabs share rankStr and namedStr and differ only in the third
		/// column: roundStr for challenge and firstStr for substitute.
		/// </summary>
		const string attackerStr = "挑战者";
		const string defensivedStr = "保卫者";
		const string resultStr = "结果";
		const string rankStr = "序号";
		const string namedStr = "玩家";
		const string firstStr = "优先匹配";
		const string roundStr = "胜利轮数";

		UISoundButton _leftRoundBtn;
		UISoundButton _rightRoundBtn;
		Text _roundNumberText;
		/// <summary>
		/// Formatted with the round number; for example, round 3 gives "第3轮".
		/// </summary>
		const string roundNumberStr = "第{0}轮";
		GameObject _roundBGameObject;

		GameObject _emptybg;
		GameObject _emptyText;

		/// <summary>
		/// Set by SetClickAction; receives the tab type of whichever tab button was clicked.
		/// </summary>
		public Action<DefendingAnchorRankType> ClickTabAction;
		/// <summary>
		/// Set by SetClickPageCal; receives 1 for the left arrow and 2 for the right arrow.
		/// </summary>
		public Action<int> ClickPageAction;

		bool isInit;
		public void InitUI()
		{
			if (isInit)
			{
				return;
			}
			// Each tab button is initialised here because the Set*Info methods later toggle its
			// highlight, and the highlight image is looked up in the button's own InitUI.
			_roundButton = transform.Find("roundbutton").gameObject.TryAddComponent<DefendingAnchorTabButton>();
			_roundButton.InitUI();
			_attackerButton = transform.Find("attackerbutton").gameObject.TryAddComponent<DefendingAnchorTabButton>();
			_attackerButton.InitUI();
			_substituteButton = transform.Find("substitutebutton").gameObject.TryAddComponent<DefendingAnchorTabButton>();
			_substituteButton.InitUI();
			_text1 = transform.Find("text").GetComponent<Text>();
			_text2 = transform.Find("text2").GetComponent<Text>();
			_text3 = transform.Find("text3").GetComponent<Text>();
			_bottomText = transform.Find("bottomText").gameObject;
			_bottomBG = transform.Find("bottombg").gameObject;
			_roundBGameObject = transform.Find("roundbg").gameObject;
			_roundNumberText = transform.Find("roundPageText").GetComponent<Text>();
			_leftRoundBtn = transform.Find("leftButton").GetComponent<UISoundButton>();
			_rightRoundBtn = transform.Find("rightButton").GetComponent<UISoundButton>();
			_rankScroller = transform.Find("enhancedScroller").gameObject.TryAddComponent<DefendingAnchorRankList>();
			_itemPrefab = transform.Find("defendinganchorrankitem").gameObject.TryAddComponent<DefendingAnchorRankItem>();
			// Rows on this page are 60 units tall, with no top padding.
			_rankScroller.InitUI(_itemPrefab,60,0);
			
			_emptybg = transform.Find("emptybg").gameObject;
			_emptyText = transform.Find("emptyText").gameObject;
			RegisterUIEvent();
			isInit = true;
		}

		void RegisterUIEvent()
		{
			_roundButton.SetUIData(DefendingAnchorRankType.Round,ClickTabCal);
			_attackerButton.SetUIData(DefendingAnchorRankType.Challenge,ClickTabCal);
			_substituteButton.SetUIData(DefendingAnchorRankType.Substitute,ClickTabCal);
			_leftRoundBtn.AddListener(ClickLeftButton);
			_rightRoundBtn.AddListener(ClickRightButton);
		}

		public void ClickLeftButton()
		{
			ClickPageAction?.Invoke(1);
		}
		public void ClickRightButton()
		{
			ClickPageAction?.Invoke(2);
		}
		
		public void SetClickPageCal(Action<int> cal)
		{
			ClickPageAction = cal;
		}

		public void SetClickAction(Action<DefendingAnchorRankType> cal)
		{
			ClickTabAction = cal;
		}

		public void SelectTab(DefendingAnchorRankType tab, List<DefendingAnchorRankIemViewData> data, int round = 0)
		{
			// Lazy init, so SelectTab can be the first call made on the page.
			InitUI();
			// DefendingAnchorRankType values with no case here leave the page unchanged.
			switch (tab)
			{
				case DefendingAnchorRankType.Round:
					SetRoundInfo(data,round);
					break;
				case DefendingAnchorRankType.Defensive:
					SetDefensiveInfo(data);
					break;
				case DefendingAnchorRankType.Challenge:
					SetChallengeInfo(data);
					break;
				case DefendingAnchorRankType.Substitute:
					SetSubstituteInfo(data);
					break;
			}
		}

		void ClickTabCal(DefendingAnchorRankType tab)
		{
			ClickTabAction?.Invoke(tab);
		}

		/// <summary>
		/// Round tab: shows the round number and both arrows, hides the bottom text but keeps its
		/// background, and sizes the list to 454.3.
		/// </summary>
		void SetRoundInfo(List<DefendingAnchorRankIemViewData> viewData, int round)
		{
			_roundBGameObject.SetActiveEx(true);
			_bottomText.SetActiveEx(false);
			_bottomBG.SetActiveEx(true);
			_roundNumberText.SetActiveEx(true);
			_leftRoundBtn.gameObject.SetActiveEx(true);
			_rightRoundBtn.gameObject.SetActiveEx(true);

			_roundNumberText.text = string.Format(roundNumberStr,round);
			_text1.text = defensivedStr;
			_text2.text = attackerStr;
			_text3.text = resultStr;
			_rankScroller.ResetData(viewData);
			_rankScroller.ResetViewSize(454.30f);
			_roundButton.SetIsSeletUI(true);
			_attackerButton.SetIsSeletUI(false);
			_substituteButton.SetIsSeletUI(false);
			// The empty state follows the data: a null or empty list shows the placeholder. For
			// example, Count 0 gives hasData false.
			bool hasData = viewData != null && viewData.Count > 0;
			_emptybg.SetActiveEx(!hasData);
			_emptyText.SetActiveEx(!hasData);
		}

		void SetDefensiveInfo(List<DefendingAnchorRankIemViewData> viewData)
		{
			
		}

		/// <summary>
		/// Challenge tab: hides the round controls and the whole bottom bar, so the list takes the
		/// taller 511 height.
		/// </summary>
		void SetChallengeInfo(List<DefendingAnchorRankIemViewData> viewData)
		{
			_bottomText.SetActiveEx(false);
			_bottomBG.SetActiveEx(false);
			_roundBGameObject.SetActiveEx(false);
			_roundNumberText.SetActiveEx(false);
			_leftRoundBtn.gameObject.SetActiveEx(false);
			_rightRoundBtn.gameObject.SetActiveEx(false);
			
			_text1.text = rankStr;
			_text2.text = namedStr;
			_text3.text = roundStr;
			_rankScroller.ResetData(viewData);
			_rankScroller.ResetViewSize(511f);
			_roundButton.SetIsSeletUI(false);
			_attackerButton.SetIsSeletUI(true);
			_substituteButton.SetIsSeletUI(false);
			bool hasData = viewData != null && viewData.Count > 0;
			_emptybg.SetActiveEx(!hasData);
			_emptyText.SetActiveEx(!hasData);
		}

		/// <summary>
		/// Substitute tab: shows both the bottom text and its background, and uses the 454.3 height
		/// like the round tab.
		/// </summary>
		void SetSubstituteInfo(List<DefendingAnchorRankIemViewData> viewData)
		{
			_bottomText.SetActiveEx(true);
			_bottomBG.SetActiveEx(true);
			_roundBGameObject.SetActiveEx(false);
			_roundNumberText.SetActiveEx(false);
			_leftRoundBtn.gameObject.SetActiveEx(false);
			_rightRoundBtn.gameObject.SetActiveEx(false);
			
			_text1.text = rankStr;
			_text2.text = namedStr;
			_text3.text = firstStr;
			_rankScroller.ResetData(viewData);
			_rankScroller.ResetViewSize(454.30f);
			
			_roundButton.SetIsSeletUI(false);
			_attackerButton.SetIsSeletUI(false);
			_substituteButton.SetIsSeletUI(true);
			bool hasData = viewData != null && viewData.Count > 0;
			_emptybg.SetActiveEx(!hasData);
			_emptyText.SetActiveEx(!hasData);
		}



	}
}
