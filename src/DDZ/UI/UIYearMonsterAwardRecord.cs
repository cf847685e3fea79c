/*
 * Shows the award records as a scrolling list. initView wires the close button, makes this window
 * the scroller's delegate and starts a coroutine. The coroutine loads the cell prefab once and
 * then asks the scroller to reload. During a reload the scroller calls GetNumberOfCells,
 * GetCellViewSize and GetCellView, and these read YearMonsterMgr's record list on each call. Until
 * the prefab has loaded, the cell count is zero, so a reload before that draws an empty list.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// 获奖记录
    /// </summary>
    public class UIYearMonsterAwardRecord : UIBaseView, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Loaded through ResourceMgr.CoLoadAsync. The cell view component on this prefab is the
        /// template that the scroller clones or reuses.
        /// </summary>
        private const string cellPrefabPath = "UI/Prefabs/View/YearMonster/UIYearMonsterRecordCell.prefab"; //cell prefab

        UISoundButton btn_close;
        private EnhancedScroller scrollList; //列表滑动容器组件
        private GameObject cellPrefab;
        /// <summary>
        /// Null until the prefab loads and carries an EnhancedScrollerCellView. GetNumberOfCells
        /// reports zero while it is null.
        /// </summary>
        private EnhancedScrollerCellView enCellViewComponent;
        public override void initView()
        {
            btn_close = transform.Find("ContentRoot/btn_close").GetComponent<UISoundButton>();
            btn_close.AddListener(OnClickClose, "btn_click_negative");
            scrollList = transform.Find("ContentRoot/ScrollView").GetComponent<EnhancedScroller>();
            // Set before UpdateRecordData, because ReloadData calls back into this delegate for
            // counts and cells.
            scrollList.Delegate = this;
            UpdateRecordData();
        }
        private void OnClickClose()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIYearMonsterAwardRecord>();
        }

        void UpdateRecordData()
        {
            GameCommon.ColorDebug("devuser say 更新数据");
            StartCoroutine(UpdateScrollListView());
        }
        private IEnumerator UpdateScrollListView()
        {
            // On the first call the prefab is loaded asynchronously and the reload happens in the
            // load callback. Later calls skip the load and reload at once.
            if (cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject), (UnityEngine.Object pref) =>
                {
                    cellPrefab = pref as GameObject;
                    // If the loaded asset is not a GameObject, the callback returns before
                    // reloading, so the list stays as it was.
                    if (cellPrefab == null)
                    {
                        return;
                    }
                    enCellViewComponent = cellPrefab.GetComponent<EnhancedScrollerCellView>();
                    scrollList.ReloadData();
                });
            }
            else
            {
                scrollList.ReloadData();
            }
        }

        #region Enhanced Scroller Handlers 
        /// <summary>
        /// Returns zero while the template is missing. Otherwise it returns the current length of
        /// the manager's record list, which is read again on every call.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (enCellViewComponent == null)
            {
                return 0;
            }
            var rList = MonoSingleton<YearMonsterMgr>.Instance.GetRecordList();
            if(rList.Count>0){
                return rList.Count;
            }
            return 0;
        }
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same height of 56 units, whatever its data.
            return 56;
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller supplies a recycled or new cell built from the template. If the cast
            // fails, the null is returned as it is.
            var cellView = scroller.GetCellView(enCellViewComponent) as UIYearMonsterRecordCell;
            if (cellView != null)
            {
                // Named by data index, so the fourth record's cell is "Cell3".
                cellView.name = string.Format("Cell{0}", dataIndex);
                // The list is fetched again so each cell shows the manager's current data. If
                // indexing or filling throws, the cell index is logged and the cell is still
                // returned.
                try{
                    var recordData = MonoSingleton<YearMonsterMgr>.Instance.GetRecordList();
                    cellView.SetData(recordData[dataIndex],dataIndex);
                }catch(System.Exception){
                    QDebug.LogError("GetCellView cellIndex= "+cellIndex.ToString());
                }
            }
            return cellView;
        }
        #endregion
    }
}
