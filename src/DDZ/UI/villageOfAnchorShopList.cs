/*
 * Draws one shop row of up to three products, one child object per product, each driven by a
 * VillageOfAnchorShopItem. SetDate rebuilds the child lists and fills them. RefreshCellView
 * redraws the row from shopShowData by the cell's dataIndex and uses the lists built by an earlier
 * SetDate.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// 【超市item】界面的data的单个cellItem的对象
    ///  
    /// </summary>
    public class VillageOfAnchorShopList : EnhancedScrollerCellView
    {
        List<GameObject> itemList = new List<GameObject>();
        List<VillageOfAnchorShopItem> itemViewList = new List<VillageOfAnchorShopItem>();
        int curDataIndex;
        public void InitData()
        {
            itemList.Clear();
            itemViewList.Clear();
            // Both lists are cleared first, so index i in each refers to the same child. Awake is
            // called directly so each item finds its widgets before SetDate uses them.
            for (var i = 0; i < transform.childCount; i++)
            {
                itemList.Add(transform.GetChild(i).gameObject);
                itemViewList.Add(transform.GetChild(i).gameObject.TryAddComponent<VillageOfAnchorShopItem>());
                itemViewList[i].Awake();
            }
        }

        public void SetDate(int dataIndex, List<VillageOfAnchorShopInfo> item)
        {
            InitData();
            curDataIndex = dataIndex;
            for (var i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetActive(false);
                // Children past the row's product count stay hidden; for example, a last row of 1
                // shows only the first child.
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
            // dataIndex is the base cell view's index into shopShowData; products are passed to
            // UpdateView here rather than SetDate.
            var item = Singleton<VillageOfAnchorMgr>.Instance.shopShowData[dataIndex];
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
