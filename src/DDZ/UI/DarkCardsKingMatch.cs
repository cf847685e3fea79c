/*
 * Renders the match tab of the activity. It reads DarkCardsKingMgr's DarkCardKingInfo on every
 * RefreshData call to show the player's rank, best and current scores, and tips. It passes each of
 * the first three stage entries to a MatchItem. Each MatchItem marks its stage as current, passed
 * or locked, and builds one progress node per game the first time it is filled. Later refreshes
 * only toggle those nodes. Beyond the HasBeenClicked check, the panel's click handler does
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	/// <summary>
	/// 暗牌之王匹配
	/// </summary>
	public class DarkCardsKingMatch : DDZMonoBehaviour
	{
		public Text m_rankText_Text;
		public Text m_scoreText_Text;
		public Text m_topTip_Text;
		public Text m_nowScoreText_Text;
		public Text m_scoreDesc_Text;
		public GameObject m_haixuan_GameObject;
		public GameObject m_jinjisai_GameObject;
		public GameObject m_juesai_GameObject;
		public Text m_matchMaxText_Text;
		/// <summary>
		/// RegisterButton replaces this with the component's own list, so UnRegisterButton clears
		/// that list too.
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();

		private DarkCardKingInfoResult data;
		/// <summary>
		/// Created on the first RefreshData call and kept, so each stage's progress nodes are built
		/// only once.
		/// </summary>
		private MatchItem haixuan;
		private MatchItem jinji;
		private MatchItem juesai;

		public void InitUi()
		{
			var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
			uiComponents.Reset();
			m_rankText_Text = uiComponents.CurrentObject() as Text;
			m_scoreText_Text = uiComponents.CurrentObject() as Text;
			m_topTip_Text = uiComponents.CurrentObject() as Text;
			m_nowScoreText_Text = uiComponents.CurrentObject() as Text;
			m_scoreDesc_Text = uiComponents.CurrentObject() as Text;
			m_haixuan_GameObject = uiComponents.CurrentObject() as GameObject;
			m_jinjisai_GameObject = uiComponents.CurrentObject() as GameObject;
			m_juesai_GameObject = uiComponents.CurrentObject() as GameObject;
			m_matchMaxText_Text = uiComponents.CurrentObject() as Text;
		}

		private void RegisterButton()
		{
			var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = uiComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				var btn = ButtonList[i];
				AddButtonListener(btn);
			}
		}

		private void UnRegisterButton()
		{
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

		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
				return;

			if (mButton.HasBeenClicked()) return;

		}

		protected void Awake()
		{
			// Awake runs inside DarkCardsKingMain's AddComponent call, so that view's InitUi call
			// that follows binds these fields a second time.
			InitUi();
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

		protected void OnEnable()
		{

		}

		protected void OnDisable()
		{
		}

		protected void OnDestroy()
		{
			UnRegisterButton();
		}

		#endregion

		#region 自定义方法
		public void OnAddListener()
		{

		}

		public void OnRemoveListener()
		{

		}

		public void InitView()
		{
		}

		public void RefreshData()
		{
			// Requires info to be present, with at least three matchStages and matchData.stage a
			// valid index into them.
			data = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingInfo;

			string num = data.matchData.rank.ToString();
			// A rank of -1 shows the not-ranked label, and a historyMaxScore of -1 shows the
			// no-score label.
			if (data.matchData.rank == -1)
				num = "未上榜";
			m_rankText_Text.text = num;

			string integral = GameCommon.ConvertLongNum2DisplayStr(data.matchData.historyMaxScore);
			if (data.matchData.historyMaxScore == -1)
				integral = "暂无积分";
			m_scoreText_Text.text = integral;

			if (haixuan == null) haixuan = new MatchItem(m_haixuan_GameObject);
			// Having no joins left today (dayLeftJoinCount 0) is passed on as isMax.
			haixuan.SetData(data.matchStages[0], data.matchData.stage, data.matchData.dayLeftJoinCount == 0);

			if (jinji == null) jinji = new MatchItem(m_jinjisai_GameObject);
			jinji.SetData(data.matchStages[1], data.matchData.stage, data.matchData.dayLeftJoinCount == 0);

			if (juesai == null) juesai = new MatchItem(m_juesai_GameObject);
			juesai.SetData(data.matchStages[2], data.matchData.stage, data.matchData.dayLeftJoinCount == 0);

			// matchData.stage is used directly as an index. For example, stage 1 shows
			// matchStages[1].topTips.
			m_topTip_Text.text = data.matchStages[data.matchData.stage].topTips;
			m_nowScoreText_Text.text = string.Format("本轮积分：{0}", GameCommon.ConvertLongNum2DisplayStr(data.matchData.currMatchScore));
			m_scoreDesc_Text.text = data.matchTips;
			// The daily-limit label is shown only when no joins are left.
			m_matchMaxText_Text.gameObject.SetActiveEx(data.matchData.dayLeftJoinCount == 0);
			m_matchMaxText_Text.text = string.Format("今日参赛次数已达上限({0}/{1})", data.matchData.totalJoinCount, data.matchData.totalJoinCount);
		}

		/// <summary>
		/// Wraps one stage's root object. If curStage is 1, stage 0 shows eff without playing,
		/// stage 1 shows playing and eff, and stage 2 shows off and offText without eff.
		/// </summary>
		class MatchItem
		{
			GameObject resGo;
			Text gameCount;
			Text desc;
			GameObject matchStateItem;
			GameObject playing;
			GameObject off;
			GameObject eff;
			GameObject offText;
			//需要动态生成节点
			private List<Transform> matchStageItemList = new List<Transform>();


			public MatchItem(GameObject obj)
			{
				resGo = obj;
				var uiComponents = obj.GetComponent<UIRuntimeComponents>();
				uiComponents.Reset();
				gameCount = uiComponents.CurrentObject() as Text;
				desc = uiComponents.CurrentObject() as Text;
				// matchStateItem is a template that is cloned for each game node. The template
				// itself is never activated here.
				matchStateItem = uiComponents.CurrentObject() as GameObject;
				playing = uiComponents.CurrentObject() as GameObject;
				off = uiComponents.CurrentObject() as GameObject;
				eff = uiComponents.CurrentObject() as GameObject;
				offText = uiComponents.CurrentObject() as GameObject;
			}

			public void SetData(DarkCardsKingMatchStageData stageData, int curStage, bool isMax)
			{

				gameCount.text = string.Format("{0}场", stageData.currStagePlayCount);
				desc.text = stageData.tips;
				playing.SetActiveEx(stageData.stage == curStage);
				off.SetActiveEx(stageData.stage > curStage);
				offText.SetActiveEx(stageData.stage > curStage);
				eff.SetActiveEx(stageData.stage <= curStage);

				//生成游戏节点
				if (matchStageItemList.Count == 0)
				{
					// Nodes are created only on the first call, with totalPlayCount clones under
					// the template's parent. A later change in totalPlayCount adds or removes
					// none.
					for (int i = 0; i < stageData.totalPlayCount; i++)
					{
						var item = Instantiate(matchStateItem.transform, matchStateItem.transform.parent);
						// Node i is marked as over when i is below currStagePlayCount and as next
						// when it is equal. With 2 played of 5, nodes 0 and 1 are over, node 2 is
						// next, and nodes 3 and 4 show neither.
						if (stageData.currStagePlayCount >= i)
						{
							item.Find("stateOver").gameObject.SetActiveEx(stageData.currStagePlayCount > i);
							item.Find("stateWill").gameObject.SetActiveEx(stageData.currStagePlayCount == i);
						}
						else
						{
							item.Find("stateWill").gameObject.SetActiveEx(false);
							item.Find("stateOver").gameObject.SetActiveEx(false);
						}

						// The stage comparison overrides the per-game state: a passed stage marks
						// every node as over, and a later stage clears both marks.
						if (curStage > stageData.stage)
						{
							item.Find("stateOver").gameObject.SetActiveEx(true);
							item.Find("stateWill").gameObject.SetActiveEx(false);
						}
						if (curStage < stageData.stage)
						{
							item.Find("stateOver").gameObject.SetActiveEx(false);
							item.Find("stateWill").gameObject.SetActiveEx(false);
						}

						item.gameObject.SetActiveEx(true);
						matchStageItemList.Add(item);
					}
				}
				else
				{
					// Reuses the nodes built earlier and applies the same rules to each of them.
					for (int i = 0; i < matchStageItemList.Count; i++)
					{
						if (stageData.currStagePlayCount >= i)
						{
							matchStageItemList[i].Find("stateOver").gameObject.SetActiveEx(stageData.currStagePlayCount > i);
							matchStageItemList[i].Find("stateWill").gameObject.SetActiveEx(stageData.currStagePlayCount == i);
						}
						else
						{
							matchStageItemList[i].Find("stateWill").gameObject.SetActiveEx(false);
							matchStageItemList[i].Find("stateOver").gameObject.SetActiveEx(false);
						}

						if (curStage > stageData.stage)
						{
							matchStageItemList[i].Find("stateOver").gameObject.SetActiveEx(true);
							matchStageItemList[i].Find("stateWill").gameObject.SetActiveEx(false);
						}
						if (curStage < stageData.stage)
						{
							matchStageItemList[i].Find("stateOver").gameObject.SetActiveEx(false);
							matchStageItemList[i].Find("stateWill").gameObject.SetActiveEx(false);
						}
						matchStageItemList[i].gameObject.SetActiveEx(true);
					}
				}
				// With no joins left, the stage shows only off, whatever its position. The
				// progress nodes keep their state.
				if (isMax)
				{
					playing.SetActiveEx(false);
					off.SetActiveEx(true);
					eff.SetActiveEx(false);
					offText.SetActiveEx(false);
				}
			}
		}
		#endregion
	}
}
