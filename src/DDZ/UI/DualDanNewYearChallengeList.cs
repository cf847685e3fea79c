/*
 * Feeds the task list of DualDanTaskMgr into an EnhancedScroller, one cell per task. Each cell is
 * created from a template item found next to this object and sized to the template's width.
 */
using System;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DualDanNewYearChallengeList : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        private DualDanNewYearChallengeItem      itemNode;
        private EnhancedScroller                  scroller;

        private void Awake()
        {
            // The template is looked up by name on the parent, so it must be a sibling named
            // itemNode.
            itemNode = transform.parent.Find("itemNode").GetComponent<DualDanNewYearChallengeItem>();
            scroller = GetComponent<EnhancedScroller>();
        }

        public void ReloadData()
        {
            // The first call only installs this object as the delegate. Every later call asks the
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
        
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            DualDanNewYearChallengeItem _itemNode = scroller.GetCellView(itemNode) as DualDanNewYearChallengeItem;
            // The cell is activated explicitly, so the template itself can stay hidden in the
            // hierarchy.
            _itemNode.gameObject.SetActiveEx(true);
            _itemNode.UpdateInfo(Singleton<DualDanTaskMgr>.Instance.tasks[dataIndex]);
            return _itemNode;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every index returns the template's width, so all cells share one size.
            return (itemNode.transform as RectTransform).sizeDelta.x;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Singleton<DualDanTaskMgr>.Instance.tasks.Count;
        }
    }
}
