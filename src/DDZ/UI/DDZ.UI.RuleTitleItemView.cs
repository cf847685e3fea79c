/*
 * Fills the season header of the rule list. The background URL image takes the season picture from
 * GameConfig.UserTitleInfo, and its child Text shows the settlement time from UserTitleMgr.
 */
using System.Collections;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class RuleTitleItemView : EnhancedScrollerCellView
	{
		URLRawImage info_season_bg;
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
		}

		private IEnumerator OnEnableIE()
		{
			yield return null;
			info_season_bg = transform.Find("top/seasonBg").GetComponent<URLRawImage>();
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


		/// <summary>
		/// Needs info_season_bg, which only OnEnableIE assigns, and a non-null
		/// GameConfig.UserTitleInfo. The refresh event is registered only after that first fill.
		/// </summary>
		private void SetSeasonData()
		{
			var picUrl = GameConfig.UserTitleInfo.result.seasonPic;
			info_season_bg.ImgUrl = picUrl;
			info_season_bg.gameObject.GetComponentInChildren<Text>().text = string.Format("本赛季结算时间：{0}",Singleton<UserTitleMgr>.Instance.userTitleBaseInfo.seasonEndTime);
		}
	}
}
