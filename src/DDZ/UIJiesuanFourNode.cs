/*
 * Builds and runs the end-of-game result screen for a table of up to four seats, reading the
 * result from UIJiesuanFourMgr's gameWinData. initView looks up and caches the child nodes and
 * wires the buttons. OnEnable then collects the non-null seat lists, resets the view with
 * ClearView, fills each player row in SetPlayersInfo, and starts the DoJieSuan coroutine, which
 * plays the win or defeat animation and then the title steps on jiesuanUserData. Events registered
 * in OnAddListener reveal the buttons, apply win-streak results and load a highlight video popup.
 * Update hides the screen while it is held down and, outside GanDengYan rooms, requests the video
 * once after ten seconds. Subclasses fill in the empty virtual hooks, and jiesuanUserData must be
 * set before OnEnable runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace DDZ
{
    /// <summary>
    /// Abstract base: the button handlers, AddUserTitle, GaFinishGame, PaySuccessForKeepWinStreak
    /// and ShowSelfSpecialInfo do nothing here, so a subclass must override them to give them any
    /// behaviour.
    /// </summary>
    public abstract class UIJiesuanFourNode : UIBaseView
    {
        /// <summary>
        /// InitVideoPrefab loads this prefab asynchronously and instantiates it under videoBox when
        /// a VideoGameWin event arrives with a usable video URL.
        /// </summary>
        private const string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoGameWinPlayPop.prefab";

        /// <summary>
        /// Copy of the manager's gameWinData taken in OnEnable; SetPlayersInfo reads seats,
        /// identity, multipliers and limits from it, while some other methods read gameWinData from
        /// the manager directly.
        /// </summary>
        protected TableCallGameWin gameWin;
        private Transform bgRoot;
        protected Transform contentRoot;
        protected GameObject jiesuanShowGO;
        protected GameObject combineShowGO;
        protected GameObject victoryGObj;
        protected GameObject failGObj;
        protected GameObject titleInfo; //战报头部
        protected Animator _animator;
        protected Transform playerInfosParent;
        /// <summary>
        /// Row i of this list displays listSeat[i]; initView fills it from children named
        /// PlayInfo1, PlayInfo2 and so on, so the list index is one less than the number in the
        /// node name.
        /// </summary>
        protected List<Transform> playerInfos;
        protected GameObject xiangqingWindow;
        protected GameObject xiangqingMask;
        protected Text desc;
        protected GameObject jiesuanUserGO;
        protected RawImage userPic;
        protected GameObject _rewardKuang;
        protected URLRawImage _userPendant;
        protected Transform btnParent;
        protected Transform buttonReturnGobj;
        protected Transform buttonContinueGameGobj;
        protected GameObject buttonShowCardPrioritGobj;
        protected Transform _btnMingPaiStart;
        /// <summary>
        /// Tip bubble objects that were given text during this round of SetPlayersInfo; ClearView
        /// empties it, creating it first if it is null, and SetPlayersInfo replaces it with a new
        /// list.
        /// </summary>
        protected List<GameObject> bubbleList;
        protected const string MULTI_DETAILS_PREFAB = "UI/Prefabs/Common/MultiDetails.prefab";
        protected const string SCOREBOARD_DETAILS_PREFAB = "UI/Prefabs/Common/ScoreboardDetails.prefab";

        protected Transform _scoreboardDetailsParent;
        /// <summary>
        /// Set to true only by ReSetPosWithScoreboard, when the result carries
        /// scoreRankingScoreUpDetail; when true, row 0 shows a scoreboard total instead of the
        /// private-money badge.
        /// </summary>
        protected bool showScoreboard;

        /// <summary>
        /// Tint applied to the local player's scoreboard button and scoreboard text in
        /// SetPlayersInfo.
        /// </summary>
        protected Color32 colorPlayer;
        protected Color32 colorOtherPlayer;

        protected bool isMush;

        /// <summary>
        /// Component on the BulletFestival node; GetOrAddComponent reuses an existing one rather
        /// than adding a second.
        /// </summary>
        protected JiesuanBFShow jsBFShow;
        /// <summary>
        /// Chip change of the local player's seat, recorded in SetPlayersInfo and available to
        /// subclasses along with isPochanSelf.
        /// </summary>
        protected long deltaCoinSelf;
        /// <summary>
        /// True when the local seat's second listSeat entry converts to zero; set in
        /// SetPlayersInfo.
        /// </summary>
        protected bool isPochanSelf;

        protected GameObject _taskBtnObj;


        /// <summary>
        /// The pointer must be held longer than this many unscaled seconds before Update hides the
        /// screen.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        /// <summary>
        /// True between pointer down and pointer up on the long_press node.
        /// </summary>
        private bool isLongPress;
        /// <summary>
        /// Seconds held so far; Update stops adding to it once the screen is hidden, so a value
        /// above the threshold means the screen is hidden.
        /// </summary>
        private float curLongPressTime;
        /// <summary>
        /// Stops Update from running the hide step again on every frame while the press continues.
        /// </summary>
        private bool isHideContentRoot;
        protected Transform _sharkBtnPos;
        /// <summary>
        /// Dereferenced in OnEnable, KeepWinStreakSuccess and ReturnLostMedalsProtectTitle but not
        /// assigned in this class, so it must be non-null before any of them runs.
        /// </summary>
        protected JiesuanUserFourTitle jiesuanUserData;

        protected Transform _btnReport;

        /// <summary>
        /// Order matters here: SetData must run before anything reads gameWinData, and
        /// playerInfosParent must be found before ReSetPosWithScoreboard looks for the scoreboard
        /// node beneath it.
        /// </summary>
        public override void initView()
        {
            // Fills the manager's data first, because ReSetPosWithScoreboard and the report button
            // further down read gameWinData.
            MonoSingleton<UIJiesuanFourMgr>.Instance.SetData();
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
            // One entry per child of playInfos, found by name; if a child named PlayInfo{n} is
            // absent, Find returns null and a null entry is added.
            for (int i = 0; i < playerInfosParent.childCount; i++)
            {
                playerInfos.Add(playerInfosParent.Find(string.Format("PlayInfo{0}", i + 1)));
            }

            buttonReturnGobj = contentRoot.Find("return");
            GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn);
            // Offsets the return button 38 units to the right of its prefab position.
            buttonReturnGobj.localPosition += new Vector3(38, 0, 0);
            xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
            desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
            xiangqingMask = contentRoot.Find("xiangqing_mask").gameObject;

            //按钮；
            contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Closing the detail panel also hides its mask.
                xiangqingWindow.SetActive(false);
                xiangqingMask.SetActive(false);
            });
            jiesuanUserGO = combineShowGO.transform.Find("User").gameObject;
            userPic = jiesuanUserGO.transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            _rewardKuang = jiesuanUserGO.transform.Find("userAvatar/reward_kuang").gameObject;
            _userPendant = jiesuanUserGO.transform.Find("userAvatar/guajian").GetComponent<URLRawImage>();

            // Subclass hook, called after the avatar nodes are cached and before the bottom
            // buttons are wired.
            AddUserTitle(contentRoot);

            btnParent = contentRoot.Find("BtnsParent");
            buttonContinueGameGobj = btnParent.Find("btn_jiesuan_continueGame");
            GameCommon.RegisterButtonClickEvent(buttonContinueGameGobj, OnClickBtnContinue, true, true);
            buttonShowCardPrioritGobj = btnParent.Find("btn_jiesuan_showCardPriority").gameObject;
            // This button only plays a click sound and shows a tip; it has no other action.
            buttonShowCardPrioritGobj.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null); GameCommon.ShowTips("功能暂未开放");
            });
            _btnMingPaiStart = btnParent.Find("BtnMingPaiStart");
            GameCommon.RegisterButtonClickEvent(_btnMingPaiStart, OnClickBtnMingPaiStart, true, true);
            // Needs both gameWinData and playerInfosParent, which is why it runs after they are
            // set up.
            ReSetPosWithScoreboard();
            jsBFShow = transform.Find("ContentRoot/jiesuanShow/BulletFestival").gameObject.GetOrAddComponent<JiesuanBFShow>();
            
            _taskBtnObj = contentRoot.Find("BtnTask").gameObject;
            // Requests task information; RefreshTaskBtn is registered for TaskInfoChange in
            // OnAddListener.
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            
            //长按隐藏界面；
            Component longPressC = transform.Find("ContentRoot/long_press");
            // Pointer down and up on the long_press node drive the hold-to-hide timer that Update
            // advances.
            EventTriggerListener.GetListener(longPressC.gameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(longPressC.gameObject).onPointerUp += OnPointerUp_Handler;

            _sharkBtnPos = transform.Find("ContentRoot/sharkBtnPos");

            _btnReport = transform.Find("ContentRoot/jiesuanShow/ReportBtn");
            GameCommon.RegisterButtonClickEvent(_btnReport, OnClickReportBtn, true, true);
            TableCallGameWin gameWinData = MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;
            // gameWinData must be non-null here; the report button is shown only when
            // showReportIcon is set.
            _btnReport.gameObject.SetActive(gameWinData.showReportIcon);
            
            videoBox = transform.Find("ContentRoot/videoBox");
        }

        /// <summary>
        /// Starts as true and is updated only when SetPlayersInfo reaches the local player's seat;
        /// if no seat matches mySeatId, the previous value remains.
        /// </summary>
        protected bool selfWin = true;

        /// <summary>
        /// Each inner list is one seat: element 0 is the chip change (null is read as 0) and
        /// element 1 is the value that is checked against zero for the pochan state. OnEnable
        /// rebuilds the list.
        /// </summary>
        protected List<List<object>> listSeat = new List<List<object>>();

        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener; add or remove them in
        /// pairs so no handler stays attached after the view is removed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventEnum.RaceWinKeepSuccess, KeepWinStreakSuccess);
            EventCenter.Instance.Register(EventEnum.RaceWinKeepPaySuccess, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Register(EventEnum.ReturnLostMedalsProtectTitleSuccess, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Register(EventEnum.JiesuanOpen, ShowJiesuanBtn);
            EventCenter.Instance.Register(EventEnum.TaskInfoChange, RefreshTaskBtn);
            EventCenter.Instance.Register(EventEnum.VideoGameWin, ShowVideoGameWin);

        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventEnum.RaceWinKeepSuccess, KeepWinStreakSuccess);
            EventCenter.Instance.Unregister(EventEnum.RaceWinKeepPaySuccess, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Unregister(EventEnum.ReturnLostMedalsProtectTitleSuccess, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Unregister(EventEnum.JiesuanOpen, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(EventEnum.TaskInfoChange, RefreshTaskBtn);
            EventCenter.Instance.Unregister(EventEnum.VideoGameWin, ShowVideoGameWin);
        }

        /// <summary>
        /// Loads the popup only when both the video info and its URL are present; each event that
        /// passes the check instantiates another popup.
        /// </summary>
        private void ShowVideoGameWin()
        {
            if (Singleton<VideoMgr>.Instance.videoGameWinInfo.video != null && Singleton<VideoMgr>.Instance.videoGameWinInfo.video.videoUrl != null)
            {
                StartCoroutine(InitVideoPrefab());
            }
        }
        
        /// <summary>
        /// When the asset arrives, it is instantiated under videoBox at the fixed local offset
        /// (-480, 20, 0), and initView is called on its UIVideoGameWinPlayPop component;
        /// vedioPlayPrefab keeps the loaded asset.
        /// </summary>
        private IEnumerator InitVideoPrefab()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PLAY_PREFAB, typeof(GameObject), delegate(UnityEngine.Object pref)
            {
                vedioPlayPrefab = pref as GameObject;
                GameObject vedioPlayPrefabGo=GameObject.Instantiate(vedioPlayPrefab, videoBox);
                vedioPlayPrefabGo.transform.localPosition=new Vector3(-480,20,0);
                vedioPlay = vedioPlayPrefabGo.GetComponent<UIVideoGameWinPlayPop>();
                vedioPlay.initView();
            });
        }
        
        /// <summary>
        /// Leaves showScoreboard untouched when there is no result or no score detail; otherwise
        /// turns it on and loads the details panel under the first row's scoreboard node.
        /// </summary>
        private void ReSetPosWithScoreboard()
        {
            if (MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData == null)
            {
                return;
            }

            if (MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData.scoreRankingScoreUpDetail == null)
            {
                return;
            }

            showScoreboard = true;

            // The panel is placed under PlayInfo1, which is row 0 of playerInfos.
            _scoreboardDetailsParent = playerInfosParent.Find("PlayInfo1/txt_scoreboard/btn_scoreboard_info/scoreboard_info");
            LoadScoreboardDetailsPrefab();
        }
        
        /// <summary>
        /// Switches the screen to the victory state and lets jiesuanUserData show the kept win
        /// streak.
        /// </summary>
        protected virtual void KeepWinStreakSuccess()
        {
            SetKeepSuccessUi();
        }

        private void SetKeepSuccessUi()
        {
            victoryGObj.SetActive(true);
            failGObj.SetActive(false);
            jiesuanUserData.KeepWinStreakShow();
        }

        protected virtual void OnClickBtnReturn(Button btn)
        {
        }

        protected virtual void OnClickBtnContinue(Button btn)
        {
        }

        protected virtual void PaySuccessForKeepWinStreak()
        {
        }

        protected virtual void OnClickBtnMingPaiStart(Button btn)
        {
        }

        /// <summary>
        /// Runs on the JiesuanOpen event: it checks for a shutdown notice, reveals the return and
        /// continue buttons, hides the priority button, loads the shark button and shows the task
        /// button.
        /// </summary>
        protected void ShowJiesuanBtn()
        {
            MonoSingleton<ShutDownMgr>.Instance.CheckAndShowShutDownView();
            buttonReturnGobj.gameObject.SetActive(true);
            ShowBtnWithScale(buttonContinueGameGobj);
            buttonShowCardPrioritGobj.SetActive(false);
            ShowSharkChargeIcon();
            ShowBtnTask();
        }

        /// <summary>
        /// DOKill stops any running tween on this transform, so a repeat call restarts cleanly from
        /// scale 0.1. The button then grows to 1.2 in 0.33 s and settles back to 1.0 over 0.12 s
        /// after a 0.05 s delay, about 0.5 s in total. Only after that is its Animator enabled;
        /// OnEnable disables it.
        /// </summary>
        private void ShowBtnWithScale(Transform btn)
        {
            btn.gameObject.SetActive(true);
            btn.DOKill();
            btn.localScale = Vector3.one * 0.1f;
            btn.DOScale(1.2f, 0.33f).onComplete += delegate
            {
                btn.DOScale(1f, 0.12f).SetDelay(0.05f).onComplete += delegate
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
        /// The order matters: seats are collected, animators disabled and the view cleared before
        /// UpdateUIJiesuanView fills it. The title setup, GaFinishGame and the clearing of
        /// smallTarget come after it.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameWin = MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;
            listSeat.Clear();
            // Seats are appended in order and null ones are skipped, so when seat2 is null, seat3
            // goes to row index 1 and SetPlayersInfo treats it as one-based seat 2.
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
            // The animators stay off until ShowBtnWithScale finishes its pop-in tween on each
            // button.
            buttonShowCardPrioritGobj.GetComponent<Animator>().enabled = false;
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            jiesuanUserData.TitleStatusClear();
            UpdateUIJiesuanView();
            jiesuanUserData.SetMyTitleInfo();
            jiesuanUserData.SetProtectLianSheng();
            GaFinishGame();
            // Clears smallTarget on the shared manager data once this screen has been built from
            // it.
            MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData.smallTarget = null;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        
        protected virtual void AddUserTitle(Transform parent)
        {
        }
        
        protected virtual void GaFinishGame()
        {
        }

        /// <summary>
        /// Resets the visible state before a new result is drawn. The shark button is only hidden
        /// here, and only if it has already been created.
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
            if (bubbleList != null)
            {
                bubbleList.Clear();
            }
            else
            {
                bubbleList = new List<GameObject>();
            }

            if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// SetPlayersInfo must run before DoJieSuan, because it sets selfWin, which
        /// ShowJiesuanAnimationNew reads to choose the victory or defeat animation.
        /// </summary>
        public void UpdateUIJiesuanView()
        {
            SetPlayersInfo();
            ShowUserInfo();
            ShowSelfSpecialInfo();
            jiesuanUserData.JiesuanInitTitle();
            StartCoroutine(DoJieSuan());
        }

        /// <summary>
        /// Timeline: the result animation starts at once, ShowPlayerInfoBubble runs after 0.5 s,
        /// and the title and medal steps follow 0.1 s later; XunZhangeChange runs as its own
        /// coroutine, so this one ends right away.
        /// </summary>
        private IEnumerator DoJieSuan()
        {
            ShowJiesuanAnimationNew();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            ShowPlayerInfoBubble();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            jiesuanUserData.BeforeXunZhangShow();
            StartCoroutine(jiesuanUserData.XunZhangeChange());
        }

        /// <summary>
        /// Writes an empty string back to the shared UserData when purl is null, before it is
        /// assigned as the avatar URL.
        /// </summary>
        protected void ShowUserInfo()
        {
            if (UserData.Instance.purl == null)
            {
                UserData.Instance.purl = "";
            }

            userPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            userPic.GetComponent<URLRawImage>().ImgUrl = UserData.Instance.purl;
            DecorationRewardData frameData;
            // DecorationMgr fills frameData, which is then passed on to load the avatar frame into
            // _rewardKuang.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out frameData);
            LoadItemPicFromLocalOrWebForJiesuan(_rewardKuang, frameData);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_userPendant);
        }

        /// <summary>
        /// Fills one row per entry in listSeat: chip change, landlord tag, refund, colours, and
        /// either the local scoreboard button or the other players' head, frame and pendant, then
        /// the multiplier and the tip badges. The later badge checks run in order, and each one
        /// hides what the earlier ones showed.
        /// </summary>
        protected virtual void SetPlayersInfo()
        {
            bubbleList = new List<GameObject>();
            List<object> seatInfo;
            Text txt_name;
            Text txt_point;
            Text txt_chip;
            Text txt_multiple;
            Text txt_point_under;
            Text txt_multiple_under;
            Text txt_refund;
            GameObject img_victory;
            GameObject img_fail;
            GameObject imgLandlord;
            URLRawImage head = null;
            URLRawImage reward_pic = null;
            URLRawImage img_guajian = null;
            Image localReward_pic = null;
            // The bound is listSeat.Count, so playerInfos must have at least as many rows as there
            // are non-null seats.
            for (int i = 0; i < listSeat.Count; i++)
            {
                txt_name = playerInfos[i].Find("txt_name").GetComponent<Text>();
                txt_point = playerInfos[i].Find("txt_point").GetComponent<Text>();
                txt_chip = playerInfos[i].Find("txt_chip").GetComponent<Text>();
                txt_multiple = playerInfos[i].Find("txt_multiple").GetComponent<Text>();
                imgLandlord = playerInfos[i].Find("landLord").gameObject;
                img_victory = playerInfos[i].Find("imgBG_victory").gameObject;
                img_fail = playerInfos[i].Find("imgBG_fail").gameObject;
                txt_point_under = playerInfos[i].Find("txt_point_under").GetComponent<Text>();
                txt_multiple_under = playerInfos[i].Find("txt_multiple_under").GetComponent<Text>();
                txt_refund = playerInfos[i].Find("refund/Text").GetComponent<Text>();

                // Head, frame and pendant nodes are looked up only for rows after the first; for
                // row 0 these variables stay null.
                if (i != 0)
                {
                    head = playerInfos[i].Find("head").GetComponent<URLRawImage>();
                    reward_pic = playerInfos[i].Find("reward_kuang/pic").GetComponent<URLRawImage>();
                    localReward_pic = playerInfos[i].Find("reward_kuang/local_reward_pic").GetComponent<Image>();
                    img_guajian = playerInfos[i].Find("guajian").GetComponent<URLRawImage>();
                }

                // seatIdIn1 is one-based and is compared with mySeatId and used as the key for
                // tableseatDict; seatId is zero-based and indexes listSeat, identity, limitInfo
                // and refundCardInfo.
                int seatIdIn1 = i + 1;
                int seatId = i;
                long deltaChipCount = 0;
                if (listSeat[seatId][0] != null)
                {
                    deltaChipCount = Convert.ToInt64(listSeat[seatId][0]);
                }

                // Only a positive change gets a "+" prefix; zero and negative values are shown as
                // the formatter returns them.
                if (deltaChipCount > 0)
                {
                    txt_chip.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                }
                else
                {
                    txt_chip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                }

                MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDiZhuTag(imgLandlord, gameWin.identity[seatId]);

                // When refund is true, the local player's refund panel slides in after a delay
                // through DoRefundAni, while other rows show theirs immediately.
                bool refund = SetRefund(txt_refund, seatId, deltaChipCount);
                if (refund)
                {
                    Transform ref_ = playerInfos[i].Find("refund");
                    if (seatIdIn1 == MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId)
                    {
                        StartCoroutine(DoRefundAni(ref_));
                    }
                    else
                    {
                        ref_.gameObject.SetActive(true);
                    }
                }
                  

                if (seatIdIn1 == MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId)
                {
                    // Zero counts as not winning, since only a strictly positive change sets
                    // selfWin.
                    selfWin = deltaChipCount > 0;
                }

                // Every row shows the same table value, roommulti from the table config.
                txt_point.text = MonoSingleton<UIJiesuanFourMgr>.Instance.tableInfo.config.roommulti.ToString();
                txt_name.text = GameCommon.ConvertLongStr2Short(MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict[seatIdIn1].name, 3);
                // Row 0 is coloured from selfWin, not from its own deltaChipCount, and its chip
                // text keeps its colour; on a loss its font is swapped asynchronously instead.
                if (i == 0)
                {
                    Text temp = txt_chip;
                    Color32 color;
                    if (!selfWin)
                    {
                        color = new Color32(73, 80, 108, 255);
                        // temp is captured and checked in the callback, because the font can
                        // arrive after the Text has been destroyed.
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Fonts/settlement_fail_w/settlement_fail_w.fontsettings", typeof(Font), delegate(UnityEngine.Object res)
                        {
                            if (res == null || temp == null)
                            {
                                return;
                            }

                            temp.font = (Font)res;
                        }, true);
                    }
                    else
                    {
                        color = new Color32(146, 74, 36, 255);
                    }

                    txt_name.color = color;
                    txt_point_under.color = color;
                    txt_point.color = color;
                    txt_multiple_under.color = color;
                    txt_multiple.color = color;
                }
                else
                {
                    // A change of zero gets the same colour as a gain; only a negative change uses
                    // the second colour.
                    Color32 color = deltaChipCount >= 0 ? new Color32(172, 77, 20, 255) : new Color32(73, 80, 108, 255);
                    txt_name.color = color;
                    txt_point.color = color;
                    txt_chip.color = color;
                    txt_multiple.color = color;
                    txt_point_under.color = color;
                    txt_multiple_under.color = color;
                }

                // Listeners are removed before the toggle handler is added, so showing the screen
                // again does not stack click handlers on the scoreboard button.
                if (seatIdIn1 == MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId)
                {
                    deltaCoinSelf = deltaChipCount;
                    GameObject tipsGO3 = playerInfos[i].transform.Find("txt_scoreboard/btn_scoreboard_info").gameObject;
                    tipsGO3.SetActive(showScoreboard);
                    if (showScoreboard)
                    {
                        GameObject scoreboardInfo = tipsGO3.transform.Find("scoreboard_info").gameObject;
                        tipsGO3.GetComponent<Image>().color = colorPlayer;
                        tipsGO3.SetActive(true);

                        scoreboardInfo.SetActive(false);
                        tipsGO3.GetComponent<Button>().onClick.RemoveAllListeners();
                        tipsGO3.GetComponent<Button>().onClick.AddListener(delegate
                        {
                            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                            scoreboardInfo.SetActive(!scoreboardInfo.activeSelf);
                        });
                    }
                }
                else
                {
                    // head is null for row 0, so if row 0 is not the local seat, no avatar or
                    // frame is set for it.
                    if (head != null)
                    {
                        head.ImgUrl = MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict[seatIdIn1].purl;
                        SetFrame(reward_pic, localReward_pic, seatIdIn1);
                    }

                    // A change of zero shows neither the victory nor the fail background.
                    img_victory.SetActive(deltaChipCount > 0);
                    img_fail.SetActive(deltaChipCount < 0);
                    SetGuajian(img_guajian, seatIdIn1);
                }

                // GanDengYan rooms show each seat's own seatmulti entry; in other rooms both the
                // landlord and the other seats show publicmulti.
                if (MonoSingleton<RoomMgr>.Instance.isGanDengYanRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    txt_multiple.text = GameCommon.ConvertLongNum2DisplayStrNew(gameWin.seatmulti[seatIdIn1 - 1]);
                }
                else if (seatIdIn1 == MonoSingleton<UIJiesuanFourMgr>.Instance.dizhuSeatId)
                {
                    txt_multiple.text = GameCommon.ConvertLongNum2DisplayStrNew(gameWin.publicmulti);
                }
                else
                {
                    txt_multiple.text = GameCommon.ConvertLongNum2DisplayStrNew(gameWin.publicmulti);
                }


                //小广播
                if (!MonoSingleton<RoomMgr>.Instance.isGanDengYanRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    // The tip bubble and all badge buttons are children of the chip text. Every
                    // badge toggles the same bubble through QipaoBtnFunc, and each listener is
                    // reset before it is added.
                    GameObject txtSifangBG = txt_chip.gameObject;
                    GameObject tipsGO = txtSifangBG.transform.Find("tips").gameObject;

                    GameObject txt_tips = tipsGO.transform.Find("txt_tips").gameObject;
                    tipsGO.SetActive(false);

                    tipsGO.GetComponent<Button>().onClick.RemoveAllListeners();
                    tipsGO.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                        QipaoBtnFunc(tipsGO);
                    });

                    GameObject imgSibangBg = txtSifangBG.transform.Find("img_sifang_bg").gameObject;
                    GameObject imgSibang = txtSifangBG.transform.Find("img_sifang1").gameObject;
                    GameObject txtSibang = txtSifangBG.transform.Find("txt_sifang_num").gameObject;


                    GameObject btnPC = txtSifangBG.transform.Find("btn_pochan").gameObject;
                    GameObject btnXiangqing = txtSifangBG.transform.Find("btn_xiangqing").gameObject;
                    GameObject btnFengding = txtSifangBG.transform.Find("btn_fengding").gameObject;
                    GameObject btnBaopei = txtSifangBG.transform.Find("btn_baopei").gameObject;
                    GameObject btnFanbei = txtSifangBG.transform.Find("btn_fanbei").gameObject;

                    imgSibangBg.GetComponent<Button>().onClick.RemoveAllListeners();
                    imgSibangBg.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                        QipaoBtnFunc(tipsGO);
                    });

                    imgSibang.GetComponent<Button>().onClick.RemoveAllListeners();
                    imgSibang.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                        QipaoBtnFunc(tipsGO);
                    });

                    btnPC.GetComponent<Button>().onClick.RemoveAllListeners();
                    btnPC.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                        QipaoBtnFunc(tipsGO);
                    });

                    btnFengding.GetComponent<Button>().onClick.RemoveAllListeners();
                    btnFengding.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                        QipaoBtnFunc(tipsGO);
                    });
                    btnBaopei.GetComponent<Button>().onClick.RemoveAllListeners();
                    btnBaopei.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                        QipaoBtnFunc(tipsGO);
                    });
                    btnFanbei.GetComponent<Button>().onClick.RemoveAllListeners();
                    btnFanbei.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                        QipaoBtnFunc(tipsGO);
                    });

                    // The private-money badge applies only to row 0 and only when that seat has no
                    // refund.
                    if (i == 0 && !refund)
                    {
                        //私房钱
                        if (!showScoreboard)
                        {
                            // With a room fee and the getReward flag set, the badge shows
                            // mendRoomFee + deltaChipCount; for example, 200 and 1000 give "+"
                            // followed by the formatted 1200. The flag is then cleared, so the
                            // combined amount is shown once. Without the flag, only the fee is
                            // shown and the bubble gets text.
                            if (gameWin.mendRoomFee > 0)
                            {
                                imgSibangBg.SetActive(true);
                                imgSibang.SetActive(true);
                                txtSibang.SetActive(true);
                                imgSibangBg.GetComponent<Button>().enabled = true;
                                imgSibang.GetComponent<Button>().enabled = true;
                                
                             

                                if (Singleton<SpecialJiesuanMgr>.Instance.getReward)
                                {
                                    txtSibang.GetComponent<Text>().text =
                                        "+" + GameCommon.ConvertLongNum2DisplayStrNew(
                                            gameWin.mendRoomFee +
                                            deltaChipCount);
                                    // The badge background is made 25 units wider than the
                                    // preferred width of its text, and its height is kept.
                                    imgSibangBg.GetComponent<RectTransform>().sizeDelta
                                        = new Vector2(txtSibang.GetComponent<Text>().preferredWidth + 25, imgSibangBg.GetComponent<RectTransform>().sizeDelta.y);
                                    Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                                }
                                else
                                {
                                    txtSibang.GetComponent<Text>().text =
                                        "+" + GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee);
                                    imgSibangBg.GetComponent<RectTransform>().sizeDelta
                                        = new Vector2(txtSibang.GetComponent<Text>().preferredWidth + 25, imgSibangBg.GetComponent<RectTransform>().sizeDelta.y);
                                    
                                    Text txt_bubble_tips = txt_tips.GetComponent<Text>();
                                    txt_bubble_tips.text = "哇，发现地主哥一笔私房钱";
                                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, txt_bubble_tips.preferredHeight + 20);
                                    bubbleList.Add(tipsGO);
                                }
                            }
                            else
                            {
                                // With no room fee, the badge appears only when getReward is set,
                                // and then it shows the chip change alone.
                                if (Singleton<SpecialJiesuanMgr>.Instance.getReward)
                                {
                                    txtSibang.GetComponent<Text>().text =
                                        "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                                    imgSibangBg.GetComponent<RectTransform>().sizeDelta
                                        = new Vector2(txtSibang.GetComponent<Text>().preferredWidth + 25, imgSibangBg.GetComponent<RectTransform>().sizeDelta.y);
                                    Singleton<SpecialJiesuanMgr>.Instance.getReward = false;
                                }
                                else
                                {
                                    imgSibangBg.SetActive(false);
                                    imgSibang.SetActive(false);
                                    txtSibang.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            // In scoreboard mode the badge is hidden, and the row shows "+"
                            // followed by scoreUpTotal.
                            imgSibangBg.SetActive(false);
                            imgSibang.SetActive(false);
                            txtSibang.SetActive(false);
                            ScoreRankingScoreUpDetail sd = MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData.scoreRankingScoreUpDetail;
                            Text txt_scoreboard = playerInfos[i].transform.Find("txt_scoreboard").GetComponent<Text>();
                            txt_scoreboard.text = "+" + sd.scoreUpTotal.ToString();
                            txt_scoreboard.color = colorPlayer;
                        }

                        //详情;
                        btnXiangqing.SetActive(false);
                        // A level-up prompt hides every badge and then shows either fanbei or
                        // baopei, chosen by the manager's selfIsWin rather than this class's
                        // selfWin field.
                        if (gameWin.roomLevelUpPromptReward)
                        {
                            imgSibangBg.SetActive(false);
                            imgSibang.SetActive(false);
                            txtSibang.SetActive(false);
                            btnFengding.SetActive(false);
                            btnPC.SetActive(false);
                            btnBaopei.SetActive(false);
                            btnFanbei.SetActive(false);
                            
                            if(MonoSingleton<UIJiesuanFourMgr>.Instance.selfIsWin){
                                btnFanbei.SetActive(true);
                                Text txt_bubble_tips = txt_tips.GetComponent<Text>();
                                txt_bubble_tips.text = "主动升场，赢了翻倍";
                                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, txt_bubble_tips.preferredHeight + 20);
                                bubbleList.Add(tipsGO);
                            }else{
                                btnBaopei.SetActive(true);
                                Text txt_bubble_tips = txt_tips.GetComponent<Text>();
                                txt_bubble_tips.text = "主动升场，输了包赔";
                                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, txt_bubble_tips.preferredHeight + 20);
                                bubbleList.Add(tipsGO);
                            }
                        }
                    }

                    // limitInfo[seatId] holds a type and a value. The cap badge appears only when
                    // the type is non-zero, the chip change equals the value exactly and there is
                    // no refund; because the test is exact equality, a loss matches only when
                    // limit_value carries the same sign.
                    long limit_type = gameWin.limitInfo[seatId][0];
                    long limit_value = gameWin.limitInfo[seatId][1];
                    if (limit_type != 0 && deltaChipCount == limit_value && !refund)
                    {
                        imgSibangBg.SetActive(false);
                        imgSibang.SetActive(false);
                        txtSibang.SetActive(false);
                        btnBaopei.SetActive(false);
                        btnFanbei.SetActive(false);
                        btnFengding.SetActive(true);
                        Text txt_bubble_tips = txt_tips.GetComponent<Text>();

                        // Types 2 and -2 produce the same room-limit text; type 1 names the amount
                        // the player held; any other non-zero type gets a generic capped message.
                        if (limit_type == 1)
                        {
                            if (deltaChipCount > 0)
                            {
                                txt_bubble_tips.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(limit_value) +
                                                       "金币，最多也只能赢" +
                                                       GameCommon.ConvertLongNum2DisplayStrNew(limit_value) + "金币!";
                            }
                            else
                            {
                                txt_bubble_tips.text = "有" + GameCommon.ConvertLongNum2DisplayStrNew(limit_value) +
                                                       "金币，最多也只能输" +
                                                       GameCommon.ConvertLongNum2DisplayStrNew(limit_value) + "金币!";
                            }
                        }
                        else if (limit_type == 2)
                        {
                            if (deltaChipCount > 0)
                            {
                                txt_bubble_tips.text = "该房间最多只能赢" +
                                                       GameCommon.ConvertLongNum2DisplayStrNew(limit_value) + "金币!";
                            }
                            else
                            {
                                txt_bubble_tips.text = "该房间最多只能输" +
                                                       GameCommon.ConvertLongNum2DisplayStrNew(limit_value) + "金币!";
                            }
                        }
                        else if (limit_type == -2)
                        {
                            if (deltaChipCount > 0)
                            {
                                txt_bubble_tips.text = "该房间最多只能赢" +
                                                       GameCommon.ConvertLongNum2DisplayStrNew(limit_value) + "金币!";
                            }
                            else
                            {
                                txt_bubble_tips.text = "该房间最多只能输" +
                                                       GameCommon.ConvertLongNum2DisplayStrNew(limit_value) + "金币!";
                            }
                        }
                        else
                        {
                            txt_bubble_tips.text = "输赢金币封顶!";
                        }

                        // The bubble keeps its width and takes the text's preferred height plus
                        // 20.
                        tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, txt_bubble_tips.preferredHeight + 20);
                        bubbleList.Add(tipsGO);
                    }
                    else
                    {
                        btnFengding.SetActive(false);
                    }

                    // Convert.ToInt64 returns 0 for null, so a null second entry also counts as
                    // pochan.
                    bool isPochan = Convert.ToInt64(listSeat[seatId][1]) == 0;
                    if (seatIdIn1 == MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId)
                    {
                        isPochanSelf = isPochan;
                    }

                    // This check runs last, so the pochan badge replaces both the cap and the
                    // private-money badges. The same tipsGO can then be appended to bubbleList a
                    // second time for this row.
                    if (isPochan && !refund)
                    {
                        //私房钱
                        imgSibangBg.SetActive(false);
                        imgSibang.SetActive(false);
                        txtSibang.SetActive(false);
                        btnFengding.SetActive(false);
                        btnBaopei.SetActive(false);
                        btnFanbei.SetActive(false);
                        btnPC.SetActive(true);
                        Text txt_bubble_tips = txt_tips.GetComponent<Text>();
                        txt_bubble_tips.text = "金币都输光了哦!";
                        tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, txt_bubble_tips.preferredHeight + 20);
                        bubbleList.Add(tipsGO);
                    }
                    else
                    {
                        btnPC.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Both lookups pass a one-based seat id through to UIJiesuanFourMgr.
        /// </summary>
        private WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetWoreItemData(seatId);
        }

        private WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetGuajianItemData(seatId);
        }

        /// <summary>
        /// Returns without changing anything when the seat has no worn item. Otherwise, after
        /// clearing earlier effects, it tries four sources in order: a config prefabPath played as
        /// an effect over a transparent image, a config imagePath, a local picture path from
        /// PlayerConfigDataMgr, and finally the web picture URL.
        /// </summary>
        protected void SetFrame(URLRawImage urlImg, Image localImg, int seatId)
        {
            WoreItemData woreItemData = GetWoreItemData(seatId);
            if (woreItemData == null)
            {
                return;
            }

            Transform parent = localImg.transform;
            // 清除掉
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);
            string head = $"item:{woreItemData.kindId}";

            string prefabName;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabName, head, "prefabPath"))
            {
                localImg.gameObject.SetActiveEx(true);
                urlImg.gameObject.SetActiveEx(false);
                localImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0f);
                // The effect uses the sorting order of the Canvas on the enclosing UICanvasLayer,
                // so that parent must exist.
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder, parent,
                    Convert.ToInt32(woreItemData.kindId), prefabName);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string localPath, head, "imagePath"))
            {
                GameCommon.LoadImage(localImg.GetComponent<Image>(), localPath, ImageSizeType.NativeSize);
                localImg.gameObject.SetActiveEx(true);
                urlImg.gameObject.SetActiveEx(false);
            }
            else if (MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(woreItemData.kindId.ToString(), 1) !=
                     "")
            {
                GameCommon.LoadImage(localImg.GetComponent<Image>(), MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(woreItemData.kindId.ToString(), 1), ImageSizeType.NativeSize);
                localImg.gameObject.SetActiveEx(true);
                urlImg.gameObject.SetActiveEx(false);
            }
            else
            {
                if (urlImg != null && localImg != null)
                {
                    localImg.gameObject.SetActiveEx(false);
                    urlImg.gameObject.SetActiveEx(true);
                    urlImg.ClearImgUrl();
                    urlImg.ImgUrl = woreItemData.webPic;
                    urlImg.imgSizeType = ImageSizeType.NativeSize;
                }
            }
        }

        /// <summary>
        /// The colour is reset to white on every call so that a transparent state from an earlier
        /// call is undone. Missing data or an empty URL makes the image transparent without
        /// changing whether it is active.
        /// </summary>
        protected void SetGuajian(URLRawImage guajianImg, int seatId)
        {
            WoreItemData woreGuajianItemData = GetGuajianItemData(seatId);
            guajianImg.GetComponent<Graphic>().color = Color.white;
            if (woreGuajianItemData == null || string.IsNullOrEmpty(woreGuajianItemData.webPic))
            {
                guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0f);
                return;
            }

            guajianImg.gameObject.SetActive(true);
            guajianImg.ImgUrl = woreGuajianItemData.webPic;
        }

        /// <summary>
        /// Keeps the original text of each refund label as its format template. The label's text is
        /// overwritten with the result, so without this cache a second call would format text that
        /// has already been filled in.
        /// </summary>
        private readonly Dictionary<Text, string> _refundFormats = new Dictionary<Text, string>();

        /// <summary>
        /// Returns false when refundCardInfo is null or too short for seatId. Otherwise it returns
        /// that seat's flag and, when the flag is set, writes the amount into the label with any
        /// minus sign removed, so a loss of 3000 is shown as the formatted 3000.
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
                    if (!_refundFormats.TryGetValue(refundText, out refundFormat))
                    {
                        refundFormat = refundText.text;
                        _refundFormats[refundText] = refundFormat;
                    }
                    refundText.text =
                        string.Format(refundFormat,
                            GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount).Replace("-", ""));
                }
            }

            return refund;
        }
        
        /// <summary>
        /// Waits one second of scaled time, then places the panel 1000 units to the right,
        /// activates it and slides it back to its original position in 0.5 s with OutExpo easing.
        /// </summary>
        protected IEnumerator DoRefundAni(Transform refund)
        {
            yield return new WaitForSeconds(1f);
            Vector3 oriPos = refund.localPosition;
            refund.localPosition += new Vector3(1000, 0, 0);
            refund.gameObject.SetActive(true);
            refund.DOLocalMove(oriPos, 0.5f).SetEase(Ease.OutExpo);
        }

        /// <summary>
        /// Both branches rely on the Animator on ContentRoot having the named states. A loss also
        /// turns on combineShow, the user block and the button parent.
        /// </summary>
        void ShowJiesuanAnimationNew()
        {
            _animator.enabled = true;
            if (selfWin)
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

        void ShowPlayerInfoBubble()
        {
        }

        /// <summary>
        /// Kills running tweens on the bubble before toggling whether it is active.
        /// </summary>
        void QipaoBtnFunc(GameObject tipsGO)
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

        /// <summary>
        /// Calls SetActive only when the state actually changes.
        /// </summary>
        void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
                obj.SetActive(active);
        }

        /// <summary>
        /// Pops the detail window in from zero, up to 1.2 in 0.33 s and then back to 1.0 in 0.12 s
        /// after a 0.05 s delay; the mask stays hidden.
        /// </summary>
        void ShowXiangqingWindow()
        {
            xiangqingWindow.SetActive(true);
            xiangqingMask.SetActive(false);
            xiangqingWindow.transform.localScale = Vector3.zero;
            xiangqingWindow.transform.DOScale(1.2f, 0.33f).onComplete += delegate
            {
                xiangqingWindow.transform.DOScale(1.0f, 0.12f).SetDelay(0.05f);
            };
        }


        /// <summary>
        /// The hold timer uses unscaledDeltaTime, so it still runs when timeScale is zero. The
        /// screen is hidden by scaling its roots to zero rather than deactivating them, so their
        /// state and running coroutines are kept.
        /// </summary>
        public void Update()
        {
            if (isLongPress && isHideContentRoot == false)
            {
                curLongPressTime += Time.unscaledDeltaTime;
                if (curLongPressTime > longPressDurationTime)
                {
                    //需要进行界面隐藏操作;
                    bgRoot.localScale = Vector3.zero;
                    contentRoot.localScale = Vector3.zero;
                    _btnReport.transform.localScale = Vector3.zero;
                    if (selfWin == true)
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

            // GanDengYan rooms skip the video request entirely.
            if (MonoSingleton<RoomMgr>.Instance.isGanDengYanRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                return;
            }
            // This timer uses scaled time. Neither it nor vedioHasShow is reset in this class, so
            // the request is sent at most once per instance, ten seconds after Update starts
            // counting.
            vedioWaitTime += Time.deltaTime;
            if (vedioWaitTime >= 10)
            {
                if (!vedioHasShow)
                {
                    Singleton<VideoMgr>.Instance.SendReqGameWinVideo(
                        DDZBigBangJiesuanMgr.Instance.tableInfo.roomId,
                        MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId);
                }

                vedioHasShow = true;
            }
        }

        /// <summary>
        /// Every press starts a fresh hold: the timer is zeroed and the hidden flag cleared.
        /// </summary>
        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
        }

        /// <summary>
        /// The view is restored only when the hold passed the threshold, which is the only case in
        /// which Update hid it; a short tap changes nothing but the timer.
        /// </summary>
        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;
            //需要取消界面隐藏操作；
            if (curLongPressTime > longPressDurationTime)
            {
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                _btnReport.transform.localScale = Vector3.one;
                if (selfWin == true)
                {
                    victoryGObj.SetActive(true);
                }
                else
                {
                    failGObj.SetActive(true);
                }

                isHideContentRoot = false;
            }

            curLongPressTime = 0;
        }

        /// <summary>
        /// The frame node must have children named local_reward_pic and pic;
        /// GameCommon.ShowPlayerHeadFrame chooses between them.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForJiesuan(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject localRewardPicGO = rewardGO.transform.Find("local_reward_pic").gameObject;
            GameObject webRewardPicGO = rewardGO.transform.Find("pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(localRewardPicGO, webRewardPicGO, rewardData.kindId, rewardData.picUrl,
                ImageSizeType.NativeSize);
        }

        /// <summary>
        /// The detail is read before the asynchronous load and passed to Init once the instance is
        /// parented under _scoreboardDetailsParent and its local transform reset.
        /// </summary>
        private void LoadScoreboardDetailsPrefab()
        {
            ScoreRankingScoreUpDetail detail = MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData.scoreRankingScoreUpDetail;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(SCOREBOARD_DETAILS_PREFAB, typeof(GameObject), delegate(UnityEngine.Object pref)
            {
                Transform trans = UnityEngine.Object.Instantiate(pref as GameObject).transform;
                trans.SetParent(_scoreboardDetailsParent);
                trans.LocalNormalize();
                trans.gameObject.SetActive(true);

                UITableScoreboardDetails scoreboardDetails = trans.gameObject.GetOrAddComponent<UITableScoreboardDetails>();
                scoreboardDetails.Init(detail);
            }, true);
        }


        private void ShowBtnTask()
        {
            _taskBtnObj.SetActive(true);
        }

        /// <summary>
        /// Loads the shark button prefab asynchronously and stops without creating anything if the
        /// asset, its Button or the parent is missing. The copy's click goes to SharkChargeBtnFunc,
        /// and IsPrivilege decides whether desc or desc2 is shown.
        /// </summary>
        private void ShowSharkChargeIcon()
        {
            Transform sharkBtnParent = _sharkBtnPos;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(MonoSingleton<SharkChargeMgr>.Instance.SharkChargeBtnPrefabPath, typeof(GameObject), delegate(UnityEngine.Object obj)
            {
                if (obj == null)
                {
                    return;
                }
                Button btn = ((GameObject)obj).GetComponent<Button>();
                if (btn == null)
                {
                    return;
                }
                if (sharkBtnParent == null)
                {
                    return;
                }
                // Each time this callback runs, a new copy is instantiated, and the field then
                // refers to the newest one.
                _sharkChargeBtn = Button.Instantiate(btn, sharkBtnParent);
                if (_sharkChargeBtn != null)
                {
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                }
            });
        }

        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(3);
        }

        protected virtual void ShowSelfSpecialInfo()
        {
        }

        /// <summary>
        /// Sets the report table type before opening the window.
        /// </summary>
        protected virtual void OnClickReportBtn(Button btn)
        {
            //投诉
            Singleton<ReportMgr>.Instance.tableType =  (int)ReportType.Type1;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
            
        }
        
        /// <summary>
        /// Code 0 shows a success tip and code -1 shows the server's message; any other code shows
        /// nothing.
        /// </summary>
        protected void RefreshReportInfo()
        { 
            if (Singleton<ReportMgr>.Instance.tableOverReportInfo.code == 0)
            { 
                GameCommon.ShowTips("投诉成功");
            }
            else if(Singleton<ReportMgr>.Instance.tableOverReportInfo.code== -1)
            {
                GameCommon.ShowTips(Singleton<ReportMgr>.Instance.tableOverReportInfo.msg);
            }
        }

        ///视频集锦部分////////
        private Transform videoBox;
        /// <summary>
        /// Set in the InitVideoPrefab callback; vedioPlay points to the popup most recently
        /// created.
        /// </summary>
        private GameObject vedioPlayPrefab;
        private UIVideoGameWinPlayPop vedioPlay;
        
        /// <summary>
        /// Null until the first ShowSharkChargeIcon load finishes; ClearView hides it when it
        /// exists.
        /// </summary>
        private Button _sharkChargeBtn;
        private bool _isCallSharkBtnInit;
        /// <summary>
        /// Drive the one-time video request in Update.
        /// </summary>
        private float vedioWaitTime;
        private bool vedioHasShow;
    }
}
