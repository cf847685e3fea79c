/*
 * Draws one scroller row of ranking entries, one child object per entry, each driven by a
 * VillageOfAnchorItem component; SetCommonShowData makes rows of at most five. SetDate rebuilds
 * the child lists and fills them. RefreshCellView redraws the row from showInfoData by the cell's
 * dataIndex and relies on the lists built by an earlier SetDate.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// listItem界面的data的单个cellItem的对象
    ///  
    /// </summary>
    public class VillageOfAnchorListItem : EnhancedScrollerCellView
    { 
        List<GameObject> itemList = new List<GameObject>();
        List<VillageOfAnchorItem> itemViewList = new List<VillageOfAnchorItem>();
        int curDataIndex;
        public void InitData()
        {
            itemList.Clear();
            itemViewList.Clear();
            // Runs again on every SetDate. Both lists are cleared first, so index i in each refers
            // to the same child, and Awake is called directly to set up each item.
            for (var i = 0; i < transform.childCount; i++)
            {
                itemList.Add(transform.GetChild(i).gameObject);
                itemViewList.Add(transform.GetChild(i).gameObject.TryAddComponent<VillageOfAnchorItem>());
                itemViewList[i].Awake();
            }
        }

        public void SetDate(int dataIndex, List<VillageOfAnchorListInfo> item)
        {
            InitData();
            curDataIndex = dataIndex;
            for (var i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetActive(false);
                // Children past the row's entry count stay hidden; for example, a last row of 2
                // shows only the first two children.
                if (i < item.Count)
                {
                    itemList[i].SetActive(true);
                    itemViewList[i].SetDate(item[i]);
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }
        }

        public override void RefreshCellView()
        {
            // dataIndex is the base cell view's index into showInfoData; entries are passed to
            // UpdateView here instead of SetDate.
            var item = Singleton<VillageOfAnchorMgr>.Instance.showInfoData[dataIndex];
            curDataIndex = dataIndex;
            for (var i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetActive(false);
                if (i < item.Count)
                {
                    itemList[i].SetActive(true);
                    itemViewList[i].UpdateView(item[i]);
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }
        }

    }
}
