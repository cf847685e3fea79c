/*
 * Cell view for one row of the decoration store scroller. Each direct child of the cell is a slot
 * with a DecorationInGameItem view. Each slot is filled from one entry of the row's list, or
 * hidden when the row has fewer entries than slots.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
namespace DDZ.UI
{
    public class UIStoreDecorationListItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// Parallel lists: itemList[i] and productItemViewList[i] always refer to the same child
        /// slot.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();
        private List<DecorationInGameItem> productItemViewList = new List<DecorationInGameItem>();
        private int curDataIndex;

        //初始化所有成员
        public void InitData()
        {
            // Cleared first so that repeated calls rebuild the lists from the current children
            // instead of appending duplicates.
            itemList.Clear();
            productItemViewList.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                itemList.Add(transform.GetChild(i).gameObject);
                productItemViewList.Add(transform.GetChild(i).gameObject.TryAddComponent<DecorationInGameItem>());
                // Awake is called by hand so each view is set up before SetDate fills it.
                productItemViewList[i].Awake();
            }
        }

        public void SetDate(int dataIndex, List<DecorationShowItem> item)
        {
            InitData();
            curDataIndex = dataIndex;
            // Example: with four slots and a row of three items, slots 0 to 2 are shown and
            // filled, and slot 3 is hidden.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetActive(false);
                if (i < item.Count)
                {
                    itemList[i].SetActive(true);
                    productItemViewList[i].SetDate(item[i]);
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }
        }

        public override void RefreshCellView()
        {
            // Reads the row straight from StoreMgr and reuses the slot lists from the last
            // InitData call without rebuilding them.
            var result = StoreMgr.Instance.decoration_showInfo[dataIndex];
            curDataIndex = dataIndex;
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetActive(false);
                if (i < result.Count)
                {
                    itemList[i].SetActive(true);
                    productItemViewList[i].SetDate(result[i]);
                    
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }
        }
    }
}
