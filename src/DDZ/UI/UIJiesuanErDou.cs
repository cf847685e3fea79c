/*
 * Builds the end-of-round settlement screen from the win data held by ErDouManager. initView looks
 * up the scene objects, wires the buttons and the long-press area, and moves the columns when a
 * scoreboard is present. OnEnable copies the seat lists out of gameWinData, clears the view and
 * calls SetPlayersInfo, which fills one row per seat and queues tip bubbles in bubbleList. The
 * DoJieSuan coroutine then shows the win or fail layout, pops the queued bubbles and starts the
 * medal sequence of ErDouJiesuanUserTitle. Handlers registered in OnAddListener later reveal the
 * return, continue, shark charge and task buttons, or switch the screen to a win when a win streak
 * is kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using Spine.Unity;

namespace DDZ.UI
{
    public class UIJiesuanErDou : UIBaseView
    {
        /// <summary>
        /// Win data taken from ErDouManager in OnEnable; SetPlayersInfo and SetRefund read it,
        /// while SetDizhuMulti and SetNongMinMulti read the manager's data again through a local of
        /// the same name.
        /// </summary>
        private TableCallGameWin gameWin;      
        private Transform bgRoot;
        private Transform contentRoot;
        private GameObject jiesuanShowGO;
        private GameObject combineShowGO;
        private GameObject victoryGObj;
        private GameObject failGObj;
        private GameObject titleInfo;
        private Transform playerInfosParent;
        /// <summary>
        /// Row transforms in child order under playInfos. SetPlayersInfo indexes this list by the
        /// listSeat index, so there must be at least as many children as seat lists.
        /// </summary>
        private List<Transform> playerInfos;        
        private ErDouJiesuanUserTitle jiesuanUserData;
        private GameObject xiangqingWindow;
        private GameObject xiangqingMask;
        /// <summary>
        /// Text of the detail window; SetPlayersInfo fills it from calcDetails and ClearView
        /// empties it.
        /// </summary>
        private Text desc;
        #region 合并了两个，所以都用的是一个成员变量
        /// <summary>
        /// Avatar block; ShowJiesuanAnimationNew activates it only in the fail branch, so it is
        /// visible only after a loss.
        /// </summary>
        private GameObject jiesuanUserGO;
        private RawImage userPic;
        private GameObject _rewardKuang;
        private URLRawImage _userPendant;
        #endregion
        private Transform btnParent;
        private Transform buttonReturnGobj;
        private Transform buttonContinueGameGobj;
        private GameObject buttonShowCardPrioritGobj;
        private Transform _btnMingPaiStart;//明牌开始游戏按钮
        /// <summary>
        /// Tip bubbles waiting to pop. SetPlayersInfo replaces the list and adds to it, and
        /// ShowPlayerInfoBubble animates its entries. One row's tipsGO can be added more than once,
        /// for example by the cap branch and again by the bankrupt branch.
        /// </summary>
        private List<GameObject> bubbleList;
        private const string MULTI_DETAILS_PREFAB = "UI/Prefabs/Common/MultiDetails.prefab";
        /// <summary>
        /// Loaded by LoadScoreboardDetailsPrefab and placed under _scoreboardDetailsParent.
        /// </summary>
        private const string SCOREBOARD_DETAILS_PREFAB = "UI/Prefabs/Common/ScoreboardDetails.prefab";
		
		private Transform _scoreboardDetailsParent;
		/// <summary>
		/// Per-seat lists from seat1 to seat4; a null seat is skipped, so later seats move up one
		/// index. Element 0 is read as the chip change and element 1 as the value that marks
		/// bankruptcy when it is 0.
		/// </summary>
		private List<List<object>> listSeat = new List<List<object>>();
        private bool showScoreboard;
		
        /// <summary>
        /// Text colours for the own row and other rows, chosen in SetPlayersInfo from isWin;
        /// KeepWinStreakSuccess sets colorPlayer back to the win orange.
        /// </summary>
        private Color32 colorPlayer;
        private Color32 colorOtherPlayer;
	
        private bool isMush;   //是否反春
        private JiesuanBFShow jsBFShow;
        /// <summary>
        /// Chip change of the own seat, set by SetPlayersInfo and sent in the finishGame tracking
        /// event at the end of OnEnable.
        /// </summary>
        private long deltaCoinSelf;
        /// <summary>
        /// Sent in the tracking event as "0" when true and "1" when false.
        /// </summary>
        private bool isPochanSelf;   //自己是否破产
        private GameObject _taskBtnObj;
        /// <summary>
        /// Hold time in unscaled seconds; a press held longer than this hides the page until the
        /// pointer is released.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        private bool isLongPress;
        private float curLongPressTime = 0;
        /// <summary>
        /// Set once the page is hidden, so Update stops counting and does not scale it to zero
        /// again on later frames.
        /// </summary>
        private bool isHideContentRoot;
        protected Transform _sharkBtnPos;   //鲨鱼按钮
        private Button _sharkChargeBtn;     //鲨鱼按钮
        private bool _isCallSharkBtnInit;   //结算第一次被调用
        /// <summary>
        /// The Find calls use fixed child paths. A missing child makes Find return null, and the
        /// .gameObject or GetComponent call that follows throws, which stops the rest of setup.
        /// </summary>
        public override void initView()
        {
            bgRoot = transform.Find("BgRoot");
            contentRoot = transform.Find("ContentRoot");
            victoryGObj = contentRoot.Find("VictoryComponent").gameObject;
            failGObj = contentRoot.Find("FailComponent").gameObject;
            jiesuanShowGO = contentRoot.Find("jiesuanShow").gameObject;
            combineShowGO = contentRoot.Find("combineShow").gameObject;
            titleInfo = jiesuanShowGO.transform.Find("titleInfo").gameObject;//结算标题

            playerInfosParent = jiesuanShowGO.transform.Find("playInfos");//玩家列表
            playerInfos = new List<Transform>();
            // Row order here decides which seat each row shows, because SetPlayersInfo puts seat
            // i+1 on row i.
            for (int i = 0; i < playerInfosParent.childCount; i++)
            {
                playerInfos.Add(playerInfosParent.GetChild(i));
            }
            
            buttonReturnGobj = contentRoot.Find("return");
            GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn, true);

			xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
			desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
			xiangqingMask = contentRoot.Find("xiangqing_mask").gameObject;
			// Closing the detail window hides its mask too, so neither stays on screen.
			contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(() => 
            {
                xiangqingWindow.SetActive(false);
				xiangqingMask.SetActive(false);
			});

            // 玩家信息区 
            jiesuanUserGO = combineShowGO.transform.Find("User").gameObject;
            userPic = jiesuanUserGO.transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            _rewardKuang = jiesuanUserGO.transform.Find("userAvatar/reward_kuang").gameObject;
            _userPendant = jiesuanUserGO.transform.Find("userAvatar/guajian").GetComponent<URLRawImage>();
            //用户称号数据
            jiesuanUserData = contentRoot.gameObject.AddComponent<ErDouJiesuanUserTitle>();
            // The title component is added at runtime and initialised here, before OnEnable calls
            // TitleStatusClear, SetMyTitleInfo and SetProtectLianSheng on it.
            jiesuanUserData.Init();

            //按钮区
            btnParent = contentRoot.Find("BtnsParent");
            buttonContinueGameGobj = btnParent.Find("btn_jiesuan_continueGame");
            
            GameCommon.RegisterButtonClickEvent(buttonContinueGameGobj, OnClickBtnContinue,
                true, true);//播放点击按钮音效

            buttonShowCardPrioritGobj = btnParent.Find("btn_jiesuan_showCardPriority").gameObject;
            // This button only plays the click sound and shows a tip; it performs no game action,
            // and ShowJiesuanBtn hides it again.
            buttonShowCardPrioritGobj.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                GameCommon.ShowTips("功能暂未开放");
            });

            _btnMingPaiStart = btnParent.Find("BtnMingPaiStart");
            GameCommon.RegisterButtonClickEvent(_btnMingPaiStart, OnClickBtnMingPaiStart,
                true, true);//播放点击按钮音效

            // Must run after titleInfo and playerInfos are filled, since it moves their children.
            // It reads gameWinData at this point, so the column layout follows the round that was
            // present when the view was built.
            ReSetPosWithScoreboard();

            jsBFShow = transform.Find("ContentRoot/jiesuanShow/BulletFestival").gameObject.GetOrAddComponent<JiesuanBFShow>();

            _taskBtnObj = contentRoot.Find("BtnTask").gameObject;
            // The reply arrives as the TaskInfoRespone event registered in OnAddListener, whose
            // handler RefreshTaskBtn has an empty body.
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            Transform longPressBtn = this.transform.Find("ContentRoot/long_press");
            // Pointer down and up only set flags; Update measures the hold time and does the
            // hiding.
            EventTriggerListener.GetListener(longPressBtn.gameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(longPressBtn.gameObject).onPointerUp += OnPointerUp_Handler;

            _sharkBtnPos = this.transform.Find("ContentRoot/sharkBtnPos");

            // Both anchor windows open with this view. The return, continue and open-cards
            // handlers close UISniperAnchorPopView but not UISniperAnchorBarrageView.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>(); //落游主播热度播报
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>(); //主播气泡播报

        }
        public override void OnAddListener()
        {
            base.OnAddListener();

            // Each Register here has a matching Unregister in OnRemoveListener.
            // RefreshTableGameResult and BucklePointFailTransitionNextReq both lead to
            // ShowJiesuanBtn, so the buttons can be revealed more than once in a round.
            EventCenter.Instance.Register(EventId.KEEPWINSTREAKSUCCESS, KeepWinStreakSuccess);
            EventCenter.Instance.Register(EventId.PaySuccessForKeepWinStreak, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Register(EventId.ReturnLostMedalsProtectTitle, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Register(EventId.RefreshTableGameResult, ShowJiesuanBtn); // 刷新结算页
            EventCenter.Instance.Register(EventId.BucklePointFailTransitionNextReq, ShowJiesuanBtn); // 扣除败点积分在结算显示不变，直到再次请求转接房间
            EventCenter.Instance.Register(EventId.TaskInfoRespone, RefreshTaskBtn);
        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventId.KEEPWINSTREAKSUCCESS, KeepWinStreakSuccess);
            EventCenter.Instance.Unregister(EventId.PaySuccessForKeepWinStreak, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Unregister(EventId.ReturnLostMedalsProtectTitle, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Unregister(EventId.RefreshTableGameResult, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(EventId.BucklePointFailTransitionNextReq, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(EventId.TaskInfoRespone, RefreshTaskBtn);
        }

        private void RefreshTaskBtn(int flag)
        {
        }

        /// <summary>
        /// Calls SetActive only when the state actually changes.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// Counts the hold with unscaled time, so hiding still works when Time.timeScale is 0.
        /// </summary>
        public void Update()
        {
            if (isLongPress && !isHideContentRoot)
            {
                // At 60 fps each frame adds about 0.0167 s; after 12 frames the total is about
                // 0.2, which does not pass the strict check, and after 13 frames it is about
                // 0.217, so the page hides on the 13th frame.
                curLongPressTime += Time.unscaledDeltaTime;                
                if (curLongPressTime > longPressDurationTime)
                {
                    // 长按屏幕; 原：取消显示奖励界面
                    bgRoot.localScale = Vector3.zero;
                    // Scaling to zero hides the page but leaves every child active, so a scale of
                    // one restores it exactly as it was.
                    contentRoot.localScale = Vector3.zero;
                    isHideContentRoot = true;
                }
            }
        }

        /// <summary>
        /// Each new press restarts the timer and the hidden flag.
        /// </summary>
        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
        }

        /// <summary>
        /// A short tap never reaches the threshold, so the page scale is left alone. After a long
        /// press the timer stays above 0.2, because Update stops adding once the page is hidden,
        /// and the release restores both roots.
        /// </summary>
        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;
            if (curLongPressTime > longPressDurationTime) // 长按结束; 原：恢复页面显示
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }
            curLongPressTime = 0;
        }

        /// <summary>
        /// This runs only when the round carries scoreboard data. It moves the columns left to make
        /// room for the scoreboard column, and the scoreboard cell is shown only on row 0.
        /// showScoreboard is set here in initView and is never reset; a later round without the
        /// data shows its fee in the scoreboard's place.
        /// </summary>
        private void ReSetPosWithScoreboard()
        {
            // Without scoreboard data the default layout stays and showScoreboard stays false.
            if (MonoSingleton<ErDouManager>.Instance.gameWinData.scoreRankingScoreUpDetail == null)
                return;

            showScoreboard = true;

            // Only the x values change; y and z keep the positions set in the prefab.
            RectTransform titleName = titleInfo.transform.Find("txt_name").GetComponent<RectTransform>();
            titleName.localPosition = new Vector3(-294, titleName.localPosition.y, titleName.localPosition.z);
            RectTransform titlePoint = titleInfo.transform.Find("txt_point").GetComponent<RectTransform>();
            titlePoint.localPosition = new Vector3(-136, titlePoint.localPosition.y, titlePoint.localPosition.z);
            RectTransform titleMulti = titleInfo.transform.Find("txt_multiple").GetComponent<RectTransform>();
            titleMulti.localPosition = new Vector3(43, titleMulti.localPosition.y, titleMulti.localPosition.z);
            RectTransform titleChip = titleInfo.transform.Find("txt_chip").GetComponent<RectTransform>();
            titleChip.localPosition = new Vector3(225, titleChip.localPosition.y, titleChip.localPosition.z);
            titleInfo.transform.Find("txt_scoreboard").gameObject.SetActive(true);

            // Each row gets nearly the same x shifts as the title columns, so the values stay
            // under their headings.
            for (int i = 0; i < playerInfos.Count; i++)
            {
                Transform info = playerInfos[i];
                RectTransform dizhu = info.Find("dizhu_label").GetComponent<RectTransform>();
                dizhu.localPosition = new Vector3(-419, dizhu.localPosition.y, dizhu.localPosition.z);
                RectTransform name = info.Find("txt_name").GetComponent<RectTransform>();
                name.localPosition = new Vector3(-314, name.localPosition.y, name.localPosition.z);
                RectTransform point = info.Find("txt_point").GetComponent<RectTransform>();
                point.localPosition = new Vector3(-142, point.localPosition.y, point.localPosition.z);
                RectTransform multi = info.Find("txt_multiple").GetComponent<RectTransform>();
                multi.localPosition = new Vector3(41, multi.localPosition.y, multi.localPosition.z);
                RectTransform chip = info.Find("txt_chip").GetComponent<RectTransform>();
                chip.localPosition = new Vector3(226, chip.localPosition.y, chip.localPosition.z);
                if (i == 0)
                {
                    info.Find("txt_scoreboard").gameObject.SetActive(true);
                }
            }


            // The details panel hangs under PlayInfo1's scoreboard button; the prefab is loaded
            // asynchronously, so the panel fills in some time after initView returns.
            _scoreboardDetailsParent = playerInfosParent.transform.Find("PlayInfo1/txt_scoreboard/btn_scoreboard_info/scoreboard_info");
            LoadScoreboardDetailsPrefab();
        }

        /// <summary>
        /// Turns a loss into a shown win: it sets the manager's win flags, swaps the fail component
        /// for the victory one and recolours row 0 with the win orange. SetPlayersInfo colours the
        /// row that matches mySeatId, and that row is row 0 only when mySeatId is 1.
        /// </summary>
        private void KeepWinStreakSuccess()
        {
            QDebug.LogError("保连胜成功");
			MonoSingleton<ErDouJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<ErDouJiesuanMgr>.Instance.isWin = true;

            victoryGObj.SetActive(true);
            failGObj.SetActive(false);

            colorPlayer = new Color32(241, 101, 9, 255);
            // Each row has a txt_scoreboard child with a Text and a btn_scoreboard_info child with
            // an Image; these lookups depend on them.
            playerInfos[0].Find("txt_name").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_point").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_chip").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_multiple").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_scoreboard").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].transform.Find("txt_scoreboard/btn_scoreboard_info").GetComponent<Image>().color = colorPlayer;

            jiesuanUserData.KeepWinStreakShow();
        }
        #region OtherResponse
        /// <summary>
        /// Sends the enter-room event before closing the windows, then requests leaving the match
        /// with argument 1.
        /// </summary>
        private void OnClickBtnReturn(Button btn)
        {
            // 进房请求
            EventCenter.Instance.SendEvent(EventId.SendEnterGameRoom);
            // 关闭游戏结算界面
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            // 发送请求 - 退出比赛
            EventCenter.Instance.SendEvent(EventId.RequestOutMatch, 1);
        }
        /// <summary>
        /// Closes the windows first, sends the same enter-room and leave-match events as the return
        /// button, then starts a new game.
        /// </summary>
        private void OnClickBtnContinue(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(EventId.SendEnterGameRoom);
            // 发送请求 - 退出比赛
            EventCenter.Instance.SendEvent(EventId.RequestOutMatch, 1);
            MonoSingleton<ErDouManager>.Instance.StartGame();
        }
        /// <summary>
        /// Closes the windows and calls StartGame(true) without sending the enter-room or
        /// leave-match events that the other two buttons send.
        /// </summary>
        private void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<ErDouManager>.Instance.StartGame(true);
        }
        #endregion

        /// <summary>
        /// Runs for either of two events. Each call shows the return button at once, pops the
        /// continue button, hides the show-card button and starts a new shark button load.
        /// </summary>
        private void ShowJiesuanBtn()
        {
            // 检查防沉迷
            MonoSingleton<ShutDownMgr>.Instance.CheckAndShowShutDownView();

            buttonReturnGobj.gameObject.SetActive(true);
            ShowBtnWithScale(buttonContinueGameGobj);
            buttonShowCardPrioritGobj.SetActive(false);

            // 鲨鱼充值
            ShowSharkChargeIcon();
            // 请求进房，全部请求完再显示任务按钮
            ShowBtnTask();
        }
        /// <summary>
        /// Pop animation: scale from 0.1 to 1.2 over 0.33 s, wait 0.05 s, then settle to 1 over
        /// 0.12 s, about 0.5 s in all.
        /// </summary>
        private void ShowBtnWithScale(Transform btn)
        {
            btn.gameObject.SetActive(true);
            // Stops any tween still running on the button, so a second reveal restarts the pop
            // instead of running two sequences at once.
            btn.DOKill();
            
            btn.localScale = Vector3.one * 0.1f;
            btn.DOScale(1.2f, 0.33f).onComplete = () =>
            {
                btn.DOScale(1f, 0.12f).SetDelay(0.05f).onComplete = () =>
                {

                    // OnEnable disables this Animator; it is turned on again only after the pop
                    // has finished.
                    btn.GetComponent<Animator>().enabled = true;

                };
            };
        }
        #region //Protect
        private void ReturnLostMedalsProtectTitle()
        {
            jiesuanUserData.ReturnLostMedalsProtectTitle();
        }
        /// <summary>
        /// Clears the payment flag on ErDouJiesuanMgr before asking UserTitleMgr to send the
        /// keep-win-streak request.
        /// </summary>
        private void PaySuccessForKeepWinStreak()
        {
            // 只有在自己胜利时接收
            MonoSingleton<ErDouJiesuanMgr>.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }
        #endregion

        /// <summary>
        /// Each time the view opens, the win data is read again and every row is rebuilt.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            gameWin = MonoSingleton<ErDouManager>.Instance.gameWinData;
            // Cleared first so seats from the previous round do not stay in the list.
            listSeat.Clear();
            if (gameWin.seat1 != null)
                listSeat.Add(gameWin.seat1);
            if (gameWin.seat2 != null)
                listSeat.Add(gameWin.seat2);
            if (gameWin.seat3 != null)
                listSeat.Add(gameWin.seat3);
            if (gameWin.seat4 != null)
                listSeat.Add(gameWin.seat4);

            // The button Animators start off; ShowBtnWithScale turns the continue button's
            // Animator on after its pop.
            buttonShowCardPrioritGobj.GetComponent<Animator>().enabled = false;
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            // ClearView must run before UpdateUIJiesuanView, because it hides the layout objects
            // that ShowJiesuanAnimationNew turns back on.
            ClearView();
            jiesuanUserData.TitleStatusClear();
            // 将数据传入角色
            UpdateUIJiesuanView();
            // StartCoroutine runs DoJieSuan up to its first yield, so the win or fail layout is
            // already showing when these title calls run, and the bubbles follow 0.5 s later.
            jiesuanUserData.SetMyTitleInfo();
            jiesuanUserData.SetProtectLianSheng();

            // The bullet bubble is shown only when bulletCount is above zero.
            jsBFShow.SwitchBubbleShow(gameWin.bulletCount > 0);

			int roomRoundCount = 0;
			if(gameWin.playModeCountList != null)
			{
				// playModeCountList is read at the position of the own user id in playUserIds, so
				// the two lists are read as parallel. When playModeCountList is null the round
				// count stays 0.
				int myIndex = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
				roomRoundCount = gameWin.playModeCountList[myIndex];
			}
			MonoSingleton<TableManager>.Instance.CurPlayMode = "erdou";
			// The tracking array alternates keys and values. deltaCoinSelf and isPochanSelf were
			// set by SetPlayersInfo inside UpdateUIJiesuanView above, so they belong to this
			// round.
			string[] jiesuanDatas = new string[]{"product" , "battling" , "coreplay" , "erdou" , "session", MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId,
			"session_round", roomRoundCount.ToString(), "result", MonoSingleton<ErDouJiesuanMgr>.Instance.isWin ? "win" : "fail", "coin", deltaCoinSelf.ToString(), "bankruptcy", isPochanSelf ? "0" : "1"};
			MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "finishGame", jiesuanDatas);
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void ClearView()
        {
            // 重置相关界面物体状态
            jiesuanShowGO.SetActive(false);
            // Puts the layout, buttons and detail window back to hidden before each fill, because
            // the same objects are reused every round.
            combineShowGO.SetActive(false);
            victoryGObj.SetActive(false);
            failGObj.SetActive(false);
            buttonReturnGobj.gameObject.SetActive(false);
            buttonContinueGameGobj.gameObject.SetActive(false);
            _btnMingPaiStart.gameObject.SetActive(false);
            buttonShowCardPrioritGobj.SetActive(false);
            xiangqingWindow.SetActive(false);
            xiangqingMask.SetActive(false);
            desc.text = "";
            jiesuanUserGO.SetActive(false);
            // Creates the list on first use; SetPlayersInfo then replaces it with a new one
            // anyway.
            if (bubbleList != null)
            {
                bubbleList.Clear();
            }
            else
            {
                bubbleList = new List<GameObject>();
            }

            // The shark button exists only after a ShowSharkChargeIcon load has finished, so it
            // can still be null here.
            if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 根据结算数据更新ui
        /// </summary>
        public void UpdateUIJiesuanView()
        {
            //结算页面进行数据展示
            titleInfo.SetActive(true);
            // Rows are filled before the user block and titles, and the animation coroutine starts
            // only after all three.
            SetPlayersInfo();
            ShowUserInfo();
            jiesuanUserData.JiesuanInitTitle();

            // The coroutine runs on this view, so it does not continue while the view's object is
            // inactive.
            StartCoroutine(DoJieSuan());
        }

        IEnumerator DoJieSuan()
        {
            // Shows the layout at once, pops the queued bubbles 0.5 s later, and starts the medal
            // steps another 0.1 s after that.
            ShowJiesuanAnimationNew();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            ShowPlayerInfoBubble();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            jiesuanUserData.BeforeXunZhangShow();
            StartCoroutine(jiesuanUserData.XunZhangeChange());
        }

        private void ShowJiesuanAnimationNew()
        {
            // A win enables the content Animator with win set to true. A loss disables that
            // Animator and turns on the avatar block, the fail component and the button parent
            // directly.
            if (MonoSingleton<ErDouJiesuanMgr>.Instance.isWin)
            {
                contentRoot.GetComponent<Animator>().enabled = true;
                contentRoot.GetComponent<Animator>().SetBool("win", true);
                victoryGObj.SetActive(true);
                jiesuanShowGO.SetActive(true);
            }
            else
            {
                contentRoot.GetComponent<Animator>().enabled = false;
                contentRoot.GetComponent<Animator>().SetBool("win", false);
                combineShowGO.SetActive(true);
                jiesuanUserGO.SetActive(true);
                failGObj.SetActive(true);
                jiesuanShowGO.SetActive(true);
                btnParent.gameObject.SetActive(true);
            }
        }

        private void ShowUserInfo()
        {
            // 玩家头像（服务器传的这个值不一定存在）
            if (UserData.Instance.purl == null)
            {
                // A null avatar URL is replaced in UserData itself before it is assigned, so the
                // image receives an empty string rather than null.
                UserData.Instance.purl = "";
            }
            userPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            userPic.GetComponent<URLRawImage>().ImgUrl = UserData.Instance.purl;

            DecorationRewardData data;
            // The reward frame data comes back through the out parameter and is drawn by
            // LoadItemPicFromLocalOrWebForJiesuan.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out data);
            LoadItemPicFromLocalOrWebForJiesuan(_rewardKuang, data);
            Debug.LogError("装扮头像挂件");

            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_userPendant);
        }

        private void SetPlayersInfo()
        {
            // A new list replaces the one ClearView just emptied; every bubble queued below goes
            // into this list.
            bubbleList = new List<GameObject>();
            if (MonoSingleton<ErDouJiesuanMgr>.Instance.isWin)
            {
                // Other players always use the same grey; only the own colour changes, orange on a
                // win and blue on a loss.
                colorPlayer = new Color32(241, 101, 9, 255);
                colorOtherPlayer = new Color32(73, 80, 108, 255);
            }
            else
            {
                colorPlayer = new Color32(53, 131, 234, 255);
                colorOtherPlayer = new Color32(73, 80, 108, 255);
            }

            //playInfosParent.GetChild(playerId) 自己；1下家；2对家
            //显示4个玩家的信息  
            Text name, point, chip, multi;
            GameObject dizhu;
            // Row i shows seat i+1, so the seat lists must come in seat order. The row of
            // mySeatId gets colorPlayer and the scoreboard bubble.
            for (int i = 0; i < listSeat.Count; i++)
            {
                name = playerInfos[i].Find("txt_name").GetComponent<Text>();
                point = playerInfos[i].Find("txt_point").GetComponent<Text>();
                chip = playerInfos[i].Find("txt_chip").GetComponent<Text>();
                multi = playerInfos[i].Find("txt_multiple").GetComponent<Text>();
                dizhu = playerInfos[i].Find("dizhu_label").gameObject;
                Text refundText = playerInfos[i].Find("refund/Text").GetComponent<Text>();
                // Row i is coloured as the own row when i+1 equals mySeatId.
                Color32 interColor = (i + 1 == MonoSingleton<ErDouManager>.Instance.mySeatId ? colorPlayer : colorOtherPlayer);
                name.color = interColor;
                point.color = interColor;
                chip.color = interColor;
                multi.color = interColor;

                int seatId = i + 1;
                int itemIndex = i;
                long deltaChipCount = 0;
                // A null chip entry counts as 0. Otherwise Convert.ToInt64 accepts any boxed
                // number or numeric string, so a boxed -1200 gives -1200.
                if (listSeat[itemIndex][0] != null)
                    deltaChipCount = Convert.ToInt64(listSeat[itemIndex][0]);
                chip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                // Every row shows the same room multiplier in its point column.
                point.text = MonoSingleton<ErDouManager>.Instance.tableInfo.config.roommulti.ToString();
                name.text = GameCommon.ConvertLongStr2Short(MonoSingleton<ErDouManager>.Instance.tableseatDict[seatId].name, 4); //截取字符串到指定长度，超出的显示省略号
                // The row index is passed as SetRefund's seatId. The own row's refund slides in
                // after a delay, while other rows show theirs at once.
                if (SetRefund(refundText, itemIndex, deltaChipCount))
                {
                    Transform bg = playerInfos[i].Find("refund");
                    if (seatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                    {
                        StartCoroutine(DoRefundAni(bg));
                    }
                    else
                    {
                        bg.gameObject.SetActive(true);
                    }
                }

                #region 个人信息
                if (seatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                {
                    deltaCoinSelf = deltaChipCount;
                    if (showScoreboard)
                    {
                        GameObject scoreboardButtonObj = playerInfos[i].transform.Find("txt_scoreboard/btn_scoreboard_info").gameObject;
                        GameObject scoreboardInfo = scoreboardButtonObj.transform.Find("scoreboard_info").gameObject;
                        scoreboardButtonObj.GetComponent<Image>().color = colorPlayer;
                        
                        scoreboardButtonObj.SetActive(true);
                        scoreboardInfo.SetActive(false);

                        // Rows are reused across rounds, so old listeners are removed first.
                        // Otherwise two toggle listeners would both run on one click and cancel
                        // out, leaving the panel unchanged.
                        scoreboardButtonObj.GetComponent<Button>().onClick.RemoveAllListeners();
                        scoreboardButtonObj.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            scoreboardInfo.SetActive(!scoreboardInfo.activeSelf);
                        });
                    }
                }
                #endregion
                #region
                ////////设置玩家一倍场自己为地主、下家地主、对家地主的倍数文字显示
                if (seatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)//玩家id：1,2,3
                {
                    // The landlord row shows SetDizhuMulti; other rows pass their own entry of
                    // seatmulti, which is indexed from zero by seat, so seat 2 reads seatmulti[1].
                    multi.text = SetDizhuMulti();
                    dizhu.SetActive(true);
                }
                else
                {
                    multi.text = SetNongMinMulti(MonoSingleton<ErDouManager>.Instance.gameWinData.seatmulti[seatId - 1]);
                    dizhu.SetActive(false);
                }
                #endregion

                GameObject chipGO = chip.gameObject;

                #region 气泡
                // Each row has one tip bubble. It starts hidden, and every badge button below
                // toggles this same bubble through QipaoBtnFunc.
                GameObject tipsGO = chipGO.transform.Find("tips").gameObject;
                GameObject txt_tips = tipsGO.transform.Find("txt_tips").gameObject;
                tipsGO.SetActive(false);
                tipsGO.GetComponent<Button>().onClick.RemoveAllListeners();
                tipsGO.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
				
                GameObject img_sifang_bg = chipGO.transform.Find("img_sifang_bg").gameObject;
                GameObject img_sifang1 = chipGO.transform.Find("img_sifang1").gameObject;
                GameObject txt_sifang_num = chipGO.transform.Find("txt_sifang_num").gameObject;
				//框图位置设置
                GameObject btn_pochan = chipGO.transform.Find("btn_pochan").gameObject;
                GameObject btn_xiangqing = chipGO.transform.Find("btn_xiangqing").gameObject;
                GameObject btn_fengding = chipGO.transform.Find("btn_fengding").gameObject;
                GameObject btn_baopei = chipGO.transform.Find("btn_baopei").gameObject;
				GameObject btn_fanbei = chipGO.transform.Find("btn_fanbei").gameObject;
                img_sifang_bg.GetComponent<Button>().onClick.RemoveAllListeners();
                img_sifang_bg.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                img_sifang1.GetComponent<Button>().onClick.RemoveAllListeners();
                img_sifang1.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                btn_pochan.GetComponent<Button>().onClick.RemoveAllListeners();
                btn_pochan.GetComponent<Button>().onClick.AddListener(() => 
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                btn_fengding.GetComponent<Button>().onClick.RemoveAllListeners();
                btn_fengding.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                btn_baopei.GetComponent<Button>().onClick.RemoveAllListeners();
                btn_baopei.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
				btn_fanbei.GetComponent<Button>().onClick.RemoveAllListeners();
                btn_fanbei.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

                #region "计费"气泡
                // Only row 0 gets the fee, scoreboard, calculation-detail and level-up badges. The
                // cap and bankrupt badges below are checked on every row.
                if (i == 0)
                {
                    // A round without scoreboard data shows the fee, even on a view set up for one.
                    if (!showScoreboard || gameWin.scoreRankingScoreUpDetail == null)
                    {
        
                        // Fee path. If SpecialJiesuanMgr.getReward is set, the badge shows the fee
                        // plus the chip change, for example fee 500 and change 2000 give "+2500",
                        // and the flag is cleared so the sum appears only once; no tip is queued
                        // in that case. Otherwise it shows the fee alone and queues the fee tip.
                        if (gameWin.mendRoomFee > 0)
                        { //是否有系统补助
                            img_sifang_bg.SetActive(true);
                            img_sifang1.SetActive(true);
                            txt_sifang_num.SetActive(true);
                            img_sifang_bg.GetComponent<Button>().enabled = true;
                            img_sifang1.GetComponent<Button>().enabled = true;
                            if (Singleton<SpecialJiesuanMgr>.Instance.getReward)
                            {
                                chipGO.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee + deltaChipCount);
                                // The badge background is made 25 units wider than the text's
                                // preferred width, so its size follows the number shown.
                                img_sifang_bg.GetComponent<RectTransform>().sizeDelta = new Vector2(chipGO.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25, img_sifang_bg.GetComponent<RectTransform>().sizeDelta.y);
                                Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                            }
                            else
                            {
                                chipGO.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee);
                                img_sifang_bg.GetComponent<RectTransform>().sizeDelta = new Vector2(chipGO.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25, img_sifang_bg.GetComponent<RectTransform>().sizeDelta.y);
                                Text context = txt_tips.GetComponent<Text>();
                                context.text = "哇，发现地主哥一笔私房钱";
                                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(context.preferredWidth + 50, context.preferredHeight + 50);
                                bubbleList.Add(tipsGO);
                            }
                        }
                        else
                        {
                            //领取双蛋救济金，重新显示计费气泡
                            if (Singleton<SpecialJiesuanMgr>.Instance.getReward)
                            {
                                // With no fee, a pending getReward shows the chip change alone on
                                // the badge and clears the flag. With neither, the badge objects
                                // are hidden.
                                chipGO.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                                img_sifang_bg.GetComponent<RectTransform>().sizeDelta = new Vector2(chipGO.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25, img_sifang_bg.GetComponent<RectTransform>().sizeDelta.y);
                                Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                            }
                            else
                            {
                                img_sifang_bg.SetActive(false);
                                img_sifang1.SetActive(false);
                                txt_sifang_num.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Scoreboard path: the fee badge is hidden and row 0's scoreboard cell
                        // shows the round's score change.
                        img_sifang_bg.SetActive(false);
                        img_sifang1.SetActive(false);
                        txt_sifang_num.SetActive(false);

                        ScoreRankingScoreUpDetail scoreboard = MonoSingleton<ErDouManager>.Instance.gameWinData.scoreRankingScoreUpDetail;
                        Text scoreboardNum = playerInfos[i].transform.Find("txt_scoreboard").GetComponent<Text>();
                        // Only a positive total gets a "+"; a negative total already prints its
                        // own minus sign, and zero prints as "0". For example 15 gives "+15" and
                        // -3 gives "-3".
                        string add = scoreboard.scoreUpTotal > 0 ? "+" : "";
                        scoreboardNum.text = add + scoreboard.scoreUpTotal;
						scoreboardNum.color = colorPlayer;
					}

					#region "倍数计算结果"气泡
					// When calculation details exist, every chip badge is hidden and only the
					// detail button stays. The tip is taken out of the queue; up to this point
					// only the fee branch can have added it, so it appears at most once.
					if (gameWin.calcDetails != null && gameWin.calcDetails.Count > 0)
					{
						img_sifang_bg.SetActive(false);
						img_sifang1.SetActive(false);
						txt_sifang_num.SetActive(false);
						btn_fengding.SetActive(false);
						btn_pochan.SetActive(false);
						btn_baopei.SetActive(false);
						btn_fanbei.SetActive(false);
						btn_xiangqing.SetActive(true);

						tipsGO.SetActive(false);
						if (bubbleList.Contains(tipsGO))
						{
							bubbleList.Remove(tipsGO);
						}

						string nickname0;
						string nickname1;
                        // Seat 1 puts the own name, with emoji removed, in [1] and the left seat's
                        // name in [2]; seat 2 reverses them. Any other seat keeps the markers,
                        // which then only get spaces added around them.
                        if (MonoSingleton<ErDouManager>.Instance.mySeatId == 1)
						{
							nickname0 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
							nickname1 = MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.leftSeatId].name;
                        }
                        else if (MonoSingleton<ErDouManager>.Instance.mySeatId == 2)
						{
							nickname0 = MonoSingleton<ErDouManager>.Instance.tableseatDict[MonoSingleton<ErDouManager>.Instance.leftSeatId].name;
							nickname1 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
						}
						else
						{
							nickname0 = "[1]";
							nickname1 = "[2]";
						}
						
						QDebug.Log("jiesuan--->" + nickname0 + "," + nickname1);

						string jiesuanDesc = "";
						// Each line is numbered from 1 and followed by a blank line. A detail "[1]
						// doubles" with nickname0 set to P becomes "1. P  doubles", then two
						// newlines.
						for (int j = 0; j < gameWin.calcDetails.Count; j++)
						{
							string line = gameWin.calcDetails[j].ToString();
							line = line.Replace("[1]", " " + nickname0 + " ");
							line = line.Replace("[2]", " " + nickname1 + " ");

							jiesuanDesc += (j + 1) + "." +  line+  "\n";
							jiesuanDesc += "\n";
						}
						desc.text = jiesuanDesc;

						btn_xiangqing.GetComponent<Button>().onClick.RemoveAllListeners();
						// Opens the detail window with the same pop as the buttons, 0 to 1.2 over
						// 0.33 s and then back to 1, while the mask is set to hidden.
						btn_xiangqing.GetComponent<Button>().onClick.AddListener(() => 
						{
                            xiangqingWindow.SetActive(true);
							xiangqingMask.SetActive(false);
							xiangqingWindow.transform.localScale = Vector3.zero;
							xiangqingWindow.transform.DOScale(1.2f, 0.33f).onComplete = () =>
							{
								xiangqingWindow.transform.DOScale(1, 0.12f).SetDelay(0.05f);
							};
						});

					}
					else
					{
						btn_xiangqing.SetActive(false);
					}
					#endregion
					#region "风控"气泡
					// The level-up badge hides the other badges except the detail button and shows
					// a double-on-win badge or a refund-on-loss badge, chosen by selfIsWin. Either
					// one queues the tip with its text.
					if (gameWin.roomLevelUpPromptReward)
					{
						img_sifang_bg.SetActive(false);
						img_sifang1.SetActive(false);
						txt_sifang_num.SetActive(false);
						btn_fengding.SetActive(false);
						btn_pochan.SetActive(false);
						btn_baopei.SetActive(false);
						btn_fanbei.SetActive(false);

						if (MonoSingleton<ErDouManager>.Instance.selfIsWin)
						{
							btn_fanbei.SetActive(true);

							Text context = txt_tips.GetComponent<Text>();
							context.text = "主动升场，赢了翻倍";
							tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(context.preferredWidth + 50, context.preferredHeight + 50);
							bubbleList.Add(tipsGO);
						}
						else
						{
							btn_baopei.SetActive(true);

							Text context = txt_tips.GetComponent<Text>();
							context.text = "主动升场，输了包赔";
							tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(context.preferredWidth + 50, context.preferredHeight + 50);
							bubbleList.Add(tipsGO);
						}
					}
					#endregion
				}

				// limitInfo holds one pair per row: the cap kind at index 0 and the cap value at
				// index 1.
				long kScoreLimit = gameWin.limitInfo[itemIndex][0];
                long vScoreLimit = gameWin.limitInfo[itemIndex][1];
                // The cap badge appears only when a kind is set and the chip change equals the
                // value exactly. For example, kind 2, value 50000 and change 50000 give the
                // room-cap win text; for a loss to match, the stored value must equal the negative
                // change.
                if (kScoreLimit != 0 && deltaChipCount == vScoreLimit) //封顶气泡
                {
                    img_sifang_bg.SetActive(false);
                    img_sifang1.SetActive(false);
                    txt_sifang_num.SetActive(false);
                    btn_baopei.SetActive(false);
                    btn_fanbei.SetActive(false);

                    btn_fengding.SetActive(true);
                    Text textFengdingContext = txt_tips.GetComponent<Text>();
                    // Kind 1 shows the own-coins cap text. Kinds 2 and -2 share the room cap text,
                    // and any other nonzero kind shows a general cap text.
                    if (kScoreLimit == 1)
                    { // EROrSegScorLimit == 1 封顶对战
                        if (deltaChipCount > 0)//me&&win
						{
							textFengdingContext.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币，最多也只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币!";
						}
						else
						{
							textFengdingContext.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币，最多也只能输" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币!";
						}
					}
					else if (kScoreLimit == 2)
					{ // EROrSegScorLimit == 2 封顶常规
						if (deltaChipCount > 0)//me&&win
						{
							textFengdingContext.text = "该房间最多只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币!";
						}
						else
						{
							textFengdingContext.text = "该房间最多只能输" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币!";
						}
					}
					else if (kScoreLimit == -2)
					{ // 非EROrSegScorLimit == 2(玩期间消费了特权卡) 特权卡封顶
                        if (deltaChipCount > 0)//me&&win
						{
							textFengdingContext.text = "该房间最多只能赢" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币!";
						}
						else
						{
							textFengdingContext.text = "该房间最多只能输" + GameCommon.ConvertLongNum2DisplayStrNew(vScoreLimit) + "金币!";
						}
					}
					else //极端情况
					{
						textFengdingContext.text = "输赢金币封顶!";
					}

					// The bubble is made 50 units larger than the text's preferred size in each
					// direction.
					tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(textFengdingContext.preferredWidth + 50, textFengdingContext.preferredHeight + 50);
					bubbleList.Add(tipsGO);
				}
				else
				{
					btn_fengding.SetActive(false);
				}

				// Bankruptcy is judged by seat entry 1 equalling 0. Convert.ToInt64 returns 0 for
				// null, so a null entry also counts as bankrupt.
				bool IsPochan = Convert.ToInt64(listSeat[itemIndex][1]) == 0;
                if (seatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                {
                    isPochanSelf = IsPochan;
                }
                // This check runs last in the row, so the bankrupt badge replaces any cap or fee
                // badge. Its text is written last into the single shared tip Text, so the bubble
                // shows it even if this row's tipsGO was queued earlier.
                if (IsPochan)
                {
                    img_sifang_bg.SetActive(false);
                    img_sifang1.SetActive(false);
                    txt_sifang_num.SetActive(false);
                    btn_fengding.SetActive(false);
                    btn_baopei.SetActive(false);
                    btn_fanbei.SetActive(false);

                    btn_pochan.SetActive(true);
                    Text textPochanContext = txt_tips.GetComponent<Text>();
                    textPochanContext.text = "金币都输光了哦!";
                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(textPochanContext.preferredWidth + 50, textPochanContext.preferredHeight + 50);
                    bubbleList.Add(tipsGO);
                }
                else
                {
                    btn_pochan.SetActive(false);
                }
                #endregion
                #endregion
            }
		}

        /// <summary>
        /// One saved template per refund label that has been filled; entries stay for the life of
        /// the view.
        /// </summary>
        private readonly Dictionary<Text, string> _refundFormats = new Dictionary<Text, string>();

        private bool SetRefund(Text refundText, int seatId, long deltaChipCount)
        {
            bool isRefund = false;
            // This method's seatId is actually the zero-based row index that refundCardInfo is
            // read with. The refund label's first text is kept as the format template, so its {0}
            // is filled again on each call.
            if (gameWin.refundCardInfo != null && gameWin.refundCardInfo.Count > seatId)
            {
                // refundCardInfo is read at the row index; an index beyond its length means no
                // refund for that row.
                isRefund = gameWin.refundCardInfo[seatId];
                if (isRefund)
                {
                    string refundFormat;
                    if (!_refundFormats.TryGetValue(refundText, out refundFormat))
                    {
                        refundFormat = refundText.text;
                        _refundFormats[refundText] = refundFormat;
                    }
                    // The minus sign is removed, so a loss shows its amount without a sign.
                    refundText.text = string.Format(refundFormat, GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount).Replace("-", ""));
                }
            }
            
            return isRefund;
        }

        private IEnumerator DoRefundAni(Transform refund)
        {
            // Waits one second of scaled time before the slide starts.
            yield return new WaitForSeconds(1f);
            // The target position is saved before the 1000-unit offset, so the label eases back
            // from the right to exactly where it was.
            Vector3 refundPos = refund.localPosition;
            refund.localPosition += new Vector3(1000, 0, 0);
            refund.gameObject.SetActive(true);
            refund.DOLocalMove(refundPos, 0.5f).SetEase(Ease.OutExpo);
        }
        #region 气泡交互相关
        /// <summary>
        /// Entries already active are skipped. This makes a tipsGO that was queued twice animate
        /// only once, and leaves a bubble alone if the player has already opened it.
        /// </summary>
        private void ShowPlayerInfoBubble()
        {
            foreach (var tipsGO in bubbleList)
            {
                if (tipsGO.activeSelf)
                {
                    continue;
                }
                tipsGO.SetActive(true);
                tipsGO.transform.DOKill();
                tipsGO.transform.localScale = Vector3.zero;
                // Grows from 0 to 1.2 over 0.2 s, waits 0.04 s and settles to 1 over 0.1 s.
                tipsGO.transform.DOScale(1.2f, 0.2f).onComplete = () =>
                {
                    tipsGO.transform.DOScale(1, 0.1f).SetDelay(0.04f).onComplete = () =>
                    {
                        // A zero-length tween with a 15 s delay acts as a timer that hides the
                        // bubble about 15.3 s after it first appears.
                        tipsGO.transform.DOScale(1, 0.0f).SetDelay(15).onComplete = () =>
                        {
                            tipsGO.SetActive(false);
                        };
                    };
                };
            }
        }
        private void QipaoBtnFunc(GameObject tipsGO)
        {
            // Killing the tweens also cancels the pending 15 s auto-hide. A bubble opened by a
            // click stays until it is clicked again, and it appears without the pop.
            tipsGO.transform.DOKill();
            if (tipsGO.activeSelf)
            {
                tipsGO.SetActive(false);
                return;
            }
            tipsGO.SetActive(true);
        }
        #endregion


        private void LoadItemPicFromLocalOrWebForJiesuan(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject itemPicGO = rewardGO.transform.Find("pic").gameObject;
            GameObject localitemPicGO = rewardGO.transform.Find("local_reward_pic").gameObject;

            // Passes the child for a downloaded picture, the child for a local picture, the
            // decoration's kindId and picUrl, and a native-size mode to ShowPlayerHeadFrame.
            GameCommon.ShowPlayerHeadFrame(itemPicGO, localitemPicGO, rewardData.kindId,rewardData.picUrl, ImageSizeType.NativeSize);
        }

        #region 计算倍数
        private string SetDizhuMulti()
        {
            TableCallGameWin gameWin = MonoSingleton<ErDouManager>.Instance.gameWinData; ;
            // Bombs double the value each time, so 3 bombs give 8.
            int EROrSegBomb = (int)Math.Pow(2, gameWin.stat.bomb);
            int EROrSegBaseMulti = MonoSingleton<ErDouManager>.Instance.tableInfo.config.basemulti;
            // A call value of 0 or less counts as 1.
            int callerOrRobMulti = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            int keyGrilMulti = 0;
            // The landlord-pair factor multiplies the landlord's seatmulti with the other counted
            // seat's entry. When neither the own seat nor the left seat is the landlord it stays
            // 0, which makes the whole product 0.
            if (MonoSingleton<ErDouManager>.Instance.mySeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)
            {
                keyGrilMulti = gameWin.seatmulti[MonoSingleton<ErDouManager>.Instance.dizhuSeatId - 1] * gameWin.seatmulti[MonoSingleton<ErDouManager>.Instance.leftSeatId - 1];
            }
            else if (MonoSingleton<ErDouManager>.Instance.leftSeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)
            {
                keyGrilMulti = gameWin.seatmulti[MonoSingleton<ErDouManager>.Instance.dizhuSeatId - 1] * gameWin.seatmulti[MonoSingleton<ErDouManager>.Instance.mySeatId - 1];
            }

            int chunTianMulti = gameWin.stat.chuntian;
            // Example: base 1, call 3, 2 bombs (4), bcmulti 1, seat factors 2 and 1 (2) and
            // chuntian 1 give 1*3*4*1*2*1 = 24. A chuntian of 0 also makes the result 0.
            int myMulti = EROrSegBaseMulti * callerOrRobMulti * EROrSegBomb * gameWin.stat.bcmulti * keyGrilMulti * chunTianMulti;

            return myMulti.ToString();
        }
        private string SetNongMinMulti(int seatMulti)
        {
            TableCallGameWin gameWin = MonoSingleton<ErDouManager>.Instance.gameWinData; ;
            int EROrSegBomb = (int)Math.Pow(2, gameWin.stat.bomb);
            int EROrSegBaseMulti = MonoSingleton<ErDouManager>.Instance.tableInfo.config.basemulti;
            // The landlord's seatmulti entry is part of every farmer's product.
            int keyGrilMulti = gameWin.seatmulti[MonoSingleton<ErDouManager>.Instance.dizhuSeatId - 1];
            int callerOrRobMulti = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            int chunTianMulti = gameWin.stat.chuntian;

            // Example: base 1, call 2, 1 bomb (2), bcmulti 1, own seatmulti 2, chuntian 1 and
            // landlord seatmulti 2 give 1*2*2*1*2*1*2 = 16.
            int myMulti = EROrSegBaseMulti * callerOrRobMulti * EROrSegBomb * gameWin.stat.bcmulti * seatMulti * chunTianMulti * keyGrilMulti;
            return myMulti.ToString();
        }
        #endregion
        #region 打开计分板
        private void LoadScoreboardDetailsPrefab()
        {
            // The detail object is taken when the load is requested, so the panel shows the data
            // present at that moment even if gameWinData is replaced before the load finishes.
            ScoreRankingScoreUpDetail scoreRankingScoreUpDetail = MonoSingleton<ErDouManager>.Instance.gameWinData.scoreRankingScoreUpDetail;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(SCOREBOARD_DETAILS_PREFAB, typeof(GameObject), (obj) =>
            {
                // The instance is parented under the scoreboard info panel, its local transform is
                // reset, and it is initialised only after the asynchronous load returns.
                Transform go = Instantiate(obj as GameObject).transform;
                go.SetParent(_scoreboardDetailsParent);
                go.LocalNormalize();
                go.gameObject.SetActive(true);
                var scoreboardDetails = go.gameObject.GetOrAddComponent<UITableScoreboardDetails>();
                scoreboardDetails.Init(scoreRankingScoreUpDetail);
            });
        }
        #endregion
        #region 继续按钮后动态显示内容
        /// <summary>
        /// Shown at the end of ShowJiesuanBtn, after the shark button load has been started.
        /// </summary>
        private void ShowBtnTask()
        {
            _taskBtnObj.SetActive(true);
        }

        private void ShowSharkChargeIcon()
        {
            Transform sharkBtnParent = _sharkBtnPos;

            MonoSingleton<ResourceMgr>.Instance.LoadAsync(SharkChargeMgr.btn_prefab_path, typeof(GameObject), (obj) =>
            {
                // Returns without doing anything if the load yields nothing, the prefab has no
                // Button, or the anchor was not found in initView.
                if (obj == null)
                    return;

                Button originBtn = (obj as GameObject).GetComponent<Button>();
                if (originBtn == null)
                    return;

                if (sharkBtnParent == null)
                    return;

                // Each completed load creates another button under the anchor, and _sharkChargeBtn
                // keeps the latest one, which is the one ClearView hides.
                _sharkChargeBtn = Instantiate(originBtn, sharkBtnParent);
                if (_sharkChargeBtn != null)
                {
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);

                    // IsPrivilege chooses which of the two descriptions is shown; exactly one of
                    // them is visible.
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject
                        .SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject
                        .SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                }
            });
        }

        /// <summary>
        /// Sends the click to SharkChargeMgr with the argument 3.
        /// </summary>
        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(3);
        }
        #endregion
    }
}
