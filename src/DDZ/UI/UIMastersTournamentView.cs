/*
 * Shows a leaderboard screen for a scoreboard activity. The screen has a header, a tab column, a
 * daily/total board switch, a horizontal strip of date buttons, the player's own rank row and a
 * virtualized rank list. On enable it reads the activity info from MastersTournamentMgr, picks the
 * board and date to show first, builds the date strip and sends a rank request. The answer arrives
 * through the RefreshMastersTournamentRankInfo event, which fills the own-rank row and reloads the
 * scroller. curBangIndex and curDateIndex are shared state that the button handlers read and
 * update before each new request. Every request clears the list and starts a spinner, which is
 * hidden when the data is shown or after 30 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Acts as the EnhancedScroller delegate for its own rank list, so the scroller pulls the row
    /// count, row height and cell views back from this class.
    /// </summary>
    public class UIMastersTournamentView : UIBaseView,IEnhancedScrollerDelegate
    {
        #region 界面控件

        /// <summary>
        /// 背景
        /// </summary>
        private Transform _imageBg;

        /// <summary>
        /// 返回按钮
        /// </summary>
        private Button _backBtn;

        /// <summary>
        /// 标题
        /// </summary>
        private Text _title;

        /// <summary>
        /// 帮助按钮
        /// </summary>
        private Button _helpBtn;
        
        /// <summary>
        /// 活动时间
        /// </summary>
        private Text _activeTime;

        /// <summary>
        /// 左边toggles
        /// </summary>
        private List<Transform> _leftToggles;

        /// <summary>
        /// 查看赛制奖励
        /// </summary>
        private Button _cbbbBtn;

        /// <summary>
        /// 我的奖励
        /// </summary>
        private Button _wdjlBtn;
        
        /// <summary>
        /// 领取奖励红点
        /// </summary>
        private GameObject _rewardRedPoint;

        /// <summary>
        /// toggle_rb
        /// </summary>
        private Button _toggle_rb;

        /// <summary>
        /// toggle_zb
        /// </summary>
        private Button _toggle_zb;

        /// <summary>
        /// toggle_rb_selected
        /// </summary>
        private GameObject _rb_seleted;
        
        /// <summary>
        /// toggle_rb_unselected
        /// </summary>
        private GameObject _rb_unseleted;
        
        /// <summary>
        /// toggle_zb_selected
        /// </summary>
        private GameObject _zb_seleted;
        
        /// <summary>
        /// toggle_zb_unselected
        /// </summary>
        private GameObject _zb_unseleted;

        /// <summary>
        /// 刷新
        /// </summary>
        private Button _refreshBtn;

        /// <summary>
        /// 日期按钮
        /// </summary>
        private List<GameObject> _dateBtnList;

        #region 自己排名

        /// <summary>
        /// 自己排名
        /// </summary>
        private Text self_txt_rank;

        /// <summary>
        /// 排名图片
        /// </summary>
        private Image self_img_rank;
        
        /// <summary>
        /// 未上榜
        /// </summary>
        private GameObject self_img_wsb;

        /// <summary>
        /// 自己头像
        /// </summary>
        private URLRawImage self_userPic;
        
        /// <summary>
        /// 自己奖励框
        /// </summary>
        private GameObject self_rewardKuang;

        /// <summary>
        /// 自己奖励图片
        /// </summary>
        private RawImage self_userPicKuang;
        
        /// <summary>
        /// 自己奖励图片象头的图片特效
        /// </summary>
        private Image self_userPicKuangImg;
        
        /// <summary>
        /// 自己昵称
        /// </summary>
        private Text self_txt_name;

        /// <summary>
        /// 自己积分
        /// </summary>
        private Text self_txt_score;

        /// <summary>
        /// 进入快速匹配
        /// </summary>
        private Button _enterTableBtn;

        #endregion
        
        #endregion
        
        /// <summary>
        /// curBangIndex is 1 for the daily board and 2 for the total board, as set by
        /// UpdateBangButtons. curDateIndex indexes the issues of ranks[selectRankIndex]; it is -1
        /// when the requested issue was not found.
        /// </summary>
        public int curBangIndex = 1;
        public int curDateIndex = 0;

        /// <summary>
        /// 当前暂无数据提示
        /// </summary>
        private GameObject noRankDesc;

        /// <summary>
        /// itemObj caches the loaded row prefab so later reloads skip the async load;
        /// cellViewPrefab is taken from it, and GetNumberOfCells reports 0 rows until it is set.
        /// </summary>
        private EnhancedScroller rankScroller;
        private System.Object itemObj;
        public EnhancedScrollerCellView cellViewPrefab;

        /// <summary>
        /// rankCount is the row count the scroller is told; handlers set it to 0 before ClearAll so
        /// the list stays empty while a new request is pending.
        /// </summary>
        public int rankCount = 0;
        private ScoreboardActivityInfo scoreboardActivityInfo;
        private ScoreboardActivityRankInfoResult scoreboardActivityEnterResult;
        private ScoreboardActivityRankInfo scoreboardActivityRankInfo;
        private List<RankInfo> rankInfo;
        private GameObject loadingwintips;
        /// <summary>
        /// Reset to 0 in OnEnable and never changed here, so the first rank entry supplies every
        /// issue list this view reads.
        /// </summary>
        private int selectRankIndex = 0;
        private string itemPrefabPath = "UI/Prefabs/View/mastersTournament/itemRank.prefab";
        Coroutine loadingCoroutine;
        /// <summary>
        /// True when the board first shown on enable was the total board (rankType 2);
        /// ChooseRBBtnFunc uses it to pick the last date when no date is selected.
        /// </summary>
        private bool issueNumEnd = false;
        /// <summary>
        /// Throttle flag for the date buttons, set on an accepted click and cleared 0.5 seconds
        /// later by SetWaitingStateFalse through Invoke.
        /// </summary>
        private bool isWaitingFor = false;
        
        #region init

        /// <summary>
        /// Finds every control by its path under this transform and wires click handlers. The paths
        /// must match the prefab hierarchy: Find returns null for a missing path, and the chained
        /// GetComponent or gameObject then throws.
        /// </summary>
        public override void initView()
        {
            base.initView();
            _imageBg = transform.Find("BgRoot/BgImage");
            _backBtn = transform.Find("BgRoot/Top/btn_back").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_backBtn, CloseWinBtnFunc);
            _title = transform.Find("BgRoot/Top/layout/title").GetComponent<Text>();
            _helpBtn = transform.Find("BgRoot/Top/layout/info/btn_help").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_helpBtn, OpenInfoWinBtnFunc, true, true);
            _activeTime = transform.Find("BgRoot/Top/layout/time").GetComponent<Text>();
            _leftToggles = new List<Transform>();
            // The loop runs once, so _leftToggles holds only the btn1 tab.
            for (int i = 1; i <= 1; i++)
            {
                _leftToggles.Add(transform.Find($"ContentRoot/Left/tab/btn{i}"));
            }
            _cbbbBtn = transform.Find("ContentRoot/Left/btn_cbbb").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_cbbbBtn, OpenScoreWinBtnFunc, true, true);
            _wdjlBtn = transform.Find("ContentRoot/Left/btn_wdjl").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_wdjlBtn, OpenRewardWinBtnFunc, true, true);
            _rewardRedPoint = transform.Find("ContentRoot/Left/btn_wdjl/redPoint").gameObject;
            _rewardRedPoint.SetActive(false);
            _toggle_rb = transform.Find("ContentRoot/Right/Top/toggleBtns/toggle_ribang").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_toggle_rb, ChooseRBBtnFunc, true, true);
            _toggle_zb = transform.Find("ContentRoot/Right/Top/toggleBtns/toggle_zongbang").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_toggle_zb, ChooseZBBtnFunc, true, true);
            _rb_seleted = transform.Find("ContentRoot/Right/Top/toggleBtns/toggle_ribang/selected").gameObject;
            _rb_unseleted = transform.Find("ContentRoot/Right/Top/toggleBtns/toggle_ribang/unselected").gameObject;
            _zb_seleted = transform.Find("ContentRoot/Right/Top/toggleBtns/toggle_zongbang/selected").gameObject;
            _zb_unseleted = transform.Find("ContentRoot/Right/Top/toggleBtns/toggle_zongbang/unselected").gameObject;
            _refreshBtn = transform.Find("ContentRoot/Right/Top/btn_refresh").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_refreshBtn, RefreshBtnFunc, true, true);

            self_txt_rank = transform.Find("ContentRoot/Right/SelfRank/txt_rank").GetComponent<Text>();
            self_img_rank = transform.Find("ContentRoot/Right/SelfRank/img_rank").GetComponent<Image>();
            self_img_wsb = transform.Find("ContentRoot/Right/SelfRank/img_wsb").gameObject;
            self_userPic = transform.Find("ContentRoot/Right/SelfRank/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            self_rewardKuang = transform.Find("ContentRoot/Right/SelfRank/userAvatar/reward_kuang").gameObject;
            self_userPicKuang = transform.Find("ContentRoot/Right/SelfRank/userAvatar/reward_kuang/pic").GetComponent<RawImage>();
            self_userPicKuangImg = transform.Find("ContentRoot/Right/SelfRank/userAvatar/reward_kuang/local_reward_pic").GetComponent<Image>();
            self_txt_name = transform.Find("ContentRoot/Right/SelfRank/txt_name").GetComponent<Text>();
            self_txt_score = transform.Find("ContentRoot/Right/SelfRank/score/txt_score").GetComponent<Text>();
            _enterTableBtn = transform.Find("ContentRoot/Right/SelfRank/btn_enterTable").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_enterTableBtn, EnterTableBtnFunc, true, true);

            noRankDesc = transform.Find("ContentRoot/Right/NoRankDesc").gameObject;
            rankScroller = transform.Find("ContentRoot/Right/RankList").GetComponent<EnhancedScroller>();
            // After this assignment the scroller calls GetNumberOfCells, GetCellViewSize and
            // GetCellView on this view whenever it reloads.
            rankScroller.Delegate = this;

            loadingwintips = transform.Find("ContentRoot/loadingwintips").gameObject;

            // Full-area button that hosts reparented reward tips; it starts hidden, and clicking
            // it hides it and destroys the tips under it.
            rewardTipsBtn = transform.Find("ContentRoot/rewardTips").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(rewardTipsBtn, HideRankRewardTips, true, true);
            rewardTipsBtn.gameObject.SetActive (false);

            // Content of the date strip; CreateDateView shifts it horizontally, and
            // UpdateBangButtons hides it on the total board.
            content = transform.Find("ContentRoot/Right/DateView/Viewport/Content");
        }
        
        /// 适配屏幕大小
        private void ResolutionFit()
        {
            // Scales the background so it covers its parent by comparing width/height ratios. For
            // example, an image of 1000x500 (ratio 2.0) in a parent of 1600x900 (ratio 1.78) takes
            // the first branch: scale = 900/500 = 1.8, giving 1800x900, which fills the height and
            // overflows the width.
            Rect rectImg = _imageBg.GetComponent<RectTransform>().rect;
            float iw = rectImg.width / rectImg.height;
            
            Rect rectParent = _imageBg.transform.parent.GetComponent<RectTransform>().rect;
            float ph = rectParent.width / rectParent.height;
            
            float scale = 1;

            if (iw > ph)
            {
                //高对齐
                scale = rectParent.height / rectImg.height;
            }
            else
            {
                //宽对齐
                scale = rectParent.width / rectImg.width;
            }
            _imageBg.transform.localScale = new Vector3(scale,scale,1);
        }

        #endregion
        
        #region 回调

        /// <summary>
        /// Called on every show, so the view is rebuilt from fresh activity info each time. The
        /// order matters: the info must be read before the top and left views; selectRankIndex is
        /// reset before GetDateIndex searches its issues; and curDateIndex and curBangIndex are set
        /// before CreateDateView, which uses both for the scroll offset and the highlight.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            ResolutionFit();
            RegisterEvent();
            scoreboardActivityInfo = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityInfo();
            selectRankIndex = 0;
            UpdateTopView();
            UpdateLeftView();
            UpdateRewardRedPoint(scoreboardActivityInfo.hasReward);
            var rankShowFirst = scoreboardActivityInfo.rankShowFirst;
            curDateIndex = GetDateIndex(rankShowFirst.issueNum);
            issueNumEnd = rankShowFirst.rankType == 2;
            UpdateBangButtons(rankShowFirst.rankType);
            CreateDateView();
            // A rankType of 1 requests the daily board for the issue; any other value requests the
            // total board. The reply comes back later through OnScoreboardActivityRankInfo.
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(rankShowFirst.issueNum, rankShowFirst.rankType == 1 ? "dailyRank" : "totalRank");
            ShowLoading();
        }
        
        /// <summary>
        /// Unregisters the three events so a hidden view no longer reacts to rank replies or tip
        /// requests.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEvent();
        }
        
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventDefineCode.RefreshMastersTournamentRankInfo, OnScoreboardActivityRankInfo);
            EventCenter.Instance.Register(EventDefineCode.ShowMastersTournamentRankRewardTips, ShowRankRewardTips);
            EventCenter.Instance.Register(EventDefineCode.UpdateMastersTournamentRewardRedPoint, OnUpdateRewardRedPoint);
        }

        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(EventDefineCode.RefreshMastersTournamentRankInfo, OnScoreboardActivityRankInfo);
            EventCenter.Instance.Unregister(EventDefineCode.ShowMastersTournamentRankRewardTips, ShowRankRewardTips);
            EventCenter.Instance.Unregister(EventDefineCode.UpdateMastersTournamentRewardRedPoint, OnUpdateRewardRedPoint);
        }
        
        /// <summary>
        /// Event handler for a rank reply: it replaces the cached result and row list with the
        /// manager's latest data and redraws.
        /// </summary>
        private void OnScoreboardActivityRankInfo()
        {
            scoreboardActivityRankInfo = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityRankInfo();
            rankInfo = scoreboardActivityRankInfo.rankInfo;
            UpdateRankView();
        }

        /// <summary>
        /// The own-rank row is redrawn on every reply. With rows, the list is reloaded in a
        /// coroutine that hides the spinner when done. With no rows, a message is chosen and the
        /// spinner is hidden at once.
        /// </summary>
        public void UpdateRankView()
        {
            UpdateSelfRank();
            
            rankCount = rankInfo.Count;
            if (rankCount > 0)
            {
                noRankDesc.SetActive(false);
                StartCoroutine(UpdateRankListView());
            }
            else
            {
                // The state stays 0 when curDateIndex has no issue (GetDataIssueNum returns null)
                // or when no issue matches.
                int rankTimeState = 0;
                string dataIssueNum = GetDataIssueNum(curDateIndex);
                if (dataIssueNum != null)
                {
                    List<Issue> issues = scoreboardActivityInfo.ranks[selectRankIndex].issues;
                    for (int i = 0; i < issues.Count; i++)
                    {
                        if (dataIssueNum == issues[i].issueNum)
                        {
                            rankTimeState = issues[i].rankTimeState;
                            break;
                        }
                    }
                }

                // A state of 0 shows the not-yet-started message; any other state shows the
                // message that nobody is on the board yet.
                var str = rankTimeState == 0 ? "活动未开始，敬请期待！" : "太遗憾啦，还没有人上榜！";
              
                noRankDesc.transform.GetComponent<Text>().text = str;
                noRankDesc.SetActive(true);
                
                loadingwintips.SetActive(false);
            }
        }
        
        /// <summary>
        /// Fills the header title and the activity time text from the activity's main window
        /// config.
        /// </summary>
        public void UpdateTopView()
        {
            WinMainConf winMainConf = scoreboardActivityInfo.winMainConf;
            _title.text = winMainConf.title;
            _activeTime.text = winMainConf.activityTimeDesc;
        }

        /// <summary>
        /// Writes subTitle and subDesc into both the selected and unselected children, so a tab
        /// reads the same in either state.
        /// </summary>
        public void UpdateLeftView()
        {
            List<Rank> ranks = scoreboardActivityInfo.ranks;
            for (int i = 0; i < ranks.Count; i++)
            {
                var rank = ranks[i];
                if (_leftToggles[i])
                {
                    _leftToggles[i].Find("selected/Text").GetComponent<Text>().text = ranks[i].subTitle;
                    _leftToggles[i].Find("selected/Text1").GetComponent<Text>().text = ranks[i].subDesc;
                    _leftToggles[i].Find("unselected/Text").GetComponent<Text>().text = ranks[i].subTitle;
                    _leftToggles[i].Find("unselected/Text1").GetComponent<Text>().text = ranks[i].subDesc;                    
                }
            }
        }
        
        /// <summary>
        /// 更新领取奖励红点
        /// </summary>
        public void OnUpdateRewardRedPoint(int show)
        {
            UpdateRewardRedPoint(show == 1);
        }
        
        /// <summary>
        /// 更新领取奖励红点
        /// </summary>
        public void UpdateRewardRedPoint(bool show)
        {
            _rewardRedPoint.SetActive(show);
        }

        /// <summary>
        /// Linear search by issueNum through the selected rank's issues; returns the first matching
        /// index, or -1 when none matches.
        /// </summary>
        public int GetDateIndex(string date)
        {
            int dateIndex = -1;
            List<Issue> issues = scoreboardActivityInfo.ranks[selectRankIndex].issues;
            for (int i = 0; i < issues.Count; i++)
            {
                if (date == issues[i].issueNum)
                {
                    dateIndex = i;
                    break;
                }
            }
            return dateIndex;
        }

        /// <summary>
        /// Index of the last issue; -1 when the list is empty.
        /// </summary>
        public int GetLastDateIndex()
        {
            return scoreboardActivityInfo.ranks[selectRankIndex].issues.Count - 1;
        }

        /// <summary>
        /// Bounds-checked lookup that returns null for -1, an out-of-range index or a null entry.
        /// The date and daily-board handlers skip their request on null.
        /// </summary>
        public string GetDataIssueNum(int index)
        {
            string issueNum = null;
            List<Issue> issues = scoreboardActivityInfo.ranks[selectRankIndex].issues;
            if (index > -1 && index < issues.Count)
            {
                if (issues[index] != null)
                {
                    issueNum = issues[index].issueNum;
                }
            }
            return issueNum;
        }

        /// <summary>
        /// Rebuilds the date strip. It destroys the clones from the previous call, then clones the
        /// template "date" once per issue. The content is shifted left by whole button widths so
        /// the selected date starts at the left edge; for example, a width of 200 with curDateIndex
        /// 3 places the content at x = -600.
        /// </summary>
        public void CreateDateView()
        {
            if (_dateBtnList != null)
            {
                for (int i = 0; i < _dateBtnList.Count; i++)
                {
                    Destroy(_dateBtnList[i]);
                }
            }
            _dateBtnList = new List<GameObject>();
            GameObject tempGO = transform.Find("ContentRoot/Right/DateView/Viewport/Content/date").gameObject;
            float x = -curDateIndex * tempGO.transform.GetComponent<RectTransform>().sizeDelta.x;
            content.localPosition = new Vector2(x, content.localPosition.y);
            List<Issue> issues = scoreboardActivityInfo.ranks[selectRankIndex].issues;
            for (int i = 0; i < issues.Count; i++)
            {
                var issue = issues[i];
                // The for loop has a single variable i, so each closure needs its own copy, or
                // every button would report the final value.
                int index = i;
                // The template "date" is cloned once per issue. Clones from an earlier call are
                // destroyed at the start of each call.
                GameObject btnGo = UnityEngine.Object.Instantiate(tempGO, content);
                GameCommon.RegisterButtonClickEvent(btnGo.transform.GetComponent<Button>(), btn =>
                {
                    // Clicks within 0.5 seconds of an accepted click are ignored, which limits how
                    // fast date requests can be sent.
                    if (isWaitingFor)
                    {
                        return;
                    }
                    isWaitingFor = true;
                    Invoke("SetWaitingStateFalse", 0.5f);
                    ChooseDateBtnFunc(index);
                },true,true);
                GameObject btnGoH = btnGo.transform.Find("img_h").gameObject;
                btnGo.transform.Find("txt_n").GetComponent<Text>().text = issue.date;
                // The highlight is shown only on the daily board and only on the current date.
                btnGoH.SetActive(curBangIndex == 1 && curDateIndex == i);
                btnGo.SetActive(true);
                _dateBtnList.Add(btnGo);
            }
        }

        private void SetWaitingStateFalse()
        {
            isWaitingFor = false;
        }
        
        /// <summary>
        /// Clicking the date already shown on the daily board does nothing. From the total board,
        /// it switches to daily first. It then selects and highlights the date, empties the list
        /// and requests that issue's daily board.
        /// </summary>
        private void ChooseDateBtnFunc(int index)
        {
            if (curBangIndex == 1 && curDateIndex == index)
            {
                return;
            }

            if (curBangIndex == 2)
            {
                UpdateBangButtons(1);
            }
            UpdateDateBtns(index);
            rankCount = 0;
            rankScroller.ClearAll();
            string dataIssueNum = GetDataIssueNum(curDateIndex);
            if (dataIssueNum != null)
            {
                MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(dataIssueNum, "dailyRank");
                ShowLoading();
            }
        }

        /// <summary>
        /// An index of -1 keeps curDateIndex unchanged and clears every highlight, since no button
        /// has index -1; ChooseZBBtnFunc relies on this to remember the date.
        /// </summary>
        private void UpdateDateBtns(int index)
        {
            curDateIndex = index != -1 ? index : curDateIndex;
            for (int i = 0; i < _dateBtnList.Count; i++)
            {
                _dateBtnList[i].transform.Find("img_h").gameObject.SetActive(index == i);
            }
        }

        /// <summary>
        /// On first use, loads the row prefab through CoLoadAsync and caches it in itemObj; later
        /// calls reuse it. Both paths set cellViewPrefab before ReloadData, so GetNumberOfCells
        /// then reports rankCount, and both hide the spinner.
        /// </summary>
        private IEnumerator UpdateRankListView()
        {
            if (itemObj == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(itemPrefabPath,typeof(GameObject),
                    pref =>
                    {
                        itemObj = pref;
                        cellViewPrefab = (itemObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                        rankScroller.ReloadData();
                        loadingwintips.SetActive(false);
                    });
            }
            else
            {
                cellViewPrefab = (itemObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                rankScroller.ReloadData();
                loadingwintips.SetActive(false);
            }
        }

        /// <summary>
        /// Returns 0 while no prefab is known, so the scroller never asks for cells it cannot
        /// build.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (!cellViewPrefab)
            {
                return 0;
            }
            QDebug.Log($"rankCount = {rankCount}");
            return rankCount;
        }

        /// <summary>
        /// Every row is 130 units tall, whatever its data.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 130;
        }

        /// <summary>
        /// The scroller returns a recycled or new view built from cellViewPrefab. The view is
        /// renamed with its data index and filled with that row; an exception from SetData is
        /// logged with the counts, and the view is still returned.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            UIMastersTournamentRankItem cellView =  scroller.GetCellView(cellViewPrefab) as UIMastersTournamentRankItem;
            cellView.name = "Cell " + dataIndex;
            try
            {
                cellView.SetData(dataIndex,rankInfo[dataIndex]);
            }
            catch (Exception e)
            {
                QDebug.LogError($"rankCount = {rankCount}, cellIndex = {cellIndex}");
            }
            return cellView;
        }

        #region UpdateSelfRank
        
        /// <summary>
        /// Redraws the player's own row. The avatar, decoration frame and name (shortened with a
        /// limit of 6) come from local user data; the rank and score come from the latest reply. A
        /// nonzero inRank shows the rank, and an inRank of 0 shows the not-on-board image.
        /// </summary>
        public void UpdateSelfRank()
        {
            {
                self_userPic.imgSizeType = ImageSizeType.NativeSizeScale;
                var avatarid = $"item:{UserData.Instance.headKindId}";
                    GameCommon.SetHeadAvatar(self_userPic,UserData.Instance.purl,avatarid);
                DecorationRewardData data;
                Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out data);
                LoadItemPicFromLocalOrWebForLobby(self_rewardKuang, data);
                self_txt_name.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 6);
            }

            CurentRankUserInfo curentRankUserInfo = scoreboardActivityRankInfo.curentRankUserInfo;
            if (curentRankUserInfo.inRank == 0)
            {
                self_txt_rank.gameObject.SetActive(false);
                self_img_rank.gameObject.SetActive(false);
                self_img_wsb.SetActive(true);
            }
            else
            {
                // Ranks below 4 use the sprite named after the rank, so rank 2 loads rank_2.png,
                // while rank 7 is shown as the text "7".
                if (curentRankUserInfo.rank < 4)
                {
                    self_txt_rank.gameObject.SetActive(false);
                    var path = $"UI/Atlas/comment/other/rank_{curentRankUserInfo.rank}.png";
                    // The image is shown only when the load callback runs, so it stays hidden
                    // until the sprite is assigned.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
                        resObj =>
                        {
                            self_img_rank.sprite = (Sprite)resObj;
                            self_img_rank.gameObject.SetActive(true);
                        });
                }
                else
                {
                    self_img_rank.gameObject.SetActive(false);
                    self_txt_rank.gameObject.SetActive(true);
                    self_txt_rank.text = curentRankUserInfo.rank.ToString();
                }
                self_img_wsb.SetActive(false);
            }
            self_txt_score.text = curentRankUserInfo.score.ToString();
        }
        
         /// <summary>
         /// Shows a decoration in the frame, trying three sources in turn: a config prefabPath
         /// played as an effect, a config imagePath loaded as an image, then a local picture path.
         /// When there is no local path, or its sprite fails to load, it falls back to the URL
         /// picture from picUrl. The previous effect is cleared first, so switching decorations
         /// does not stack effects.
         /// </summary>
         private void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            GameObject rewardImagePicGo = rewardGO.transform.Find("local_reward_pic").gameObject;
            var trans = rewardImagePicGo.transform;
            
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(trans);
            var kindKey = "item:" + rewardData.kindId;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item",    out var prefabPath,    kindKey, "prefabPath"))
            {
                GameObjectEx.SetActiveEx(rewardImagePicGo.gameObject, true);
                GameObjectEx.SetActiveEx(rewardPicGO.gameObject, false);
                var image = rewardImagePicGo.GetComponent<UnityEngine.UI.Graphic>();
                // The image is made fully transparent so only the effect is visible. The effect
                // takes the sort order of the enclosing layer's canvas so it draws at this
                // window's depth.
                image.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
                var sortOrder =
                    gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>()
                        .sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, trans,
                    Convert.ToInt32(rewardData.kindId), prefabPath);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path, kindKey, "imagePath"))
            {
                GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), path);
                rewardImagePicGo.SetActive(true);
                rewardPicGO.SetActive(false);
            }
            else
            {
                var picPath =
                    MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
                if (picPath != "")
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(picPath, typeof(Sprite),
                        imgSp =>
                        {
                            // The load completes later; this Unity null check skips the work if
                            // the object was destroyed meanwhile.
                            if (rewardImagePicGo != null)
                            {
                                if (imgSp != null)
                                {
                                    rewardImagePicGo.GetComponent<Image>().sprite = (Sprite)imgSp;
                                    rewardImagePicGo.SetActive(true);
                                    rewardPicGO.SetActive(false);
                                }
                                else
                                {
                                    Debug.LogWarning($"There is no local pic for itemId={rewardData.kindId}, path={picPath}");
                                    rewardImagePicGo.SetActive(false);
                                    rewardPicGO.SetActive(true);
                                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                                }
                            }
                        });
                }
                else
                {
                    Debug.LogWarning($"There is no local pic for itemId={rewardData.kindId}, path={picPath}");
                    rewardImagePicGo.SetActive(false);
                    rewardPicGO.SetActive(true);
                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                }
            }
        }
        
        #endregion
        
        #endregion
        
        #region 点击事件
        
        /// <summary>
        /// Closes this window through the UI manager.
        /// </summary>
        private void CloseWinBtnFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMastersTournamentView>();
        }

        /// <summary>
        /// Opens the rules window.
        /// </summary>
        private void OpenInfoWinBtnFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMastersTournamentRuleView>();
        }
        
        /// <summary>
        /// Sends a request to the manager; nothing is opened here directly.
        /// </summary>
        private void OpenScoreWinBtnFunc(Button btn)
        {
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityScoreUpStore();
        }

        /// <summary>
        /// Sends a reward info request to the manager.
        /// </summary>
        private void OpenRewardWinBtnFunc(Button btn)
        {
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRewardInfo();
        }

        /// <summary>
        /// Switches to the daily board unless it is already shown. When the view opened on the
        /// total board and no date is selected, it jumps to the last date; for example, with 5
        /// issues curDateIndex becomes 4. The request is sent only when that index yields an issue
        /// number.
        /// </summary>
        private void ChooseRBBtnFunc(Button btn)
        {
            if (curBangIndex == 1)
            {
                return;
            }
            UpdateBangButtons(1);
            if (issueNumEnd && curDateIndex == -1)
            {
                curDateIndex = GetLastDateIndex();
            }
            UpdateDateBtns(curDateIndex);
            rankCount = 0;
            rankScroller.ClearAll();
            string dataIssueNum = GetDataIssueNum(curDateIndex);
            if (dataIssueNum != null)
            {
                MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(dataIssueNum, "dailyRank");
                ShowLoading();
            }
        }

        /// <summary>
        /// Switches to the total board. Highlights are cleared, but curDateIndex is kept, so
        /// returning to the daily board restores the same date. The total board is requested with
        /// no issue number.
        /// </summary>
        private void ChooseZBBtnFunc(Button btn)
        {
            if (curBangIndex == 2)
            {
                return;
            }
            UpdateBangButtons(2);
            UpdateDateBtns(-1);
            rankCount = 0;
            rankScroller.ClearAll();
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(null, "totalRank");
            ShowLoading();
        }

        /// <summary>
        /// Stores the board type and shows the date strip only for the daily board (1); the
        /// selected and unselected states of the two toggles are flipped to match.
        /// </summary>
        private void UpdateBangButtons(int rankType)
        {
            curBangIndex = rankType;
            content.gameObject.SetActiveEx(rankType == 1);
            _rb_seleted.SetActive(rankType == 1);
            _rb_unseleted.SetActive(rankType == 2);
            _zb_seleted.SetActive(rankType == 2);
            _zb_unseleted.SetActive(rankType == 1);
        }
        
        /// <summary>
        /// Re-requests the board now shown. The issue number is taken from curDateIndex on either
        /// board, and may be null when the index is out of range.
        /// </summary>
        private void RefreshBtnFunc(Button btn)
        {
            rankCount = 0;
            rankScroller.ClearAll();
            var issueNum = GetDataIssueNum(curDateIndex);
            var rankType = curBangIndex == 1 ? "dailyRank" : "totalRank";
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(issueNum, rankType);
            ShowLoading();
        }
        
        /// <summary>
        /// 进入排局
        /// </summary>
        /// <param name="btn"></param>
        private void EnterTableBtnFunc(Button btn)
        {
            if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "pdk")
            {        
                HallInfo.Instance.sessionsDictionary.TryGetValue("bomb", out var session);
                QuickStartLogicCtrl.Instance.CalculateQuickStartRoomAndShowForRoomView(session);
            }
            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
        }
        #endregion
        
        /// <summary>
        /// 隐藏排行榜奖励Tips
        /// </summary>
        /// <param name="btn"></param>
        private void HideRankRewardTips(Button btn)
        {
            rewardTipsBtn.gameObject.SetActive(false);
            Transform tipTrans = rewardTipsBtn.transform;
            for (int i = 0; i < tipTrans.childCount; i++)
            {
                Destroy(tipTrans.GetChild(i).gameObject);
            }
        }

        private Button rewardTipsBtn;
        private Transform content;

        /// <summary>
        /// 显示RankReward
        /// </summary>
        /// <param name="param"></param>
        private void ShowRankRewardTips(object param)
        {
            Transform target =  rewardTipsBtn.transform;
            Transform tips = ((ShowRankRewardTips)param).tips;
            tips.gameObject.SetActive(true);
            tips.SetParent(target);
            target.gameObject.SetActive(true);
        }

        #region Loaing

        /// <summary>
        /// Restarts the spinner coroutine so only one 30-second timer is running. Stopping the old
        /// coroutine leaves the tweens running, but InitLoading kills each child's tweens before
        /// starting new ones.
        /// </summary>
        void ShowLoading()
        {
            if (loadingCoroutine != null)
            {
                StopCoroutine(loadingCoroutine);
            }
            loadingCoroutine = StartCoroutine(InitLoading());
        }

        /// <summary>
        /// Each child starts smaller by 0.1 per position (child 0 at 0.9, child 1 at 0.8, child 2
        /// at 0.7) before its pulse begins. The spinner is hidden after 30 seconds unless a reply
        /// hides it first.
        /// </summary>
        public IEnumerator InitLoading()
        {
            for (int i = 0; i < loadingwintips.transform.childCount; i++)
            {
                loadingwintips.transform.GetChild(i).transform.localScale = new Vector3(1 - (i + 1) * 0.1f, 1 - (i + 1) * 0.1f, 1 - (i + 1) * 0.1f);
                loadingwintips.transform.GetChild(i).DOKill();
                loadingwintips.transform.GetChild(i).GetComponent<Image>().DOKill();
                CircleAni(loadingwintips.transform.GetChild(i),i);
            }
            loadingwintips.SetActive(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(30f);
            loadingwintips.SetActive(false);
        }

        /// <summary>
        /// Child i first grows to full size and opacity over i * 0.06 seconds (child 3 takes 0.18
        /// s), which staggers the dots into a wave. It then shrinks to 0.55 scale and 0.3 alpha
        /// over 0.42 seconds before handing over to the endless loops.
        /// </summary>
        private void CircleAni(Transform trans,int i)
        {
            trans.DOScale(Vector3.one, i * 0.06f).onComplete += () =>
            {
                trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete += () =>
                {
                    AgainScale(trans);
                };
            };

            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), i * 0.06f).onComplete += () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete += () =>
                {
                    AgainColor(trans);
                };
            };
        }

        /// <summary>
        /// Repeats a 0.84-second grow-and-shrink cycle by chaining onComplete into itself. It stops
        /// only when the tween is killed, as InitLoading does with DOKill, which by default ends
        /// tweens without firing onComplete.
        /// </summary>
        private void AgainScale(Transform trans)
        {
            trans.DOScale(Vector3.one, 0.42f).onComplete += () =>
            {
                trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete += () =>
                {
                    AgainScale(trans);
                };
            };

        }
        /// <summary>
        /// The colour counterpart of AgainScale: alpha cycles between 1 and 0.3 every 0.84 seconds
        /// until the Image's tweens are killed.
        /// </summary>
        private void AgainColor(Transform trans)
        {
            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.42f).onComplete += () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete += () =>
                {
                    AgainColor(trans);
                };
            };
        }
        
        #endregion
    }
}
