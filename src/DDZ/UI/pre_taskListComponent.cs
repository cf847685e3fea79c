/*
 * Supplies a list of DailyTaskItem rows to the EnhancedScroller on the same object. A sibling
 * object named "taskItem" serves as the cell template, and every row is 120 units high. Callers
 * push data through ReloadData, which replaces the list, or AddData, which appends to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.EnhancedUI;


namespace DDZ.UI{
    public class pre_taskListComponent : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        private pre_taskItem itemNode;

        private List<DailyTaskItem> taskList = new List<DailyTaskItem>();

        private EnhancedScroller scroller;


        void Awake()
        {
            // TryAddComponent makes sure the template carries a pre_taskItem; GetCellView passes
            // that object to the scroller as the template for every row.
            itemNode = gameObject.transform.parent.Find("taskItem").gameObject.TryAddComponent<pre_taskItem>();
            itemNode.cellIdentifier = "";
            scroller = this.GetComponent<EnhancedScroller>();
            
        }

        #region EnhancedScroller Handlers

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller may hand back a reused cell, so SetData runs for every request to
            // overwrite the previous row's content.
            pre_taskItem rowItem = scroller.GetCellView(itemNode) as pre_taskItem;
            rowItem.gameObject.SetActiveEx(true);
            rowItem.SetData(taskList[dataIndex]);
            return rowItem;
        }


        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 120.0f;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return taskList.Count;
        }
        public void ReloadData(List<DailyTaskItem> list)
        {
            taskList.Clear();
            taskList.AddRange(list);
            // The first call only assigns the delegate; later calls ask the scroller to reload.
            // AddRange copies the items, so later changes to the caller's list do not reach
            // taskList.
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
            taskList.AddRange(list);
            if (scroller.Delegate == null)
            {
                scroller.Delegate = this;
            }
            else
            {
                scroller.AddData();
            }
        }


        #endregion
    }
}
