/*
 * Rank page with tab buttons, the player's own row and a recycled scroll list. Awake finds the
 * nodes, maps each child of buttonList by index and makes this object the EnhancedScroller's
 * delegate. OnEnable wires the tabs and selects type 1 without a request. Each later tab change
 * sends a rank request through UIBulletinActivityMgr. InitActInfo takes the reply, fills the
 * own-rank row for the rank type, and reloads the scroller, which then calls GetNumberOfCells,
 * GetCellViewSize and GetCellView to build rows from the hidden template.
 */
using System;
using System.Collections.Generic;
using Coffee.UIEffects;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class UIDefending_Anchor_RankView : UnityEngine.MonoBehaviour, IEnhancedScrollerDelegate
	{
		public UnityEngine.Transform m_buttonList;

		public UnityEngine.Transform m_myRank;

		public UnityEngine.Transform m_list;

		public UnityEngine.Transform m_common;

		public URLRawImage m_head;

		public UnityEngine.UI.Text m_name;

		public UnityEngine.Transform m_node1;

		public UnityEngine.Transform m_rank1;

		public UnityEngine.Transform m_rank2;

		public UnityEngine.Transform m_rank3;

		public UnityEngine.UI.Text m_rankTex;

		public UnityEngine.UI.Text m_value1;

		public UnityEngine.Transform m_node2;

		public UnityEngine.UI.Text m_value2;

		public UnityEngine.Transform m_node3;

		public UnityEngine.UI.Text m_value3;

		public UnityEngine.Transform m_node4;

		public UnityEngine.Transform m_nullNode;

		public UnityEngine.UI.Text m_nullNodeTex;

		private Defending_Anchor_RankResult _rankResult;

		private List<Defending_Anchor_RankInfo> rankList;

		private Defending_Anchor_RankInfo myRankInfo;

		private UnityEngine.Transform itemNode;

		private EnhancedScrollerCellView itemScrollerCellView;

		private int listCount;

		public int curRankType;

		private EnhancedScroller scrollList;

		public EnhancedScrollerCellView enCellViewComponent1;

		public Dictionary<int, UISoundButton> btnDict = new Dictionary<int, UISoundButton>();

		private void Awake()
		{
			this.m_buttonList = base.transform.Find("buttonList");
			this.m_myRank = base.transform.Find("myRank");
			this.m_list = base.transform.Find("list");
			this.m_common = base.transform.Find("myRank/common");
			this.m_head = base.transform.Find("myRank/common/head").GetComponent<URLRawImage>();
			this.m_name = base.transform.Find("myRank/common/name").GetComponent<UnityEngine.UI.Text>();
			this.m_node1 = base.transform.Find("myRank/node1");
			this.m_rank1 = base.transform.Find("myRank/node1/rank1");
			this.m_rank2 = base.transform.Find("myRank/node1/rank2");
			this.m_rank3 = base.transform.Find("myRank/node1/rank3");
			this.m_rankTex = base.transform.Find("myRank/node1/rankTex").GetComponent<Text>();
			this.m_value1 = base.transform.Find("myRank/node1/value1").GetComponent<Text>();
			this.m_node2 = base.transform.Find("myRank/node2");
			this.m_value2 = base.transform.Find("myRank/node2/value2").GetComponent<Text>();
			this.m_node3 = base.transform.Find("myRank/node3");
			this.m_value3 = base.transform.Find("myRank/node3/value3").GetComponent<Text>();
			this.m_node4 = base.transform.Find("myRank/node4");
			this.m_nullNode = base.transform.Find("nullNode");
			this.m_nullNodeTex = base.transform.Find("nullNode/nullNodeTex").GetComponent<UnityEngine.UI.Text>();
			for (int i = 0; i < this.m_buttonList.childCount; i++)
			{
				if (!this.btnDict.ContainsKey(i))
				{
					// The key is the child index, and TopItemOnClick treats key + 1 as the rank
					// type, so child 0 selects type 1.
					this.btnDict.Add(i, this.m_buttonList.transform.GetChild(i).GetComponent<UISoundButton>());
				}
			}
			this.itemNode = base.transform.Find("ItemNode");
			this.scrollList = base.transform.Find("list").GetComponent<EnhancedScroller>();
			this.itemScrollerCellView = this.itemNode.GetComponent<EnhancedScrollerCellView>();
			// The template stays hidden; GetCellView obtains copies of it through the scroller and
			// activates them.
			this.itemNode.gameObject.SetActiveEx(false);
			this.scrollList.Delegate = this;
		}

		private void OnEnable()
		{
			this.RegisterBtnClickEvent();
			// This sets curRankType to 1 without a request, so a later tap on the first tab sends
			// nothing until another tab has been chosen.
			this.TopItemOnClick(1, false);
		}

		private void OnDisable()
		{
			this.RemoveBtnClickEvent();
		}

		private void RegisterBtnClickEvent()
		{
			using (Dictionary<int, UISoundButton>.Enumerator enumerator = this.btnDict.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, UISoundButton> item = enumerator.Current;
					// The item variable is declared inside the loop body, so each closure keeps
					// its own key.
					item.Value.AddListener(delegate
					{
						this.TopItemOnClick(item.Key + 1, true);
					}, true, true);
				}
			}
		}

		private void RemoveBtnClickEvent()
		{
			foreach (KeyValuePair<int, UISoundButton> item in this.btnDict)
			{
				// OnDisable strips every tab listener so the next OnEnable does not stack a second
				// handler.
				item.Value.RemoveAllListeners();
			}
		}

		public void InitActInfo(object msg)
		{
			this._rankResult = (msg as Defending_Anchor_RankResult);
			this.rankList = this._rankResult.rankList;
			this.listCount = this.rankList.Count;
			// The own-rank row is whatever entry matches the current user id; null when the player
			// is not on the list.
			this.myRankInfo = this.rankList.Find((Defending_Anchor_RankInfo x) => x.user_id == UserData.Instance.userId);
			this.m_myRank.gameObject.SetActiveEx(true);
			this.m_common.gameObject.SetActiveEx(true);
			if (this._rankResult.rankType == 4 || this._rankResult.rankType == 5)
			{
				// Types 4 and 5 shift the avatar and name block to x = -290; all others use -180.
				this.m_common.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(-290f, 0f);
			}
			else
			{
				this.m_common.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(-180f, 0f);
			}
			if (this.myRankInfo != null)
			{
				this.m_head.ImgUrl = this.myRankInfo.avatar;
				this.m_name.text = this.myRankInfo.nickname;
				// Types 1 to 3 use node1, which shows medal icons for ranks 1 to 3 and the number
				// above that, plus the score. Type 4 uses node2 with the user id, and type 5 uses
				// node3 with the score.
				this.m_node1.gameObject.SetActiveEx(this._rankResult.rankType == 1 || this._rankResult.rankType == 2 || this._rankResult.rankType == 3);
				this.m_node2.gameObject.SetActiveEx(this._rankResult.rankType == 4);
				this.m_node3.gameObject.SetActiveEx(this._rankResult.rankType == 5);
				this.m_node4.gameObject.SetActiveEx(false);
				if (this._rankResult.rankType == 1 || this._rankResult.rankType == 2 || this._rankResult.rankType == 3)
				{
					this.m_rank1.gameObject.SetActiveEx(this.myRankInfo.rank == 1);
					this.m_rank2.gameObject.SetActiveEx(this.myRankInfo.rank == 2);
					this.m_rank3.gameObject.SetActiveEx(this.myRankInfo.rank == 3);
					this.m_rankTex.gameObject.SetActiveEx(this.myRankInfo.rank > 3);
					this.m_rankTex.text = this.myRankInfo.rank.ToString();
					this.m_value1.text = GameCommon.ConvertLongNum2DisplayStr(this.myRankInfo.score);
				}
				else if (this._rankResult.rankType == 4)
				{
					this.m_value2.text = this.myRankInfo.user_id.ToString();
				}
				else if (this._rankResult.rankType == 5)
				{
					this.m_value3.text = GameCommon.ConvertLongNum2DisplayStr(this.myRankInfo.score);
				}
			}
			if (this.myRankInfo == null)
			{
				if (this._rankResult.rankType == 4 || this._rankResult.rankType == 5)
				{
					// For types 4 and 5 the text1 label is hidden, so the text assigned to it
					// below is not visible there.
					this.m_nullNodeTex.text = "快去争夺奖励吧~";
					this.m_node4.Find("text1").gameObject.SetActiveEx(false);
				}
				else
				{
					this.m_nullNodeTex.text = "快去争夺前十名吧~";
					this.m_node4.Find("text1").gameObject.SetActiveEx(true);
				}
				this.m_node1.gameObject.SetActiveEx(false);
				this.m_node2.gameObject.SetActiveEx(false);
				this.m_node3.gameObject.SetActiveEx(false);
				this.m_node4.gameObject.SetActiveEx(true);
				// Text1 shows a dash placeholder when the list is empty and the unranked text
				// otherwise; the head and name come from UserData.
				this.m_node4.Find("text1").GetComponent<Text>().text = ((this.listCount <= 0) ? "— —" : "未上榜");
				this.m_head.ImgUrl = UserData.Instance.purl;
				this.m_name.text = UserData.Instance.userName;
			}
			// An empty list shows the empty node and hides the scroller, and no reload is done.
			this.m_nullNode.gameObject.SetActiveEx(this.listCount <= 0);
			this.m_list.gameObject.SetActiveEx(this.listCount > 0);
			if (this.listCount > 0)
			{
				this.RefreshList();
			}
		}

		public void RefreshList()
		{
			// Clears existing cells, then reloads from the start of the list.
			this.scrollList.ClearAll();
			this.scrollList.ReloadData(0f);
		}

		public void TopItemOnClick(int rankType, bool isSendMgr = true)
		{
			foreach (KeyValuePair<int, UISoundButton> item in this.btnDict)
			{
				item.Value.transform.Find("selected").gameObject.SetActiveEx(item.Key + 1 == rankType);
				item.Value.transform.Find("unselected").gameObject.SetActiveEx(item.Key + 1 != rankType);
			}
			// A request is sent only when the type really changes and isSendMgr is true; the
			// highlight updates either way.
			if (this.curRankType != rankType)
			{
				this.curRankType = rankType;
				if (isSendMgr)
				{
					Singleton<UIBulletinActivityMgr>.Instance.SendMsgDefending_Anchor_Rank(rankType);
				}
			}
		}

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			return this.listCount;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			// Every row is a fixed 93 units tall.
			return 93f;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			// The scroller reuses or creates a copy of the template; it is filled with row
			// dataIndex and the current rank type.
			Defending_Anchor_RankItem defending_Anchor_RankItem = scroller.GetCellView(this.itemScrollerCellView) as Defending_Anchor_RankItem;
			defending_Anchor_RankItem.transform.name = string.Format("cellView_{0}", dataIndex);
			defending_Anchor_RankItem.SetDate(this.rankList[dataIndex], dataIndex, this.curRankType);
			defending_Anchor_RankItem.gameObject.SetActiveEx(true);
			return defending_Anchor_RankItem;
		}
	}
}
