/*
 * Shows a second ranking list with no issue selection. Init binds the scroller delegate, finds the
 * own-row and no-data objects and immediately requests the ranking from YearMonsterMgr. While the
 * panel is enabled, YEARMONSTER_RANK_TYPE_2_VIEW_UPDATE rebuilds the list, own row and tip from
 * the manager's stored data. A drag starting on the list sends YEARMONSTER_RANK_VIEW_DRAG.
 */
using System.Collections;
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    ///     年兽大作战-财神榜
    /// </summary>
    public class UIYearMonsterRankContent2 : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private int CELL_HEIGHT = 80;
        private string cellPrefabPath = "UI/Prefabs/View/YearMonster/YearMonsterRank2Cell.prefab";
        private EnhancedScroller scrollList;
        private GameObject cellPrefab;
        private EnhancedScrollerCellView enCellViewComponent;
        private YearMonsterRank2Cell _myInfo;
        private GameObject _noDataTip;

        public void Init()
        {
            scrollList = transform.Find("ScrollView").GetComponent<EnhancedScroller>();
            scrollList.Delegate = this;
            _myInfo = transform.Find("myinfo").GetComponent<YearMonsterRank2Cell>();
            _noDataTip = transform.Find("no_data_tip").gameObject;
            // A reply refreshes the view only if it arrives while this component is enabled,
            // because UpdateRankData is registered in OnEnable.
            MonoSingleton<YearMonsterMgr>.Instance.RequestRankInfo2(YearMonsterRankInfoType.Total);
            UI.EventTriggerListener.GetListener(transform.Find("ScrollView").gameObject).onBeginDrag +=
                onBeginDragHandle;
        }

        void onBeginDragHandle(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
        {
            EventCenter.Instance.SendEvent(EventID.YEARMONSTER_RANK_VIEW_DRAG);
        }

        public void SetVisibile(bool isVisible)
        {
            this.gameObject.SetActiveEx(isVisible);
        }

        private void UpdateRankData()
        {
            // The coroutine may still be loading the prefab, while the own row and the tip below
            // are updated at once from the manager.
            StartCoroutine(UpdateScrollListView());
            _myInfo.SetData(MonoSingleton<YearMonsterMgr>.Instance.GetRankType2MyInfo());
            // The tip appears only when the count is zero or negative.
            _noDataTip.SetActiveEx(MonoSingleton<YearMonsterMgr>.Instance.GetRankType2DataCount() < 1);
        }

        private IEnumerator UpdateScrollListView()
        {
            // The prefab is loaded once; the first ReloadData runs inside the callback, after the
            // cell view component is cached. A load that yields no GameObject leaves the list at
            // zero cells.
            if (cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject),
                    pref =>
                    {
                        cellPrefab = pref as GameObject;
                        if (cellPrefab == null)
                            return;

                        enCellViewComponent = cellPrefab.GetComponent<EnhancedScrollerCellView>();
                        scrollList.ReloadData();
                    });
            }
            else
            {
                scrollList.ReloadData();
            }
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // This stays zero until the prefab's cell component is cached, so a reload before the
            // load finishes builds no cells.
            if (enCellViewComponent == null)
                return 0;
            return MonoSingleton<YearMonsterMgr>.Instance.GetRankType2DataCount();
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return CELL_HEIGHT;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Cast to YearMonsterRank2Cell; a prefab carrying another cell type gives null, which
            // is returned unchanged.
            YearMonsterRank2Cell cellView = scroller.GetCellView(enCellViewComponent) as YearMonsterRank2Cell;
            if (cellView != null)
            {
                cellView.name = string.Format("Cell{0}", dataIndex);
                // Failures in GetRankType2ItemData or SetData are logged with the cell index, and
                // the cell keeps its previous contents.
                try
                {
                    YearMonsterRankItemInfo info =
                        MonoSingleton<YearMonsterMgr>.Instance.GetRankType2ItemData(dataIndex);
                    cellView.SetData(info);
                }
                catch (System.Exception e)
                {
                    QDebug.LogError("GetCellView cellIndex= " + cellIndex);
                }
            }

            return cellView;
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(EventID.YEARMONSTER_RANK_TYPE_2_VIEW_UPDATE, UpdateRankData);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.YEARMONSTER_RANK_TYPE_2_VIEW_UPDATE, UpdateRankData);
        }
    }
}
