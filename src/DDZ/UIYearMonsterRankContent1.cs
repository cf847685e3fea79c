/*
 * Shows one ranking list for a chosen issue in an EnhancedScroller, with the player's own row, a
 * no-data tip, and left and right arrows that step between issues. Init must run first: it binds
 * the scroller delegate, wires the arrows, seeds the selected issue in YearMonsterMgr with the
 * current one and requests that issue's ranking through HandleIssueUI. While the panel is enabled,
 * YEARMONSTER_RANK_TYPE_1_VIEW_UPDATE rebuilds the list, own row and tip from the manager's stored
 * data. A drag starting on the list sends YEARMONSTER_RANK_VIEW_DRAG.
 */
using System.Collections;
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 年兽大作战-凶猛榜
    /// </summary>
    public class UIYearMonsterRankContent1 : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private int CELL_HEIGHT = 80;
        private string cellPrefabPath = "UI/Prefabs/View/YearMonster/YearMonsterRank1Cell.prefab";
        private EnhancedScroller scrollList;
        private GameObject cellPrefab;
        private EnhancedScrollerCellView enCellViewComponent;
        private Button _issueNumLeft;
        private Button _issueNumRight;
        /// <summary>
        /// Index into the manager's issue history; Init sets it to the last index, and each arrow
        /// moves it by one.
        /// </summary>
        private int _curIssueIndex;
        private Text _issueText;
        private YearMonsterRank1Cell _myInfo;
        private GameObject _noDataTip;

        public void Init()
        {
            scrollList = transform.Find("ScrollView").GetComponent<EnhancedScroller>();
            scrollList.Delegate = this;
            _myInfo = transform.Find("myinfo").GetComponent<YearMonsterRank1Cell>();

            _issueNumLeft = transform.Find("btnleft").GetComponent<Button>();
            _issueNumLeft.onClick.RemoveAllListeners();
            _issueNumLeft.onClick.AddListener(OnClickIssueLeft);

            _issueNumRight = transform.Find("btnright").GetComponent<Button>();
            _issueNumRight.onClick.RemoveAllListeners();
            _issueNumRight.onClick.AddListener(OnClickIssueRight);

            _issueText = transform.Find("issue/text").GetComponent<Text>();

            //获取期号
            long curNum = MonoSingleton<YearMonsterMgr>.Instance.GetCurrentIssueNum();
            // Stored before HandleIssueUI runs, so the parent view's re-requests have an issue
            // number even if the history lookup finds nothing.
            MonoSingleton<YearMonsterMgr>.Instance.RankType1CurSelectIssueNum = curNum;
            _curIssueIndex = MonoSingleton<YearMonsterMgr>.Instance.GetIssueHistoryCount() - 1;
            _noDataTip = transform.Find("no_data_tip").gameObject;
            HandleIssueUI();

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

        private void OnClickIssueLeft()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            // There is no bounds check here, because each arrow is only shown when HandleIssueUI
            // found an issue at the neighbouring index.
            _curIssueIndex--;
            HandleIssueUI();
        }

        private void OnClickIssueRight()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            _curIssueIndex++;
            HandleIssueUI();
        }

        private void HandleIssueUI()
        {
            // A result above zero counts as a real issue; anything else hides both arrows and
            // shows the no-issue text without requesting data.
            long issueNum = MonoSingleton<YearMonsterMgr>.Instance.GetIssueNumByIndex(_curIssueIndex);

            if (issueNum > 0)
            {
                // The decimal text must have at least eight digits: characters 4–5 become the
                // month part and 6–7 the day part. For example, 12345678 gives "56" and "78", each
                // followed by its month or day character.
                string str = issueNum.ToString();
                string mon = str.Substring(4, 2);
                string day = str.Substring(6, 2);
                _issueText.text = (mon + "月" + day + "日");

                //判断左右箭头的显示
                long nextIssueNum = MonoSingleton<YearMonsterMgr>.Instance.GetIssueNumByIndex(_curIssueIndex + 1);
                long preIssueNum = MonoSingleton<YearMonsterMgr>.Instance.GetIssueNumByIndex(_curIssueIndex - 1);

                // Each arrow is shown only if the neighbouring index also yields an issue above
                // zero, so the user cannot step past either end of the history.
                this._issueNumRight.gameObject.SetActiveEx(nextIssueNum > 0);
                this._issueNumLeft.gameObject.SetActiveEx(preIssueNum > 0);

                // The selection is saved in the manager before the request, so the parent view can
                // ask for the same issue again when this tab is shown later.
                MonoSingleton<YearMonsterMgr>.Instance.RankType1CurSelectIssueNum = issueNum;
                MonoSingleton<YearMonsterMgr>.Instance.RequestRankInfo1(YearMonsterRankInfoType.Total, issueNum);
            }
            else
            {
                _issueNumLeft.gameObject.SetActiveEx(false);
                _issueNumRight.gameObject.SetActiveEx(false);
                _issueText.text = "无";
            }
        }

        private void UpdateRankData()
        {
            StartCoroutine(UpdateScrollListView());
            _myInfo.SetData(MonoSingleton<YearMonsterMgr>.Instance.GetRankType1MyInfo());
            // The tip depends only on the manager's row count, not on whether the cell prefab has
            // loaded.
            _noDataTip.SetActiveEx(MonoSingleton<YearMonsterMgr>.Instance.GetRankType1DataCount() < 1);
        }

        //创建默认列表
        private IEnumerator UpdateScrollListView()
        {
            if (cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject),
                    (pref) =>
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
            if (enCellViewComponent == null)
                return 0;
            return MonoSingleton<YearMonsterMgr>.Instance.GetRankType1DataCount();
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return CELL_HEIGHT;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The cell the scroller returns for the prefab's component is cast to
            // YearMonsterRank1Cell; another cell type gives null, which is returned unchanged.
            YearMonsterRank1Cell cellView = scroller.GetCellView(enCellViewComponent) as YearMonsterRank1Cell;
            if (cellView != null)
            {
                cellView.name = string.Format("Cell{0}", dataIndex);
                // Errors from the item lookup or SetData are logged with the cell index, and the
                // cell is still returned.
                try
                {
                    YearMonsterRankItemInfo info =
                        MonoSingleton<YearMonsterMgr>.Instance.GetRankType1ItemData(dataIndex);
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
            EventCenter.Instance.Register(EventID.YEARMONSTER_RANK_TYPE_1_VIEW_UPDATE, UpdateRankData);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.YEARMONSTER_RANK_TYPE_1_VIEW_UPDATE, UpdateRankData);
        }
    }
}
