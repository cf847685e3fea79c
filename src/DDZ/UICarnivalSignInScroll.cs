/*
 * Acts as the EnhancedScroller delegate for the regular sign-in list. The cell count is the length
 * of signinTasks, every cell takes the template's height, and each cell handed out is refreshed
 * with its data index. Init needs SignInInfo already loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ
{
    /// <summary>
    /// 狂欢签到滚动
    /// </summary>
    public class UICarnivalSignInScroll : MonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// item
        /// </summary>
        private UICarnivalSignInItem _cellView;
        /// <summary>
        /// 滚动容器
        /// </summary>
        private EnhancedScroller _scroll;

        public void Init()
        {
            _cellView = transform.Find("signin_item").GetComponent<UICarnivalSignInItem>();
            _scroll = transform.GetComponent<EnhancedScroller>();
            _scroll.Delegate = this;
            // ReloadData takes a scroll fraction: if the first open task is at index 3 of 10, the
            // result is 3f / 10 = 0.3. GetTargetIndex returns float, so this is not integer
            // division. An empty list gives 0f / 0, which is NaN.
            float targetIndex = GetTargetIndex() / GetMaxCount();
            _scroll.ReloadData(targetIndex);
        }

        /// <summary>
        /// 获取目标索引
        /// </summary>
        private float GetTargetIndex()
        {
            List<SignInTask> myTasks = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.signinTasks;
            for (int i = 0; i < myTasks.Count; i++)
            {
                // Stops at the first task in state 1 or 0. If every task is in another state, the
                // list opens at the top.
                if (myTasks[i].state == 1 || myTasks[i].state == 0)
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
            return MonoSingleton<CarnivalMgr>.Instance.SignInInfo.signinTasks.Count;
        }
        
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return GetMaxCount();
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return (_cellView.transform as RectTransform).sizeDelta.y;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            UICarnivalSignInItem view = scroller.GetCellView(_cellView) as UICarnivalSignInItem;
            view.RefreshUI(dataIndex);
            return view;
        }
    }
}
