/*
 * One row of the fan-match leaderboard, recycled by the scroller. SetDate fills the row from a
 * FansMatchRankInfo and resolves its components the first time it is called.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class FansMatchRankItem : EnhancedScrollerCellView
	{
		public RectTransform m_bg_RectTransform;
		public RectTransform m_bg_self_RectTransform;
		public RectTransform m_rank1_RectTransform;
		public RectTransform m_rank2_RectTransform;
		public RectTransform m_rank3_RectTransform;
		public Text m_rankTex_Text;
		public Text m_name_Text;
		public Text m_coin_Text;
		public Text m_playCount_Text;
		public Text m_reward_Text;
		public RectTransform m_rewards_RectTransform;

		/// <summary>
		/// Set after the first SetDate, so the components are looked up once per recycled row.
		/// </summary>
		bool isInit;

		public void Init()
		{
			// Components are taken in sequence after Reset. Here the play-count text comes before
			// the coin text, so this order must match the prefab rather than the field
			// declarations.
			UIRuntimeComponents InitComponents = gameObject.GetComponent<UIRuntimeComponents>();
			InitComponents.Reset();
			m_bg_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_bg_self_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_rank1_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_rank2_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_rank3_RectTransform = InitComponents.CurrentObject() as RectTransform;
			m_rankTex_Text = InitComponents.CurrentObject() as Text;
			m_name_Text = InitComponents.CurrentObject() as Text;
			m_playCount_Text = InitComponents.CurrentObject() as Text;
			m_coin_Text = InitComponents.CurrentObject() as Text;
			m_reward_Text = InitComponents.CurrentObject() as Text;
			m_rewards_RectTransform = InitComponents.CurrentObject() as RectTransform;
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		private void RegisterButtonsEvent()
		{
		}

		private void UnRegisterButtonsEvent()
		{
		}

		public void SetDate(FansMatchRankInfo data, int dataIndex)
		{
			if (!isInit)
			{
				Init();
				isInit = true;
			}

			m_bg_RectTransform.gameObject.SetActiveEx(true);
			m_bg_self_RectTransform.gameObject.SetActiveEx(false);
			m_rank1_RectTransform.gameObject.SetActiveEx(data.rank == 1);
			m_rank2_RectTransform.gameObject.SetActiveEx(data.rank == 2);
			m_rank3_RectTransform.gameObject.SetActiveEx(data.rank == 3);
			// Ranks 1 to 3 use medal objects and hide the number text; only higher ranks write the
			// number.
			m_rankTex_Text.gameObject.SetActiveEx(data.rank > 3);
			if (data.rank > 3)
			{
				m_rankTex_Text.text = data.rank.ToString();
			}

			m_name_Text.text = data.nickname;
			// buyinScore and rewardChip use the shared display formatter; matchScore is shown as a
			// plain integer.
			m_coin_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.buyinScore);
			m_playCount_Text.text = data.matchScore.ToString();
			m_reward_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.rewardChip);
		}
	}
}
