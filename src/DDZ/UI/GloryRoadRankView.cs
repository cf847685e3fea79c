/*
 * Shows the paged rank list in an EnhancedScroller with the player's own row below it. Init
 * requests page 1 and sets this view as the scroller's delegate. Each GLORY_ROAD_RANK_SET_DATA
 * event, heard only while the view is enabled, refreshes the own row and then reloads or extends
 * the list once the cell prefab has loaded. When the tenth-last cell is built, the next page is
 * requested, and its reply comes back through the same event.
 */
using System.Collections;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using QFramework;

namespace DDZ.UI
{
    public class GloryRoadRankView : MonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Every row gets this fixed size through GetCellViewSize.
        /// </summary>
        const int CELL_HEIGHT = 128;      //cell高度
        const string cellPrefabPath = "UI/Prefabs/View/gloryRoad/GloryRankCell.prefab";
        private EnhancedScroller scrollList;
        private GameObject cellPrefab;
        /// <summary>
        /// Stays null until the prefab loads, and GetNumberOfCells reports 0 while it is null.
        /// </summary>
        private EnhancedScrollerCellView enCellViewComponent;

        private GloryRoadRankCellItem myItem;//我的名次

        public void Init()
        {
            // curPage is still 1 from its initializer, so the list starts fresh; the reply is
            // handled only if this object is enabled when it arrives.
            GloryRoadMgr.Instance.SendMsgForRank(curPage);
            scrollList = transform.Find("scrollList").GetComponent<EnhancedScroller>();
            scrollList.Delegate = this;
            myItem = transform.Find("bottom/GloryRankCell").GetComponent<GloryRoadRankCellItem>();
        }

        public void SetThisVisible(bool isVisible)
        {
            gameObject.SetActiveEx(isVisible);
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(ConstantEvent.GLORY_ROAD_RANK_SET_DATA, RefreshScroll);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(ConstantEvent.GLORY_ROAD_RANK_SET_DATA, RefreshScroll);
        }

        private void RefreshScroll()
        {
            // Shows whatever GetMyRankInfo returns; a null while the feature is off leaves the
            // row's previous content.
            myItem.gameObject.SetActiveEx(true);
            myItem.SetData(GloryRoadMgr.Instance.GetMyRankInfo());
            StartCoroutine(UpdateScrollListView());
        }

        private IEnumerator UpdateScrollListView()
        {
            // The first refresh loads the prefab and applies the data inside the load callback;
            // later refreshes apply it at once.
            if(cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject), (UnityEngine.Object pref) => {
                    cellPrefab = pref as GameObject;
                    if (cellPrefab == null) return;
                    enCellViewComponent = cellPrefab.GetComponent<EnhancedScrollerCellView>();
                    if (GloryRoadMgr.Instance.IsEnable())
                    {
                        if (curPage == 1)
                        {
                            scrollList.ClearAll();
                            scrollList.ReloadData();
                        }
                        else
                        {
                            scrollList.AddData();
                        }
                    }
                });
            }
            else
            {
                if (GloryRoadMgr.Instance.IsEnable())
                {
                    // Page 1 goes through ClearAll and ReloadData, later pages through AddData;
                    // nothing is applied while IsEnable is false.
                    if (curPage == 1)
                    {
                        scrollList.ClearAll();
                        scrollList.ReloadData();
                    }
                    else
                    {
                        scrollList.AddData();
                    }
                }
            }
        }

        #region EnhancedScroller
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (enCellViewComponent == null) return 0;
            return GloryRoadMgr.Instance.GetRanksInfoCount();
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return CELL_HEIGHT;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {            
            GloryRoadRankCellItem cellView = scroller.GetCellView(enCellViewComponent) as GloryRoadRankCellItem;
            if (cellView != null)
            {
                cellView.name = string.Format("Cell{0}", dataIndex);
                // An index outside ranklist is caught and logged with cellIndex, and the cell is
                // returned unfilled.
                try
                {
                    GloryRoadRankInfo itemData = GloryRoadMgr.Instance.ranklist[dataIndex];
                    cellView.SetData(itemData);
                }
                catch (System.Exception)
                {
                    QDebug.LogError("GetCellView cellIndex= " + cellIndex);
                }
            }
            // Example: with 40 entries loaded, building cell 30 requests the next page if curPage
            // is below rankPerPageCount. Because the test is exact equality, it fires once for
            // each list length, and a list shorter than 10 never triggers it.
            if (dataIndex == GloryRoadMgr.Instance.ranklist.Count - 10 && curPage < GloryRoadMgr.Instance.rankPerPageCount)
            {
                ++curPage;
                GloryRoadMgr.Instance.SendMsgForRank(curPage);
            }
            return cellView;
        }
        #endregion
        /// <summary>
        /// Shared by the paging check and UpdateScrollListView, and set back to 1 nowhere in this
        /// class.
        /// </summary>
        int curPage = 1;       //页码
    }
}
