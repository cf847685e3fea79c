/*
 * Drives the end-of-hand settlement window for a card table. Subclasses supply the hand's data
 * through the abstract hooks. initView looks up UI nodes once and wires buttons. Each OnEnable
 * rebuilds the seat list from the TableCallGameWin result, sorts the players by chips won, fills
 * one row per player, and then starts a coroutine. That coroutine animates the ranking progress
 * bar and reveals the action buttons. Event-bus handlers registered in OnAddListener later update
 * task icons, small-target progress, videos, report results and match prompts, and every handler
 * must be released again in OnRemoveListener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using LitJson;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ
{
    /// <summary>
    /// Abstract settlement view for one finished hand. The seat lists, the sorted ranking and the
    /// shared bubble list are rebuilt from gameWin on every enable. Subclasses override the virtual
    /// hooks for mode-specific buttons, guide handling and bankruptcy handling.
    /// </summary>
    public abstract class UIJiesuanBase : UIBaseView
    {
        /// <summary>
        /// One entry per non-null seat in the win packet, in seat1..seat4 order. Element 0 of each
        /// inner list is read as the chip delta and element 1 is compared with zero to detect a
        /// busted player; both go through Convert.ToInt64.
        /// </summary>
        protected List<List<object>> listSeat = new List<List<object>>();
        protected TableCallGameWin gameWin;
        private Transform bgRoot;
        protected Transform contentRoot;
        protected GameObject jiesuanShowGO;
        
        protected GameObject combineShowGO;

        protected GameObject titleInfo;

        protected Transform playerInfosParent;
        protected GameObject playerInfoPrefab;
        protected List<Transform> playerInfos;

        protected GameObject xiangqingWindow;
        protected Text desc;

        protected Transform btnParent;
        protected Transform buttonReturnGobj;
        protected Transform buttonContinueGameGobj;
        protected Button buttonContinueBtn;
        protected Transform buttonSniperAgainGobj;
        protected RawImage buttonSniperAgainAvatar;
        protected Transform _btnMingPaiStart;
        protected Button _btnDianFengSai;
        protected List<GameObject> bubbleList;
        protected const string MULTI_DETAILS_PREFAB = "UI/Prefabs/Common/MultiDetails.prefab";
        protected const string SCOREBOARD_DETAILS_PREFAB = "UI/Prefabs/Common/ScoreboardDetails.prefab";
        /// <summary>
        /// Set by ReSetPosWithScoreboard when the win packet carries score-ranking detail. While it
        /// is true, SetSifangqian hides the extra-coin badge for the local player.
        /// </summary>
        protected bool showScoreboard;
        private string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoGameWinPlayPop.prefab";
        protected Color32 colorPlayer;
        protected Color32 colorOtherPlayer;
        protected bool isMush;
        /// <summary>
        /// The local player's chip delta and bust flag from the last SetPlayersInfo pass.
        /// Subclasses can read them after the rows are filled; they are not reset between hands.
        /// </summary>
        protected long deltaCoinSelf;
        protected bool isPochanSelf;

        protected GameObject smallTarget1;
        protected GameObject smallTarget2;
        protected GameObject dfwSmallTarget;
        protected GameObject monsterSmallTarget;

        #region long press btn to local

        /// <summary>
        /// Hold time in seconds before the long-press button hides the window; it is passed to
        /// AddLongPressListener in initView.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        private bool isLongPress;
        private float curLongPressTime;
        private bool isHideContentRoot;

        #endregion

        protected Transform _sharkBtnPos;
        protected Transform upRightNode;

        protected Transform _btnReport;
        public Transform videoBox;

        protected GameObject _gloryRoadParent;
        protected Text _gloryRoadRankText;
        protected Button _gloryRoadDetailBtn;
        protected Image _gloryRoadRenPic;
        protected URLRawImage _gloryRoadFloorPic;
        protected Text _gloryRoadGradeText;
        protected Slider _gloryRoadSlider;
        private GameObject _sliderLizi;
        protected MButton _gloryRoadRewardBtn;
        protected Text _gloryRoadSliderText;
        private GameObject _winAbovePic;
        private GameObject _loseAbovePic;
        private Transform _gloryRoadRewardDetailPanel;
        private GameObject _gloryRoadHighestTip;

        private Button _bgImgMaskBtn;
        private Transform roleRoot;
        private MButton longPressBtn;
        protected UISoundButton btnGameReward;
        protected Image gameRewardRedPoint;
        protected Transform _uiTop;

        /// <summary>
        /// Display order of the players. Each entry maps a row to its index in listSeat and to a
        /// seat id (index + 1). InitListSeat sorts it by descending chip delta, so row 0 shows the
        /// biggest winner.
        /// </summary>
        protected List<SitForRank> sitForRankList = new List<SitForRank>();

        protected bool _isCallSharkBtnMode = true;

        private float vedioWaitTime;

        private bool vedioHasShow;

        protected Transform bubbleTips;
        protected Text bubbleTipsText;
        protected MButton bubbleTipsBtn;

        protected RoleController roleController;

        protected GameObject m_smallTargetItem_GameObject;
        protected RectTransform m_smallTargetContent_RectTransform;

        protected MButton m_hideBtn_MButton;
        protected MButton m_showBtn_MButton;

        protected MImage m_specialBG_MImage;

        public Button _sharkChargeBtn;
        
        /// <summary>
        /// Data hooks the concrete settlement view must implement. They are queried repeatedly
        /// while rows are filled, so they should return the current hand's values without side
        /// effects.
        /// </summary>
        protected abstract bool IsSelfWin();
        protected abstract void SetJiesuanMgrData();
        protected abstract TableCallGameWin GetGameWinData();
        protected abstract void ShowTargetTaskRewards();
        protected abstract int GetMySeatId();
        protected abstract int GetLeftSeatId();
        protected abstract int GetRightSeatId();
        protected abstract int GetDizhuSeatId();
        protected abstract Dictionary<int, TableSeat> GetTableSeatDic();
        protected abstract WoreItemData GetWoreItemData(int seatId);
        protected abstract WoreItemData GetGuajianItemData(int seatId);
        protected abstract TableInfo GetTableInfo();
        protected abstract VideoRankData GetVideoRankData();
        
        /// <summary>
        /// One-time setup when the view is created. It loads the hand's data, resolves every child
        /// node by path, and registers button callbacks. Because the node lookups use Find with
        /// fixed paths, renaming a node in the prefab makes the matching lookup here return null.
        /// </summary>
        public override void initView()
        {
	        // 新手不是教学并且不是派对赛模式下，刷新任务信息
	        if (!MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
	        {
		        MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(true);
	        }
	        
	        // Must run before GetGameWinData, because the subclass stores the hand's data in its
	        // manager here and the next line reads it back.
	        SetJiesuanMgrData();

	        gameWin = GetGameWinData();
	        
	        // 重要幸运关相关
	        if (gameWin?.roleEffects?.effects != null)
	        {
		        // Scans the role effects attached to the result. For each effects_gameWin entry
		        // whose role has a non-empty "endAct" config array, the first array element is
		        // used as the sprite path for BgRoot/specialBG. If several entries match, the last
		        // one processed wins.
		        for (int i = 0, count = gameWin.roleEffects.effects.Count; i < count; i++)
		        {
			        if (gameWin.roleEffects.effects[i] == SkillEffectType.effects_gameWin &&
			            Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out var array,
				            new string[] { gameWin.roleEffects.roleId, "endAct" }) && array.Length > 0)
			        {
				        string bgPath = array[0];
				        m_specialBG_MImage = transform.Find("BgRoot/specialBG").GetComponent<MImage>();
				        m_specialBG_MImage?.SetSprite(bgPath);
			        }
		        }
	        }
	        
	        // Requests the small-target progress for the current room. The reply arrives through
	        // the BROCAST_SMALL_TARGET event and is drawn by ShowSmallTarget.
	        RequestSmallTargetInfo();

	        MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
            bgRoot = transform.Find("BgRoot");
            contentRoot = transform.Find("ContentRoot");
            jiesuanShowGO = contentRoot.Find("jiesuanShow").gameObject;
            _uiTop = contentRoot.Find("UI_top");

            #region 玩家信息

            playerInfosParent = jiesuanShowGO.transform.Find("playInfos");

            
            playerInfos = new List<Transform>();
            // Rows are looked up by name (PlayInfo1, PlayInfo2, ...), one for each child of
            // playInfos, and all start hidden. SetPlayersInfo later activates one row per player
            // in ranking order.
            for (int i = 0; i < playerInfosParent.childCount; i++)
            {
                var child = playerInfosParent.Find($"PlayInfo{i + 1}");
                playerInfos.Add(child);
                child.gameObject.SetActiveEx(false);
            }

            buttonReturnGobj = contentRoot.Find("return");
            GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn, true, false);
            
            #endregion

            #region 详情弹窗
            
            xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
            desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
            contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(() =>
            {
                xiangqingWindow.SetActive(false);
            });

            #endregion
            
            AddUserTitle(contentRoot);

            btnParent = contentRoot.Find("BtnsParent");
            buttonContinueGameGobj = btnParent.Find("btn_jiesuan_continueGame");
            buttonContinueBtn = buttonContinueGameGobj.GetComponent<Button>();
            // The entry-ticket hint on the continue button is skipped while the
            // UIJiesuanGoFastChip window is open; UpdateRuchangka follows the same rule.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGoFastChip>())
            {
	            
	            //添加入场卡使用限制检测
	            if (gameWin != null)
	            {
		            // Integer division of the room id gives the layout id used for the lookup. For
		            // example, roomId 1234567 / 10000 = 123. When a layout exists, its ticket type
		            // is copied onto the current room info before the hint is added.
		            int tempMixId = (int)(gameWin.roomId / 10000L);
		            var roomInfo = MonoSingleton<SecondaryHallMgr>.Instance.GetRoomLayoutRoomInfo(tempMixId);
		            if (roomInfo != null)
		            {
			            // GetCurRoomInfo's result is written to without a null check, so this
			            // branch relies on the room manager returning an object for the mix id.
			            var tmpRoomInfo = MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(tempMixId, "");
			            tmpRoomInfo.entryTicketType = roomInfo.entryTicketType;
			            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(buttonContinueGameGobj.transform, 0, tmpRoomInfo);
		            }
		            else
		            {
			            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(buttonContinueGameGobj.transform, 0);
		            }
	            }
	            else
	            {
		            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(buttonContinueGameGobj.transform, 0);
	            }
            }

            // The continue, sniper and mingpai buttons register with the same two flags; only the
            // return button above passes false for the last flag.
            GameCommon.RegisterButtonClickEvent(buttonContinueGameGobj, OnClickBtnContinue, true, true);
            buttonSniperAgainGobj = btnParent.Find("btn_jiesuan_continueSniper");
            if (buttonSniperAgainGobj)
            {
                buttonSniperAgainGobj.gameObject.SetActive(false);
                GameCommon.RegisterButtonClickEvent(buttonSniperAgainGobj, OnClickBtnSniperAgain, true, true);
            }
            _btnMingPaiStart = btnParent.Find("BtnMingPaiStart");
            // The peak-race button is optional in the prefab and stays hidden until the
            // BROCAST_PEAKMATCH_TRIGGER event calls ShowDianfengsaiBtn.
            if (btnParent.Find("BtnDianFengSai").TryGetComponent(out Button btn))
            {
                _btnDianFengSai = btn;
                _btnDianFengSai.gameObject.SetActiveEx(false);
                GameCommon.RegisterButtonClickEvent(_btnDianFengSai, OnClickBtnDianFengSai, true, true);
            }
            
            GameCommon.RegisterButtonClickEvent(_btnMingPaiStart,OnClickBtnMingPaiStart, true, true);

            // Must run after gameWin and playerInfosParent are assigned, because it reads both to
            // decide whether scoreboard mode is on.
            ReSetPosWithScoreboard();
            upRightNode = _uiTop.Find("upRightNode");
            smallTarget1 = upRightNode.Find("smallTarget1").gameObject;
            smallTarget2 = upRightNode.Find("smallTarget2").gameObject;
            dfwSmallTarget = upRightNode.Find("dfwSmallTarget").gameObject;
            monsterSmallTarget = upRightNode.Find("monsterSmallTarget").gameObject;
            
            // 巅峰榜设置
            var systemCompetitionBtn = upRightNode.Find("SystemCompetitionRankBtn");
            // The rank button under upRightNode is shown only when the subclass provides video
            // rank data; clicking it just broadcasts SYSTEM_COMPETITION_RANK_BTN_CLICK.
            if (GetVideoRankData() != null)
            {
                systemCompetitionBtn.gameObject.SetActiveEx(true);
                systemCompetitionBtn.Find("UISoundButton").GetComponent<UISoundButton>().AddListener(SystemComClick, true, true);
            }
            else
            {
                systemCompetitionBtn.gameObject.SetActiveEx(false);
            }

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            roleRoot = transform.Find("ContentRoot/roleRoot");
            
            // The long-press button is optional. In party-match mode it is hidden but still gets
            // its listeners when present.
            longPressBtn = transform.Find("ContentRoot/long_press")?.GetComponent<MButton>();
            
            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && longPressBtn != null)
            {
                longPressBtn.gameObject.SetActiveEx(false);
            }
            if (longPressBtn != null)
            {
                // Holding the button for longPressDurationTime hides the window so the table
                // underneath can be seen. Releasing it restores the window (see OnLongPressHold
                // and OnLongPressUp).
                longPressBtn.AddLongPressListener(OnLongPressHold, longPressDurationTime);
                longPressBtn.AddPointerUpListener(OnLongPressUp);
            }

            btnGameReward = upRightNode.Find("btnGameReward").GetComponent<UISoundButton>();
            gameRewardRedPoint = upRightNode.Find("btnGameReward/redPoint").GetComponent<Image>();

            btnGameReward.AddListener(() =>
            {
                MonoSingleton<GameGuideRewardMgr>.Instance.autoOpen = false;
                MonoSingleton<GameGuideRewardMgr>.Instance.GetActivityInfo();
            }, true, true);
            
            _sharkBtnPos = upRightNode.Find("sharkBtnPos");
            
            _btnReport = transform.Find("ContentRoot/jiesuanShow/ReportBtn");
            // The report button always gets its click handler, but it is visible only when the win
            // packet sets showReportIcon.
            GameCommon.RegisterButtonClickEvent(_btnReport, OnClickReportBtn, true, true);
            // 按结算数据显示投诉按钮
            if (gameWin != null && gameWin.showReportIcon)
            {
                _btnReport.gameObject.SetActive(true);
            }
            else
            {
                _btnReport.gameObject.SetActive(false);
            }
            videoBox = transform.Find("ContentRoot/videoBox");

            // Caches the ranking-road panel widgets. RemoveAllListeners before AddListener keeps
            // the detail button at a single handler even if initView runs twice on the same
            // object.
            var gloryroadParent = transform.Find("gloryroadParent");
            _gloryRoadRankText = gloryroadParent.Find("rank/text").GetComponent<Text>();
            _gloryRoadDetailBtn = gloryroadParent.Find("rank/detailBtn").GetComponent<Button>();
            _gloryRoadDetailBtn.onClick.RemoveAllListeners();
            _gloryRoadDetailBtn.onClick.AddListener(OnClickGloryRoadDetailBtn);
            _gloryRoadFloorPic = gloryroadParent.Find("gradeFloorPic").GetComponent<URLRawImage>();
            _gloryRoadGradeText = gloryroadParent.Find("gloryroadLevel").GetComponent<Text>();
            _gloryRoadSlider = gloryroadParent.Find("Slider").GetComponent<Slider>();
            _sliderLizi = _gloryRoadSlider.transform.Find("FillArea/Fill/jiesuan_glory_road_slider").gameObject;
            _gloryRoadRewardBtn = gloryroadParent.Find("rewardBtn").GetComponent<MButton>();
            _gloryRoadRewardBtn.AddListener(OnClickGloryRoadRewardDetailBtn);
            _gloryRoadSliderText = gloryroadParent.Find("slider_text").GetComponent<Text>();
            _gloryRoadRewardDetailPanel = gloryroadParent.Find("reward_detail");
            _gloryRoadParent = gloryroadParent.gameObject;
            // The ranking-road panel starts hidden; StartShowGloryRoadInfo turns it on when the
            // feature is enabled and the table is not in party-match mode.
            _gloryRoadParent.SetActiveEx(false);

            _gloryRoadHighestTip = gloryroadParent.Find("tips").gameObject;
            
            _bgImgMaskBtn = bgRoot.Find("img_mask").GetComponent<Button>();
            _bgImgMaskBtn.onClick.RemoveAllListeners();
            _bgImgMaskBtn.onClick.AddListener(OnClickBgMaskBtn);
            
            m_smallTargetContent_RectTransform = gloryroadParent.Find("smallTargetContent").GetComponent<RectTransform>();
            m_smallTargetItem_GameObject = gloryroadParent.Find("smallTargetItem").gameObject;
            // The hide and show toggles are looked up with null-conditional access, but
            // ShowSmallTarget and showGloryRoad use them without checks, so both must exist in the
            // prefab.
            m_hideBtn_MButton = gloryroadParent.Find("hideBtn")?.GetComponent<MButton>();
            m_showBtn_MButton = gloryroadParent.Find("showBtn")?.GetComponent<MButton>();

            bubbleTips = transform.Find("ContentRoot/BubbleTips");
            bubbleTipsBtn = bubbleTips.GetComponentInChildren<MButton>();
            bubbleTipsText = bubbleTips.Find("tip_bg/text_name").GetComponent<Text>();

            // Tapping the bubble tip just hides it again.
            bubbleTipsBtn.onClick.AddListener(() => { bubbleTips.gameObject.SetActiveEx(false); });

            MonoSingleton<ChatMgr>.Instance.ResetTableIDAndRoomID();
            // Starts the two-second lockout on the continue button so it cannot be pressed while
            // the settlement is still animating in.
            SetContinueBtnState();
            
            //回看视频
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                // In replay mode the top-right node and the ranking progress widgets are hidden,
                // so a replayed hand shows no live rewards or targets.
                upRightNode.gameObject.SetActiveEx(false);
                _gloryRoadFloorPic.gameObject.SetActiveEx(false);
                _gloryRoadSlider.gameObject.SetActiveEx(false);
                _gloryRoadSliderText.gameObject.SetActiveEx(false);
                _gloryRoadRewardBtn.gameObject.SetActiveEx(false);
            }
            // Closes in-game popups (profile, magic, target, store, chat) that would otherwise
            // stay on top of the settlement window.
            clearWindow();
        }
        /// <summary>
        /// Virtual so subclasses can request targets for a different room; the base version uses
        /// the room manager's current room and mix ids.
        /// </summary>
        public virtual void RequestSmallTargetInfo()
        {
	        Singleton<TargetTaskMgr>.Instance.ReqSmallTargetInfo(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId);
        }

	    /// <summary>
	    /// The list of windows closed here is fixed; a new in-table popup that should not survive
	    /// into settlement must be added to it.
	    /// </summary>
	    private void clearWindow()
	    {
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
	    }

	    private void OnClickBtnDianFengSai() =>
		    MonoSingleton<PeakRaceMgr>.Instance.ShowPeakRaceView(UIPeakRaceMain.ToggleType.Main, PeakRaceAnchorType.My);

	    public void SystemComClick()
	    {
		    EventCenter.Instance.SendEvent(EventID.SYSTEM_COMPETITION_RANK_BTN_CLICK);
	    }

        /// <summary>
        /// Registers every event handler the view needs. Each Register here has a matching
        /// Unregister in OnRemoveListener, and adding one without the other leaves a handler
        /// pointing at this view after it is gone.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.SET_KEEP_WIN_STREAK_SUCCESS, KeepWinStreakSuccess);
            EventCenter.Instance.Register(EventID.PAY_SUCCESS_FOR_KEEP_WIN_STREAK, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Register(EventID.TASK_UPDATE_HAS_TASK, RefreshTaskBtn);
            EventCenter.Instance.Register(EventID.VIDEO_GAMEWIN, ShowVideoGameWin);
            EventCenter.Instance.Register(EventID.SNIPER_STATUS_UPDATE, SniperStatusUpdate);
            EventCenter.Instance.Register(EventID.REPORT_RESPONE_UPDATE, RefreshReportInfo);
            EventCenter.Instance.Register(EventID.BROCAST_GAME_END,ShowTaskOrGameGuide);
            EventCenter.Instance.Register(EventID.BROCAST_SMALL_TARGET, ShowSmallTarget);
            EventCenter.Instance.Register(EventID.BANKRUPT_TO_LOBBY, BankruptToLobby);
            EventCenter.Instance.Register(EventID.BROCAST_PEAKMATCH_TRIGGER, ShowDianfengsaiBtn);
            
            EventCenter.Instance.Register(EventID.UPDATE_RUCHANGKA, UpdateRuchangka);
            EventCenter.Instance.Register(EventID.TABLE_LEAVE, OnTableLeave);
            
            EventCenter.Instance.Register(EventID.CLOSE_VIEW, CloseView);
            EventCenter.Instance.Register(EventID.CLOSE_VIEW_TO_LOBBY, BtnReturn);
            EventCenter.Instance.Register(EventID.FANS_MATCH_PREPARE, OnMatchPrepare);
            EventCenter.Instance.Register(EventID.UI_GAME_WIN_CHECK_HAS_TASK_BTN, checkTaskBtn);
            EventCenter.Instance.Register(EventID.UI_GAME_WIN_TASK_RED_POINT, checkTaskBtnRedPoint);
        }
        
        /// <summary>
        /// Mirror of OnAddListener. It does not unregister FANS_MATCH_INFO_UPDATE_UPDATE, which is
        /// registered and released separately by ShowJiesuanBtn and ShowFansMatchPrepareTip.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.SET_KEEP_WIN_STREAK_SUCCESS, KeepWinStreakSuccess);
            EventCenter.Instance.Unregister(EventID.PAY_SUCCESS_FOR_KEEP_WIN_STREAK, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Unregister(EventID.TASK_UPDATE_HAS_TASK, RefreshTaskBtn);
            EventCenter.Instance.Unregister(EventID.VIDEO_GAMEWIN, ShowVideoGameWin);
            EventCenter.Instance.Unregister(EventID.SNIPER_STATUS_UPDATE, SniperStatusUpdate);
            EventCenter.Instance.Unregister(EventID.REPORT_RESPONE_UPDATE, RefreshReportInfo);
            EventCenter.Instance.Unregister(EventID.BROCAST_GAME_END,ShowTaskOrGameGuide);
            EventCenter.Instance.Unregister(EventID.BROCAST_SMALL_TARGET, ShowSmallTarget);
            EventCenter.Instance.Unregister(EventID.BANKRUPT_TO_LOBBY, BankruptToLobby);
            EventCenter.Instance.Unregister(EventID.BROCAST_PEAKMATCH_TRIGGER, ShowDianfengsaiBtn);
            
            EventCenter.Instance.Unregister(EventID.UPDATE_RUCHANGKA, UpdateRuchangka);
            EventCenter.Instance.Unregister(EventID.TABLE_LEAVE, OnTableLeave);
            
            EventCenter.Instance.Unregister(EventID.CLOSE_VIEW, CloseView);
            EventCenter.Instance.Unregister(EventID.CLOSE_VIEW_TO_LOBBY, BtnReturn);
            EventCenter.Instance.Unregister(EventID.FANS_MATCH_PREPARE, OnMatchPrepare);
            EventCenter.Instance.Unregister(EventID.UI_GAME_WIN_CHECK_HAS_TASK_BTN, checkTaskBtn);
            EventCenter.Instance.Unregister(EventID.UI_GAME_WIN_TASK_RED_POINT, checkTaskBtnRedPoint);
        }

        /// <summary>
        /// Shows the task button only when the event value is 1; other values leave it as it is.
        /// Clicking the button asks the task manager for base info with false, where initView
        /// passes true.
        /// </summary>
        private void checkTaskBtn(int showBtn)
        {
	        if (showBtn == 1)
	        {
		        var taskNode = upRightNode.Find("task");
		        if (taskNode != null)
		        {
			        // UIRuntimeComponents hands out its components in prefab order. After Reset,
			        // the first CurrentObject is cast to MButton, so the task node's first
			        // registered component must be that button.
			        var uiRuntime = taskNode.GetComponent<UIRuntimeComponents>();
			        uiRuntime.Reset();
			        (uiRuntime.CurrentObject() as MButton).AddListener((mButton) =>
			        {
				        MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
			        });
			        taskNode.gameObject.SetActiveEx(true);
		        }
	        }
        }

        /// <summary>
        /// The red dot is shown for value 1 and hidden for any other value; missing task or
        /// redPoint nodes are skipped silently.
        /// </summary>
        private void checkTaskBtnRedPoint(int hasRedPoint)
        {
	        var taskNode = upRightNode.Find("task");
	        if (taskNode != null)
	        {
		        var redPointImg = taskNode.Find("redPoint");
		        if (redPointImg != null)
		        {
			        redPointImg.gameObject.SetActiveEx(hasRedPoint==1);
		        }
	        }
        }
        
        /// <summary>
        /// The seat-count argument is ignored; a CLOSE_VIEW event behaves like the return button
        /// with no button passed.
        /// </summary>
        private void CloseView(int maxSeatN)
        {
            OnClickBtnReturn(null);
        }
        
	    /// <summary>
	    /// Refreshes the entry-ticket hint when ticket data changes, under the same
	    /// UIJiesuanGoFastChip rule as initView, but without the room-layout lookup.
	    /// </summary>
	    private void UpdateRuchangka()
	    {
		    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGoFastChip>())
		    {
			    return;
		    }
		    
		    //更新入场卡tip提示
		    MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(buttonContinueGameGobj.transform, 0);
	    }
        
        /// <summary>
        /// Unlike CloseView and BtnReturn, this passes the real return Button to the handler, so
        /// overrides can tell a table-leave event from the other return paths.
        /// </summary>
        private void OnTableLeave()
        {
	        OnClickBtnReturn(buttonReturnGobj.GetComponent<Button>());
        }
        
        /// <summary>
        /// Starts loading the win-video popup only when both the video info and its URL are
        /// non-null.
        /// </summary>
        public void ShowVideoGameWin()
        {
	        if (Singleton<VideoMgr>.Instance.videoGameWinInfo.video != null
	            && Singleton<VideoMgr>.Instance.videoGameWinInfo.video.videoUrl != null )
		        StartCoroutine(InitVideoPrefab());
        }

        /// <summary>
        /// Loads the popup prefab asynchronously and instantiates it under videoBox at 0.86 scale.
        /// It then calls initView on the new UIVideoGameWinPlayPop itself.
        /// </summary>
        private IEnumerator InitVideoPrefab()
        {
	        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PLAY_PREFAB, typeof(GameObject), (pref) =>
	        {
		        vedioPlayPrefab = pref as GameObject;
		        var vedioGo = Instantiate(vedioPlayPrefab, videoBox);
		        vedioGo.transform.localScale = new Vector3(0.86f, 0.86f, 0.86f);
		        vedioPlay = vedioGo.GetComponent<UIVideoGameWinPlayPop>();
		        vedioPlay.initView();
	        });
        }
        
        private GameObject vedioPlayPrefab;
        private UIVideoGameWinPlayPop vedioPlay;
        private GameObject currtipsGO;

        /// <summary>
        /// Turns scoreboard mode on only when gameWin, its scoreRankingScoreUpDetail and
        /// playerInfosParent are all non-null. It never sets the flag back to false.
        /// </summary>
        private void ReSetPosWithScoreboard()
        {
            if (gameWin == null)
            {
                return;
            }
            if (gameWin.scoreRankingScoreUpDetail == null)
            {
                return;
            }
            if (playerInfosParent != null)
            {
                showScoreboard = true;
            }
        }

        protected void SetKeepSuccessUi()
        {

        }

        /// <summary>
        /// 显示结算界面按钮
        /// </summary>
        protected virtual void ShowJiesuanBtn()
        {
	        // Runs after the 0.5 s delay in DoJieSuan. The return button is hidden in replay and
	        // party-match mode, and the continue button pops in except in party-match mode.
	        MonoSingleton<ShutDownMgr>.Instance.CheckAndShowShutDownView();
            // 非回看且非派对赛：显示返回按钮
            buttonReturnGobj.gameObject.SetActive(!MonoSingleton<ReplayManager>.Instance.isReplay && !MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode);
            // 继续游戏
            if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode )
            {
	            ShowBtnWithScale(buttonContinueGameGobj);
            }
            // 回看则不显示鲨鱼小礼包
            if (!MonoSingleton<ReplayManager>.Instance.isReplay)
	            {
		            ShowSharkChargeIcon();
	            }
            
            // When a party-match sign-up is pending, it listens for the match update before
            // requesting it. The reply then reaches CheckFansMatchPrepare, which releases the
            // listener through ShowFansMatchPrepareTip.
            if(MonoSingleton<FansMatchManager310>.Instance.prepareResult != null)
            {
	            var roomId = MonoSingleton<FansMatchManager310>.Instance.prepareResult.roomId;
	            var anchorId = MonoSingleton<FansMatchManager310>.Instance.prepareResult.anchorId;
	            var matchId = MonoSingleton<FansMatchManager310>.Instance.prepareResult.matchId;
	            EventCenter.Instance.Register(EventID.FANS_MATCH_INFO_UPDATE_UPDATE, CheckFansMatchPrepare);
	            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchUpdate(roomId, anchorId, matchId);
            }
        }
        
        /// <summary>
        /// Builds the prompt from the match state. State 1 is still waiting, state 2 has started,
        /// and any other state gives an empty tip that is still shown.
        /// </summary>
        private void CheckFansMatchPrepare(object obj)
        {
	        var info = obj as FansMatchInfo310;
	        var roomId = MonoSingleton<FansMatchManager310>.Instance.prepareResult.roomId;
	        var anchorId = MonoSingleton<FansMatchManager310>.Instance.prepareResult.anchorId;
	        string tip = "";
	        if (info.state == 1)
	        {
		        // Integer minutes rounded up by adding one. For example, leftSeconds 125 gives 125
		        // / 60 + 1 = 3. Every run of digits in the stored tips text is then replaced with
		        // that number.
		        var min = info.leftSeconds / 60 + 1;
		        tip = Regex.Replace(MonoSingleton<FansMatchManager310>.Instance.prepareResult.tips, "[0-9]+", $"{min}");
	        }
	        else if(info.state == 2)
	        {
		        tip = "您报名的主播水友赛已开赛，请前往参赛，加油！";
	        }
	        ShowFansMatchPrepareTip(tip, roomId, anchorId);
        }
        
        private void OnMatchPrepare(object obj)
		{
			var prepareResult = obj as FansMatchPrepareResult310;
			ShowFansMatchPrepareTip(prepareResult.tips, prepareResult.roomId , prepareResult.anchorId);
		}
        
        /// <summary>
        /// Shows a one-button prompt whose action opens the lobby, then the match list, then sends
        /// the enter request. Afterwards it unregisters the update listener and clears
        /// prepareResult, so a pending sign-up is prompted once.
        /// </summary>
        private void ShowFansMatchPrepareTip(string tip, int roomId, int anchorId)
        {
	        MonoSingleton<DDZ.UI.UINoticeTip>.Instance.ShowOneButtonTip("提示", tip, "前往参赛",  () =>
	        {
		        MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<UILobbyView>((view) =>
		        {
			        MonoSingleton<FansMatchManager310>.Instance.OpenMatchList(()=>
			        {
				        MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchEnter(roomId, anchorId);
			        });
		        });
	        });
	        // CheckFansMatchPrepare reads prepareResult before calling here, so clearing it must
	        // stay after those reads.
	        EventCenter.Instance.Unregister(EventID.FANS_MATCH_INFO_UPDATE_UPDATE, CheckFansMatchPrepare);
	        MonoSingleton<FansMatchManager310>.Instance.prepareResult = null;
        }

        /// <summary>
        /// Pops a button in. It grows from 0.1 to 1.2 scale in 0.33 s, waits 0.05 s, settles to 1
        /// in 0.12 s, and only then enables its Animator. DOKill first stops a previous pop on the
        /// same transform from fighting this one.
        /// </summary>
        protected void ShowBtnWithScale(Transform btn)
        {
            btn.gameObject.SetActive(true);
            btn.DOKill();
            btn.localScale = Vector3.one * 0.1f;
            // OnEnable disables the Animator on the continue and mingpai buttons so their idle
            // animation cannot override the scale tween until it finishes.
            btn.DOScale(1.2f, 0.33f).onComplete += ()=> 
            {
                // 等层级变化之后再让按钮呼吸去遮罩看不到
                btn.DOScale(1f, 0.12f).SetDelay(0.05f).onComplete+=() =>
                {
                    btn.GetComponent<Animator>().enabled = true;
                };
            };
        }

        protected virtual void GetGameGuideIcon()
        {
	        MonoSingleton<GameGuideRewardMgr>.Instance.SendGetIconInfo();
        }

        /// <summary>
        /// Runs for every hand when the cached window is enabled again. The order matters: the seat
        /// list is built before ClearView resets the widgets, and UpdateUIJiesuanView then fills
        /// the rows from that list.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            GetGameGuideIcon();

            DealDiffMode();

            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(Singleton<SniperAnchorMgr>.Instance.matchResult
                    .streamerId);
            }

            if (HallInfo.Instance.isPokerUnionAnchor)
            {
                // 上线即是否有公会荣誉称号（积分榜第一名）
                Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(UserData.Instance.userId, "juji");
                // 上线即是否有公会荣誉称号（刺杀榜第一名）
                Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(UserData.Instance.userId, "cishan");
            }
            

            // InitListSeat must come before UpdateUIJiesuanView, because SetPlayersInfo iterates
            // sitForRankList and indexes listSeat.
            InitListSeat();
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            UpdateUIJiesuanView();
            GaFinishGame();

            ShowTargetTaskRewards();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPeakRaceTips>();
            MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchTopFans();
            MonoSingleton<PeakRaceMgr>.Instance.jiesuanFlag = true;
        }

        /// <summary>
        /// Undoes what the settlement set up: it stops the role voice, clears the attack result and
        /// the bankrupt-window info, and resets the peak-race flag that OnEnable set.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.StopRoleVoice();
            Singleton<DefendingAnchorMgr>.Instance.SetAttackResultNull();
            MonoSingleton<GameFinishGiftMgr>.Instance.ClearBankruptWindowInfo();
            Singleton<GoFastContrlMgr>.Instance.ClearBankruptWindowInfo();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPeakRaceTips>();
            MonoSingleton<PeakRaceMgr>.Instance.jiesuanFlag = false;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Rebuilds listSeat and sitForRankList from gameWin. With a null gameWin both lists stay
        /// empty and no rows are shown.
        /// </summary>
        protected virtual void InitListSeat()
        {
            // A cached window is enabled again for the next hand: its seats are this hand's.
            listSeat.Clear();
            // Clearing both lists first keeps the previous hand's entries from being counted again
            // when the same window is reused.
            sitForRankList.Clear();
            if (gameWin != null)
            {
                if (gameWin.seat1 != null)
                {
                    listSeat.Add(gameWin.seat1);
                }

                if (gameWin.seat2 != null)
                {
                    listSeat.Add(gameWin.seat2);
                }

                if (gameWin.seat3 != null)
                {
                    listSeat.Add(gameWin.seat3);
                }

                if (gameWin.seat4 != null)
                {
                    listSeat.Add(gameWin.seat4);
                }

                // A row's seat id is its position in listSeat plus one, so seat1..seat4 map to ids
                // 1..4 while all earlier seats are present.
                for (int i = 0; i < listSeat.Count; i++)
                {
                    long deltaChipCount = 0;
                    // A null delta counts as 0, which GetPlayerIsWin treats as not a win.
                    if (listSeat[i][0] != null)
                    {
                        deltaChipCount = Convert.ToInt64(listSeat[i][0]);
                    }
                    SitForRank sitForRank = new SitForRank();
                    sitForRank.deltaChipCount = deltaChipCount;
                    sitForRank.showInfoIndex = i;
                    sitForRank.showInfoSeatId = i + 1;
                    sitForRankList.Add(sitForRank);
                }
                // Sorts by descending delta. For example, deltas -200, 400, -200 give seat 2 first
                // and then seats 1 and 3. List.Sort is not stable, so the order of equal deltas is
                // not fixed.
                sitForRankList.Sort((SitForRank a, SitForRank b) =>
                {
                    return b.deltaChipCount.CompareTo(a.deltaChipCount);
                });
            }
        }

        /// <summary>
        /// Hides the action buttons and the detail popup and empties bubbleList before the rows are
        /// filled. The shark button is hidden here because it is created asynchronously and may be
        /// left over from the previous hand.
        /// </summary>
        public void ClearView()
        {
            buttonReturnGobj.gameObject.SetActive(false);
            buttonContinueGameGobj.gameObject.SetActive(false);
            _btnMingPaiStart.gameObject.SetActive(false);
            _btnDianFengSai.gameObject.SetActive(false);
            // 隐藏详情弹窗
            xiangqingWindow.SetActive(false);
            desc.text = "";
            // 清除气泡
            if (bubbleList != null)
            {
                bubbleList.Clear();
            }
            else
            {
                bubbleList = new List<GameObject>();
            }
            // 隐藏鲨鱼礼包
            if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the rows synchronously, then starts the delayed part (bubbles, ranking bar,
        /// buttons) as a coroutine on this view.
        /// </summary>
        public void UpdateUIJiesuanView()
        {
            SetPlayersInfo();
            StartCoroutine(DoJieSuan());
        }

        /// <summary>
        /// Waits 0.5 s so the rows appear before the buttons. The ranking-road coroutine is started
        /// without waiting, so the buttons show while the bar is still animating.
        /// </summary>
        private IEnumerator DoJieSuan()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);

            ShowPlayerInfoBubble();
           
            StartCoroutine(StartShowGloryRoadInfo());
            
            ShowJiesuanBtn();
        }
        /// <summary>
        /// Returns gameWin.settleText, or an empty string when there is no result.
        /// </summary>
        protected virtual string GetSlogonText()
        {
            if (gameWin != null)
            {
                return gameWin.settleText;
            }
            return "";
        }

        /// <summary>
        /// Sets up the badges and bubble for one player row. The handlers run in a fixed order:
        /// own-seat extra coins, level-up, cap, then bust. Each later one that applies hides the
        /// earlier badges and rewrites the shared tips text, so a busted player shows only the bust
        /// badge.
        /// </summary>
        protected virtual void SetTipsChild(Transform playerTransform, long deltaChipCount, int showInfoIndex, int showInfoSeatId)
        {
            //获取需要绑定的节点
            GameObject txt_chip, sifangBgGO, sifangLabelGO, sifangTxtGO;
            GameObject pochanGO, xiangqingGO, fengdingGO, baopeiGO, fanbeiGO;
            GameObject tipsGO, tipsTxtGO;
            InitTipsChild(playerTransform, out txt_chip,  out sifangBgGO, out sifangLabelGO, out sifangTxtGO,
                out pochanGO, out xiangqingGO, out fengdingGO, out baopeiGO, out fanbeiGO, out tipsGO, out tipsTxtGO);
            
            //注册事件
            AddTipsChildBtnCallback(tipsGO, sifangBgGO, sifangLabelGO, pochanGO, fengdingGO, baopeiGO, fanbeiGO);
            
            // The extra-coin badge is evaluated only for the local player's row; other rows keep
            // whatever state the later handlers give them.
            if (showInfoSeatId == GetMySeatId())
            {
                SetSifangqian(deltaChipCount, txt_chip, sifangBgGO, sifangLabelGO, sifangTxtGO, tipsTxtGO, tipsGO);
            }
            
            //气泡事件
            SetBaopei(showInfoSeatId, sifangBgGO, sifangLabelGO, sifangTxtGO, fengdingGO, 
                pochanGO, baopeiGO, fanbeiGO, tipsTxtGO, tipsGO);
            SetFengding(showInfoIndex, deltaChipCount, sifangBgGO, sifangLabelGO, sifangTxtGO, 
                baopeiGO, fanbeiGO, fengdingGO, tipsTxtGO, tipsGO);
            // SetPochan runs last and also records isPochanSelf for the local seat, so it runs for
            // every row even when an earlier badge was shown.
            SetPochan(showInfoIndex, showInfoSeatId, sifangBgGO, sifangLabelGO, sifangTxtGO, fengdingGO, 
                baopeiGO, fanbeiGO, pochanGO, tipsTxtGO, tipsGO);
        }

        /// <summary>
        /// Resolves the row's badge nodes by fixed paths under Root. Overrides can map them to a
        /// different layout as long as every out value is a real GameObject.
        /// </summary>
        protected virtual void InitTipsChild(Transform playerTransform, out GameObject txt_chip, out GameObject sifangBgGO, out GameObject sifangLabelGO, out GameObject sifangTxtGO, out GameObject pochanGO, out GameObject xiangqingGO, out GameObject fengdingGO, out GameObject baopeiGO, out GameObject fanbeiGO, out GameObject tipsGO, out GameObject tipsTxtGO)
        {
            txt_chip = playerTransform.Find("Root/txt_chip").gameObject;
            sifangBgGO = playerTransform.Find("Root/txt_chip/img_sifang_bg").gameObject;
            sifangLabelGO = playerTransform.transform.Find("Root/txt_chip/img_sifang1").gameObject;
            sifangTxtGO = playerTransform.transform.Find("Root/txt_chip/txt_sifang_num").gameObject;
            pochanGO = playerTransform.Find("Root/flagGroup/btn_pochan").gameObject;
            xiangqingGO = playerTransform.Find("Root/flagGroup/btn_xiangqing").gameObject;
            fengdingGO = playerTransform.Find("Root/flagGroup/btn_fengding").gameObject;
            baopeiGO = playerTransform.Find("Root/flagGroup/btn_baopei").gameObject;
            fanbeiGO = playerTransform.Find("Root/flagGroup/btn_fanbei").gameObject;
            tipsGO = playerTransform.Find("Root/tips").gameObject;
            tipsTxtGO = tipsGO.transform.Find("txt_tips").gameObject;
        }

        /// <summary>
        /// Rewires the row's bubble buttons. RemoveAllListeners first stops the rows from stacking
        /// handlers, because the same row objects are reused for every hand. Each badge plays the
        /// click sound and toggles the shared tips bubble, reparented under the badge that was
        /// clicked.
        /// </summary>
        protected virtual void AddTipsChildBtnCallback(GameObject tipsGO, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject pochanGO, GameObject fengdingGO, GameObject baopeiGO, GameObject fanbeiGO)
        {
            tipsGO.SetActive(false);
            tipsGO.GetComponent<Button>().onClick.RemoveAllListeners();
            tipsGO.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QipaoBtnFunc(tipsGO);
            });
            sifangBgGO.GetComponent<Button>().onClick.RemoveAllListeners();
            sifangBgGO.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QipaoBtnFunc(tipsGO, sifangBgGO.transform);
            });
            sifangLabelGO.GetComponent<Button>().onClick.RemoveAllListeners();
            sifangLabelGO.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QipaoBtnFunc(tipsGO, sifangBgGO.transform); 
            });
            pochanGO.GetComponent<Button>().onClick.RemoveAllListeners();
            pochanGO.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QipaoBtnFunc(tipsGO, pochanGO.transform);
            });
            fengdingGO.GetComponent<Button>().onClick.RemoveAllListeners();
            fengdingGO.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QipaoBtnFunc(tipsGO, fengdingGO.transform);
            });
            baopeiGO.GetComponent<Button>().onClick.RemoveAllListeners();
            baopeiGO.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QipaoBtnFunc(tipsGO, baopeiGO.transform);
            });
            fanbeiGO.GetComponent<Button>().onClick.RemoveAllListeners();
            fanbeiGO.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QipaoBtnFunc(tipsGO, fanbeiGO.transform);
            });
        }
        
        /// <summary>
        /// Shows the extra-coin badge for the local player when there is a mendRoomFee and
        /// scoreboard mode is off. The SpecialJiesuanMgr getReward flag is read once and reset to
        /// false, so the combined amount appears for one hand only.
        /// </summary>
        protected virtual void SetSifangqian(long deltaChipCount, GameObject txt_chip ,GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
	        if (!showScoreboard)
            {
                // With a positive fee and getReward set, the shown amount is fee plus delta. For
                // example, fee 500 and delta 1000 pass 1500 to the formatter. Without the flag
                // only the fee is shown, and the bubble is moved under txt_chip.
                if (gameWin.mendRoomFee > 0)
                {
                    sifangBgGO.SetActive(true);
                    sifangBgGO.GetComponent<Button>().enabled = true;
                    sifangLabelGO.SetActive(true);
                    sifangLabelGO.GetComponent<Button>().enabled = true;
                    sifangTxtGO.SetActive(true);
                    if (Singleton<SpecialJiesuanMgr>.Instance.getReward)
                    {
	                    sifangTxtGO.transform.GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee + deltaChipCount);
	                    // The badge background width follows the text: preferred width plus 25
	                    // pixels, with the height kept.
	                    sifangBgGO.GetComponent<RectTransform>().sizeDelta = new Vector2(sifangTxtGO.transform.GetComponent<Text>().preferredWidth + 25, sifangBgGO.GetComponent<RectTransform>().sizeDelta.y);
	                    Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                    }
                    else
                    {
	                    sifangTxtGO.transform.GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee);
	                    sifangBgGO.GetComponent<RectTransform>().sizeDelta = new Vector2(sifangTxtGO.transform.GetComponent<Text>().preferredWidth + 25, sifangBgGO.GetComponent<RectTransform>().sizeDelta.y);
	                    
	                    Text qipaoText = tipsTxtGO.GetComponent<Text>();
	                    qipaoText.text = "哇，发现地主哥一笔私房钱";
	                    tipsGO.transform.SetParent(txt_chip.transform);
	                    tipsGO.transform.localPosition = new Vector3(-114, 138, 0);
	                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, qipaoText.preferredHeight + 20);
	                    bubbleList.Add(tipsGO);
                    }
                }
                else
                {
                    if (Singleton<SpecialJiesuanMgr>.Instance.getReward)
                    {
	                    sifangTxtGO.transform.GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
	                    sifangBgGO.GetComponent<RectTransform>().sizeDelta = new Vector2(sifangTxtGO.transform.GetComponent<Text>().preferredWidth + 25, sifangBgGO.GetComponent<RectTransform>().sizeDelta.y);
	                    Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                    }
                    else
                    {
	                    sifangBgGO.SetActive(false);
	                    sifangLabelGO.SetActive(false);
	                    sifangTxtGO.SetActive(false);
                    }
                }
            }
            else
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
            }
		}

        /// <summary>
        /// Builds the numbered calculation-detail text for the detail popup. Each line replaces the
        /// placeholders [1], [2] and [3] with seat names. The names are arranged by the local seat,
        /// so with mySeat 2, [1] is the left neighbour, [2] is the local player and [3] is the
        /// right neighbour.
        /// </summary>
        protected virtual void SetXiangqing(GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject pochanGO, GameObject xiangqingGO, GameObject fengdingGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject tipsGO)
        {
            if (gameWin.calcDetails != null && gameWin.calcDetails.Count > 0)
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                fengdingGO.SetActive(false);
                pochanGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                xiangqingGO.SetActive(true);
                tipsGO.SetActive(false);
                // The tips bubble is taken back out of bubbleList because the detail popup
                // replaces the row's badges.
                if (bubbleList.Contains(tipsGO))
                {
                    bubbleList.Remove(tipsGO);
                }
                string name1, name2, name3;
                var mySeat = GetMySeatId();
                var leftSeat = GetLeftSeatId();
                var rightSeat = GetRightSeatId();
                var seatDic = GetTableSeatDic();

                // Seat dictionary entries are indexed directly. A seat id missing from
                // GetTableSeatDic throws here, and local seats other than 1..3 keep the raw
                // placeholders as names.
                if (mySeat == 1)
                {
                    name1 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                    name2 = seatDic[rightSeat].name;
                    name3 = seatDic[leftSeat].name;
                }
                else if (mySeat == 2)
                {
                    name1 = seatDic[leftSeat].name;
                    name2 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                    name3 = seatDic[rightSeat].name;
                }
                else if (mySeat == 3)
                {
                    name1 = seatDic[rightSeat].name;
                    name2 = seatDic[leftSeat].name;
                    name3 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                }
                else
                {
                    name1 = "[1]";
                    name2 = "[2]";
                    name3 = "[3]";
                }

                QDebug.Log("jiesuan--->"+name1+","+name2+","+name3);
                string content = "";
                // Each entry becomes "n.text" followed by two newlines, so the entries are
                // separated by blank lines.
                for (int i = 0; i < gameWin.calcDetails.Count; i++)
                {
                    string temp = gameWin.calcDetails[i].ToString();
                    temp = temp.Replace("[1]", " " + name1 + " ");
                    temp = temp.Replace("[2]", " " + name2 + " ");
                    temp = temp.Replace("[3]", " " + name3 + " ");
                    content += (i + 1).ToString() + "." + temp + "\n";
                    content += "\n";
                }
                desc.text = content;
                xiangqingGO.GetComponent<Button>().onClick.RemoveAllListeners();
                xiangqingGO.GetComponent<Button>().onClick.AddListener(() =>
                {
                    xiangqingWindow.SetActive(true);
                    xiangqingWindow.transform.localScale = Vector3.zero;
                    xiangqingWindow.transform.DOScale(1.2f, 0.33f).onComplete += () =>
                    {
                        xiangqingWindow.transform.DOScale(1f, 0.12f).SetDelay(0.05f);
                    };
                });
            }
            else
            {
                xiangqingGO.SetActive(false);
            }
        }

        /// <summary>
        /// Runs only when the hand was a voluntary room upgrade. It clears the other badges and
        /// shows the double-win badge for a winner or the compensation badge for a loser, with the
        /// matching bubble text.
        /// </summary>
        protected virtual void SetBaopei(int showInfoSeatId, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject fengdingGO, GameObject pochanGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
            if (gameWin.roomLevelUpPromptReward)
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                fengdingGO.SetActive(false);
                pochanGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                if (GetPlayerIsWin(showInfoSeatId))
                {
                    fanbeiGO.SetActive(true);
                    Text qipaoText = tipsTxtGO.GetComponent<Text>();
                    qipaoText.text = "主动升场，赢了翻倍";
                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, qipaoText.preferredHeight + 20);
                    bubbleList.Add(tipsGO);
                }
                else
                {
                    baopeiGO.SetActive(true);
                    Text qipaoText = tipsTxtGO.GetComponent<Text>();
                    qipaoText.text = "主动升场，输了包赔";
                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, qipaoText.preferredHeight + 20);
                    bubbleList.Add(tipsGO);
                }
            }
        }

        /// <summary>
        /// Shows the cap badge when the row's limit flag is non-zero and its delta equals the cap
        /// amount exactly. The equality keeps the badge off for players who did not actually reach
        /// the cap.
        /// </summary>
        protected virtual void SetFengding(int showInfoIndex, long deltaChipCount, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject fengdingGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
            // limitInfo is indexed by listSeat position; element 0 is the flag and element 1 is
            // the cap amount.
            long isFengding = gameWin.limitInfo[showInfoIndex][0];
            long fengdingCoin = gameWin.limitInfo[showInfoIndex][1];
            if (isFengding != 0 && deltaChipCount == fengdingCoin)
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                fengdingGO.SetActive(true);
                Text qipaoText = tipsTxtGO.GetComponent<Text>();
                // Flag 1 uses the wording about the player's own coins, while flags 2 and -2 use
                // the room-limit wording. Win or lose wording is picked by the sign of the delta,
                // and any other non-zero flag gets the generic capped message.
                if (isFengding == 1)
                {
                    if (deltaChipCount > 0)
                    {
                        qipaoText.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币，最多也只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币!";
                    }
                    else
                    {
                        qipaoText.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币，最多也只能输" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币!";
                    }
                }
                else if (isFengding == 2)
                {
                    if (deltaChipCount > 0)
                    {
                        qipaoText.text = "该房间最多只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币!";
                    }
                    else
                    {
                        qipaoText.text = "该房间最多只能输" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币!";
                    }
                }
                else if (isFengding == -2)
                {
	                if (deltaChipCount > 0)
		                qipaoText.text = "该房间最多只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币!";
	                else
		                qipaoText.text = "该房间最多只能输" + GameCommon.ConvertLongNum2DisplayStrNew(fengdingCoin) + "金币!";
                }
                else
                {
	                qipaoText.text = "输赢金币封顶!";
                }
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, qipaoText.preferredHeight + 20);
                bubbleList.Add(tipsGO);
            }
            else
            {
                fengdingGO.SetActive(false);
            }
        }

        /// <summary>
        /// A player counts as busted when element 1 of their seat entry converts to 0. The result
        /// is also saved in isPochanSelf for the local seat, which stays unchanged when the row
        /// index is beyond listSeat.
        /// </summary>
        protected virtual void SetPochan(int showInfoIndex, int showInfoSeatId, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject fengdingGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject pochanGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
            bool isPochan = false;
            if (listSeat.Count > showInfoIndex)
            {
                // Convert.ToInt64 on a null element returns 0, so a missing value also counts as
                // busted.
                isPochan = Convert.ToInt64(listSeat[showInfoIndex][1]) == 0;
                if (showInfoSeatId == GetMySeatId())
                {
                    isPochanSelf = isPochan;
                }
            }
            if (isPochan)
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                fengdingGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                pochanGO.SetActive(true);
                Text qipaoText = tipsTxtGO.GetComponent<Text>();
                qipaoText.text = "金币都输光了哦!";
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, qipaoText.preferredHeight + 20);
                bubbleList.Add(tipsGO);
            }
            else
            {
                pochanGO.SetActive(false);
            }
        }

        /// <summary>
        /// A player wins only with a strictly positive delta; zero and null count as losses.
        /// </summary>
        protected virtual bool GetPlayerIsWin(int showInfoSeatId)
        {
            int index = showInfoSeatId - 1;
            long deltaChipCount = 0;
            // The listSeat index is derived from the seat id minus one, matching how InitListSeat
            // numbered the seats.
            if (listSeat[index][0] != null)
            {
                deltaChipCount = Convert.ToInt64(listSeat[index][0]);
            }

            if (deltaChipCount > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills one row per sorted player. Rows after the player count keep the hidden state from
        /// initView. The top row also drives the role display above the table.
        /// </summary>
        protected virtual void SetPlayersInfo(bool isGuide = false)
        {
            // A fresh list per fill; the badge handlers add to it through SetTipsChild.
            bubbleList = new List<GameObject>();
            Text headName;
            Text numText, numLose, rankText;
            URLRawImage heroImg = null, guajianRolePicImg = null, headFrameImg = null;
            Image localFrameImg = null;
            // Row i shows the i-th best result, while showInfoIndex and showInfoSeatId point back
            // into the packet data.
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                int showInfoIndex = sitForRankList[i].showInfoIndex;
                int showInfoSeatId = sitForRankList[i].showInfoSeatId;
                playerInfos[i].gameObject.SetActiveEx(true);
                // 坐席
                var seatPosTxt = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
                // 昵称
                headName = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                // 本局输赢金币数
                numText = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
                // 输掉的金币数
                numLose = playerInfos[i].Find("Root/txt_chip/txt_chip_lose").GetComponent<Text>();
                // 胜利背景
                var winBg = playerInfos[i].Find("Root/imgBG_victory").gameObject;
                // 失败背景
                var loseBg = playerInfos[i].Find("Root/imgBG_fail").gameObject;
                // 名次
                rankText = playerInfos[i].Find("Root/SystemCompetitionRank/text_rank").GetComponent<Text>();
                // 名次背景
                var rankBgBtn = playerInfos[i].Find("Root/SystemCompetitionRank").gameObject;
                // 地主标签
                var nodeRoot = playerInfos[i].Find("Root/nodeRoot/landLord").gameObject;
                // 头像
                heroImg = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                // 头像框
                headFrameImg = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                localFrameImg = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                // 挂件-人物5D立绘，大厅生效
                guajianRolePicImg = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
                
                // Zero and negative deltas are written without a plus sign and also copied to the
                // red loss label, which is made visible; positive deltas get a plus sign.
                bool isWin = GetPlayerIsWin(showInfoSeatId);
                long deltaChipCount = 0;
                if (listSeat[showInfoIndex][0] != null)
                {
                    deltaChipCount = Convert.ToInt64(listSeat[showInfoIndex][0]);
                }
                if (isWin)
                {
                    if (deltaChipCount > 0)
                    {
                        numText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                    }
                    else
                    {
                        numText.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                        numLose.text = numText.text;
                        numLose.gameObject.SetActiveEx(true);
                    }
                }
                else
                {
                    if (deltaChipCount > 0)
                    {
                        numText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                    }
                    else
                    {
                        numText.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                        numLose.text = numText.text;
                        numLose.gameObject.SetActiveEx(true);
                    }
                }
                // 地主处理
                if (IsShowDizhuIcon())
                {
                    int identity;
                    // Identity 1 marks the landlord and identity 3 marks everyone else, as passed to
                    // ShowDiZhuTag.
                    if (showInfoSeatId == GetDizhuSeatId())
                        identity = 1;
                    else
                        identity = 3;
                    nodeRoot.SetActiveEx(true);
                    MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDiZhuTag(nodeRoot, identity);
                }
                else
                {
                    nodeRoot.SetActiveEx(false);
                }
                // 巅峰榜
                if (GetVideoRankData() != null)
                {
                    // Each rank entry hides the row's rank badge and stops when it finds this seat
                    // with a non-zero rank. The badge therefore stays visible only for a matching
                    // seat.
                    foreach (var rank in GetVideoRankData().tableRanks)
                    {
                        rankBgBtn.SetActiveEx(false);
                        if (rank.seatId == showInfoSeatId && rank.ranks != 0)
                        {
                            rankBgBtn.SetActiveEx(true);
                            rankText.text = $"{rank.ranks}名";
                            break;
                        }
                    }
                }
                // 昵称
                var dic = GetTableSeatDic();
                // The name has newlines removed and is shortened to 6 characters; the head image
                // gets item:<headKindId> as its gray key.
                if (dic != null && dic.ContainsKey(showInfoSeatId) && dic[showInfoSeatId] != null)
                {
                    var name = dic[showInfoSeatId].name.Replace("\n", "");
                    var shortLen = 6;
                    headName.text = GameCommon.ConvertLongStr2Short(name, shortLen);
                    // 设置头像
                    var grayVal = $"item:{dic[showInfoSeatId].headKindId}";
                    GameCommon.SetHeadAvatar(heroImg, dic[showInfoSeatId].purl, grayVal,0.75f,true, gender => {});
                }
                // 设置头像框
                if (i == 0 && !MonoSingleton<GuideManager>.Instance.isGuide)
                {
                    SetFrame(headFrameImg, localFrameImg, showInfoSeatId);
                    SetGuajian(guajianRolePicImg, showInfoSeatId);
                }
                else
                {
                    SetFrame(headFrameImg, localFrameImg, showInfoSeatId);
                    SetGuajian(guajianRolePicImg, showInfoSeatId);
                }

                SetTipsChild(playerInfos[i], deltaChipCount, showInfoIndex, showInfoSeatId);
                string str = "";
                // Labels each row by position relative to the local seat. The local row gets its
                // self marker and frame, and a seat that is neither the right nor the left
                // neighbour is labelled as the opposite player.
                if (showInfoSeatId == GetMySeatId())
                {
                    deltaCoinSelf = deltaChipCount;
                    var selfTran = playerInfos[i].Find("Root/myself");
                    if (selfTran != null)
                    {
                        selfTran.gameObject.SetActiveEx(true);
                    }
                    var selfKuang = playerInfos[i].Find("Root/myselfKuang");
                    if (selfKuang != null)
                    {
                        selfKuang.gameObject.SetActiveEx(true);
                    }
                }
                else if (showInfoSeatId == GetRightSeatId())
                {
                    str = "下家";
                }
                else if (showInfoSeatId == GetLeftSeatId())
                {
                    str = "上家";
                }
                else
                {
                    str = "对家";
                }
                seatPosTxt.text = str;
                if (isWin)
                {
                    seatPosTxt.color = Color.white;
                }
                else
                {
                    seatPosTxt.color = new Color(0.6392157f, 0.7490196f, 0.9137255f, 1f);
                }
                // 不再显示胜者文本
                if (i == 0)
                {
                    // The top row shows neither the win nor the lose background; the other rows
                    // show the one matching their result.
                    winBg.SetActiveEx(false);
                    loseBg.SetActiveEx(false);
                }
                else
                {
                    winBg.SetActive(isWin);
                    loseBg.SetActive(!isWin);
                }

                // Only the top row, outside guide mode, fills the best-name label and replaces the
                // 2D role model.
                if (i == 0 && !isGuide)
                {
                    // 设置装饰
                    // 名字
                    var bestName = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (bestName != null)
                    {
                        bestName.GetComponent<Text>().text = headName.text;
                    }

                    // 名人堂角色
                    if (dic[showInfoSeatId].roleInfo.level > 0)
                    {
                        var roleNameRoot = transform.Find("ContentRoot/roleRoot/bestNameRoot/roleNameRoot");
                        if (roleNameRoot != null)
                        {
                            var roleNameTxt = roleNameRoot.Find("roleNameTxt");
                            if (roleNameTxt != null &&
                                Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var roleName,
                                    new string[] { dic[showInfoSeatId].roleId, "name" }))
                            {
                                roleNameTxt.GetComponent<Text>().text = $"{roleName}{dic[showInfoSeatId].roleInfo.level}级";
                            }

                            roleNameRoot.gameObject.SetActiveEx(true);
                        }
                    }
                    var roleParent = transform.Find("ContentRoot/roleRoot/role");
                    
                    // The role id comes from gameWin.roles at the listSeat index, not at the row
                    // index.
                    var roleId = gameWin.roles[showInfoIndex];
                    GameCommon.DestroyAllChild(roleParent);
                    // Existing children are destroyed first so repeated hands do not stack models.
                    // Once loaded, the role plays its win pose.
                    GameCommon.LoadRole2D(roleParent, roleId, go =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId, true);
                        roleController?.PlayWin(0, false);
                        roleController?.SetCurrentActionDataToBase();
                        // Picks one entry from the role's "winVoi" config array at random;
                        // Random.Range with an int upper bound excludes it.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out var array, new string[] { roleId, "winVoi" }))
                        {
                            var index = Random.Range(0, array.Length);
                            var roleVoice = array[index];
                            SoundMgr.Instance.PlayRoleVoice(roleVoice);
                        }

                        // Moves the loaded model onto the parent canvas's sorting order so it
                        // draws at the same layer as the canvas.
                        var canvas = roleParent.GetComponent<Canvas>();
                        if (canvas != null)
                        {
                            int order = canvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", order);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Shows the seat's worn frame, or a fixed default kind id with no URL when the seat has
        /// none. The loaded frame is halved in scale, and the frame container stays hidden for 1.2
        /// s. The delayed callback checks the transform so it does nothing if the view was
        /// destroyed first.
        /// </summary>
        protected void SetFrame(URLRawImage urlImg, Image localImg, int seatId)
        {
            var frameKindId = "13636";
            var frameUrl = "";
            var item = GetWoreItemData(seatId);
            if (item != null)
            {
                frameKindId = item.kindId.ToString();
                frameUrl = item.webPic;
            }
            GameCommon.ShowPlayerHeadFrame(urlImg.gameObject, localImg.gameObject, frameKindId, frameUrl, ImageSizeType.None, go =>
            {
                if (go != null)
                {
                    go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
            });

            var effectParentTrans = localImg.transform;
            effectParentTrans.parent.gameObject.SetActiveEx(false);
            GameCommon.DelayExecute(1.2f, (o) =>
            {
	            if (effectParentTrans != null)
	            {
		            effectParentTrans.parent.gameObject.SetActiveEx(true);
	            }
            });
        }

        /// <summary>
        /// Shows a seat's pendant. It clears any old effect, then gives the node its own canvas
        /// sorted 4 above the view's layer. A configured effect prefab wins, then a configured
        /// image path, then the item's web picture.
        /// </summary>
        protected void SetGuajian(URLRawImage guajianImg, int seatId)
        {
            var guajianItem = GetGuajianItemData(seatId);
            if (guajianItem == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianImg.transform);
                guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                return;
            }
            
            var guajianParentTrans = guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianParentTrans);
            
            // Sorting is taken from the nearest UICanvasLayer's Canvas, so this view must sit
            // under one or the lookup throws.
            var parentSortOrder =
                gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            var effectCanvas = guajianParentTrans.gameObject.TryAddComponent<Canvas>();
            guajianParentTrans.gameObject.SetActiveEx(true);
            effectCanvas.pixelPerfect = false;
            effectCanvas.overrideSorting = true;
            effectCanvas.sortingOrder = parentSortOrder + 4;
            var grayKey = $"item:{guajianItem.kindId}";
            // When an effect prefab is used, the raw image is made fully transparent so only the
            // effect shows.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, new string[] { grayKey, "prefabPath" }))
            {
                guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(parentSortOrder,guajianParentTrans,Convert.ToInt32(guajianItem.kindId),prefabPath);
                return;
            }
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, new string[] { grayKey, "imagePath" }))
            {
	            GameCommon.LoadRawImage(guajianImg.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize);
            }
            else
            {
                guajianImg.gameObject.SetActive(true);
                guajianImg.ImgUrl = guajianItem.webPic;
            }
        }

        /// <summary>
        /// Guide-mode version of SetFrame. It reads the local player's own decoration through
        /// SetSelfDecorationShow instead of a seat's worn item, using the same default and the same
        /// 1.2 s reveal.
        /// </summary>
        protected void SetFrameGuide(URLRawImage urlImg, Image localImg)
        {
            var frameKindId = "13636";
            var frameUrl = "";
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out var decorationData);
            if (decorationData != null)
            {
                frameKindId = decorationData.kindId;
                frameUrl = decorationData.picUrl;
            }
            GameCommon.ShowPlayerHeadFrame(urlImg.gameObject, localImg.gameObject, frameKindId, frameUrl, ImageSizeType.None, go =>
            {
                if (go != null)
                {
                    go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
            });

            var effectParentTrans = localImg.transform;
            effectParentTrans.parent.gameObject.SetActiveEx(false);
            GameCommon.DelayExecute(1.2f, (o) =>
            {
	            if (effectParentTrans != null)
	            {
		            effectParentTrans.parent.gameObject.SetActiveEx(true);
	            }
            });
        }

        /// <summary>
        /// Guide-mode version of SetGuajian, fed by the local player's own decoration data. When
        /// there is none it only makes the image transparent, without clearing effects.
        /// </summary>
        protected void SetGuajianGuide(URLRawImage guajianImg)
        {
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(6, out var decorationData);
            if (decorationData == null)
            {
                guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                return;
            }
            
            var guajianParentTrans = guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianParentTrans);
            
            var parentSortOrder =
                gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            var effectCanvas = guajianParentTrans.gameObject.TryAddComponent<Canvas>();
            guajianParentTrans.gameObject.SetActiveEx(true);
            effectCanvas.pixelPerfect = false;
            effectCanvas.overrideSorting = true;
            effectCanvas.sortingOrder = parentSortOrder + 4;
            var grayKey = "item:" + decorationData.kindId;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, new string[] { grayKey, "prefabPath" }))
            {
                guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(parentSortOrder,guajianParentTrans,Convert.ToInt32(decorationData.kindId),prefabPath);
                return;
            }

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, new string[] { grayKey, "imagePath" }))
            {
	            GameCommon.LoadRawImage(guajianImg.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize);
            }
            else
            {
                guajianImg.gameObject.SetActive(true);
                guajianImg.ImgUrl = decorationData.picUrl;
            }
        }

        /// <summary>
        /// Keeps the original text of each refund label, so the format placeholder survives after
        /// the label has been filled once.
        /// </summary>
        private readonly Dictionary<Text, string> _refundFormats = new Dictionary<Text, string>();

        /// <summary>
        /// Reports whether the seat used a refund card, indexing refundCardInfo directly by seatId.
        /// When it did, the label shows the absolute delta, for example -3000 shown through the
        /// formatter without its minus sign.
        /// </summary>
        protected bool SetRefund(Text refundText, int seatId, long deltaChipCount)
        {
            bool refund = false;
            if (gameWin.refundCardInfo != null && gameWin.refundCardInfo.Count > seatId)
            {
                refund = gameWin.refundCardInfo[seatId];
                if (refund)
                {
                    string refundFormat;
                    // The first call stores the label's text as the format; later calls reuse it
                    // instead of the already-formatted text.
                    if (!_refundFormats.TryGetValue(refundText, out refundFormat))
                    {
                        refundFormat = refundText.text;
                        _refundFormats[refundText] = refundFormat;
                    }
                    refundText.text = string.Format(refundFormat, GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount).Replace("-", ""));
                }
            }
            return refund;
        }

        /// <summary>
        /// After 1 s, shifts the refund node 1000 units right, shows it, and slides it back to its
        /// old local position over 0.5 s with an OutExpo ease.
        /// </summary>
        protected IEnumerator DoRefundAni(Transform refund)
        {
            yield return new WaitForSeconds(1);
            var pos = refund.localPosition;
            refund.localPosition += new Vector3(1000, 0, 0);
            refund.gameObject.SetActive(true);
            refund.DOLocalMove(pos, 0.5f).SetEase(Ease.OutExpo);
        }

        private void ShowPlayerInfoBubble()
        {
        }
        
        /// <summary>
        /// Toggles the shared row bubble. A visible bubble is hidden. Otherwise the previously
        /// opened bubble is hidden, this one is optionally reparented under the tapped badge,
        /// placed 30 units up, and remembered as the open one.
        /// </summary>
        protected void QipaoBtnFunc(GameObject tipsGO, Transform parent = null)
        {
            tipsGO.transform.DOKill();
            // DOKill first stops any tween still moving the bubble, so the toggle state is not
            // overridden.
            if (tipsGO.activeSelf == true)
            {
                tipsGO.SetActive(false);
                return;
            }
            currtipsGO?.SetActiveEx(false);
            if (parent != null)
            {
                tipsGO.transform.SetParent(parent);
            }
            tipsGO.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 30, 0);
            tipsGO.SetActive(true);
            currtipsGO = tipsGO;
        }
        
        
        
        protected void RefreshTaskBtn(int flag)
        {
        }

        /// <summary>
        /// Calls SetActive only when the state actually changes.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if(obj.activeSelf != active)
                obj.SetActive(active);
        }
        
        /// <summary>
        /// 结算界面--物品Icon加载（Icon加载的时候还没有排序，为了降低Icon闪动导致parent的ActiveFalse）
        /// </summary>
        public void LoadItemPicFromLocalOrWebForJiesuan(GameObject rewardGO, DecorationRewardData rewardData)
        {
            var picGO = rewardGO.transform.Find("pic").gameObject;
            var localGO = rewardGO.transform.Find("local_reward_pic").gameObject;
            // Loads the reward frame image, then reveals the reward's parent after 0.5 s, once the
            // images are sorted, so flicker is not seen. The delayed call checks rewardGO in case
            // it was destroyed.
            GameCommon.ShowPlayerHeadFrame(picGO, localGO, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize); // 加载头像框
            
            GameCommon.DelayExecute(0.5f, (obj) =>
            {
                if (rewardGO != null)
                {
                    rewardGO.transform.parent.gameObject.SetActiveEx(true);
                }
            });
        }

        /// <summary>
        /// Builds the landlord multiplier string. Bombs double the value each time (2^bomb), and a
        /// call count of 0 or less counts as 1. The landlord seat's multiplier is multiplied by the
        /// sum of the other two seats' multipliers.
        /// </summary>
        string SetDizhuMulti()
        {
            // Math.Pow returns a double, so the cast truncates. For example, bomb 2 gives 4.
            var bombTime = (int)Math.Pow(2, gameWin.stat.bomb);
            var basemulti = GetTableInfo().config.basemulti;
            var callCount = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            int nongminMulti = 0;        
            int jiangzhuMulti = 0;
        
            var mySeat = GetMySeatId();
            var leftSeat = GetLeftSeatId();
            var rightSeat = GetRightSeatId();
            var dizhuSeat = GetDizhuSeatId();
            // If the landlord seat matches none of the three seats, both seat factors stay 0 and
            // the result is "0".
            if (mySeat == dizhuSeat)
            {
                nongminMulti = gameWin.seatmulti[dizhuSeat - 1];
                jiangzhuMulti = gameWin.seatmulti[leftSeat - 1] + gameWin.seatmulti[rightSeat - 1];
            }else if (leftSeat == dizhuSeat)
            {
                nongminMulti = gameWin.seatmulti[dizhuSeat - 1];
                jiangzhuMulti = gameWin.seatmulti[mySeat - 1] + gameWin.seatmulti[rightSeat - 1];
            }else if (rightSeat == dizhuSeat)
            {
                nongminMulti = gameWin.seatmulti[dizhuSeat - 1];
                jiangzhuMulti = gameWin.seatmulti[leftSeat - 1] + gameWin.seatmulti[mySeat - 1];
            }
        
        
            // Go-go-go rooms use only the public, base and seat multipliers from the packet; the
            // other rooms also use the table config, call, bomb, bcmulti and chuntian factors.
            if (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom((int) gameWin.roomId))
            {
                return (gameWin.publicmulti * gameWin.basemulti*nongminMulti*jiangzhuMulti).ToString();
            }
            // For example, basemulti 1, call 3, bomb 1 (so 2), bcmulti 1, landlord seat 2, others
            // 1 + 2 = 3, chuntian 1 gives 1 * 3 * 2 * 1 * 2 * 3 * 1 = 36.
            return (basemulti * callCount * bombTime * gameWin.stat.bcmulti*nongminMulti*jiangzhuMulti*gameWin.stat.chuntian).ToString();
        }
        
        /// <summary>
        /// Same formula for a non-landlord seat, using the given seat multiplier times the landlord
        /// seat's multiplier.
        /// </summary>
        string SetNongMinMulti(int seatMulti)
        {
            var bombTime = (int)Math.Pow(2, gameWin.stat.bomb);
            var basemulti = GetTableInfo().config.basemulti;
            var dizhuMulti = 1;
            var dizhuSeat = GetDizhuSeatId();
            // The landlord multiplier is read only when the seat id is within 1..seatmulti.Count.
            // Otherwise it stays 1 and an error with the server data is logged.
            if (dizhuSeat > 0 && dizhuSeat < gameWin.seatmulti.Count + 1)
            {
                dizhuMulti = gameWin.seatmulti[dizhuSeat - 1];   
            }
            else
            {
                //地主叫秒放的时候，会在下一桌的时候才获取到seatmulti
                var userId = UserData.Instance.userId;
                string seatmultiString = JsonMapper.ToJson(gameWin.seatmulti);
                Debug.LogError($"SetNongMinMulti Error,the userid is {userId},the server mulit info is {seatmultiString},the dizhuSeatId is {dizhuSeat}");
			}
            var callCount = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            string peomulti = "";
            // If the product throws ArgumentOutOfRangeException, the error is logged and an empty
            // string is returned.
            try
            {
	            if (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom((int)gameWin.roomId))
	            {
		            peomulti = (gameWin.publicmulti * gameWin.basemulti * seatMulti * dizhuMulti).ToString();
	            }
	            else
	            {
		            peomulti = (basemulti * callCount * bombTime * gameWin.stat.bcmulti * seatMulti *
		                        gameWin.stat.chuntian * dizhuMulti).ToString();
	            }
            }catch (ArgumentOutOfRangeException e)
            {
	            QDebug.LogError($"Error seatMulti is {seatMulti},the info is {e.Message}");
            }
            return peomulti;
        }

        /// <summary>
        /// Shows the game-reward button and its red dot from the guide icon info. The button is
        /// hidden when the UITableGoFastChip window is active or no icon info has arrived.
        /// </summary>
        protected virtual void ShowTaskOrGameGuide()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFastChip>())
            {
                SetBtnActive(btnGameReward.gameObject, false);
                return;
            }
            IconInfo icon = MonoSingleton<GameGuideRewardMgr>.Instance.guideIconInfo;
            if (icon == null)
            {
                SetBtnActive(btnGameReward.gameObject, false);
                return;
            }

            SetBtnActive(btnGameReward.gameObject, icon.isShow);
            SetBtnActive(gameRewardRedPoint.gameObject, icon.hasReward);
        }

        /// <summary>
        /// Draws one progress card per target type present in the small-target info, then slides
        /// the ranking panel in. The small and big targets need a positive total because
        /// SmallTargetInfo divides by it.
        /// </summary>
        protected virtual void ShowSmallTarget()
        {
	        SmallTargetInfo info = Singleton<TargetTaskMgr>.Instance.smallTargetInfo;
	        if (info == null)
	        {
		        return;
	        }

	        if (info.small.total > 0 && info.small.picItemId != null)
	        {
		        SmallTargetInfo(info.small);
	        }

	        if (info.big.total > 0 && info.big.picItemId != null)
	        {
		        SmallTargetInfo(info.big);
	        }

	        if (info.monopoly != null && info.monopoly.picItemId != null)
	        {
		        SmallTargetInfo(info.monopoly);
	        }
	        
	        // The special targets use SpecialSmallTargetItem, which tracks percentages and item
	        // counts instead of games played.
	        if (info.monopolyZhounian != null && info.monopolyZhounian.picItemId != null)
	        {
		        SpecialSmallTargetInfo(info.monopolyZhounian);
	        }

	        if (info.stl != null && info.stl.picItemId != null)
	        {
		        SpecialSmallTargetInfo(info.stl);
	        }

	        if (info.westRoad != null && info.westRoad.picItemId != null)
	        {
		        SpecialSmallTargetInfo(info.westRoad);
	        }

	        if (info.fishChallenge != null && info.fishChallenge.picItemId != null)
	        {
		        SpecialSmallTargetInfo(info.fishChallenge);
	        }

	        // 指定渠道巅峰榜一直收起
	        if (Singleton<EvmeTia.AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
	        {
		        // For one specific channel the panel is only collapsed. Elsewhere it slides in and
		        // collapses again after 3.5 s.
		        hideGloryRoad(m_hideBtn_MButton);
	        }
	        else
	        {
		        // 显示巅峰榜，3.5s后收回
		        this.showGloryRoad(m_showBtn_MButton);
		        GameCommon.DelayCallBack(3.5f, () =>
		        {
			        this.hideGloryRoad(m_hideBtn_MButton);
		        });
	        }

	        // Hooks the toggle buttons to showGloryRoad and hideGloryRoad; these run after every
	        // small-target broadcast.
	        m_showBtn_MButton.AddListener(showGloryRoad);
	        m_hideBtn_MButton.AddListener(hideGloryRoad);
        }

        // 小目标信息
        private void SmallTargetInfo(SmallTargetItem info)
        {
	        // Instantiates a card from the template into the target content list; cards are added
	        // and never removed here.
	        var itemGo = Instantiate(m_smallTargetItem_GameObject, m_smallTargetContent_RectTransform);
	        var uiRuntime = itemGo.GetComponent<UIRuntimeComponents>();
	        // Components are taken in prefab order: image, progress text, slider, an unused slot,
	        // tips text, target tips text, progress effect object and quality background.
	        // Reordering the prefab's component list changes what each variable receives.
	        uiRuntime.Reset();
	        var item_MImage = uiRuntime.CurrentObject() as MImage;
	        var process_Text = uiRuntime.CurrentObject() as Text;
	        var slider_Slider = uiRuntime.CurrentObject() as Slider;
	        // The fourth slot is read and discarded so the later reads line up with the prefab's
	        // order.
	        uiRuntime.CurrentObject();
	        var tips_Text = uiRuntime.CurrentObject() as Text;
	        var targetTips_Text = uiRuntime.CurrentObject() as Text;
	        var slider_lizi_GameObject = uiRuntime.CurrentObject() as GameObject;
	        // 道具品质背景
	        GameCommon.LoadItemQualityBgByItemId(uiRuntime.CurrentObject() as Image, info.picItemId, 1);
	        // 目标tips
	        targetTips_Text.text = info.targetTips;
	        // 道具图片
	        GameCommon.LoadImageByItemId(item_MImage, "item", info.picItemId, "imagePath", null, ImageSizeType.NativeSizeScale);
	        // A finished target shows its finish text on a full bar. Otherwise the bar starts at
	        // (now - 1) / total and tweens to now / total over 1 s, so with now 3 and total 5 it
	        // moves from 0.4 to 0.6.
	        if (!string.IsNullOrEmpty(info.finishTips))
	        {
		        // 小目标完成tips
		        process_Text.text = info.finishTips;
		        // 进度条为满
		        slider_Slider.value = 1;
		        // 总体次数隐藏
		        tips_Text.gameObject.SetActiveEx(false);
	        }
	        else
	        {
		        // 局数
		        process_Text.text = $"{info.now}/{info.total}局";
		        // 每局进度条更新
		        slider_Slider.value = (info.now-1) * 1.0f/info.total;
		        float to = info.now * 1.0f/info.total;
		        slider_lizi_GameObject.SetActiveEx(true);
		        // 1s动画加到比值
		        slider_Slider.DOValue(to, 1.0f).OnComplete(() =>
		        {
			        slider_lizi_GameObject.SetActiveEx(false);
		        });
		        // 大目标次数变化提示
		        tips_Text.text = info.tips;
	        }

	        itemGo.SetActiveEx(true);
        }
        
        /// <summary>
        /// Percentage-based card. Below 100 % the bar tweens from old to old + increase. At 100 %
        /// or more it fills, sets the item count to old + new, restarts at 0 and fills to the
        /// remainder.
        /// </summary>
        private void SpecialSmallTargetInfo(SpecialSmallTargetItem info)
        {
	        var itemGo = Instantiate(m_smallTargetItem_GameObject, m_smallTargetContent_RectTransform);
	        var uiRuntime = itemGo.GetComponent<UIRuntimeComponents>();
	        uiRuntime.Reset();
	        var item_MImage = uiRuntime.CurrentObject() as MImage;
	        var process_Text = uiRuntime.CurrentObject() as Text;
	        var slider_Slider = uiRuntime.CurrentObject() as Slider;
	        // This variant keeps the fourth component as the item-count text, which the overflow
	        // animation updates.
	        var total_Text = uiRuntime.CurrentObject() as Text;
	        var tips_Text = uiRuntime.CurrentObject() as Text;
	        var targetTips_Text = uiRuntime.CurrentObject() as Text;
	        var slider_lizi_GameObject = uiRuntime.CurrentObject() as GameObject;
	        // 道具品质背景
	        GameCommon.LoadItemQualityBgByItemId(uiRuntime.CurrentObject() as Image, info.picItemId, info.oldItemCount+info.increaseItemCount);
	        // 目标tips
	        targetTips_Text.text = info.targetTips;
	        // 道具图片
	        GameCommon.LoadImageByItemId(item_MImage, "item", info.picItemId, "imagePath", null, ImageSizeType.NativeSizeScale);
	        // 进度tips
	        tips_Text.text = info.tips;
	        // 目前进度
	        process_Text.text = $"{info.oldPercent}%";
	        slider_Slider.value = info.oldPercent * 1.0f / 100;
	        itemGo.SetActiveEx(true);
	        // For example, old 80 and increase 50 give 130. The bar fills to 1, the count text
	        // becomes old + new items, and the bar then fills from 0 to 0.30 ending on "30%"; with
	        // 40 + 20 it only tweens from 0.4 to 0.6.
	        int totolePercent = info.oldPercent + info.increasePercent;
	        if (totolePercent < 100)
	        {
		        slider_lizi_GameObject.SetActiveEx(true);
		        slider_Slider.DOValue(totolePercent * 1.0f / 100, 1f).OnUpdate(() =>
		        {
			        slider_lizi_GameObject.SetActiveEx(false);
			        process_Text.text = $"{Mathf.FloorToInt(slider_Slider.value * 100)}%";
		        });
	        }
	        else
	        {
		        slider_lizi_GameObject.SetActiveEx(true);
		        slider_Slider.DOValue(1, 1f).OnUpdate(() =>
		        {
			        process_Text.text = $"{Mathf.FloorToInt(slider_Slider.value * 100)}%";
		        }).OnComplete(() =>
		        {
			        // The bar is reset to 0 before the second tween so the overflow part animates
			        // from empty.
			        slider_Slider.value = 0;
			        // 次数变化
			        total_Text.text = $"{info.oldItemCount + info.increaseItemCount}个";
			        slider_Slider.DOValue((totolePercent - 100) * 1.0f / 100, 1f).OnUpdate(() =>
			        {
				        process_Text.text = $"{Mathf.FloorToInt(slider_Slider.value * 100)}%";
			        }).OnComplete(() =>
			        {
				        slider_lizi_GameObject.SetActiveEx(false);
				        process_Text.text = $"{totolePercent-100}%";
			        });
		        });
	        }
        }

        /// <summary>
        /// Slides the ranking panel to anchored X 0 over 0.5 s and shows the hide button only once
        /// the slide ends. The button argument is unused, which lets this serve as an MButton
        /// listener.
        /// </summary>
        protected void showGloryRoad(MButton mButton)
        {
	        m_showBtn_MButton.gameObject.SetActiveEx(false);
	        _gloryRoadParent.GetComponent<RectTransform>().DOAnchorPosX(0, 0.5f)
		        .OnComplete(() => { m_hideBtn_MButton.gameObject.SetActiveEx(true); });
        }

        /// <summary>
        /// Slides the panel to anchored X 320 over 0.5 s and then shows the show button. The null
        /// checks cover the delayed 3.5 s call arriving after the view is gone.
        /// </summary>
        protected void hideGloryRoad(MButton mButton)
        {
	        if (m_hideBtn_MButton != null)
	        {
		        m_hideBtn_MButton.gameObject.SetActiveEx(false);
	        }

	        if (_gloryRoadParent != null)
	        {
		        _gloryRoadParent.GetComponent<RectTransform>().DOAnchorPosX(320, 0.5f).OnComplete(() =>
		        {
			        m_showBtn_MButton.gameObject.SetActiveEx(true);
		        });
	        }
        }

        protected virtual void BankruptToLobby()
        {
	        
        }

        // 开始显示过程 滚动动画控制处
        protected virtual IEnumerator StartShowGloryRoadInfo()
        {
            // Animates the ranking-road bar from the previous score to the final one. It exits
            // with the panel hidden when the feature is off or the table is in party-match mode.
            if (!MonoSingleton<GloryRoadMgr>.Instance.IsEnable() || MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                _gloryRoadParent.SetActiveEx(false);
                yield break;
            }
            _gloryRoadParent.SetActiveEx(true);
            int rank = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanRank();
            if (rank < 1)
            {
                _gloryRoadRankText.text = "巅峰榜 未上榜";
            }
            else
            {
                _gloryRoadRankText.text = $"巅峰榜 第{rank}名";
            }
            _gloryRoadRankText.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();

            // 理论上一般都会有上一局的SCORE，NEW SCORE只在升级的时候才有
            int preGrade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanPreGrade();
            int finalGrade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalGrade();

            long preScore = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanPreScore();
            long preTotalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(preGrade);
            // The bar fraction is score / grade total, computed in float. For example, 300 / 1000
            // gives 0.3.
            float prePercent = preScore / (float) preTotalScore;

            long finalScore = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalScore();
            long finalTotalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(finalGrade);
            float finalPercent = finalScore / (float) finalTotalScore;

            // 直接到进度条结果页
            if (MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni)
            {
                // 展示使用finalGrade的最终结果
                _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(finalGrade);
                // When the animation was already shown for this result, for example on a second
                // enable, it jumps straight to the final grade, text and bar.
                _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(finalGrade);
                // 针对最高级的处理
                if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanGradeHighest())
                {
                    // 直接置满为100%
                    _gloryRoadSlider.value = 1;
                    // 展示满级文案
                    _gloryRoadSliderText.gameObject.SetActiveEx(false);
                    _gloryRoadRewardBtn.gameObject.SetActiveEx(false);
                    _gloryRoadHighestTip.SetActiveEx(true);
                    
                    // With the top grade reached, the progress text and reward button are replaced
                    // by the max tip, and the rank row is moved 40 units up to fill the space.
                    var rankTrans = _gloryRoadRankText.transform.parent;
                    var pos = rankTrans.localPosition;
                    rankTrans.localPosition = new Vector3(pos.x, pos.y+40, pos.z);
                }
                else
                {
                    // 展示最终的文本，由于期间都是来循环展示所以无需做处理
                    _gloryRoadSlider.value = finalPercent;
                    _gloryRoadSliderText.text =
                        $"{GameCommon.ConvertLongNum2DisplayStrStore(finalScore)}/{GameCommon.ConvertLongNum2DisplayStrStore(finalTotalScore)}";
                }
                yield break;
            }

            _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(preGrade);
            _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(preGrade);
            // A top-grade result skips the animation and shows the final grade at full; the
            // upgrade reward popup opens only if the grade actually rose and no anchor attack
            // result is pending.
            if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanGradeHighest())
            {
                // 不支持根据finalGrade展示出等级条
                _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(finalGrade);
                _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(finalGrade);
                // 直接置满为100%
                _gloryRoadSlider.value = 1;
                // 展示满级文案
                _gloryRoadSliderText.gameObject.SetActiveEx(false);
                _gloryRoadRewardBtn.gameObject.SetActiveEx(false);
                _gloryRoadHighestTip.SetActiveEx(true);
                
                var rankTrans = _gloryRoadRankText.transform.parent;
                var pos = rankTrans.localPosition;
                rankTrans.localPosition = new Vector3(pos.x, pos.y+40, pos.z);

                // 满级弹窗写这里
                if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanUpGrade() && Singleton<DefendingAnchorMgr>.Instance._attackResult == null)
                {
	                // Marking the flag afterwards stops the popup from opening again when the
	                // window is enabled a second time.
	                GetReward();
                }

                MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni = true;
                yield break;
            }

            // Starts from the previous grade's state before deciding which animation to play.
            _gloryRoadSliderText.text =
                $"{GameCommon.ConvertLongNum2DisplayStrStore(preScore)}/{GameCommon.ConvertLongNum2DisplayStrStore(preTotalScore)}";
            _gloryRoadSlider.value = prePercent;

            // 赢后进度条动画
            if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanUpGrade())
            {
                // Upgrade path: fill to 1 in 0.5 s while the text counts up to the old total, then
                // swap in the final grade's picture and name. The bar then resets to 0 and fills
                // to the final fraction in another 0.5 s.
                float fullTime = 0.5f;
                _gloryRoadSlider.DOValue(1, fullTime);
                PlaySliderLizi(true);
                ShowGloryRoadSliderTextAni(preScore, preTotalScore, preTotalScore, fullTime);

                yield return new WaitForSeconds(fullTime);
                PlaySliderLizi(false);

                // Null checks guard the case where the view was destroyed during the wait.
                if (_gloryRoadFloorPic != null)
                {
                    _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(finalGrade);
                }

                if (_gloryRoadGradeText != null)
                {
                    _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(finalGrade);
                }

                if (_gloryRoadSlider != null)
                {
                    _gloryRoadSlider.value = 0;
                }

                if (_gloryRoadSliderText != null)
                {
                    _gloryRoadSliderText.text = $"0/{GameCommon.ConvertLongNum2DisplayStrStore(finalTotalScore)}";
                }

                // The second fill is skipped when the new grade's score is 0.
                if (finalPercent > 0)
                {
                    float preFullTime = 0.5f;
                    _gloryRoadSlider.DOValue(finalPercent, preFullTime);
                    PlaySliderLizi(true);
                    ShowGloryRoadSliderTextAni(0, finalScore, finalTotalScore, preFullTime);
                    yield return new WaitForSeconds(preFullTime);
                    PlaySliderLizi(false);
                }

                // 延迟弹winAni
                if (Singleton<DefendingAnchorMgr>.Instance._attackResult == null)
                {
	                // The reward popup waits until both fills have finished and is skipped while
	                // an anchor attack result is pending.
	                GetReward();
                }

                MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni = true;
            }
            else
            {
                // Same-grade path: animate only when the score changed; otherwise set the bar
                // directly. Both paths mark the animation as shown.
                if (preScore != finalScore)
                {
                    float fullTime = 0.5f;
                    _gloryRoadSlider.DOValue(finalPercent, fullTime);
                    ShowGloryRoadSliderTextAni(preScore, finalScore, preTotalScore, fullTime);
                    PlaySliderLizi(true);
                    yield return new WaitForSeconds(fullTime);
                    PlaySliderLizi(false);
                }
                else
                {
                    _gloryRoadSlider.value = finalPercent;
                }

                MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni = true;
            }
        }

        /// <summary>
        /// Turns the upgrade rewards into RewardItem entries, copying any source item. It then
        /// shows the unlock view when the upgrade unlocks a play mode or icon, or the normal reward
        /// popup otherwise.
        /// </summary>
        private static void GetReward()
        {
            GloryRoadJiesuanResult jiesuanResult = MonoSingleton<GloryRoadMgr>.Instance.GetGloryRoadJiesuanResult();
            List<GloryRoadRewardInfo> updateRewards = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanUpdateGradeRewards();
            // 转换成页面可以展示的数据结构
            List<RewardItem> realRewardItemList = new List<RewardItem>();
            foreach (GloryRoadRewardInfo perInfo in updateRewards)
            {
                string itemId = perInfo.itemId;
                
                string pic = perInfo.pic;
                long count = perInfo.count;
                
                string desc = perInfo.desc;

                var rewardItem = new RewardItem(itemId, pic, desc, count, 0);
                if (perInfo.fromItem != null)
                {
	                var fromItem = new FromRewardItem(perInfo.fromItem.itemId, perInfo.fromItem.count);
	                rewardItem.fromItem = fromItem;
                }
                realRewardItemList.Add(rewardItem);
            }

            if (jiesuanResult.upgradeUnlockPlayMode != null || jiesuanResult.upgradeUnlockIcon != null)
            {
                GameCommon.ShowUnlockShowView(jiesuanResult.finalGrade, realRewardItemList, jiesuanResult.upgradeUnlockPlayMode, jiesuanResult.upgradeUnlockIcon);
                // A finalUpgrade of 1 also opens UIUnlockAllView after the unlock view.
                if (jiesuanResult.finalUpgrade == 1)
                {
                    // 新对接解锁页，直接抛出
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIUnlockAllView>();
                }
            }
            else
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(realRewardItemList, null);
            }
        }
        
        /// <summary>
        /// Counts the slider label from preNum to finalNum over the given time, showing the floored
        /// value over totalNum. The callback returns early if the label is gone.
        /// </summary>
        private void ShowGloryRoadSliderTextAni(long preNum, long finalNum, long totalNum, float time)
        {
            Sequence mySequence = DOTween.Sequence();
            // Auto-kill is off, so the sequence is kept after it finishes instead of being
            // recycled by DOTween.
            mySequence.SetAutoKill(false);
            mySequence.Append(DOTween.To(value =>
            {
                if (_gloryRoadSliderText == null) return;
                var existNum = (long) Math.Floor(value);
                _gloryRoadSliderText.text =
                    $"{GameCommon.ConvertLongNum2DisplayStrStore(existNum)}/{GameCommon.ConvertLongNum2DisplayStrStore(totalNum)}";
            }, preNum, finalNum, time));
        }
        
        /// <summary>
        /// Shows or hides the particle effect on the slider fill while the bar moves.
        /// </summary>
        private void PlaySliderLizi(bool isPlay)
        {
            _sliderLizi.gameObject.SetActiveEx(isPlay);
        }
        
        #region 地主_标签
        /// <summary>
        /// Subclasses return false to hide the landlord tag on every row.
        /// </summary>
        protected virtual bool IsShowDizhuIcon()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Disables the continue button and re-enables it after 2 s. The null check covers the view
        /// being destroyed before then.
        /// </summary>
        private void SetContinueBtnState()
        {
            buttonContinueBtn.enabled = false;
            GameCommon.DelayExecute(2f, (obj) =>
            {
                if (buttonContinueBtn != null)
                {
                    buttonContinueBtn.enabled = true;
                }
            });
        }

        /// <summary>
        /// Shows the peak-race button in response to BROCAST_PEAKMATCH_TRIGGER; a prefab without
        /// that button is ignored.
        /// </summary>
        private void ShowDianfengsaiBtn()
        {
	        var btn = _btnDianFengSai;
	        if (btn == null)
		        return;
	        btn.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Reports the guide as finished and hides the return button for 1.5 s by scaling it to
        /// zero. It then sends an analytics event for the finished teaching mode.
        /// </summary>
        protected void GuideFinish()
        {
            MonoSingleton<GuideMgr>.Instance.SendFinishGuide(MonoSingleton<GuideManager>.Instance.curModeStr, 2);
            buttonReturnGobj.localScale = Vector3.zero;
            GameCommon.DelayExecute(1.5f, (obj) =>
            {
                if (buttonReturnGobj != null)
                {
                    buttonReturnGobj.localScale = Vector3.one;
                }
            });
            string[] arr = {"card1", MonoSingleton<GuideManager>.Instance.curModeStr, "card2", "done"};
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "enter_teach", arr);
        }

        /// <summary>
        /// Hook for subclasses to adjust the view per game mode; OnEnable calls it before the seat
        /// list is built.
        /// </summary>
        protected virtual void DealDiffMode()
        {
            
        }

        /// <summary>
        /// 显示鲨鱼礼包按钮
        /// </summary>
        private void ShowSharkChargeIcon()
        {
			// The parent is captured before loading. The callback exits quietly when the prefab,
			// its Button or the parent is missing.
			var sharkBtnParent = _sharkBtnPos;

				// Loads the shark gift prefab asynchronously, so the button can appear after
				// ClearView has run; ClearView hides any button left from the previous hand.
				MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/Act/SharkPrefabs/SharkChargeIcon.prefab/", typeof(GameObject), delegate(UnityEngine.Object obj)
				{
					if (obj == null)
					{
						return;
					}

					Button prefabButton = (obj as GameObject).GetComponent<Button>();
					if (prefabButton == null)
					{
						return;
					}

					if (sharkBtnParent == null)
					{
						return;
					}

					// Each call instantiates a new copy and replaces the _sharkChargeBtn
					// reference; earlier copies under the parent are not removed here.
					_sharkChargeBtn = Instantiate(prefabButton, sharkBtnParent);
					if (_sharkChargeBtn != null)
					{
						
						_sharkChargeBtn.onClick.RemoveAllListeners();
						_sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
						
						// desc and desc2 are mutually exclusive, chosen by the shark manager's
						// privilege flag.
						var desc = _sharkChargeBtn.transform.Find("yao/desc").gameObject;
						desc.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
						
						var desc2 = _sharkChargeBtn.transform.Find("yao/desc2").gameObject;
						desc2.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
					}
				});
			}

        /// <summary>
        /// Passes fixed source id 3 to the shark manager's click handler.
        /// </summary>
        private void SharkChargeBtnFunc()
        {
	        MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(3);
        }
        
        /// <summary>
        /// 派对赛统计打点
        /// </summary>
        protected virtual void GaFinishGame()
        {
	        
        }
        
        /// <summary>
        /// Hook for subclasses to add a title node under the content root; initView calls it before
        /// the buttons are wired.
        /// </summary>
        protected virtual void AddUserTitle(Transform parent)
        {
	        
        }

        /// <summary>
        /// Called on SET_KEEP_WIN_STREAK_SUCCESS; the base forwards to SetKeepSuccessUi, which is
        /// empty here.
        /// </summary>
        protected virtual void KeepWinStreakSuccess() {
	        SetKeepSuccessUi();
        }

        /// <summary>
        /// Used for CLOSE_VIEW_TO_LOBBY; like CloseView it passes a null button to
        /// OnClickBtnReturn.
        /// </summary>
        private void BtnReturn()
        {
	        OnClickBtnReturn(null);
        }
		
        /// <summary>
        /// Button hooks for the concrete view; the base versions do nothing, so the return, close
        /// and table-leave paths depend on this override.
        /// </summary>
        protected virtual void OnClickBtnReturn(Button btn)
        {
	        
        }
        
        protected virtual void OnClickBtnContinue(Button btn) {
	        
		}

        protected virtual void OnClickBtnSniperAgain(Button btn)
        {
            
        }

        protected virtual void PaySuccessForKeepWinStreak()
        {
        }
        
		protected virtual void OnClickBtnMingPaiStart(Button btn)
		{
		}
		
        private bool _isCallSharkBtnInit = false;

        /// <summary>
        /// While held, the whole window is scaled to zero and the role hidden so the table can be
        /// seen, and the role voice is stopped.
        /// </summary>
        private void OnLongPressHold(MButton mButton)
        {
            roleRoot.gameObject.SetActiveEx(false);
            this.transform.localScale = Vector3.zero;
            SoundMgr.Instance.StopRoleVoice();
        }
        
        /// <summary>
        /// On release it restores the scale and role, broadcasts SELF_POCHAN_DIALY_END, and replays
        /// the role's win pose if a role was loaded.
        /// </summary>
        private void OnLongPressUp(MButton mButton)
        {
            this.transform.localScale = Vector3.one;
            roleRoot.gameObject.SetActiveEx(true);
            EventCenter.Instance.SendEvent(EventID.SELF_POCHAN_DIALY_END);
            roleController?.PlayWin(0, false);
        }

        /// <summary>
        /// Marks the report as coming from the settlement screen with table type 2 before opening
        /// the report window.
        /// </summary>
        protected virtual void OnClickReportBtn(Button btn)
        {
	        Singleton<ReportMgr>.Instance.tableType = 2;
	        // 打开投诉界面
	        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        /// <summary>
        /// Reacts to the report reply: code 0 shows a success tip, code -1 shows the server
        /// message, and other codes show nothing.
        /// </summary>
        protected void RefreshReportInfo() {
	        if (Singleton<ReportMgr>.Instance.tableOverReportInfo.code == 0) {
		        GameCommon.ShowTips("投诉成功");
	        }
	        else if (Singleton<ReportMgr>.Instance.tableOverReportInfo.code == -1) {
		        GameCommon.ShowTips(Singleton<ReportMgr>.Instance.tableOverReportInfo.msg);
	        }
        }
        
        #region 破产刷新
        
        /// <summary>
        /// Hook for SNIPER_STATUS_UPDATE; the base version does nothing.
        /// </summary>
        public virtual void SniperStatusUpdate()
        {

        }    

        #endregion
        
        /// <summary>
        /// 装扮设置 -- 大厅黑壳弹窗中显示特效(只有特效类的装扮，图片类的仍走正常流程)
        /// </summary>
        public void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
	        // Shows a decoration reward in a lobby popup. It tries, in order, a configured effect
	        // prefab, a configured image path, a local picture path, and finally the reward's web
	        // URL. Each earlier hit returns before the later ones run.
	        GameObject picGO = rewardGO.transform.Find("pic").gameObject;
	        Transform effectParentTrans = picGO.transform;
	        MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(effectParentTrans);
	        
	        string grayKey = "item:" + rewardData.kindId;
	        picGO.GetComponent<URLRawImage>().ClearImgUrl();
	        // The effect is sorted by the nearest UICanvasLayer's canvas order, so this view must
	        // be under one.
	        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, new string[] { grayKey, "prefabPath" }))
	        {
		        int parentSortOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
		        MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(parentSortOrder,effectParentTrans,Convert.ToInt32(rewardData.kindId),prefabPath);
		        return;
	        }
	        
	        // The scale is reset before loading a plain image, in case an effect left it changed.
	        effectParentTrans.localScale = Vector3.one;
	        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, new string[] { grayKey, "imagePath" }))
	        {
		        GameCommon.LoadRawImage(picGO.GetComponent<RawImage>(), imagePath, ImageSizeType.None);
		        return;
	        }
	        // 根据kindId获取本地icon路径
	        var localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
	        // An empty path from GetLocalPicPath means no local picture, so the code falls through
	        // to the web URL.
	        if (localPath != "")
	        {
		        GameCommon.LoadRawImage(picGO.GetComponent<RawImage>(), localPath, ImageSizeType.None);
		        return;
	        }
	        picGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl; 
        }
        
        /// <summary>
        /// 点击巅峰榜路径的详情按钮
        /// </summary>
        private void OnClickGloryRoadDetailBtn()
        {
            // Opens the ranking-road main view on tab 1 and sends an analytics click event.
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<GloryRoadMgr>.Instance.showRuleOrRankTag = 1;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGloryRoadMainView>();
            // GA:点击详情按钮
            MonoSingleton<GloryRoadMgr>.Instance.DoClickGa("end_rank_btn");
        }

        /// <summary>
        /// Toggles the next-grade reward panel. The grade shown is the final grade plus one, and
        /// its rewards fill slots reward1 and reward2 in list order. The panel stays closed when
        /// that grade has no info or no rewards, but the click is still reported to analytics.
        /// </summary>
        private void OnClickGloryRoadRewardDetailBtn(MButton mButton)
        {
            if (_gloryRoadRewardDetailPanel.gameObject.activeSelf)
            {
                _gloryRoadRewardDetailPanel.gameObject.SetActiveEx(false);
                return;
            }
            
            // 展示下一级的奖励
            int grade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalGrade() + 1;
            // Past the last grade, GetGradeInfoByIndex may return null, and the panel is then not
            // opened.
            GloryRoadGradeInfo info = MonoSingleton<GloryRoadMgr>.Instance.GetGradeInfoByIndex(grade);
            if (info != null)
            {
                List<GloryRoadRewardInfo> rewardList = info.rewards;
                if (rewardList != null && rewardList.Count > 0)
                {
                    _gloryRoadRewardDetailPanel.gameObject.SetActiveEx(true);
                    List<Transform> itemRewards = new List<Transform>();
                    // Lists of one or two rewards get that many slots, in order.
                    if (rewardList.Count == 1)
                    {
                       itemRewards.Add(_gloryRoadRewardDetailPanel.Find("BoxContent/reward1"));
                    }
                    else if (rewardList.Count == 2)
                    {
                        itemRewards.Add(_gloryRoadRewardDetailPanel.Find("BoxContent/reward1"));
                        itemRewards.Add(_gloryRoadRewardDetailPanel.Find("BoxContent/reward2"));
                    }
                    
                    for (int i = 0; i < rewardList.Count; i++)
                    {
                        GloryRoadRewardInfo index = rewardList[i];
                        Transform temp = itemRewards[i];
                        temp.gameObject.SetActiveEx(true);
                        temp.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = index.pic;
                        temp.Find("txt_count").GetComponent<Text>().text =
                            $"x{GameCommon.ConvertLongNum2DisplayStrStore(index.count)}";
                        temp.Find("des").GetComponent<Text>().text = index.desc;
                    }
                }
            }
            // GA:点击奖励详情按钮
            MonoSingleton<GloryRoadMgr>.Instance.DoClickGa("gift_btn");
        }
        
        /// <summary>
        /// Tapping the background mask closes the reward detail panel if it is open and does
        /// nothing otherwise.
        /// </summary>
        private void OnClickBgMaskBtn()
        {
            // 下一级的奖励详情
            if (_gloryRoadRewardDetailPanel.gameObject.activeSelf)
            {
                _gloryRoadRewardDetailPanel.gameObject.SetActiveEx(false);
            }
        }
    }
}
