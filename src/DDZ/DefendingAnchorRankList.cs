/*
 * Feeds an EnhancedScroller as its delegate. ResetData swaps in a list of row data and reloads;
 * the scroller then asks for a count, a fixed row height and one cell per index, and each cell is
 * a recycled DefendingAnchorRankItem filled through SetData. InitUI must run first, since it finds
 * the scroller, sets its top padding and registers this object as the delegate.
 */
using System;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ
{
	/// <summary>
	/// 防守锚榜单
	/// </summary>
	public class DefendingAnchorRankList : DDZMonoBehaviour,IEnhancedScrollerDelegate
	{
		EnhancedScroller _scroller;
		RectTransform _scrollerRectTransform;
		DefendingAnchorRankItem _prefab;

		/// <summary>
		/// Default height only; InitUI replaces it with the caller's value, and every row uses this
		/// same height.
		/// </summary>
		private int CELL_HEIGHT = 65;

		bool _isInit;
		public void InitUI(DefendingAnchorRankItem prefab, int cellheigt, int topPadding)
		{
			if (_isInit)
			{
				return;
			}
			CELL_HEIGHT = cellheigt;
			_scroller = this.transform.GetComponent<EnhancedScroller>();
			_scrollerRectTransform = _scroller.GetComponent<RectTransform>();
			_scroller.padding.top = topPadding;
			_prefab = prefab;
			_scroller.Delegate = this;
			_isInit = true;
		}

		/// <summary>
		/// Keeps the current width and changes only the height.
		/// </summary>
		public void ResetViewSize(float heigth=454.3f)
		{
			_scrollerRectTransform.sizeDelta =
				new Vector2(_scrollerRectTransform.sizeDelta.x, heigth);
		}

		List<DefendingAnchorRankIemViewData> _itemDatas = new List<DefendingAnchorRankIemViewData>();
		public void ResetData(List<DefendingAnchorRankIemViewData> datas)
		{
			// The caller's list is kept by reference, so a later ClearData empties that same list
			// object.
			_itemDatas = datas;
			_scroller.ReloadData();
		}
		
		public void ClearData()
		{
			if (_itemDatas!=null&&_itemDatas.Count>0)
			{
				_itemDatas.Clear();
			}
		}

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			if (_itemDatas==null)
			{
				return 0;
			}
			return _itemDatas.Count;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			return CELL_HEIGHT;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			DefendingAnchorRankItem cellView = scroller.GetCellView(_prefab) as DefendingAnchorRankItem;

			cellView.name = "Cell " + dataIndex.ToString();

			try
			{
				// A dataIndex past the end logs an error and returns the cell without new data,
				// and a null entry leaves the cell as it was.
				if (_itemDatas!=null)
				{
					if (_itemDatas.Count>dataIndex)
					{
						var showData = _itemDatas[dataIndex];
						if (showData!=null)
						{
							cellView.gameObject.SetActiveEx(true);
							cellView.SetData(showData);
						}
					}
					else
					{
						QDebug.LogError("GetCellView cellIndex= "+cellIndex.ToString());
					}
				}
				else
				{
					cellView.gameObject.SetActiveEx(false);
				}

			}
			catch (Exception)
			{
				QDebug.LogError("GetCellView cellIndex= "+cellIndex.ToString());
			}
			

			return cellView;
		}
	}

	public class DefendingAnchorRankIemViewData
	{
		public string firstStr;

		public string seccondStr;

		public string thirdStr;
		public string avatarStr;

		public bool isSelf;
	}
}
