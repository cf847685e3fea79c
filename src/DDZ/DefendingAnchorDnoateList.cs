/*
 * Serves an EnhancedScroller as its data delegate and shows a list of long amounts as formatted
 * coin strings. InitUI must run first: it caches the scroller and its RectTransform, the cell
 * prefab and a click callback, and registers this object as the delegate. ResetData supplies the
 * list, and the scroller then calls GetNumberOfCells, GetCellViewSize and GetCellView to draw
 * cells. A cell click reaches the stored callback through ClickItemIndex. The selected index is a
 * static field, so every instance shares it.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DefendingAnchorDnoateList : DDZMonoBehaviour,IEnhancedScrollerDelegate
    {
        private EnhancedScroller _scroller;
        private RectTransform _scrollerRectTransform;
        private DefendingAnchorDonateItem _prefab;
        private bool _isInit;
        /// <summary>
        /// Static, so every instance of this list reads and writes the same selection.
        /// </summary>
        public static int _curSelectIndex = 0;
        /// <summary>
        /// The default of 65 is replaced in InitUI by its cellheigt argument, which defaults to 35.
        /// </summary>
        private int CELL_HEIGHT = 65;
        private List<long> _itemDatas = new List<long>();
        private Action<int> _clickItemIndex;

        public void InitUI(DefendingAnchorDonateItem prefab, Action<int> cal,int cellheigt = 35)
        {
            // Only the first call has an effect; later calls cannot change the prefab, callback or
            // cell height.
            if (_isInit) return;
            CELL_HEIGHT = cellheigt;
            _scroller = transform.GetComponent<EnhancedScroller>();
            _scrollerRectTransform = _scroller.GetComponent<RectTransform>();
            _prefab = prefab;
            _scroller.Delegate = this;
            _clickItemIndex = cal;
            _isInit = true;
        }

        public void ResetViewSize(float heigth = 35)
        {
            // Only the height changes, which sets how much of the list is visible at once.
            _scrollerRectTransform.sizeDelta = new Vector2(_scrollerRectTransform.sizeDelta.x, heigth);
        }

        public void ResetData(List<long> itemDatas)
        {
            if (itemDatas != null)
            {
                // Stores the caller's list reference, not a copy. A null argument keeps the
                // previous list.
                _itemDatas = itemDatas;
            }
        }
        public void SetSelet(int selectIndex)
        {
            _curSelectIndex = selectIndex;
        }

        public void ResetSelet(int selectIndex)
        {
            // Unlike SetSelet, this redraws the visible cells so they pick up the new selection.
            _curSelectIndex = selectIndex;
            _scroller.RefreshActiveCellViews();
        }

        public void ClearData()
        {
            // Clears the stored list itself, which is the same list object the caller handed to
            // ResetData.
            if(_itemDatas!=null && _itemDatas.Count > 0)
            {
                _itemDatas.Clear();
            }
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (_itemDatas == null)
                return 0;
            return _itemDatas.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell uses the same height, whatever its data.
            return CELL_HEIGHT;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller may hand back a recycled cell, so SetData must fully overwrite its
            // previous content.
            DefendingAnchorDonateItem cellView = scroller.GetCellView(_prefab) as DefendingAnchorDonateItem;
            cellView.name = "Cell " + dataIndex.ToString();
            try
            {
                if (_itemDatas != null)
                {
                    // An index past the list end is logged, and the cell is returned without new
                    // data.
                    if (_itemDatas.Count > dataIndex)
                    {
                        long data = _itemDatas[dataIndex];
                        GameObjectEx.SetActiveEx(cellView.gameObject, true);
                        string coinDisplayStr = GameCommon.ConvertLongNum2DisplayStr(data);
                        // ClickItemIndex is passed rather than the raw callback, so a null
                        // callback is checked when a cell is clicked.
                        cellView.SetData(dataIndex, coinDisplayStr, ClickItemIndex);
                    }
                    else
                    {
                        QDebug.LogError("GetCellView cellIndex= " + cellIndex);
                    }
                }
                else
                {
                    GameObjectEx.SetActiveEx(cellView.gameObject, false);
                }
            }
            catch (System.Exception)
            {
                // Any exception while filling the cell is logged, and the cell is still returned
                // to the scroller.
                QDebug.LogError("GetCellView cellIndex= " + cellIndex);
            }

            return cellView;
        }

        public void ClickItemIndex(int index)
        {
            // Cells may be clicked before or without InitUI providing a callback, so null is
            // checked here.
            if (_clickItemIndex != null)
            {
                _clickItemIndex(index);
            }
        }
    }
}
