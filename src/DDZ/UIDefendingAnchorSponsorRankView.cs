/*
 * Shows the current sponsorship ranking for one anchor. The first three entries fill fixed podium
 * slots with avatar, name and amount, and any further entries go to a scrolling
 * DefendingAnchorRankList. The data comes from DefendingAnchorMgr, keyed by the anchorId in the
 * view data passed to InitViewByData. That view data is kept in _CustomData so the view can
 * rebuild itself when the rank-update event fires. The close button plays a click sound and asks
 * the UI manager to close this window.
 */
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIDefendingAnchorSponsorRankView : UIAniBaseView
    {
		protected Button closeButton;
		/// <summary>
		/// Indexes 0, 1 and 2 map to the One, Two and Three podium children bound in initView.
		/// </summary>
		protected URLRawImage[] images = new URLRawImage[3];
		protected Text[] names = new Text[3];
		protected Text[] coins = new Text[3];
		protected GameObject[] coinImage = new GameObject[3];
		DefendingAnchorRankList _rankScroller;
		DefendingAnchorRankItem _itemPrefab;

		public override void InitViewByData(UIBaseViewData viewData)
		{
			base.InitViewByData(viewData);
			var viewData1 = (UIDefendingAnchorSponsorRanViewData)viewData;
			// Stored so that RefresRank can reload later with the same anchorId.
			_CustomData = viewData1;
			RefrushView((UIDefendingAnchorSponsorRanViewData)_CustomData);
		}

		public override void initView()
		{
			base.initView();
			images[0] = transform.Find("DefendingAnchorSponsorRankOne/headImage").GetComponent<URLRawImage>();
			names[0] = transform.Find("DefendingAnchorSponsorRankOne/name").GetComponent<Text>();
			coins[0] = transform.Find("DefendingAnchorSponsorRankOne/Text").GetComponent<Text>();
			coinImage[0] = transform.Find("DefendingAnchorSponsorRankOne/coin").gameObject;

			images[1] = transform.Find("DefendingAnchorSponsorRankTwo/headImage").GetComponent<URLRawImage>();
			names[1] = transform.Find("DefendingAnchorSponsorRankTwo/name").GetComponent<Text>();
			coins[1] = transform.Find("DefendingAnchorSponsorRankTwo/Text").GetComponent<Text>();
			coinImage[1] = transform.Find("DefendingAnchorSponsorRankTwo/coin").gameObject;

			images[2] = transform.Find("DefendingAnchorSponsorRankThree/headImage").GetComponent<URLRawImage>();
			names[2] = transform.Find("DefendingAnchorSponsorRankThree/name").GetComponent<Text>();
			coins[2] = transform.Find("DefendingAnchorSponsorRankThree/Text").GetComponent<Text>();
			coinImage[2] = transform.Find("DefendingAnchorSponsorRankThree/coin").gameObject;

			closeButton = transform.Find("close").GetComponent<Button>();
			closeButton.onClick.RemoveAllListeners();
			closeButton.onClick.AddListener(CloseButtonCal);
			_rankScroller = transform.Find("ScrollView").gameObject.TryAddComponent<DefendingAnchorRankList>();
			_itemPrefab = transform.Find("DefendingAnchorSponsorItem").gameObject.TryAddComponent<DefendingAnchorRankItem>();
			// Rows here are 30 units tall, with 30 units of top padding.
			_rankScroller.InitUI(_itemPrefab, 30, 30);
		}

		public override void OnAddListener()
		{
			base.OnAddListener();
			// Paired with the Unregister in OnRemoveListener, so the handler stops once listeners
			// are removed.
			EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, RefresRank);
		}

		public override void OnRemoveListener()
		{
			base.OnRemoveListener();
			EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, RefresRank);
		}

		public void RefresRank(int type)
		{
            // Only an event argument of 3 triggers a refresh; any other value is ignored.
            if (type == 3)
            {
				RefrushView((UIDefendingAnchorSponsorRanViewData)_CustomData);
			}
		}

		public void RefrushView(UIDefendingAnchorSponsorRanViewData viewData)
		{
			// The same list feeds both parts. For example, 5 entries put entries 0 to 2 on the
			// podium and entries 3 and 4 in the scroller.
			var data = Singleton<DefendingAnchorMgr>.Instance.GetRankData(viewData.anchorId, DefendingAnchorRankType.CurSponsorship);
			SetTopThreeShow(data);
			SetOtherList(data);
		}

		void CloseButtonCal()
		{
				SoundMgr.Instance.PlayVoice("btn_click_negative", null);
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
		}

		public void SetTopThreeShow(List<DefendingAnchorRankIemViewData> listData)
		{
			for (int i = 0; i < images.Length; i++)
			{
				// Slots without an entry are blanked: no avatar URL, empty texts and a hidden coin
				// icon. For example, 2 entries leave slot 2 blank.
				if (listData!=null&&listData.Count>i)
				{
					var item = listData[i];
					images[i].ImgUrl = item.avatarStr;
					names[i].text = item.seccondStr;
					coins[i].text = item.thirdStr;
					coinImage[i].SetActiveEx(true);
				}
				else
				{
					images[i].ImgUrl = null;
					names[i].text = "";
					coins[i].text = "";
					coinImage[i].SetActiveEx(false);
				}
			}
		}

		
		public void SetOtherList(List<DefendingAnchorRankIemViewData> listData)
		{
			if (listData!=null&&listData.Count>3)
			{
				// GetRange copies the entries from index 3 onward into a new list. For example,
				// Count 7 gives GetRange(3, 4).
				List<DefendingAnchorRankIemViewData> otherList = listData.GetRange(3,listData.Count-3);
				_rankScroller.ResetData(otherList);
			}
			else
			{
				// This empties the stored list and reloads it, so rows already shown are removed.
				_rankScroller.ClearData();
				_rankScroller.ResetData(new List<DefendingAnchorRankIemViewData>());
			}
		}

		
	}


    public class UIDefendingAnchorSponsorRanViewData : UIBaseViewData
    {
		public int anchorId;
		/// <summary>
		/// Only anchorId is reset, since it is the only field this type adds.
		/// </summary>
		public override void ClearData()
        {
			anchorId = 0;
        }
    }
}
