/*
 * Shows the village ranking list as a scrolling view with two tabs: the full list (selectType 1)
 * and the entries whose ids are in joinedIds (selectType 2). Enabling the panel registers two
 * event handlers, requests the list from VillageOfAnchorMgr and starts a once-a-second countdown
 * to 16:00 local time, which requests the list again when it ends. On each update,
 * SetCommonShowData cuts the chosen entries into rows of five in the manager's shared
 * showInfoData. VillageOfAnchorListData then reads those rows to size and fill the scroller.
 * Disabling removes the handlers and clears the manager's list and rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class VillageOfAnchorList : BaseVillageOfAnchorList
    {
        //排行榜类型 1总  2个人
        public int selectType = 1;
        public VillageOfAnchorListData villageOfAnchorListData;
        Coroutine _coroutine;
        public void RegisterEventHandler()
        {
            // UPDATE_LIST rebuilds the rows and reloads the scroller from position 0, while
            // UPDATE_SELECTSTATE rebuilds them and only redraws the cells already shown.
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_LIST, InitListView);
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_SELECTSTATE, RefreshListView);
        }

        public void UnRegisterEventHandler()
        {
            // These must use the same method groups as RegisterEventHandler so the exact handlers
            // are removed.
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_LIST, InitListView);
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_SELECTSTATE, RefreshListView);
        }

        public override void initView()
        {
            base.initView();
            RegisterBtnClickEvent();
            // Each build of the view starts on the full-list tab with its select marker on.
            selectType = 1;
            m_allBtn.transform.Find("select").gameObject.SetActive(true);
            m_myBtn.transform.Find("select").gameObject.SetActive(false);
            // The list component is found by a fixed child path and has to be initialised here,
            // because its InitView makes it the scroller's delegate before any reload.
            villageOfAnchorListData = transform.Find("ContentRoot/Right/listContainer/ListView").GetComponent<VillageOfAnchorListData>();
            villageOfAnchorListData.InitView();
        }

        private void RegisterBtnClickEvent()
        {
            m_allBtn.RemoveAllListeners();
            m_allBtn.AddListener(() =>
            {
                // Clicking the tab already chosen returns early, so the list is not rebuilt for
                // nothing.
                if (selectType == 1)
                {
                    return;
                }
                selectType = 1;
                m_allBtn.transform.Find("select").gameObject.SetActive(true);
                m_myBtn.transform.Find("select").gameObject.SetActive(false);
                // Rebuilding reads the manager's listData, which OnDisable sets to null, so the
                // list data has to be loaded again before this runs.
                SetAllSelectView();
            });

            m_myBtn.RemoveAllListeners();
            m_myBtn.AddListener(() =>
            {
                if (selectType == 2)
                {
                    return;
                }
                selectType = 2;
                m_myBtn.transform.Find("select").gameObject.SetActive(true);
                m_allBtn.transform.Find("select").gameObject.SetActive(false);
                SetMySelectView();
            });

            m_infoBtn.RemoveAllListeners();
            m_infoBtn.AddListener(() =>
            {
                CommonRuleViewData viewData = new CommonRuleViewData();
                viewData.title = "规则";
                // The rule text comes from the loaded list data, so it also needs listData to be
                // set.
                viewData.content = Singleton<VillageOfAnchorMgr>.Instance.listData.help;
                DDZUIMgr.Instance.OpenWindow<UICommonRule>(null, viewData);
            });

            m_searchBtn.RemoveAllListeners();
            m_searchBtn.AddListener(() =>
            {
            });

            m_inputField.onValueChanged.RemoveAllListeners();
            m_inputField.onValueChanged.AddListener((value) =>
            {
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // The handlers are registered just above, before the request is sent, so an
            // UPDATE_LIST event raised after this call already reaches InitListView.
            Singleton<VillageOfAnchorMgr>.Instance.SendReqList();
            //计算时间戳距离当天16点的计时
            //当前的时间戳
            var timeStamp = GameCommon.NowTimer() / 1000;
            // closeSec is the number of seconds left until 16:00 today; once 16:00 has passed it
            // is negative.
            long closeSec = GetTime() - timeStamp;
            _coroutine = StartCoroutine(StartTimeCountDown(closeSec));
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            // Clearing the shared data keeps the next enable from showing old rows;
            // SetCommonShowData needs listData set again before it can run.
            Singleton<VillageOfAnchorMgr>.Instance.listData = null;
            Singleton<VillageOfAnchorMgr>.Instance.showInfoData.Clear();
        }

        public void InitListView()
        {   
            // Rebuilds whichever tab is current, so an update keeps the player's tab choice.
            if (selectType == 1)
            {
                SetAllSelectView();
            }
            else
            {
                SetMySelectView();
            }
        }

        public void SetAllSelectView()
        {
            SetCommonShowData("all");
            // ClearAll followed by ReloadData(0f) recreates every cell from the new rows, which is
            // needed when the row count changes.
            villageOfAnchorListData.scroller.ClearAll();
            villageOfAnchorListData.scroller.ReloadData(0f);     
        }

        public void SetMySelectView()
        {
            SetCommonShowData("my");
            villageOfAnchorListData.scroller.ClearAll();
            villageOfAnchorListData.scroller.ReloadData(0f);
        }


        public void RefreshListView()
        {
            if (selectType == 1)
            {
                SetCommonShowData("all");
            }
            else
            {
                SetCommonShowData("my");
            }
            // Only the cells on screen are redrawn, through
            // VillageOfAnchorListItem.RefreshCellView, which reads the rows rebuilt just above.
            villageOfAnchorListData.scroller.RefreshActiveCellViews();
        }


        public List<List<VillageOfAnchorListInfo>> SetCommonShowData(string type)
        {
            List<VillageOfAnchorListInfo> list = new List<VillageOfAnchorListInfo>();
            // showInfoData is shared with VillageOfAnchorListData and VillageOfAnchorListItem,
            // which index it by row, so it is emptied and refilled in place rather than replaced.
            Singleton<VillageOfAnchorMgr>.Instance.showInfoData.Clear();

            if (string.Equals(type, "all"))
            {
                // Copies every entry in the order the list holds them.
                for (int i = 0; i < Singleton<VillageOfAnchorMgr>.Instance.listData.list.Count; i++)
                {
                    var data = Singleton<VillageOfAnchorMgr>.Instance.listData.list[i];
                    list.Add(data);
                }
            }

            else if (string.Equals(type, "my"))
            {
                // Keeps joinedIds order and looks up each id in the full list.
                for (int i = 0; i < Singleton<VillageOfAnchorMgr>.Instance.listData.joinedIds.Count; i++)
                {
                    var id = Singleton<VillageOfAnchorMgr>.Instance.listData.joinedIds[i];
                    var data = Singleton<VillageOfAnchorMgr>.Instance.listData.list.Find(x => x.id == id);
                    list.Add(data);
                }
            }

            // Rows hold five entries; a row closes when it reaches five or at the last entry. For
            // example, 12 entries give rows of 5, 5 and 2, and no entries give no rows.
            var rank = 5;
            var itemsList = new List<VillageOfAnchorListInfo>();
            for (int i = 0; i < list.Count; i++)
            {
                itemsList.Add(list[i]);
                if (i == list.Count - 1 || itemsList.Count == rank)
                {
                    // A copy is stored because itemsList is cleared and reused for the next row.
                    var listClone = new List<VillageOfAnchorListInfo>();
                    foreach (var item in itemsList)
                    {
                        listClone.Add(item);
                    }

                    Singleton<VillageOfAnchorMgr>.Instance.showInfoData.Add(listClone);
                    itemsList.Clear();
                }
            }

            list.Clear();

            return Singleton<VillageOfAnchorMgr>.Instance.showInfoData;
        }

        public long GetTime()
        {
            DateTime now = DateTime.Now; // 获取当前时间
            // Builds 16:00 today in local time and converts it to UTC; subtracting the 1970 epoch
            // then gives a Unix time.
            DateTime targetTime = new DateTime(now.Year, now.Month, now.Day, 16, 0, 0, DateTimeKind.Local).ToUniversalTime(); // 创建目标时间
            DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0); // Unix纪元开始时间
            TimeSpan timeSpan = targetTime - unixEpoch; // 计算时间差
            // The cast truncates to whole seconds. The value is seconds, not milliseconds, which
            // matches NowTimer()/1000 in OnEnable.
            long totalMilliseconds = (long)timeSpan.TotalSeconds; // 将时间差转换为总秒数

            return totalMilliseconds;
        }

        IEnumerator StartTimeCountDown(long closeSec)
        {
            long curSec = 0;

            // 倒计时
            while (curSec <= closeSec)
            {
                yield return new WaitForSeconds(1f);
                curSec++;
            }
            OnTimeDownFinish();
        }

        void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");
            // Requests the list again once the countdown has run out.
            Singleton<VillageOfAnchorMgr>.Instance.SendReqList();
        }
    }
}
