/*
 * Shows the season number and settlement time in a title-list header cell. Each time the cell is
 * enabled, a coroutine waits one frame and fills the labels if GameConfig.UserTitleInfo is already
 * set. It then subscribes to the season-refresh event. OnDisable unsubscribes, so refreshes reach
 * the cell only while it is active.
 */
using System.Collections;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
	public class RewardTitleItemView : EnhancedScrollerCellView
	{
		private void OnAddListener()
		{
			EventCenter.Instance.Register(UIEventType.UI_TITLE_REFRESH_SEASON_TITLE, SetSeasonData);
		}
		private void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_TITLE_REFRESH_SEASON_TITLE, SetSeasonData);
		}
		
		private void OnEnable()
		{
			StartCoroutine(OnEnableIE());
		}

		private IEnumerator OnEnableIE()
		{
			yield return null;
			if(GameConfig.UserTitleInfo != null)
			{
				SetSeasonData();
			}
			OnAddListener();
		}

		private void OnDisable()
		{
			OnRemoveListener();
		}

		private void SetSeasonData()
		{
			transform.Find("top/seasonBg/seasonEndTime").GetComponent<Text>().text = string.Format("本赛季结算时间：{0}",
				Singleton<UserTitleMgr>.Instance.userTitleBaseInfo.seasonEndTime);
			transform.Find("top/seasonBg/seasonNum").GetComponent<Text>().text = string.Format("第{0}赛季",
				GameConfig.UserTitleInfo.result.seasonIndex);
		}
		


	}
}
