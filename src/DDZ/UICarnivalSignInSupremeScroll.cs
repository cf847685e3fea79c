/*
 * Acts as the EnhancedScroller delegate for the supreme sign-in list, with supremeTasks as the
 * data. It supplies the cell count, a fixed height taken from the template cell, and refreshes
 * each cell with its data index. Init opens the list at the first task in state 1 or 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ
{
    /// <summary>
    /// 狂欢签到滚动至尊
    /// </summary>
    public class UICarnivalSignInSupremeScroll : MonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// item
        /// </summary>
        private UICarnivalSignInSupremeItem _cellView;
        /// <summary>
        /// 滚动容器
        /// </summary>
        private EnhancedScroller _scroll;
        
        public void Init()
        {
            _cellView = transform.Find("signin_supreme_item").GetComponent<UICarnivalSignInSupremeItem>();
            _scroll = transform.GetComponent<EnhancedScroller>();
            _scroll.Delegate = this;
            // Float division into a scroll fraction: index 2 of 8 supreme tasks gives 0.25. With
            // no tasks the result is NaN.
            float targetIndex = GetTargetIndex() / GetMaxCount();
            _scroll.ReloadData(targetIndex);
        }

        /// <summary>
        /// 获取目标索引
        /// </summary>
        private float GetTargetIndex()
        {
            List<SignInTask> myTasks = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.supremeTasks;
            for (int i = 0; i < myTasks.Count; i++)
            {
                // Skips states 0 and 3 of this list, so the scroll targets the first unclaimed or
                // claimable task, or the top if there is none.
                if (myTasks[i].state == 1 || myTasks[i].state == 2)
                {
                    return i;
                }
            }
            return 0;
        }
        
        /// <summary>
        /// 获取最大数量
        /// </summary>
        private int GetMaxCount()
        {
            return MonoSingleton<CarnivalMgr>.Instance.SignInInfo.supremeTasks.Count;
        }
        
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return GetMaxCount();
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell uses the height of the template's RectTransform, so all rows are equal.
            return (_cellView.transform as RectTransform).sizeDelta.y;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            UICarnivalSignInSupremeItem view = scroller.GetCellView(_cellView) as UICarnivalSignInSupremeItem;
            view.RefreshUI(dataIndex);
            return view;
        }
    }
}
