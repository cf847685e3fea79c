/*
 * Drives the level-select screen for a puzzle mode. initView caches child widgets and starts an
 * asynchronous prefab load; when the prefabs arrive, the view makes itself the delegate of an
 * EnhancedScroller. The scroller then asks it for one cell per page of eight levels, plus a
 * closing end cell. Each time the view is enabled, it redraws the diamond and heart counts,
 * restarts a heart-refill countdown coroutine, marks the jump tab for the current level and
 * subscribes to event-center messages; disabling unsubscribes and stops the coroutine. The jump
 * tabs and the match button share one tabClick flag that blocks repeated taps for a short time.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class DDZCanjuLevelSelView : UIBaseView, IEnhancedScrollerDelegate
    {
        Button btn_back;
        Button btn_rule;
        /// <summary>
        /// Asset path loaded in LoadPrefabs; the loaded object is only checked for null before the
        /// scroller is set up.
        /// </summary>
        string prefabLevelNodePath = "UI/Prefabs/View/Canju/CJLevelNode.prefab";
        GameObject levelNode;
        string prefabScrollItem1 = "UI/Prefabs/View/Canju/CJScrollItem1.prefab";
        GameObject scrollItem1;
        string prefabScrollItem2 = "UI/Prefabs/View/Canju/CJScrollItem2.prefab";
        GameObject scrollItem2;

        string prefabScrollItemEnd = "UI/Prefabs/View/Canju/CJScrollItemEnd.prefab";
        GameObject scrollItemEnd;

        Button _diamondbtn;
        Button _heartBtn;
        Button _oldCanjuBtn;
        Button _matchBtn;
        Text _diamondText;
        Text _heartText;

        Text _timeDown;

        GameObject _timeNode;

        /// <summary>
        /// Total level count, read from the manager's MaxLevelNum in initView; it sets the page
        /// count, the size of the last page and the scroll positions.
        /// </summary>
        int levelCount = -1;
        /// <summary>
        /// Read from the manager's CurLevelId and passed unchanged to every page cell's SetShow.
        /// </summary>
        int compLevelCount = -1;
        bool initComp = false;

        List<Transform> allLevelNodes = new List<Transform>();
        int curLvIdx = 0;
        int curLvIdxL = 0;

        Transform jumpNode = null;
        /// <summary>
        /// Starting level of each jump tab, in ascending order, indexed like the children of
        /// JumpNode; consecutive entries also bound the level range each tab covers.
        /// </summary>
        List<int> selectLevels = new List<int>() { 1, 201, 401, 601, 801, 1078 };
        /// <summary>
        /// Jump buttons keyed by their child index under JumpNode, so each key is also an index
        /// into selectLevels.
        /// </summary>
        Dictionary<int, Button> _btnJumps = new Dictionary<int, Button>();

        /// <summary>
        /// While false, jump and match clicks are ignored; a delayed callback sets it back to true.
        /// </summary>
        bool tabClick = true;

        Coroutine _coroutine = null;
        /// <summary>
        /// Set to true to make the running countdown coroutine stop without firing its completion
        /// request.
        /// </summary>
        bool pauseCountDown = false;
        bool timeDownFinish = false;
        EnhancedScroller scrollList;

        public EnhancedScrollerCellView enCellViewComponent1;
        public EnhancedScrollerCellView enCellViewComponent2;
        public EnhancedScrollerCellView enCellViewComponentEnd;

        /// <summary>
        /// Number of eight-level pages; the scroller's cell count is one more, for the end cell.
        /// </summary>
        private int _maxPageCount;

        public override void initView()
        {
            base.initView();
            
            // Level counts are read once here, so they stay fixed for the life of the view.
            levelCount = MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum;
            compLevelCount = MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId;

            _diamondbtn = transform.Find("PanelTop/btn_diamond").GetComponent<Button>();
            _heartBtn = transform.Find("PanelTop/btn_heart").GetComponent<Button>();
            _oldCanjuBtn = transform.Find("btn_old").GetComponent<Button>();
            _oldCanjuBtn.gameObject.SetActive(false);
            _diamondText = _diamondbtn.transform.Find("txtDiamond").GetComponent<Text>();
            _heartText = _heartBtn.transform.Find("txtHeart").GetComponent<Text>();
            _timeDown = _heartBtn.transform.Find("time/Text").GetComponent<Text>();
            _timeNode = _heartBtn.transform.Find("time").gameObject;
            _matchBtn = transform.Find("btn_match").GetComponent<Button>();

            jumpNode = UITools.GetChild("JumpNode", transform);
            tabClick = true;
            // Each child of JumpNode must carry a Button; its index becomes its key in _btnJumps.
            for(int i =0;i<jumpNode.childCount; i++)
            {
                _btnJumps.Add(i, jumpNode.GetChild(i).GetComponent<Button>());
            }
            
            scrollList = transform.Find("ScrollLevels").GetComponent<EnhancedScroller>();
            

            // The prefabs load asynchronously, so the scroller is not configured when initView
            // returns; InitLevelsInfo finishes the setup later.
            StartCoroutine(LoadPrefabs());
            RegisterButtonsEvent();
            
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();
            // RefreshUI runs on every enable, so counts, the countdown and the tab highlight
            // reflect the manager's state each time the view is shown.
            RefreshUI();

            RegisterEventHandler();

            MonoSingleton<GAHelper>.Instance.GANewCanjuWindowShow("homepage","");
            MonoSingleton<GAHelper>.Instance.GANewCanjuHeartCountChange(true,"enter", 0, 0,
                MonoSingleton<DDZCanjuMgr>.Instance.HeartCount);
        }

        public void RefreshUI()
        {
            _diamondText.text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<DDZCanjuMgr>.Instance.DiamondCount);
            _heartText.text = $"{ MonoSingleton<DDZCanjuMgr>.Instance.HeartCount}/{ MonoSingleton<DDZCanjuMgr>.Instance.HeartMaxCount}";

            timeDownFinish = false;
            pauseCountDown = false;
            // Stops any earlier countdown before a new one starts, so two coroutines never tick
            // HeartTimeDown down together.
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            if (MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown <= 0)
            {
                _timeNode.SetActive(false);
            }
            else
            {
                _timeNode.SetActive(true);
                _coroutine = StartCoroutine(StartTimeCountDown(MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown));
            }
            
            
            // Finds the last tab whose start level is at or below CurSelLevel. For CurSelLevel
            // 450, the first start level above it is 601 at index 3, so highIdx is 2 (the 401
            // tab). At 1078 or above no break happens and highIdx stays 5. Below 1, highIdx is -1
            // and no tab is marked.
            int highIdx = selectLevels.Count - 1;
            for(int i=0; i < selectLevels.Count; i++)
            {
                if(MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < (selectLevels[i]))
                {
                    highIdx = i - 1;
                    break;
                }
            }
            SetJumpSelectState(highIdx);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }

        #region 按鈕，邏輯回調函數
        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", transform).GetComponent<Button>();
            btn_back.onClick.AddListener(CloseWindow);

            btn_rule = UITools.GetChild("btn_rule", transform).GetComponent<Button>();
            btn_rule.onClick.AddListener(ShowCanjuRule);
            _heartBtn.onClick.AddListener(OnClickHeartAdd);
            _diamondbtn.onClick.AddListener(OnClickDiamondAdd);
            _oldCanjuBtn.onClick.AddListener(onclickOldCanjuBtn);
            _matchBtn.onClick.AddListener(OnClickMatchBtn);
            foreach(var item in _btnJumps)
            {
                // Each lambda captures its own foreach item, so every button reports its own key.
                item.Value.onClick.AddListener(()=> 
                {
                    JumpBtnClick(item.Key);
                });
            }
        }

        private void JumpBtnClick(int selectIndex)
        {
            // Allows one jump every 0.2 seconds; later taps inside that window are dropped.
            if(tabClick)
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                JumpSelectLevel(selectIndex);
                tabClick = false;
                GameCommon.DelayExecute(0.2f, (object[] obj) =>
                {
                    tabClick = true;
                });
            }
            
        }

        private void RegisterEventHandler()
        {
            // Handlers are added in OnEnable and removed in OnDisable, so messages reach this view
            // only while it is shown.
            EventCenter.Instance.Register(CJMessageDefine.CJ_MSG_REQ_TABLE, EnterTable);
            EventCenter.Instance.Register(CanJuMessageDefine.CanJuCanPlay, RefreshMatchBtnShow);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(CJMessageDefine.CJ_MSG_REQ_TABLE, EnterTable);
            EventCenter.Instance.Unregister(CanJuMessageDefine.CanJuCanPlay, RefreshMatchBtnShow);
        }

        /// <summary>
        ///  快速 跳转到固定的选关节点
        /// </summary>
        private void JumpSelectLevel(int selectIndex)
        {
            // Clearing first discards the current cells before the scroller rebuilds at the new
            // position.
            scrollList.ClearAll();
            // The scroll position is the tab's start level divided by the total. For the 401 tab
            // with 1078 levels, that is 401 / 1078 ≈ 0.372.
            scrollList.ReloadData(selectLevels[selectIndex] / (float)levelCount);

            SetJumpSelectState(selectIndex);
        }

        private void SetJumpSelectState(int selectIndex)
        {
            foreach (var item in _btnJumps)
            {
                // Each jump button needs a child named "select"; only the child whose key matches
                // selectIndex is shown.
                item.Value.transform.Find("select").gameObject.SetActive(item.Key == selectIndex);
            }
        }

        private IEnumerator LoadPrefabs()
        {
            // The loads run one after another; each callback stores the asset cast to GameObject,
            // or null if the cast fails.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabLevelNodePath, typeof(GameObject), (pref) =>
            {
                levelNode = pref as GameObject;
            });

            #region LoadScrollItems
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItem1, typeof(GameObject), (pref) =>
            {
                scrollItem1 = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItem2, typeof(GameObject), (pref) =>
            {
                scrollItem2 = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItemEnd, typeof(GameObject), (pref) =>
            {
                scrollItemEnd = pref as GameObject;  
            });
            #endregion

            // Waits for the end of the frame after the loads before starting the scroller setup.
            yield return new WaitForEndOfFrame();
            InitLevelsInfo();
        }

        private void InitLevelsInfo()
        {
            // If a required prefab is still missing, this method schedules itself again by name
            // every 0.1 seconds until they are all present.
            if (levelNode == null || scrollItem1 == null || scrollItem2 == null)
            {
                Invoke("InitLevelsInfo", 0.1f);
            }
            else
            {
                Transform scrollLevels = UITools.GetChild("ScrollLevels", transform);
                Transform content = UITools.GetChild("Content", scrollLevels);
               
                // Eight levels to a page, rounded up so a partial last page is counted. For 1078 levels,
                // (1078 + 7) / 8 = 135 pages.
                _maxPageCount = (levelCount + 7) / 8;
                
                enCellViewComponent1 = scrollItem1.GetComponent<EnhancedScrollerCellView>();
                enCellViewComponent2 = scrollItem2.GetComponent<EnhancedScrollerCellView>();
                enCellViewComponentEnd = scrollItemEnd.GetComponent<EnhancedScrollerCellView>();

                // The delegate is assigned before ReloadData, because reloading queries the cell
                // count, sizes and views through it. The initial position is CurSelLevel /
                // levelCount.
                scrollList.Delegate = this;
                scrollList.ReloadData(MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel/ (float)levelCount);
            }

        }


        /// <summary>
        /// Runs on the table-request message. This view closes first; the table opens, and receives
        /// the message payload, only if it is not already active.
        /// </summary>
        private void EnterTable(object msg)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuLevelSelView>();
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuTable>())
            {
                EventCenter.Instance.SendEvent(CJMessageDefine.CJ_MSG_RESET_HALL_SCENES);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuTable>((obj) =>
                {
                    //埋点
                    MonoSingleton<GAHelper>.Instance.TrackClickIntegrationSuccess(GAHelper.GAEventName.cjendgameclick,"endgameId", MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);

                    ((DDZCanjuTable)obj).RefreshTableInfo(msg);
                });
            }
        }

        private void RefreshMatchBtnShow()
        {
            // Shows the match button only while the match manager's MatchSwitch is on.
            _matchBtn.gameObject.SetActive(MonoSingleton<DDZCanjuMatchMgr>.Instance.MatchSwitch);
        }
        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            // The manager's ReturnView decides the destination: the mode view, or the lobby for
            // any other value.
            DDZCanjuMgr.CanjuReturnView tempView = MonoSingleton<DDZCanjuMgr>.Instance.ReturnView;

            if (tempView == DDZCanjuMgr.CanjuReturnView.mode)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
            }
            else
            {
                MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            }

            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "back");
        }

        private void ShowCanjuRule()
        {
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "help");
            // The help click is logged for analytics even when the rule window is already open;
            // only the sound and the open are skipped.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuRule>())
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuRule>();
        }

        /// <summary>
        /// 點擊增加体力
        /// </summary>
        private void OnClickHeartAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton <GAHelper>.Instance.GANewCanjuBtnClick("homepage", "life");

            // The open reason is stored on the manager before the heart request is sent.
            MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason = "homeclick";

            MonoSingleton<DDZCanjuMgr>.Instance.SendReqGetHeart();
        }

        /// <summary>
        /// 点击增加钻石
        /// </summary>
        private void OnClickDiamondAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "diamond");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.CanjuSel);
        }

        /// <summary>
        /// 点击旧版 打开残局选关
        /// </summary>
        private void onclickOldCanjuBtn()
        {
            MonoSingleton<CanjuMgr>.Instance.TryOpenLevelSelectWindow(CanjuMgr.CanjuReturnView.newCanju);
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "oldendgame");
        }

        /// <summary>
        /// 點擊比賽按鈕
        /// </summary>
        private void OnClickMatchBtn()
        {
            // Shares tabClick with the jump tabs, with a 0.3-second lockout, so a jump and a match
            // tap cannot run in quick succession.
            if (tabClick)
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
                tabClick = false;
                GameCommon.DelayExecute(0.3f, (object[] obj) =>
                {
                    tabClick = true;
                });
            }
        }
        #endregion
        

        #region 倒计时


        IEnumerator StartTimeCountDown(int closeSec)
        {
            // Counts from closeSec down to 0 inclusive, one step per second. Each step writes the
            // remaining seconds back to HeartTimeDown, so a later restart resumes from the last
            // shown value. For 3725 seconds: seconds 5, minutes 62 % 60 = 2, hours 1, shown as
            // "01:02:05".
            for (int i = closeSec; i >= 0; i--)
            {
                if (pauseCountDown)
                {
                    break;
                }
                int time = i;
                MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown = time;
                int seconds = time % 60;
                int minutes = (time / 60) % 60;
                int hours = time / 3600;
                string strSec = seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();
                string strMin = minutes < 10 ? "0" + minutes.ToString() : minutes.ToString();
                string strHour = hours < 10 ? "0" + hours.ToString() : hours.ToString();
                _timeDown.text = strHour + ":" + strMin + ":" + strSec;
                yield return new WaitForSeconds(1.0f);
            }
            // A paused run ends quietly. A full run sets timeDownFinish and asks the manager to
            // request fresh level data.
            if (pauseCountDown)
            {
                yield return null;
            }
            else
            {
                timeDownFinish = true;
                MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelsInfo();
            }
        }

        private void ReStartTimeCountDown()
        {
            // Resumes only if time remains, starting from the value the last countdown stored.
            if(MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown > 0)
            {
                pauseCountDown = false;
                _coroutine = StartCoroutine(StartTimeCountDown(MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown));
            }
        }
        #endregion

        /// <summary>
        /// Unity calls this when the app is paused and resumed. On resume, fresh level data is
        /// requested so the server's state replaces whatever changed while the app was in the
        /// background.
        /// </summary>
        public void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                QDebug.Log("切到后台了！！ Application enter background!!!");
            }
            else
            {
                MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelsInfo();
            }
        }

        #region IEnhancedScrollerDelegate
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // One cell per page plus the trailing end cell, whose data index equals _maxPageCount.
            return _maxPageCount + 1;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell, including the end cell, uses the same fixed size.
            return 650;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            EnhancedScrollerCellView cellView = null;
            // The last data index gets the end-cell prefab and skips the page setup below.
            if (dataIndex == _maxPageCount)
            {
                cellView = enCellViewComponentEnd;
                return scroller.GetCellView(cellView);
            }

            // Even and odd pages alternate between the two page prefabs.
            cellView = (dataIndex % 2 == 0) ? enCellViewComponent1 : enCellViewComponent2;

            // Page prefabs must carry a CJScrollItemView component; the cast result is used
            // directly below.
            var itemView = scroller.GetCellView(cellView) as CJScrollItemView;
            itemView.name = "Cell " + dataIndex.ToString()+"___"+(dataIndex % 2 == 0).ToString();

            try
            {
                int needShowCount = 8;
                // Only the final page can be partial. With 1078 levels there are 135 pages, and
                // page 134 shows 1078 - 134 * 8 = 6 levels.
                if (dataIndex == _maxPageCount - 1)
                {
                    needShowCount = levelCount - dataIndex * 8;
                }
                itemView.SetShow(dataIndex, needShowCount, compLevelCount, levelCount, true);

                // First level on this page: page 50 starts at level 401.
                var levelLowIdx = 8 * dataIndex + 1;

                for (int i=0; i< selectLevels.Count; i++)
                {
                    // The last tab's range has no upper end, so int.MaxValue stands in as its
                    // bound.
                    int nextLevel = i + 1 < selectLevels.Count ? selectLevels[i + 1] : int.MaxValue;
                    // The tab highlight follows the pages the scroller builds. It changes only
                    // when the page's first level falls in a tab's range and CurSelLevel is below
                    // that range's end. For example, page 50 (level 401) marks tab 2 when
                    // CurSelLevel < 601.
                    if(levelLowIdx >= selectLevels[i] && levelLowIdx < nextLevel)
                    {
                        if (MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < nextLevel)
                        {
                            SetJumpSelectState(i);
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                QDebug.LogError("GetCellView cellIndex= " + cellIndex + " :::::::: " + e);
            }

            return itemView;
        }
        #endregion
        
    }
}
