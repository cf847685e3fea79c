/*
 * Feeds the task list into an EnhancedScroller as its delegate. Awake takes the sibling named
 * shopItem as the cell template and the scroller on this object. ReloadData copies the given list,
 * the scroller asks for the count, sizes and cells, and each cell gets its row through SetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class pre_shopListComponent : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        List<DailyTaskItem> shopList = new List<DailyTaskItem>();

        pre_shopItem itemNode;

        EnhancedScroller scroller;

        void Awake()
        {
            // The template is looked up by name under the parent, so renaming or moving shopItem
            // makes Awake fail on a null result.
            this.itemNode = GameObjectEx.TryAddComponent<pre_shopItem>(transform.parent.Find("shopItem").gameObject);
            this.itemNode.cellIdentifier = "";
            this.scroller = this.GetComponent<EnhancedScroller>();
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cellView = scroller.GetCellView(itemNode) as pre_shopItem;
            // The cell is activated before SetData fills it.
            GameObjectEx.SetActiveEx(cellView.gameObject, true);
            cellView.SetData(shopList[dataIndex]);
            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed height of 120.
            return 120;
        }

        /// <summary>
        /// 返回数据列表大小
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return shopList.Count;
        }

        public void ReloadData(List<DailyTaskItem> list)
        {
            // Copies into its own list, so later changes to the caller's list do not change the
            // rows; a null list yields no rows.
            shopList.Clear();
            if (list != null)
            {
                shopList.AddRange(list);
            }
            // The first call only attaches this component as the delegate; later calls ask the
            // scroller to reload.
            if (scroller.Delegate == null)
            {
                scroller.Delegate = this;
            }
            else
            {
                scroller.ReloadData();
            }
        }

        public void AddData(List<DailyTaskItem> list)
        {
            // Appends to the rows already held; once attached, the scroller is told to add data
            // instead of reloading.
            shopList.AddRange(list);
            if (scroller.Delegate == null)
            {
                scroller.Delegate = this;
            }
            else
            {
                this.scroller.AddData();
            }
        }
    }
}
