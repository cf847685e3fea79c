/*
 * Builds and runs an abstract end-of-hand settlement screen for a card table. Its data comes from
 * MonoSingleton<UIJiesuanMgr>: each seat's coin change, multipliers, refund flags, cap limits and
 * bankruptcy, plus decoration data for the player and opponents. initView resolves fixed child
 * paths once and wires the buttons. Each OnEnable reloads the settlement data and rebuilds
 * listSeat, clears the view, and then fills one PlayInfo row per seat through SetPlayersInfo. It
 * then starts the win or defeat animation coroutine. Update handles a long press that hides the
 * screen, and a ten-second timer that requests a result video. Derived classes supply the button
 * handlers, AddUserTitle and GaFinishGame. jiesuanUserData is not assigned in this class, yet
 * OnEnable dereferences it, so it must be set before the view is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DDZ.UI;
using DG.Tweening;
using DDZ.Table;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using String = System.String;

namespace DDZ
{

    /// <summary>
    /// Derived classes supply the button behaviour and the user-title object through the virtual
    /// hooks at the end of the class; the base keeps all row filling, decoration loading and
    /// long-press handling.
    /// </summary>
    public abstract class UIJiesuanNode : UIBaseView
    {
        protected const string MULTI_DETAILS_PREFAB = "UI/Prefabs/Common/MultiDetails.prefab";

        /// <summary>
        /// Read from UIJiesuanMgr.gameWinData in initView to set the report button, and read again
        /// in OnEnable so each showing uses the current hand's data; SetPlayersInfo and SetRefund
        /// read it, while SetDizhuMulti and SetNongMinMulti fetch their own local copy.
        /// </summary>
        protected TableCallGameWin gameWin;
        /// <summary>
        /// BgRoot
        /// </summary>
        private Transform bgRoot;
        /// <summary>
        /// ContentRoot
        /// </summary>
        protected Transform contentRoot;
        /// <summary>
        /// jiesuanShow
        /// </summary>
        protected GameObject jiesuanShowGO;
        /// <summary>
        /// combineShow
        /// </summary>
        protected GameObject combineShowGO;


        /// <summary>
        /// titleInfo
        /// </summary>
        protected GameObject titleInfo;
        /// <summary>
        /// VictoryComponent
        /// </summary>
        [SerializeField]
        protected GameObject victoryGObj;
        /// <summary>
        /// FailComponent
        /// </summary>
        [SerializeField]
        protected GameObject failGObj;
        /// <summary>
        /// contentRoot 动画
        /// </summary>
        protected Animator _animator;

        /// <summary>
        /// playInfos
        /// </summary>
        [SerializeField]
        protected Transform playerInfosParent;
        /// <summary>
        /// PlayInfo1-3
        /// </summary>
        protected List<Transform> playerInfos;

        /// <summary>
        /// Seconds of unscaled time a press on long_press must last before Update hides the screen;
        /// the same threshold decides in OnPointerUp_Handler whether anything needs restoring.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        /// <summary>
        /// True between pointer down and pointer up on the long_press object; Update only
        /// accumulates time while it is set.
        /// </summary>
        private bool isLongPress = false;
        /// <summary>
        /// Accumulated unscaled press time, reset to zero on both pointer down and pointer up.
        /// </summary>
        private float curLongPressTime = 0.0f;
        /// <summary>
        /// Set once Update has hidden the screen, so later frames of the same press stop adding
        /// time and do not hide again.
        /// </summary>
        private bool isHideContentRoot = false;

        /// <summary>
        /// xiangqing
        /// </summary>
        protected GameObject xiangqingWindow;
        /// <summary>
        /// xiangqing/mask
        /// </summary>
        protected GameObject xiangqingMask;
        /// <summary>
        /// xiangqing/desc
        /// </summary>
        protected Text desc;

        /// <summary>
        /// User
        /// </summary>
        protected GameObject jiesuanUserGO;
        /// <summary>
        /// The local player's avatar, reward frame and pendant inside combineShow/User, filled by
        /// ShowUserInfo rather than per row.
        /// </summary>
        protected RawImage userPic;
        protected GameObject _rewardKuang;
        protected URLRawImage _userPendant;

        /// <summary>
        /// BtnsParent
        /// </summary>
        protected Transform btnParent;
        /// <summary>
        /// btn_jiesuan_return
        /// </summary>
        protected Transform buttonReturnGobj;
        /// <summary>
        /// btn_jiesuan_continueGame
        /// </summary>
        protected Transform buttonContinueGameGobj;
        /// <summary>
        /// btn_jiesuan_continueSniper
        /// </summary>
        protected Transform buttonSniperAgainGobj;
        /// <summary>
        /// btn_jiesuan_continueSniper avatar
        /// </summary>
        protected RawImage buttonSniperAgainAvatar;
        /// <summary>
        /// btn_jiesuan_showCardPriority
        /// </summary>
        protected GameObject buttonShowCardPrioritGobj;
        /// <summary>
        /// btn_continue_gameWin_jiesuan
        /// </summary>
        protected Transform _btnMingPaiStart;

        /// <summary>
        /// Tip bubbles whose text was set during SetPlayersInfo; ClearView empties it,
        /// SetPlayersInfo replaces it with a new list, and a row's bubble can be added more than
        /// once when several conditions hold.
        /// </summary>
        protected List<GameObject> bubbleList;
        /// <summary>
        /// btn_task
        /// </summary>
        protected GameObject _taskBtnObj;

        /// <summary>
        /// 积分榜预制
        /// </summary>
        protected const string SCOREBOARD_DETAILS_PREFAB = "UI/Prefabs/Common/ScoreboardDetails.prefab";

        /// <summary>
        /// 积分榜入口（playX/txt_scoreboard/btn_scoreboard_info/scoreboard_info）
        /// </summary>
        protected Transform _scoreboardDetailsParent;

        /// <summary>
        /// Set to true only by ReSetPosWithScoreboard, when the hand has scoreboard details;
        /// SetPlayersInfo then shows the scoreboard button on the player's own row and, on row 0,
        /// the scoreboard total instead of the bonus icon.
        /// </summary>
        protected bool showScoreboard; //展示积分榜入口

        /// <summary>
        /// colorPlayer tints the player's own scoreboard button and the row 0 scoreboard total;
        /// neither colour is assigned in this class.
        /// </summary>
        protected Color32 colorPlayer;
        protected Color32 colorOtherPlayer;

        /// <summary>
        /// Drives the title and medal steps: OnEnable clears and sets titles, UpdateUIJiesuanView
        /// initialises them, DoJieSuan runs the medal change, and the streak and protect events
        /// call into it.
        /// </summary>
        protected IJiesuanUserTitle jiesuanUserData;

        protected bool isMush = false;
        //夏日狂欢节弹窗
        protected JiesuanBFShow jsBFShow;

        /// <summary>
        /// 玩家的输赢金币数
        /// </summary>
        protected long deltaCoinSelf;

        /// <summary>
        /// 玩家是否破产
        /// </summary>
        protected bool isPochanSelf;

        /// <summary>
        /// Popup prefab loaded by InitVideoPrefab when the result-video event arrives with a video
        /// URL.
        /// </summary>
        private string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoGameWinPlayPop.prefab";

        protected Transform _sharkBtnPos;
        protected Transform upRightNode;
        [SerializeField] protected Transform _btnReport;
        /// <summary>
        /// vedioPlayPrefab keeps the loaded asset and vedioPlay the component of the last instance
        /// created under videoBox.
        /// </summary>
        private GameObject vedioPlayPrefab;
        public Transform videoBox;
        private UIVideoGameWinPlayPop vedioPlay;
        private GameObject _coinAni;
        private bool _isShowCoinAni = true;

        /// <summary>
        /// 每个座位的结算数据
        /// </summary>
        protected List<List<object>>listSeat = new List<List<object>>();

        /// <summary>
        /// Created by ShowSharkChargeIcon only on the not-initialised path, after that path's first
        /// call; ClearView hides it when it exists.
        /// </summary>
        private Button _sharkChargeBtn;

        /// <summary>
        /// The first ShowSharkChargeIcon call while SharkChargeMgr is not initialised only sets
        /// this flag and returns; the button prefab is loaded from the next such call on.
        /// </summary>
        private bool _isCallSharkBtnInit;

        /// <summary>
        /// Runs the lookups by fixed child names, so a renamed or missing node makes Find return
        /// null and the following .gameObject or GetComponent throw. UIJiesuanMgr.SetData runs
        /// first because ReSetPosWithScoreboard and the report button read gameWinData later in
        /// this method.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<UIJiesuanMgr>.Instance.SetData();

            bgRoot = transform.Find("BgRoot");
            contentRoot = transform.Find("ContentRoot");
            _animator = contentRoot.GetComponent<Animator>();
            
            victoryGObj = contentRoot.Find("VictoryComponent").gameObject;
            failGObj = contentRoot.Find("FailComponent").gameObject;

            jiesuanShowGO = contentRoot.Find("jiesuanShow").gameObject;
            combineShowGO = contentRoot.Find("combineShow").gameObject;

            titleInfo = jiesuanShowGO.transform.Find("titleInfo").gameObject;

            playerInfosParent = jiesuanShowGO.transform.Find("playInfos");
            playerInfos = new List<Transform>();
            // Rows are looked up by the names PlayInfo1, PlayInfo2 and so on, one per child of
            // playInfos, so playerInfos[0] is PlayInfo1; SetPlayersInfo indexes this list with
            // listSeat positions and needs at least as many rows as seats.
            for (int m = 0; m < playerInfosParent.childCount; m++)
            {
                playerInfos.Add(playerInfosParent.Find($"PlayInfo{m+1}"));
            }

            buttonReturnGobj = contentRoot.Find("return");
            GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn, true, false);

            xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
            desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
            xiangqingMask = contentRoot.Find("xiangqing_mask").gameObject;
            // The detail window's close button hides both the window and its mask; the window is
            // opened from the detail button wired in SetPlayersInfo.
            contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(() =>
            {
                xiangqingWindow.SetActive(false);
                xiangqingMask.SetActive(false);
            });

            jiesuanUserGO = combineShowGO.transform.Find("User").gameObject;
            userPic = jiesuanUserGO.transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            _rewardKuang = jiesuanUserGO.transform.Find("userAvatar/reward_kuang").gameObject;
            _userPendant = jiesuanUserGO.transform.Find("userAvatar/guajian").GetComponent<URLRawImage>();

            // Hook for derived classes, called before the buttons are looked up; the base version
            // does nothing.
            AddUserTitle(contentRoot);

            //UI
            btnParent = contentRoot.Find("BtnsParent");

            buttonContinueGameGobj = btnParent.Find("btn_jiesuan_continueGame");
            GameCommon.RegisterButtonClickEvent(buttonContinueGameGobj, OnClickBtnContinue);

            buttonSniperAgainGobj = btnParent.Find("btn_jiesuan_continueSniper");
            // The sniper button is optional, so the Transform's implicit bool check guards every
            // use. It starts hidden, and ShowJiesuanBtn shows it later only under its own
            // conditions.
            if (buttonSniperAgainGobj)
            {
                buttonSniperAgainGobj.gameObject.SetActive(false);
                buttonSniperAgainAvatar = buttonSniperAgainGobj.Find("avatar").GetComponent<RawImage>();
                GameCommon.RegisterButtonClickEvent(buttonSniperAgainGobj, OnClickBtnSniperAgain);

                // The avatar is set only when a sniper match result already exists when the view
                // is built; a later match does not update it here.
                if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
                {
                    buttonSniperAgainAvatar.GetComponent<URLRawImage>().ImgUrl = Singleton<SniperAnchorMgr>.Instance.matchResult.avatar;
                }
            }

            buttonShowCardPrioritGobj = btnParent.Find("btn_jiesuan_showCardPriority").gameObject;
            // This button only plays the click sound and shows a fixed tip; ShowJiesuanBtn and
            // ClearView keep it hidden.
            buttonShowCardPrioritGobj.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                GameCommon.ShowTips("功能暂未开放");
            });
            _btnMingPaiStart = btnParent.Find("BtnMingPaiStart");
            GameCommon.RegisterButtonClickEvent(_btnMingPaiStart, OnClickBtnMingPaiStart);

            // Needs playerInfosParent from above, because the scoreboard details are parented
            // inside PlayInfo1.
            ReSetPosWithScoreboard();

            // GetOrAddComponent gives the BulletFestival node a JiesuanBFShow, adding one only if
            // none is present.
            jsBFShow = transform.Find("ContentRoot/jiesuanShow/BulletFestival").gameObject.GetOrAddComponent<JiesuanBFShow>();

            _taskBtnObj = contentRoot.Find("upRightNode/BtnTask").gameObject;
            upRightNode = contentRoot.Find("upRightNode");

            var systemComBtn = contentRoot.Find("upRightNode/SystemCompetitionRankBtn");
            // The same videoRankData check decides in SetPlayersInfo whether rank labels are shown
            // or the names are shifted up.
            if (MonoSingleton<JingdianManager>.Instance.videoRankData != null)
            {
                systemComBtn.gameObject.SetActiveEx(true);
                systemComBtn.Find("UISoundButton").GetComponent<UISoundButton>().AddListener(SystemComClick, true, true);
            }
            else
            {
                systemComBtn.gameObject.SetActiveEx(false);
            }

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            // The long_press node feeds the press handlers below; Update does the timing between
            // pointer down and pointer up.
            EventTriggerListener listener = EventTriggerListener.GetListener(transform.Find("ContentRoot/long_press").gameObject);
            listener.onPointerDown += OnPointerDown_Handler;
            listener.onPointerUp += OnPointerUp_Handler;

            _sharkBtnPos = transform.Find("ContentRoot/upRightNode/sharkBtnPos");

            _btnReport = transform.Find("ContentRoot/jiesuanShow/ReportBtn");
            GameCommon.RegisterButtonClickEvent(_btnReport, OnClickReportBtn);

            // gameWinData must be non-null here, since showReportIcon is read from it at once to
            // decide the report button's visibility.
            gameWin = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
            _btnReport.gameObject.SetActive(gameWin.showReportIcon);

            videoBox = transform.Find("ContentRoot/videoBox");
        }

        /// <summary>
        /// Handler for the system competition rank button; it only raises
        /// UI_SHOW_SYSTEM_COMPETITION_RANK for whoever listens.
        /// </summary>
        public void SystemComClick()
        {
            EventCenter.Instance.SendEvent(EventID.UI_SHOW_SYSTEM_COMPETITION_RANK);
        }
        
        public override void OnAddListener()
        {
            // These event handlers are paired one to one with the Unregister calls in
            // OnRemoveListener; the report refresh is handled separately in OnEnable and
            // OnDisable.
            base.OnAddListener();

            EventCenter.Instance.Register(EventID.UI_KEEP_WIN_STREAK_SUCCESS, KeepWinStreakSuccess);
            EventCenter.Instance.Register(EventID.UI_PAY_SUCCESS_KEEP_WIN_STERAK, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Register(EventID.UI_RETURN_LOST_MEDALS_PROTECT_TITLE_CHANGE, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Register(EventID.UI_SHOW_JIESUAN_BTN, ShowJiesuanBtn);
            EventCenter.Instance.Register(EventID.UI_TASK_REFRESH_MIN_UI, RefreshTaskBtn);
            EventCenter.Instance.Register(EventID.UI_VIDEOGAMEWIN_REFRESH, ShowVideoGameWin);
            EventCenter.Instance.Register(EventID.SNIPER_STATUS_UPDATE,SniperStatusUpdate);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventID.UI_KEEP_WIN_STREAK_SUCCESS, KeepWinStreakSuccess);
            EventCenter.Instance.Unregister(EventID.UI_PAY_SUCCESS_KEEP_WIN_STERAK, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Unregister(EventID.UI_RETURN_LOST_MEDALS_PROTECT_TITLE_CHANGE, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Unregister(EventID.UI_SHOW_JIESUAN_BTN, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(EventID.UI_TASK_REFRESH_MIN_UI, RefreshTaskBtn);
            EventCenter.Instance.Unregister(EventID.UI_VIDEOGAMEWIN_REFRESH, ShowVideoGameWin);
            EventCenter.Instance.Unregister(EventID.SNIPER_STATUS_UPDATE, SniperStatusUpdate);
        }

        /// <summary>
        /// Result-video event handler: it loads the popup only when both the video info and its URL
        /// are present. Each qualifying event starts a new load and creates another instance under
        /// videoBox.
        /// </summary>
        void ShowVideoGameWin()
        {
            if (Singleton<VideoMgr>.Instance.videoGameWinInfo.video != null)
            {
                if (Singleton<VideoMgr>.Instance.videoGameWinInfo.video.videoUrl != null)
                {
                    StartCoroutine(InitVideoPrefab());
                }
            }
        }
        /// <summary>
        /// The load callback creates the popup under videoBox at local position (-480, 20, 0) and
        /// calls its initView; the coroutine ends when CoLoadAsync finishes.
        /// </summary>
        IEnumerator InitVideoPrefab()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PLAY_PREFAB,
                    typeof(GameObject), pref =>
                    {
                        vedioPlayPrefab = pref as GameObject;

                        var playPrefab = Instantiate(vedioPlayPrefab, videoBox);
                        playPrefab.transform.localPosition = new Vector3(-480, 20, 0);

                        vedioPlay = playPrefab.GetComponent<UIVideoGameWinPlayPop>();
                        vedioPlay.initView();
                    }, false, false);
        }



        /// <summary>
        /// Update adds scaled frame time to vedioWaitTime; at 10 seconds it sends the video request
        /// once and sets vedioHasShow. Neither field is reset in this class, so the request goes
        /// out at most once per instance.
        /// </summary>
        float vedioWaitTime = 0;
        bool vedioHasShow = false;

        /// <summary>
        /// 有积分榜的情况下，要重新设置位置。
        /// </summary>
        private void ReSetPosWithScoreboard()
        {
            // Without gameWinData or score details, showScoreboard stays false and no details
            // prefab is loaded.
            if (MonoSingleton<UIJiesuanMgr>.Instance.gameWinData == null) { return; }
            if(MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.scoreRankingScoreUpDetail == null) { return;}
            
            if (playerInfosParent != null)
            {
                // The details go under the scoreboard button of PlayInfo1, that is row 0.
                _scoreboardDetailsParent = playerInfosParent.Find("PlayInfo1/txt_scoreboard/btn_scoreboard_info/scoreboard_info");
                showScoreboard = true;
            }
            
            LoadScoreboardDetailsPrefab();
        }

        /// <summary>
        /// Shown after a win streak is kept, so the victory component replaces the failure one
        /// whatever IsWin reports.
        /// </summary>
        private void SetKeepSuccessUi()
        {
            victoryGObj.SetActive(true);
            failGObj.SetActive(false);
           
            jiesuanUserData.KeepWinStreakShow();
        }

        /// <summary>
        /// Handler for UI_SHOW_JIESUAN_BTN. It first checks the shut-down view, then shows the
        /// return button directly and pops in the continue button. The sniper button appears only
        /// when it exists, a match result is present, and the current user is not that match's
        /// streamer.
        /// </summary>
        protected void ShowJiesuanBtn()
        {
            MonoSingleton<ShutDownMgr>.Instance.CheckAndShowShutDownView();
            buttonReturnGobj.gameObject.SetActive(true);
           
            ShowBtnWithScale(buttonContinueGameGobj);


            if (buttonSniperAgainGobj && Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                if (UserData.Instance.userId != Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId)
                {
                    ShowBtnWithScale(buttonSniperAgainGobj);
                }
            }
          
   
            buttonShowCardPrioritGobj.SetActive(false);
            ShowSharkChargeIcon();
            ShowBtnTask();
        }

        /// <summary>
        /// Pop-in: the button scales from 0.1 to 1.2 over 0.33 s, waits 0.05 s, then settles to 1
        /// over 0.12 s, about 0.5 s in all. Its Animator is enabled only then, after OnEnable
        /// disabled it. DOKill first stops earlier tweens on the same transform, so a repeated call
        /// restarts the sequence instead of stacking tweens.
        /// </summary>
        void ShowBtnWithScale(Transform btn)
        {
            btn.gameObject.SetActive(true);
            btn.DOKill();
            btn.localScale = Vector3.one * 0.1f;
            btn.DOScale(1.2f, 0.33f).onComplete += () =>
            {
                btn.DOScale(1f, 0.12f).SetDelay(0.05f).onComplete += () =>
                {
                    btn.GetComponent<Animator>().enabled = true;
                };
            };
        }

        private void ReturnLostMedalsProtectTitle()
        {
            jiesuanUserData.ReturnLostMedalsProtectTitle();
        }

        /// <summary>
        /// The order matters. Fresh gameWin data feeds listSeat, ClearView resets visuals, and
        /// UpdateUIJiesuanView then reads listSeat. Title setup follows, and smallTarget is cleared
        /// last, after everything has read the data.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            // Asks for the streamer's current status, whose reply reaches SniperStatusUpdate and
            // may clear matchResult.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId);
            }
            gameWin = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
            
            // Seats are appended in seat order and null seats are skipped, so listSeat index i is
            // seat id i+1 only while no earlier seat is null. listSeat is cleared first, so
            // enabling the view again does not append the seats a second time.
            listSeat.Clear();
            if (gameWin.seat1 != null) listSeat.Add(gameWin.seat1);
            if (gameWin.seat2 != null) listSeat.Add(gameWin.seat2);
            if (gameWin.seat3 != null) listSeat.Add(gameWin.seat3);
            if (gameWin.seat4 != null) listSeat.Add(gameWin.seat4);

            // Animators are disabled so these buttons stay still until ShowBtnWithScale re-enables
            // them after its tween.
            buttonShowCardPrioritGobj.GetComponent<Animator>().enabled = false;
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;

            ClearView();
            jiesuanUserData.TitleStatusClear();
            UpdateUIJiesuanView();

            jiesuanUserData.SetMyTitleInfo();
            jiesuanUserData.SetProtectLianSheng();

            GaFinishGame();
            // Registered per enable and unregistered in OnDisable, so report results are only
            // shown while the screen is visible.
            EventCenter.Instance.Register(EventID.TABLE_REPORT_INFO_REFRESH, RefreshReportInfo);

            MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.smallTarget = null;

        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(EventID.TABLE_REPORT_INFO_REFRESH, RefreshReportInfo);
        }

        /// <summary>
        /// Resets the parts a previous showing may have left on: result components, buttons, the
        /// detail window and its text, the bubble list and the shark button. The sniper and task
        /// buttons are not touched here.
        /// </summary>
        public void ClearView()
        {
            victoryGObj.SetActive(false);
            failGObj.SetActive(false);

            buttonReturnGobj.gameObject.SetActive(false);
            buttonContinueGameGobj.gameObject.SetActive(false);
            _btnMingPaiStart.gameObject.SetActive(false);
            buttonShowCardPrioritGobj.SetActive(false); 

            xiangqingWindow.SetActive(false);
            xiangqingMask.SetActive(false);

            desc.text = "";

            // The list is emptied when it exists, so a call before SetPlayersInfo still leaves a
            // usable list.
            if (bubbleList != null) { bubbleList.Clear(); }
            else { bubbleList = new List<GameObject>(); }

            if(_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// The rows are filled at once; the animation and medal steps then run over the following
        /// frames in DoJieSuan.
        /// </summary>
        public void UpdateUIJiesuanView()
        {
            SetPlayersInfo();
            ShowUserInfo();
            jiesuanUserData.JiesuanInitTitle();

            StartCoroutine(DoJieSuan());
        }

        /// <summary>
        /// Timeline: the win or defeat animation starts at once, ShowPlayerInfoBubble runs after
        /// 0.5 s, and about 0.1 s later the medal preparation runs. The medal change then starts as
        /// its own coroutine, so this one ends without waiting for it.
        /// </summary>
        IEnumerator DoJieSuan()
        {
            ShowJiesuanAnimationNew();

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            ShowPlayerInfoBubble();

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            jiesuanUserData.BeforeXunZhangShow();
           
            StartCoroutine(jiesuanUserData.XunZhangeChange());
        }

        /// <summary>
        /// The Animator is enabled before Play so the state starts even if it was off. The defeat
        /// branch also turns on combineShow, the user block and the button parent, which the
        /// victory branch leaves as they are.
        /// </summary>
        private void ShowJiesuanAnimationNew()
        {
            _animator.enabled = true;
            if (MonoSingleton<UIJiesuanMgr>.Instance.IsWin())
            {
                victoryGObj.SetActive(true);
                jiesuanShowGO.SetActive(true);
                _animator.Play("DDZ_XL_Vectory");

            }
            else
            {
                combineShowGO.SetActive(true);

                jiesuanUserGO.SetActive(true);
                failGObj.SetActive(true);
                jiesuanShowGO.SetActive(true);
                btnParent.gameObject.SetActive(true);
                _animator.Play("DDZ_XL_Defeat");
            }
        }

        protected void ShowUserInfo()
        {
            // A null avatar URL is replaced with an empty string before it is handed to the
            // URLRawImage, so the image never receives null.
            if (UserData.Instance.purl == null) { UserData.Instance.purl = ""; }

            userPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            userPic.GetComponent<URLRawImage>().ImgUrl = UserData.Instance.purl;

            DecorationRewardData rewardData;

            // The out parameter returns the player's frame data, which
            // LoadItemPicFromLocalOrWebForJiesuan then draws into reward_kuang.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out rewardData);
            LoadItemPicFromLocalOrWebForJiesuan(_rewardKuang, rewardData);

            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_userPendant);
        }

        /// <summary>
        /// Fills row i of playerInfos from listSeat[i]; the seat position used for every seat
        /// lookup is i + 1. Element 0 of a seat entry is the coin delta, and element 1 is compared
        /// with 0 for bankruptcy. Row 0 gets extra handling: bonus, scoreboard, calculation details
        /// and level-up reward. The cap and bankruptcy checks run last for every row, so they
        /// override the icons chosen before them.
        /// </summary>
        private void SetPlayersInfo()
        {
            bubbleList = new List<GameObject>();

            Text playerName, playerChip, playerMancount, deFengCotent, deFengMutilValue, monneyBackMutile, rankText;
            GameObject rankgo;
            GameObject dizhu;
            GameObject userPictBg, userPictBgFail;
            // These start null and are set only for rows after the first, so on row 0 they stay
            // null and the head, frame and pendant code in the other-player branch is skipped.
            URLRawImage playerHead = null;
            URLRawImage rewardPic = null;
            Image localImg = null;
            URLRawImage guajianImg = null;
            for (int i = 0; i < listSeat.Count; i++)
            {
                
                playerName = playerInfos[i].Find("txt_name").GetComponent<Text>();
                playerChip = playerInfos[i].Find("txt_point").GetComponent<Text>();
                deFengCotent = playerInfos[i].Find("txt_chip").GetComponent<Text>();
                playerMancount = playerInfos[i].Find("txt_multiple").GetComponent<Text>();
                dizhu = playerInfos[i].Find("dizhu_label").gameObject;
                userPictBg = playerInfos[i].Find("imgBG_victory").gameObject;
                userPictBgFail = playerInfos[i].Find("imgBG_fail").gameObject;
                deFengMutilValue = playerInfos[i].Find("txt_point_under").GetComponent<Text>();
                monneyBackMutile = playerInfos[i].Find("txt_multiple_under").GetComponent<Text>();
                
                var refundText = playerInfos[i].Find("refund/Text").GetComponent<Text>();
               
                //systemcompetition
                rankText = playerInfos[i].Find("SystemCompetitionRank/text_rank").GetComponent<Text>();
                rankgo = playerInfos[i].Find("SystemCompetitionRank").gameObject;
                if (i != 0)
                {
                    playerHead = playerInfos[i].Find("head").GetComponent<URLRawImage>();
                    rewardPic = playerInfos[i].Find("reward_kuang/pic").GetComponent<URLRawImage>();
                    localImg = playerInfos[i].Find("reward_kuang/local_reward_pic").GetComponent<Image>();
                    guajianImg = playerInfos[i].Find("guajian").GetComponent<URLRawImage>();
                }

                var listSeatItemPosition = i + 1;
                var listSeatItemIndex = i;
                var deltaChipCount = 0L;
                // A null delta stays 0; otherwise Convert.ToInt64 turns the boxed value into a
                // long.
                if (listSeat[listSeatItemIndex][0] != null)
                {
                    deltaChipCount = System.Convert.ToInt64(listSeat[listSeatItemIndex][0]);
                }
                
                // Only positive deltas get a leading "+": 1200 shows as "+" followed by the
                // formatted 1200, while 0 and negative values are shown as formatted.
                if (deltaChipCount > 0) { playerChip.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount); }
                else { playerChip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount); };
                    
                if (MonoSingleton<JingdianManager>.Instance.videoRankData != null)
                {
                    // rankgo is switched off at each step and on again only for the entry whose
                    // seatId matches this row with a nonzero rank, whose text becomes "N名"; with
                    // an empty tableRanks list it keeps its previous state.
                    foreach (var item in MonoSingleton<JingdianManager>.Instance.videoRankData.tableRanks)
                    {
                        rankgo.SetActiveEx(false);
                        if (item.seatId == listSeatItemPosition && item.ranks != 0)
                        {
                            rankgo.SetActiveEx(true);
                            rankText.text = string.Format("{0}名", item.ranks);
                            break;
                        }
                    }
                }
                else
                {
                    //没有排行榜位置，就调用位置
                    if (i != 0)
                    {
                        // Without rank data the rank label's space is unused, so names on rows
                        // after the first move up by 22 units.
                        playerName.transform.localPosition += new Vector3(0, 22, 0);
                    }
                }

                //是否退款
                bool isRefund = SetRefund(refundText, listSeatItemIndex, deltaChipCount);
                if (isRefund)
                {
                    var refund = playerInfos[i].Find("refund");
                    // The own seat's refund tag slides in after a one-second delay; other seats
                    // show theirs at once.
                    if (listSeatItemPosition == MonoSingleton<UIJiesuanMgr>.Instance.mySeatId)
                    {
                        StartCoroutine(DoRefundAni(refund));
                    }
                    else
                    {
                        refund.gameObject.SetActive(true);
                    }
                }

                // Every row shows the room multiplier from the table config in txt_chip.
                deFengCotent.text = MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.config.roommulti.ToString();

                int plus;
                // plus is the second argument to ConvertLongStr2Short: 6 for row 0 and 4 for the
                // other rows.
                if (i == 0)
                {
                    plus = 6;
                }
                else
                {
                    plus = 4;
                }
                
                // The name is set only when tableseatDict has a non-null entry for this position;
                // otherwise the text keeps whatever it already shows.
                if (MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict != null && 
                    MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict.ContainsKey(listSeatItemPosition) &&
                   MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[listSeatItemPosition] != null)
                {
                    playerName.text = GameCommon.ConvertLongStr2Short(MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[listSeatItemPosition].name, plus);
                }
                // Row 0 is coloured by the overall result, and on a loss it also loads a separate
                // font asynchronously. The callback checks res and the captured Text, because the
                // load can finish after the row is destroyed. Other rows use the win colour for a
                // delta of 0 or more, and only they recolour txt_chip.
                if (i == 0)
                {
                    var temp = playerChip;
                    Color32 color;
                    if (MonoSingleton<UIJiesuanMgr>.Instance.IsWin())
                    {
                        color = new Color32(146, 74, 36, 255);
                    }
                    else
                    {
                        color = new Color32(73, 80, 108, 255);
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Fonts/settlement_fail_w/settlement_fail_w.fontsettings",
                            typeof(Font), (res) =>
                             {
                                 if (res != null && temp != null)
                                 {
                                     temp.font = (Font)res;
                                 }
                             });
                    }
                    playerName.color = color;
                    deFengMutilValue.color = color;
                    playerChip.color = color;
                    monneyBackMutile.color = color;
                    playerMancount.color = color;
                }
                else
                {
                    var color = deltaChipCount >= 0 ? new Color32(172, 77, 20, 255) : new Color32(73, 80, 108, 255);
                    playerName.color = color;
                    playerChip.color = color;
                    deFengCotent.color = color;
                    playerMancount.color = color;
                    deFengMutilValue.color = color;
                    monneyBackMutile.color = color;
                }

                // Own seat: the delta is recorded, and the scoreboard button toggles its info
                // panel. RemoveAllListeners runs before AddListener so re-enabling the view does
                // not stack handlers.
                if (listSeatItemPosition == MonoSingleton<UIJiesuanMgr>.Instance.mySeatId)
                {
                    //自己
                    deltaCoinSelf = deltaChipCount;
                    var contentObj = playerInfos[i].transform.Find("txt_scoreboard/btn_scoreboard_info").gameObject;
                    
                    contentObj.SetActive(showScoreboard);
                    if (showScoreboard)
                    {
                        var scoreboardInfo = contentObj.transform.Find("scoreboard_info").gameObject;
                        contentObj.GetComponent<Image>().color = colorPlayer;
                        contentObj.SetActive(true);
                        scoreboardInfo.SetActive(false);
                        contentObj.GetComponent<Button>().onClick.RemoveAllListeners();
                        contentObj.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            scoreboardInfo.SetActive(!scoreboardInfo.activeSelf);
                        });
                    }
                }
                else
                {
                    //其他人
                    if(playerHead != null)
                    {
                        // Unlike the name lookup above, this indexes tableseatDict without checks,
                        // so the seat must be present whenever the head image exists.
                        playerHead.ImgUrl = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[listSeatItemPosition].purl; //头像

                        //头像框lst
                        SetFrame(rewardPic, localImg, listSeatItemPosition);
                    }

                    // A delta of exactly 0 shows neither background.
                    userPictBg.SetActive((deltaChipCount > 0)); // 胜利背景版
                    userPictBgFail.SetActive((deltaChipCount < 0));//失败背景版

                    //挂件
                    if (guajianImg != null) SetGuajian(guajianImg, listSeatItemPosition);
                }

                //显示倍数
                if (listSeatItemPosition == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)
                {
                    //地主
                    playerMancount.text = SetDizhuMulti();
                    dizhu.SetActive(i != 0); // 播放DIZHU动效
                }
                else
                {
                    //农民                 
                    playerMancount.text = SetNongMinMulti(MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.seatmulti[listSeatItemPosition - 1]);
                    dizhu.SetActive(false);
                }

                // Each row's tips bubble sits under txt_chip; every icon button in the row toggles
                // that same bubble through QipaoBtnFunc. Listeners are cleared first because the
                // same buttons are rewired on every enable.
                var playobj = deFengCotent.gameObject;
                var tipsGO = playobj.transform.Find("tips").gameObject;
                var msgtext = tipsGO.transform.Find("txt_tips").gameObject;
                //气泡按钮
                tipsGO.SetActive(false);
                tipsGO.GetComponent<Button>().onClick.RemoveAllListeners();
                tipsGO.GetComponent<Button>().onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

               
                var btnsifang = playobj.transform.Find("img_sifang_bg").gameObject;
                var btnsifangbg = playobj.transform.Find("img_sifang1").gameObject;
                var btnsifangcount = playobj.transform.Find("txt_sifang_num").gameObject;
                var btnpochan = playobj.transform.Find("btn_pochan").gameObject;
                var btnxiangqing = playobj.transform.Find("btn_xiangqing").gameObject;
                var btnfengding = playobj.transform.Find("btn_fengding").gameObject;
                var btnpeifu = playobj.transform.Find("btn_baopei").gameObject;
                var btnfanbei = playobj.transform.Find("btn_fanbei").gameObject;

                btnsifang.GetComponent<Button>().onClick.RemoveAllListeners();
                btnsifang.GetComponent<Button>().onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

                btnsifangbg.GetComponent<Button>().onClick.RemoveAllListeners();
                btnsifangbg.GetComponent<Button>().onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

                btnpochan.GetComponent<Button>().onClick.RemoveAllListeners();
                btnpochan.GetComponent<Button>().onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

                btnfengding.GetComponent<Button>().onClick.RemoveAllListeners();
                btnfengding.GetComponent<Button>().onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

                btnpeifu.GetComponent<Button>().onClick.RemoveAllListeners();
                btnpeifu.GetComponent<Button>().onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

                btnfanbei.GetComponent<Button>().onClick.RemoveAllListeners();
                btnfanbei.GetComponent<Button>().onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });

                // Only row 0 without a refund can show the bonus icon, the scoreboard total, the
                // calculation details or the level-up reward.
                if (i == 0 && !isRefund)
                {
                    if (!showScoreboard) //没有榜台积分
                    {
                        // With a mend fee the icon shows the fee, or fee plus delta when
                        // SpecialJiesuanMgr.getReward is set. That flag is cleared after use, so
                        // it applies to one showing only. The icon width is the text's preferred
                        // width plus 25; 80 gives 105.
                        if (gameWin.mendRoomFee > 0)
                        {
                            btnsifang.SetActive(true);
                            btnsifangbg.SetActive(true);
                            btnsifangcount.SetActive(true);

                            btnsifang.GetComponent<Button>().enabled = true;
                            btnsifangbg.GetComponent<Button>().enabled = true;

                            if (Singleton<SpecialJiesuanMgr>.Instance.getReward)
                            {
                                playobj.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew((gameWin.mendRoomFee + deltaChipCount));
                                btnsifang.GetComponent<RectTransform>().sizeDelta = new Vector2(playobj.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25, btnsifang.GetComponent<RectTransform>().sizeDelta.y);
                                Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                            }
                            else
                            {
                                playobj.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee);
                                btnsifang.GetComponent<RectTransform>().sizeDelta = new Vector2(playobj.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25, btnsifang.GetComponent<RectTransform>().sizeDelta.y);

                                Text tempstr = msgtext.GetComponent<Text>();
                                tempstr.text = "哇，发现地主哥一笔私房钱";
                                // The bubble keeps its width and takes the text's preferred height
                                // plus 20 padding; a 40-unit text gives 60.
                                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tempstr.preferredHeight + 20);
                                bubbleList.Add(tipsGO);
                            }
                        }
                        else if(Singleton<SpecialJiesuanMgr>.Instance.getReward)
                        {
                            // With getReward set but no mend fee, the text shows the delta alone
                            // and the flag is cleared.
                            playobj.transform.Find("txt_sifang_num").GetComponent<Text>().text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                            btnsifang.GetComponent<RectTransform>().sizeDelta = new Vector2(playobj.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25, btnsifang.GetComponent<RectTransform>().sizeDelta.y);
                            Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                        }
                        else
                        {
                            btnsifang.SetActive(false);
                            btnsifangbg.SetActive(false);
                            btnsifangcount.SetActive(false);
                        }

                    }
                    else//有榜台积分
                    {
                        // With scoreboard details the bonus icon is hidden, and row 0 shows "+"
                        // and scoreUpTotal in the scoreboard colour.
                        btnsifang.SetActive(false);
                        btnsifangbg.SetActive(false);
                        btnsifangcount.SetActive(false);
                        //按积分榜显示-三方
                        var scoreupdetail = gameWin.scoreRankingScoreUpDetail;
                        var txt_scoreboard = playerInfos[i].Find("txt_scoreboard").GetComponent<Text>();
                        txt_scoreboard.text = "+" + scoreupdetail.scoreUpTotal.ToString();
                        txt_scoreboard.color = colorPlayer;
                    }

                    //toolips
                    if (gameWin.calcDetails != null)
                    {
                        // Any calculation detail replaces all status icons with the detail button,
                        // and the tip is removed from bubbleList because it is no longer filled
                        // with text.
                        if (gameWin.calcDetails.Count > 0)
                        {
                            btnsifang.SetActive(false);
                            btnsifangbg.SetActive(false);
                            btnsifangcount.SetActive(false);
                            btnfengding.SetActive(false);
                            btnpochan.SetActive(false);
                            btnpeifu.SetActive(false);
                            btnfanbei.SetActive(false);
                            btnxiangqing.SetActive(true);
                            tipsGO.SetActive(false);
                            if (bubbleList.Contains(tipsGO))
                            {
                                bubbleList.Remove(tipsGO);
                            }

                            string name1 = "";
                            string name2 = "";
                            string name3 = "";
                            // The detail lines use the placeholders [1], [2] and [3] for seat ids.
                            // The own name comes from UserData without emoji, and the others come
                            // from tableseatDict through leftSeatId and rightSeatId. For mySeatId
                            // 2, [1] is the left seat's name and [3] the right seat's. An unknown
                            // own seat leaves the placeholders in the text, wrapped in spaces.
                            if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == 1)
                            {
                                name1 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                                name2 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[(MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId)].name;
                                name3 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[(MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId)].name;
                            }
                            else if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == 2)
                            {
                                name1 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[(MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId)].name;
                                name2 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                                name3 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[(MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId)].name;
                            }
                            else if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == 3)
                            {
                                name1 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[(MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId)].name;
                                name2 = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict[(MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId)].name;
                                name3 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                            }
                            else
                            {
                                name1 = "[1]";
                                name2 = "[2]";
                                name3 = "[3]";
                            }

                            QDebug.Log("jiesuan--->" + name1 + "," + name2 + "," + name3);

                            var temp = "";
                            // Lines are numbered from 1, and each ends with a blank line: details
                            // "a" and "b" give "1.a\n\n2.b\n\n".
                            for (int j = 0; j < gameWin.calcDetails.Count; j++)
                            {
                                var nummsg = gameWin.calcDetails[j].ToString();
                                nummsg = nummsg.Replace("[1]", " " + name1 + " ");
                                nummsg = nummsg.Replace("[2]", " " + name2 + " ");
                                nummsg = nummsg.Replace("[3]", " " + name3 + " ");

                                temp = temp + (j + 1) + "." + nummsg + "\n";
                                temp = temp + "\n";
                            }
                            desc.text = temp;
                            btnxiangqing.GetComponent<Button>().onClick.RemoveAllListeners();
                            // Opening the window uses the same pop-in as the buttons: scale from 0
                            // to 1.2 over 0.33 s, then to 1 over 0.12 s after a 0.05 s delay.
                            btnxiangqing.GetComponent<Button>().onClick.AddListener(() => {
                                xiangqingWindow.SetActive(true);
                                xiangqingMask.SetActive(false);

                                xiangqingWindow.transform.localScale = Vector3.zero;
                                xiangqingWindow.transform.DOScale(1.2f, 0.33f).onComplete += () =>
                                {
                                    xiangqingWindow.transform.DOScale(1f, 0.12f).SetDelay(0.05f);
                                };
                            });
                        }
                        else
                        {
                            btnxiangqing.SetActive(false);
                        }
                    }

                    //升级场奖励
                    if (gameWin.roomLevelUpPromptReward)
                    {
                        
                        btnsifang.SetActive(false);
                        btnsifangbg.SetActive(false);
                        btnsifangcount.SetActive(false);
                        btnfengding.SetActive(false);
                        btnpochan.SetActive(false);
                        btnpeifu.SetActive(false);
                        btnfanbei.SetActive(false);
                        if (MonoSingleton<UIJiesuanMgr>.Instance.selfIsWin)
                        {
                            //气泡
                            btnfanbei.SetActive(true);

                            Text tempstr = msgtext.GetComponent<Text>();
                            tempstr.text = "主动升场，赢了翻倍";
                            tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tempstr.preferredHeight + 20);
                            bubbleList.Add(tipsGO);
                        }
                        else
                        {
                            //气泡
                            btnpeifu.SetActive(true);

                            var tempstr = msgtext.GetComponent<Text>();
                            tempstr.text = "主动升场，输了包赔";
                            tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tempstr.preferredHeight + 20);
                            bubbleList.Add(tipsGO);
                        }
                       
                    }
                }

                //74防沉迷 封底
                long limit = gameWin.limitInfo[listSeatItemIndex][0];
                long limitmax = gameWin.limitInfo[listSeatItemIndex][1]; 
                if (limit != 0 && deltaChipCount == limitmax)
                {
                    btnsifang.SetActive(false);
                    btnsifangbg.SetActive(false);
                    btnsifangcount.SetActive(false);
                    btnpeifu.SetActive(false);
                    btnfanbei.SetActive(false);

                    btnfengding.SetActive(true);
                    var tempstr = msgtext.GetComponent<Text>();
                    if (limit == 1)
                    {
                        if (deltaChipCount > 0)
                        {
                            tempstr.text = "有" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币，最多也只能赢" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币!";
                        }
                        else
                        {
                            tempstr.text = "有" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币，最多也只能输" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币!";
                        }
                    }
                    else if (limit == 2)
                    {
                        if (deltaChipCount > 0)
                        {
                            tempstr.text = "该房间最多只能赢" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币!";
                        }
                        else
                        {
                            tempstr.text = "该房间最多只能输" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币!";
                        }
                    }
                    else if (limit == -2)
                    {
                        if (deltaChipCount > 0)
                        {
                            tempstr.text = "该房间最多只能赢" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币!";
                        }
                        else
                        {
                            tempstr.text = "该房间最多只能输" + (GameCommon.ConvertLongNum2DisplayStrNew(limitmax)) + "金币!";
                        }
                    }                           
                    else
                    {
                        tempstr.text = "输赢金币封顶!";
                    }
                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tempstr.preferredHeight + 20);
                    bubbleList.Add(tipsGO);
                }
                else
                {
                    btnfengding.SetActive(false);
                }

                // A second value of 0 marks the seat as bankrupt. Without a refund, this hides
                // every other icon and shows the bankruptcy icon and bubble; since it runs last,
                // it wins over the cap icon.
                var bd = Convert.ToInt64(listSeat[listSeatItemIndex][1]) == 0;
                if (listSeatItemPosition == MonoSingleton<UIJiesuanMgr>.Instance.mySeatId)
                {
                    isPochanSelf = bd;
                }
                if (bd && !isRefund)
                {
                    btnsifang.SetActive(false);
                    btnsifangbg.SetActive(false);
                    btnsifangcount.SetActive(false);
                    btnfengding.SetActive(false);
                    btnpeifu.SetActive(false);
                    btnfanbei.SetActive(false);

                     
                    btnpochan.SetActive(true);
                    Text tempstr = msgtext.GetComponent<Text>();
                    tempstr.text = "金币都输光了哦!";
                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tempstr.preferredHeight + 20);    
                    bubbleList.Add(tipsGO);
                }
                else
                {
                    btnpochan.SetActive(false);
                }

            }
        }
        
        /// <summary>
        /// Both wrappers pass the seat position straight to UIJiesuanMgr; a null result makes
        /// SetFrame and SetGuajian skip or clear the decoration.
        /// </summary>
        private WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetWoreItemData(seatId);
        }

        private WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetGuajianItemData(seatId);
        }

        /// <summary>
        /// Draws another player's frame by a fixed priority: a configured effect prefab first, then
        /// a configured image path, then a local picture loaded asynchronously, and finally the web
        /// picture. A null item leaves the frame as it was, and any earlier effect is cleared
        /// before a new one is placed.
        /// </summary>
        protected void SetFrame(URLRawImage urlImg, Image localImg, int seatId)
        {
            var woreItemData = GetWoreItemData(seatId);
            if (woreItemData == null)
            {
                return;
            }
            
            var decorationContainer = localImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(decorationContainer);

            string key = $"item:{woreItemData.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, key, "prefabPath"))
            {
                localImg.gameObject.SetActiveEx(true);
                urlImg.gameObject.SetActiveEx(false);
                localImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);//把图片宽高设为0，用于靠预设来确定大小

                // Effects are placed relative to the sorting order of the Canvas on the nearest
                // parent UICanvasLayer, so they draw in the same layer as this view.
                var uiSortingOrder = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(uiSortingOrder, decorationContainer,
                    Convert.ToInt32(woreItemData.kindId), prefabPath);
                return;
            }

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, key, "imagePath"))
            {
                GameCommon.LoadImage(localImg, imagePath);
                localImg.gameObject.SetActiveEx(true);
                urlImg.gameObject.SetActiveEx(false);
                return;
            }

            string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(woreItemData.kindId.ToString());
            if (path != "")
            {
                //local pic download sucess
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) =>
                {
                    // The callback can run after the row is gone, so it stops if either image was
                    // destroyed; a failed load falls back to the web picture.
                    if (localImg == null || urlImg == null) { return; }
                    if (imgSp != null)
                    {
                        localImg.sprite = (Sprite)imgSp;
                        {
                            localImg.gameObject.SetActiveEx(true);
                            urlImg.gameObject.SetActiveEx(false);
                        }
                    }
                    else
                    {
                        localImg.gameObject.SetActiveEx(false);
                        urlImg.gameObject.SetActiveEx(true);
                        urlImg.ClearImgUrl();
                        urlImg.ImgUrl = woreItemData.webPic;
                        urlImg.imgSizeType = ImageSizeType.NativeSize;
                    }
                }, true);             
            }
            else
            {
                if (urlImg == null || localImg == null){
                    return;
                }
                localImg.gameObject.SetActiveEx(false);
                urlImg.gameObject.SetActiveEx(true);
                urlImg.ClearImgUrl();
                urlImg.ImgUrl = woreItemData.webPic;
                urlImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }

        /// <summary>
        /// A missing pendant clears any effect and makes the image fully transparent instead of
        /// deactivating it. A present one gets its own Canvas with overrideSorting at the parent
        /// order plus 4, so it draws above the row. It then follows the same effect, image path and
        /// web URL order as SetFrame, without the local-picture step.
        /// </summary>
        protected void SetGuajian(URLRawImage guajianImg, int seatId)
        {
            var woreItemData = GetGuajianItemData(seatId);
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianImg.transform);
                guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }

            var guajianContainer = guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(guajianContainer);

            var uiSortingOrder = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
            var canvasContainer = guajianContainer.gameObject.TryAddComponent<Canvas>();
            guajianContainer.gameObject.SetActiveEx(true);
            canvasContainer.pixelPerfect = false;
            canvasContainer.overrideSorting = true;
            canvasContainer.sortingOrder = uiSortingOrder + 4;
            string key = $"item:{woreItemData.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, key, "prefabPath"))
            {
                guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(uiSortingOrder, guajianContainer,
                    Convert.ToInt32(woreItemData.kindId), prefabPath);
                return;
            }

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, key, "imagePath"))
            {
                GameCommon.LoadRawImage(guajianImg.GetComponent<RawImage>(), imagePath);
            }
            else
            {
                guajianImg.gameObject.SetActive(true);
                guajianImg.ImgUrl = woreItemData.webPic;
            }
        }

        /// <summary>
        /// Keeps each refund Text's original content as its format string; without it, a second
        /// showing would format text whose {0} was already replaced.
        /// </summary>
        private readonly Dictionary<Text, string> _refundFormats = new Dictionary<Text, string>();

        /// <summary>
        /// seatId here is the zero-based listSeat index. A list that is too short or null means no
        /// refund. The refund text's first text is kept as the format string; its {0} takes the
        /// absolute delta, with the "-" removed.
        /// </summary>
        protected bool SetRefund(Text refundText, int seatId, long deltaChipCount)
        {
            var isRefund = false;
            if (gameWin.refundCardInfo != null && gameWin.refundCardInfo.Count > seatId)
            {
                isRefund = gameWin.refundCardInfo[seatId];
                if (isRefund)
                {
                    string refundFormat;
                    // The first call for a Text stores its current text; later calls reuse the
                    // stored format, whatever the label now shows.
                    if (!_refundFormats.TryGetValue(refundText, out refundFormat))
                    {
                        refundFormat = refundText.text;
                        _refundFormats[refundText] = refundFormat;
                    }
                    refundText.text = string.Format(refundFormat, GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount).Replace("-", ""));
                }
            }

            return isRefund;
        }

        /// <summary>
        /// Waits one second of scaled time, moves the tag 1000 units right of its resting place,
        /// shows it, then eases it back over 0.5 s with OutExpo.
        /// </summary>
        protected IEnumerator DoRefundAni(Transform refund)
        {
            yield return new WaitForSeconds(1f);

            var pos = refund.localPosition;
            refund.localPosition += new Vector3(1000f, 0, 0f);
            refund.gameObject.SetActive(true);

            refund.DOLocalMove(pos, 0.5f).SetEase(Ease.OutExpo);
        }

        /// <summary>
        /// Called from OnEnable once the view is filled and the titles are set; the base version
        /// does nothing.
        /// </summary>
        protected virtual void GaFinishGame()
        {

        }

        private void ShowPlayerInfoBubble()
        {
        }

        /// <summary>
        /// DOKill stops any tween still running on the bubble, and the bubble's active state is
        /// then flipped.
        /// </summary>
        private void QipaoBtnFunc(GameObject tipsGO)
        {
            tipsGO.transform.DOKill();
            if (tipsGO.activeSelf)
            {
                tipsGO.SetActive(false);
            }
            else
            {
                tipsGO.SetActive(true);
            }
        }
        
        private void RefreshTaskBtn(int flag)
        {
        }

        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }         
        }

        /// <summary>
        /// Draws the player's own frame with the same effect-prefab and image-path priority as
        /// SetFrame. The local-picture and web fallbacks run only when pic_dynamic_v2 is empty. A
        /// failed local load switches to picUrl on the pic child.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForJiesuan(GameObject rewardGO, DecorationRewardData rewardData)
        {
            var localpic = rewardGO.transform.Find("local_reward_pic");
            var rewardPic = rewardGO.transform.Find("pic").gameObject;

            var decorationContainer = localpic.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(decorationContainer);

            string key = "item:" + rewardData.kindId;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, key, "prefabPath"))
            {
                localpic.gameObject.SetActiveEx(true);
                rewardPic.gameObject.SetActiveEx(false);
                localpic.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);//把图片宽高设为0，用于靠预设来确定大小

                var uiSortingOrder = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(uiSortingOrder, decorationContainer,
                    Convert.ToInt32(rewardData.kindId), prefabPath);
                return;
            }

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, key, "imagePath"))
            {
                GameCommon.LoadImage(rewardGO.GetComponent<Image>(), imagePath);
                rewardGO.SetActive(true);
                rewardPic.SetActive(false);
                return;
            }

            string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId);
            if (string.IsNullOrEmpty(rewardData?.pic_dynamic_v2))
            {
                if (path != "")
                {
                    //local pic download sucess 
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) =>
                    {
                        if (rewardGO != null)
                        {
                            if (imgSp != null)
                            {
                                rewardGO.transform.Find("local_reward_pic").GetComponent<Image>().sprite = (Sprite)imgSp;
                            }
                            else
                            {
                                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                                rewardPic.GetComponent<URLRawImage>().ClearImgUrl();
                                rewardPic.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                                rewardPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                            }
                        }
                    }, true);
                }
                else
                {
                    Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                    rewardPic.GetComponent<URLRawImage>().ClearImgUrl();
                    rewardPic.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                    rewardPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                }
            }
        }


        private string SetDizhuMulti()
        {
            var gameWin = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;

            // Landlord multiplier: bombs double it each time, and a call count of 0 or less counts
            // as 1. seatsMulti is the landlord's seat multiplier times the sum of the two other
            // seats'; it stays 0 if the landlord is none of the three seats. For example, bomb 2
            // (×4), base 1, call 0 (1), bcmulti 2, seat multipliers 2, 1 and 1 (2 × 2 = 4) and
            // chuntian 1 give 32.
            int bombMulti = (int)Math.Pow(2, gameWin.stat.bomb); // 炸弹数             
            int baseMulti = MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.config.basemulti;
            int callCount = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            int seatsMulti = 0; //1位玩家倍数=地主倍数X农民倍数之和             
            if (MonoSingleton<UIJiesuanMgr>.Instance.mySeatId == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)
            {
                seatsMulti = gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1] *
                    (gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId - 1] + gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)
            {
                seatsMulti = gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1] *
                    (gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.mySeatId - 1] + gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId == MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId)
            {
                seatsMulti = gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1] *
                    (gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId - 1] + gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.mySeatId - 1]);
            }

            // In GoGoGo rooms only the public and base multipliers from JingdianManager's data
            // count, multiplied by seatsMulti.
            if (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom((int)gameWin.roomId))
            {
                return (MonoSingleton<JingdianManager>.Instance.gameWinData.publicmulti *
                        MonoSingleton<JingdianManager>.Instance.gameWinData.basemulti * seatsMulti).ToString();
            }

            return (baseMulti * callCount * bombMulti * gameWin.stat.bcmulti * seatsMulti * gameWin.stat.chuntian).ToString();
        }

        private string SetNongMinMulti(int seatMulti)
        {
            var gameWin = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;

            int bombMulti = (int)Math.Pow(2, gameWin.stat.bomb); // 炸弹数
            int baseMulti = MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.config.basemulti;
            int dizhuMul = 1;
            // The landlord's multiplier is used only when dizhuSeatId lies from 1 to
            // seatmulti.Count, for example 1 to 3 with three entries. Otherwise it stays 1 and the
            // state is logged.
            if(MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId > 0 && MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId < gameWin.seatmulti.Count + 1)
            {
                dizhuMul = gameWin.seatmulti[MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId - 1];

            }
            else
            {
                var userId = UserData.Instance.userId;
                var jsonStr = LitJson.JsonMapper.ToJson(gameWin.seatmulti);
                Debug.LogError(string.Format("SetNongMinMulti Error,the userid is {0},the server mulit info is {1},the dizhuSeatId is {2}", userId, jsonStr, MonoSingleton < UIJiesuanMgr>.Instance.dizhuSeatId));
            }
            
            

            int callCount = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            string totalPrice = "";
            // A farmer's value is the same product with the farmer's seat multiplier and the
            // landlord's multiplier instead of seatsMulti. For example, base 1, call 2, bomb 1
            // (×2), bcmulti 1, seat 2, chuntian 1 and landlord 2 give 16. If
            // ArgumentOutOfRangeException is thrown, it is logged and the text stays empty.
            try
            {
                if (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom((int)gameWin.roomId))
                {
                    totalPrice = (MonoSingleton<JingdianManager>.Instance.gameWinData.publicmulti *
                            MonoSingleton<JingdianManager>.Instance.gameWinData.basemulti * seatMulti * dizhuMul).ToString();
                }
                else
                {
                    totalPrice = (baseMulti * callCount * bombMulti * gameWin.stat.bcmulti * seatMulti * gameWin.stat.chuntian * dizhuMul).ToString();
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Debug.LogError(string.Format("Error seatMulti is {0},the info is {1}", seatMulti, ex.Message));
            }
           
            return totalPrice;
        }

        private void LoadScoreboardDetailsPrefab()
        {
            // The details are captured when the load starts; the callback creates the prefab under
            // _scoreboardDetailsParent, resets its local transform, activates it and initialises
            // it with them.
            var rankingUpDetail = MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.scoreRankingScoreUpDetail;

            MonoSingleton<ResourceMgr>.Instance.LoadAsync(SCOREBOARD_DETAILS_PREFAB,
              typeof(GameObject), (pref) =>
              {
                var t = Instantiate(pref as GameObject).transform;
                t.SetParent(_scoreboardDetailsParent);
                t.LocalNormalize();

                var parentGameObject = t.gameObject;
                parentGameObject.SetActive(true);

                var scoreboardDetails = parentGameObject.GetOrAddComponent<UITableScoreboardDetails>();
                scoreboardDetails.Init(rankingUpDetail);
              }, true, false);
        }

        private void ShowBtnTask()
        {
            _taskBtnObj.SetActive(true);
        }

        /// <summary>
        /// 展示闪电战，每局结束后显示
        /// </summary>
        private void ShowSharkChargeIcon()
        {
            // 1-闪电战已激活，且特权剩余时间 > 0 秒 且非今天领取
            if (MonoSingleton<SharkChargeMgr>.Instance.IsInit == true)
            {
                // When SharkChargeMgr is initialised, no button is created. SharkChargeBtnFunc is
                // called directly if the privilege is active and can be received, or if there is
                // no privilege and one should be added today.
                if (MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege == true)
                {
                    if (MonoSingleton<SharkChargeMgr>.Instance.CanReceiveSharkPriviliage == true)
                    {
                        SharkChargeBtnFunc();
                    }
                }
                else
                {
                    if (MonoSingleton<SharkChargeMgr>.Instance.NeedAddPriviliageToday == true)
                    {
                        SharkChargeBtnFunc();
                    }
                }
            }
            else
            {
                // When the manager is not initialised, the first call only sets the flag. Later
                // calls load the button prefab, check the asset, its Button and the parent, and
                // create it under sharkBtnPos. desc or desc2 is shown depending on IsPrivilege.
                if(_isCallSharkBtnInit == false)
                {
                    _isCallSharkBtnInit = true;
                    return;
                }

                var path = "UI/Prefabs/UI/ShouCang/SharkChargeBtn.prefab";
                var sharkBtnParent = _sharkBtnPos;

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                    typeof(GameObject), (prefab) =>
                    {
                        if (prefab == null)
                        {
                            return;
                        }

                        var btn = ((GameObject)prefab).GetComponent<Button>();
                        if (btn == null)
                        {
                            return;
                        }

                        if (sharkBtnParent == null)
                        {
                            return;
                        }

                        _sharkChargeBtn = Instantiate(btn, sharkBtnParent);

                        if (_sharkChargeBtn != null)
                        {
                            _sharkChargeBtn.onClick.RemoveAllListeners();
                            _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);

                            _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                            _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                        }                  

                    }, true, false);
            }         
        }

       /// <summary>
       /// Both the direct path and the created button's click end in the same SharkChargeMgr call.
       /// </summary>
       private void SharkChargeBtnFunc()
       {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(3);
        }

        /// <summary>
        /// Called once from initView with contentRoot; derived classes use it for their own title
        /// setup.
        /// </summary>
        protected  virtual void AddUserTitle(Transform parent)
        {
        }

        /// <summary>
        /// Handler for UI_KEEP_WIN_STREAK_SUCCESS; by default it switches to the victory component
        /// and shows the streak title.
        /// </summary>
        protected virtual void KeepWinStreakSuccess()
        {
            SetKeepSuccessUi();
        }

        /// <summary>
        /// The handlers for return, continue, sniper and the revealed-cards start are registered in
        /// initView; the base versions do nothing.
        /// </summary>
        protected virtual void OnClickBtnReturn(Button btn)
        {

        }

        protected virtual void OnClickBtnContinue(Button btn)
        {

        }

        protected virtual void OnClickBtnSniperAgain(Button btn)
        {

        }

        /// <summary>
        /// Handler for UI_PAY_SUCCESS_KEEP_WIN_STERAK; the base version does nothing.
        /// </summary>
        protected virtual void PaySuccessForKeepWinStreak()
        {
        }

        protected virtual void OnClickBtnMingPaiStart(Button btn)
        {

        }

        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            // Each press starts a new timing from zero and clears the hidden flag, so Update
            // counts again.
            curLongPressTime = 0.0f;
            isLongPress = true;
            isHideContentRoot = false;
        }

        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;

            // The screen is restored only if the press lasted past the threshold, meaning Update
            // hid it. Scales return to one, and the result component matching IsWin is shown
            // again.
            if(curLongPressTime > longPressDurationTime)
            {
                bgRoot.transform.localScale = Vector3.one;
                contentRoot.transform.localScale = Vector3.one;
                _btnReport.transform.localScale = Vector3.one;

                if (MonoSingleton<UIJiesuanMgr>.Instance.IsWin())
                {                 
                    victoryGObj.SetActive(true);
                }
                else
                {
                    failGObj.SetActive(true); 
                }

                isHideContentRoot = false;
            }

            curLongPressTime = 0.0f;
        }

        public void Update()
        {
            // While the press lasts and the screen is not yet hidden, unscaled time is added, so
            // pauses or time-scale changes do not affect it. Past 0.2 s, which is about a dozen
            // frames at 60 fps, the roots are scaled to zero rather than deactivated. Their state
            // stays in place for OnPointerUp_Handler to restore.
            if (isLongPress && !isHideContentRoot)
            {
                curLongPressTime += Time.unscaledDeltaTime;

                if (curLongPressTime > longPressDurationTime)
                {
                    bgRoot.transform.localScale = Vector3.zero;
                    contentRoot.transform.localScale = Vector3.zero;
                    _btnReport.transform.localScale = Vector3.zero;

                    if (MonoSingleton<UIJiesuanMgr>.Instance.IsWin())
                    {
                        victoryGObj.SetActive(false);
                    }
                    else
                    {
                        failGObj.SetActive(false);
                    }

                    isHideContentRoot = true;
                }
            }

           
                {
                    // This block runs every frame, with scaled time. Once 10 seconds are reached,
                    // one result-video request is sent with the table room id and the current
                    // room's mixId. vedioHasShow then blocks any further request.
                    vedioWaitTime += Time.deltaTime;
                    if (vedioWaitTime >= 10f)
                    {
                    if (!vedioHasShow)
                    {
                        Singleton<VideoMgr>.Instance.SendReqGameWinVideo(MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.roomId, MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId);
                    }
                        vedioHasShow = true;
                    }
                }
            
        }

        protected virtual void OnClickReportBtn(Button btn)
        {
            // The report manager's table type is set before the report window opens.
            Singleton<ReportMgr>.Instance.tableType = 2;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        protected void RefreshReportInfo()
        {
            // Handler for TABLE_REPORT_INFO_REFRESH: code 0 shows the success tip, code -1 shows
            // the message from the response, and any other code shows nothing.
            if(Singleton<ReportMgr>.Instance.tableOverReportInfo.code == 0)
            {
                GameCommon.ShowTips("投诉成功");

            }
            else if(Singleton<ReportMgr>.Instance.tableOverReportInfo.code == -1)
            {
                GameCommon.ShowTips(Singleton<ReportMgr>.Instance.tableOverReportInfo.msg);
            }
        }

        public void SniperStatusUpdate()
        {
            // When the streamer is no longer sniping, the match result is dropped; ShowJiesuanBtn
            // then keeps the sniper button hidden, and OnEnable no longer requests the streamer's
            // status.
            if (!Singleton<SniperAnchorMgr>.Instance.sniperStatusData.snipingFlag)
            {
                Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            }
        }
    }
}
