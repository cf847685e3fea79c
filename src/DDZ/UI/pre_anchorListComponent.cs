/*
 * Scroller delegate for the anchor list that groups anchors into rows of five. ReloadData replaces
 * the rows and AddData appends rows for a later page. The first of either call makes this
 * component the scroller's delegate; later calls reload or extend the scroller. Building a cell
 * can raise the next-page event that the anchor view answers with its next request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class pre_anchorListComponent : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        pre_anchorItem itemNode;

        EnhancedScroller scroller;

        List<List<PeakRaceAnchorItem>> anchorList;

        int _prePageCount = -1;

        private int eachCountOneLine = 5;

        void Awake()
        {
            // The cell template is the sibling object named itemNode, given a pre_anchorItem
            // component.
            itemNode = GameObjectEx.TryAddComponent<pre_anchorItem>(transform.parent.Find("itemNode").gameObject);
            itemNode.cellIdentifier = "";
            scroller = GetComponent<EnhancedScroller>();
        }

        #region ListView 代码

        // This function is called when the cell is first instantiated
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cell = scroller.GetCellView(itemNode) as pre_anchorItem;
            cell.gameObject.SetActiveEx(true);
            cell.SetData(anchorList[dataIndex]);
            // Fires when row ceil(prePageCount / 5) - 1 is built; with prePageCount 10 that is row
            // 1, the last row of a 10-entry page. The 1.0f factor makes the division floating so
            // CeilToInt rounds up.
            if (dataIndex == Mathf.CeilToInt(1.0f * _prePageCount / eachCountOneLine) - 1)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_ANCHOR_NEXTPAGE);
            }
            return cell;
        }

        // This function is called for each cell in the list view and returns the height that the cell should be
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 256;
        }

        // This function is called as soon as the scroller is loaded and returns with the total number of cells to create
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (anchorList == null)
            {
                anchorList = new List<List<PeakRaceAnchorItem>>();
            }
            return anchorList.Count;
        }
        #endregion

        #region ui 相关
        public void ReloadData(List<PeakRaceAnchorItem> list, int prePageCount, PeakRaceAnchorType anchorType = PeakRaceAnchorType.My)
        {
            if (anchorList == null)
            {
                anchorList = new List<List<PeakRaceAnchorItem>>();
            }
            anchorList.Clear();
            // Splits the list into rows of eachCountOneLine with only the last row short; e.g. 12
            // anchors give rows of 5, 5 and 2, and an empty list gives no rows.
            int cnt = Mathf.CeilToInt(1.0f * list.Count / eachCountOneLine);
            for (int i = 0; i < cnt; i++)
            {
                if (i == cnt - 1)
                {
                    anchorList.Add(list.GetRange(i * eachCountOneLine, list.Count - eachCountOneLine * i));
                }
                else
                {
                    anchorList.Add(list.GetRange(i * eachCountOneLine, eachCountOneLine));
                }
            }
            _prePageCount = prePageCount;

            // On the first load this component becomes the delegate and returns without calling
            // ReloadData; later loads ask the scroller to rebuild from anchorList.
            if(scroller.Delegate == null)
            {
                scroller.Delegate = this;
                return;
            }
            scroller.ReloadData();
        }

        public void AddData(List<PeakRaceAnchorItem> list, int prePageCount)
        {
            // Same row split as ReloadData, but the rows go after the existing ones.
            int cnt = Mathf.CeilToInt(1.0f * list.Count / eachCountOneLine);
            for (int i = 0; i < cnt; i++)
            {
                if (i == cnt - 1)
                {
                    anchorList.Add(list.GetRange(i * eachCountOneLine, list.Count - eachCountOneLine * i));
                }
                else
                {
                    anchorList.Add(list.GetRange(i * eachCountOneLine, eachCountOneLine));
                }
            }
            _prePageCount = prePageCount;
            if(scroller.Delegate == null)
            {
                scroller.Delegate = this;
                return;
            }    
            scroller.AddData();
        }

        #endregion
    }
}
