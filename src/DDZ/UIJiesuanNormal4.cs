/*
 * Builds and animates the four-player end-of-round result screen from the shared round result held
 * by Normal4Manager. initView caches child objects by fixed hierarchy paths and wires the static
 * buttons once. Each OnEnable takes a fresh snapshot of the result, rebuilds the seat list, hides
 * everything, fills the player rows and avatar, then starts the DoJieSuan coroutine, which
 * staggers the win or lose panels, the tip bubbles and the title and medal changes. The exit
 * buttons stay hidden until the JIESUAN_BTNS_CHANGE or TABLE_SCOREBOARD_DETAILS event fires. A
 * long press on a dedicated area hides the whole screen so the table underneath can be seen.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    /// <summary>
    /// 结算界面
    /// </summary>
    public class UIJiesuanNormal4 : UIBaseView
    {
        /// <summary>
        /// Result snapshot re-read from Normal4Manager.gameWinData on every OnEnable;
        /// SetPlayersInfo and SetRefund read it afterwards, so it must be set before the rows are
        /// filled.
        /// </summary>
        private TableCallGameWin gameWin;
        private Transform bgRoot;
        private Transform contentRoot;
        private GameObject jiesuanShowGO; // 结算赢或输
        private GameObject combineShowGO; // 合并显示，输赢界面都有
        private GameObject victoryGObj; // 胜利标志
        private GameObject failGObj; // 失败标志
        private GameObject titleInfo; // 结算表格标题
        private Transform playerInfosParent; // 结算表格区域的父容器
        /// <summary>
        /// One row per child of playInfos, in sibling order. Row i is filled from listSeat[i] and
        /// treated as seat id i + 1, so the prefab needs at least as many rows as there are
        /// non-null seats.
        /// </summary>
        private List<Transform> playerInfos; // 结算表格区域
        /// <summary>
        /// Seat entries taken from gameWin.seat1 to seat4 in seat order, with null seats skipped.
        /// Element 0 is read as the chip change and element 1 is compared with zero to detect
        /// bankruptcy.
        /// </summary>
        private List<List<object>> listSeat = new List<List<object>>();
        /// <summary>
        /// Component added to contentRoot in initView that drives the title, medal and
        /// win-streak-protection displays; this view only forwards calls to it.
        /// </summary>
        private Normal4JiesuanUserTitle jiesuanUserData;
        // 结算详情
        private GameObject xiangqingWindow;
        private GameObject xiangqingMask;
        private Text desc;
        // 查看其他人信息
        private GameObject jiesuanUserGO;
        private RawImage userPic;
        private GameObject _rewardKuang; // 头像框
        private URLRawImage _userPendant; // 挂件
        // 按钮区域
        private Transform btnParent; // 按钮区域的父容器
        private Transform buttonReturnGobj;
        private Transform buttonContinueGameGobj;
        private GameObject buttonShowCardPrioritGobj;
        private Transform _btnMingPaiStart;
        // 逃跑扣银币提示
        private List<GameObject> bubbleList;
        private const string MULTI_DETAILS_PREFAB = "UI/Prefabs/Common/MultiDetails.prefab"; // 特殊倍数说明
        /******************************记分牌模式-Start********************************/
        // 记分牌Prefab
        private const string SCOREBOARD_DETAILS_PREFAB = "UI/Prefabs/Common/ScoreboardDetails.prefab";
        private Transform _scoreboardDetailsParent;
        /// <summary>
        /// Set only by ReSetPosWithScoreboard during initView and never cleared in OnEnable, so it
        /// reflects whether scoreboard data existed when the view was first built.
        /// </summary>
        private bool showScoreboard = false;
        /// <summary>
        /// Own-row colour, picked per result in SetPlayersInfo and overwritten with orange when
        /// KeepWinStreakSuccess turns a loss into a win.
        /// </summary>
        UnityEngine.Color32 colorPlayer;
        UnityEngine.Color32 colorOtherPlayer;
        /******************************记分牌模式-End********************************/
        private bool isMush; //是否为"赖子场"
        // 爆竹提示的
        private JiesuanBFShow jsBFShow;

        // 任务
        private GameObject _taskBtnObj;
        // 设置两个界面的长按
        private const float longPressDurationTime = 0.2f;
        /// <summary>
        /// True between pointer down and pointer up on the long-press area; Update only counts time
        /// while it is set.
        /// </summary>
        private bool isLongPress; // 是否处于长按状态
        private float curLongPressTime; // 记录长按状态时长
        /// <summary>
        /// Set once the screen has been hidden during the current press, so Update stops adding
        /// time and the pointer-up handler knows it has something to restore.
        /// </summary>
        private bool isHideContentRoot = false;
        // 数据上报
        private long deltaCoinSelf;
        private bool isPochanSelf;
        // 鲨鱼盈利通道充值按钮
        protected Transform _sharkBtnPos;
        private Button _sharkChargeBtn;
        private bool _isCallSharkBtnInit;

        /// <summary>
        /// Runs once when the view is built. Every Find uses a fixed path, so a renamed prefab
        /// child fails here. playerInfos and titleInfo must be filled before ReSetPosWithScoreboard
        /// runs, because that method moves their columns.
        /// </summary>
        public override void initView()
        {
            bgRoot = transform.Find("BgRoot");
            contentRoot = transform.Find("ContentRoot");

            // 胜负标志
            victoryGObj = contentRoot.Find("VictoryComponent").gameObject;
            failGObj = contentRoot.Find("FailComponent").gameObject;
            // 显示的table区域
            jiesuanShowGO = contentRoot.Find("jiesuanShow").gameObject;
            combineShowGO = contentRoot.Find("combineShow").gameObject;

            // 结算标题
            titleInfo = jiesuanShowGO.transform.Find("titleInfo").gameObject;
            playerInfosParent = jiesuanShowGO.transform.Find("playInfos");
            playerInfos = new List<Transform>();
            // Collects the row transforms in sibling order; the order sets which seat each row
            // shows.
            for (int i = 0; i < playerInfosParent.childCount; i++)
            {
                playerInfos.Add(playerInfosParent.GetChild(i));
            }

            // 返回按钮
            buttonReturnGobj = contentRoot.Find("return");
            GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn, true, false);

            // 详情
            xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
            desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
            xiangqingMask = contentRoot.Find("xiangqing_mask").gameObject;
            // The close button hides the details window together with its mask.
            contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(() =>
            {
                xiangqingWindow.SetActive(false);
                xiangqingMask.SetActive(false);
            });

            // 结算界面玩家信息
            jiesuanUserGO = combineShowGO.transform.Find("User").gameObject;
            userPic = jiesuanUserGO.transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            _rewardKuang = jiesuanUserGO.transform.Find("userAvatar/reward_kuang").gameObject;
            _userPendant = jiesuanUserGO.transform.Find("userAvatar/guajian").GetComponent<URLRawImage>();
            // Adds a new title component to contentRoot on each initView and initialises it before
            // any OnEnable uses it.
            jiesuanUserData = contentRoot.gameObject.AddComponent<Normal4JiesuanUserTitle>();
            jiesuanUserData.Init();

            // 按钮区域
            btnParent = contentRoot.Find("BtnsParent");
            buttonContinueGameGobj = btnParent.Find("btn_jiesuan_continueGame");  // 无主场景快速开始按钮
            GameCommon.RegisterButtonClickEvent(buttonContinueGameGobj, OnClickBtnContinue, true, true);
            buttonShowCardPrioritGobj = btnParent.Find("btn_jiesuan_showCardPriority").gameObject;    // 明牌起操作
            // The show-card-priority button only plays a click sound and shows a "not yet open"
            // tip; ShowJiesuanBtn also keeps it hidden.
            buttonShowCardPrioritGobj.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                GameCommon.ShowTips("功能暂未开放");
            });
            _btnMingPaiStart = btnParent.Find("BtnMingPaiStart");
            GameCommon.RegisterButtonClickEvent(_btnMingPaiStart, OnClickBtnMingPaiStart, true, true);

            // Reads gameWinData at build time; if scoreboard data is present, it moves the columns
            // and loads the scoreboard details prefab once for the life of the view.
            ReSetPosWithScoreboard();
            jsBFShow = CommonTools.GetOrAddComponent<JiesuanBFShow>(transform.Find("ContentRoot/jiesuanShow/BulletFestival").gameObject);

            _taskBtnObj = contentRoot.Find("BtnTask").gameObject;
            // Requests fresh task data when the view is built; the task button is only shown later
            // by ShowBtnTask.
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            //绑定鼠标长按功能事件
            Transform showContent = transform.Find("ContentRoot/long_press");
            // Pointer down and up on the long-press area start and stop the timer that Update
            // advances; together they form the hide-to-see-the-table feature.
            EventTriggerListener.GetListener(showContent.gameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(showContent.gameObject).onPointerUp += OnPointerUp_Handler;
            _sharkBtnPos = transform.Find("ContentRoot/sharkBtnPos");
            // 统一使用该接口打开战斗界面弹窗
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        /// <summary>
        /// Both JIESUAN_BTNS_CHANGE and TABLE_SCOREBOARD_DETAILS lead to ShowJiesuanBtn, so either
        /// event reveals the exit buttons. Every registration here has a matching unregistration in
        /// OnRemoveListener.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            // 注册保连胜事件获胜
            EventCenter.Instance.Register(EventID.KEEP_WIN_STREAK, KeepWinStreakSuccess);
            // 支付成功
            EventCenter.Instance.Register(EventID.PAY_SUCCESS, PaySuccessForKeepWinStreak);
            // 奖章不够返还
            EventCenter.Instance.Register(EventID.MEDAL_NOT_ENOUGH, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Register(EventID.JIESUAN_BTNS_CHANGE, ShowJiesuanBtn);
            EventCenter.Instance.Register(EventID.TABLE_SCOREBOARD_DETAILS, ShowJiesuanBtn);
            EventCenter.Instance.Register(EventID.TASK_DRAW_SUCCESS, RefreshTaskBtn);
        }

        /// <summary>
        /// Mirrors OnAddListener exactly; adding an event there without removing it here would
        /// leave a callback on a closed view.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventID.KEEP_WIN_STREAK, KeepWinStreakSuccess);
            EventCenter.Instance.Unregister(EventID.PAY_SUCCESS, PaySuccessForKeepWinStreak);
            EventCenter.Instance.Unregister(EventID.MEDAL_NOT_ENOUGH, ReturnLostMedalsProtectTitle);
            EventCenter.Instance.Unregister(EventID.JIESUAN_BTNS_CHANGE, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(EventID.TABLE_SCOREBOARD_DETAILS, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(EventID.TASK_DRAW_SUCCESS, RefreshTaskBtn);
        }

        private void RefreshTaskBtn(int flag)
        {
        }

        /// <summary>
        /// Calls SetActive only when the requested state differs from the current one.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// Runs only when the round carries scoreboard data. It moves the title and every row's
        /// columns to fixed x positions, keeping y and z, to make room for the scoreboard column.
        /// It shows that column only in row 0, then loads the details prefab. With no data, the
        /// authored layout stays as it is.
        /// </summary>
        private void ReSetPosWithScoreboard()
        {
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.scoreRankingScoreUpDetail != null)
            {
                showScoreboard = true;
                RectTransform titleTxtName = titleInfo.transform.Find("txt_name").GetComponent<RectTransform>();
                titleTxtName.localPosition = new Vector3(-294, titleTxtName.localPosition.y, titleTxtName.localPosition.z);

                RectTransform titleTxtPoint = titleInfo.transform.Find("txt_point").GetComponent<RectTransform>();
                titleTxtPoint.localPosition = new Vector3(-136, titleTxtPoint.localPosition.y, titleTxtPoint.localPosition.z);

                RectTransform titleTxtMultiple = titleInfo.transform.Find("txt_multiple").GetComponent<RectTransform>();
                titleTxtMultiple.localPosition = new Vector3(43, titleTxtMultiple.localPosition.y, titleTxtMultiple.localPosition.z);

                RectTransform titleTxtChip = titleInfo.transform.Find("txt_chip").GetComponent<RectTransform>();
                titleTxtChip.localPosition = new Vector3(225, titleTxtChip.localPosition.y, titleTxtChip.localPosition.z);

                titleInfo.transform.Find("txt_scoreboard").gameObject.SetActive(true);

                // Applies the same shift to every row, so the title columns and row columns line
                // up, e.g. the name moves to -294 in the title and to -314 in each row.
                for (int i = 0; i < playerInfos.Count; i++)
                {
                    Transform playerTrans = playerInfos[i];
                    RectTransform dezhuTxt = playerTrans.Find("dizhu_label").GetComponent<RectTransform>();
                    dezhuTxt.localPosition = new Vector3(-419, dezhuTxt.localPosition.y, dezhuTxt.localPosition.z);

                    RectTransform playerTxtName = playerTrans.Find("txt_name").GetComponent<RectTransform>();
                    playerTxtName.localPosition = new Vector3(-314, playerTxtName.localPosition.y, playerTxtName.localPosition.z);

                    RectTransform playerTxtPoint = playerTrans.Find("txt_point").GetComponent<RectTransform>();
                    playerTxtPoint.localPosition = new Vector3(-142, playerTxtPoint.localPosition.y, playerTxtPoint.localPosition.z);

                    RectTransform playerTxtMultiple = playerTrans.Find("txt_multiple").GetComponent<RectTransform>();
                    playerTxtMultiple.localPosition = new Vector3(41, playerTxtMultiple.localPosition.y, playerTxtMultiple.localPosition.z);

                    RectTransform playerTxtChip = playerTrans.Find("txt_chip").GetComponent<RectTransform>();
                    playerTxtChip.localPosition = new Vector3(226, playerTxtChip.localPosition.y, playerTxtChip.localPosition.z);

                    // 只在自己的一栏显示得分变化
                    if (i == 0)
                    {
                        playerTrans.Find("txt_scoreboard").gameObject.SetActive(true);
                    }
                }

                // The details popup is hosted under the first row's scoreboard button, which
                // matches the own-row-only column shown above.
                _scoreboardDetailsParent = playerInfosParent.transform.Find("PlayInfo1/txt_scoreboard/btn_scoreboard_info/scoreboard_info");
                LoadScoreboardDetailsPrefab();
            }
        }

        /// <summary>
        /// Turns a shown loss into a win after a successful streak protection. It flips both
        /// manager flags, swaps the badges and recolours every text in row 0 and its scoreboard
        /// button with the winning orange used by SetPlayersInfo.
        /// </summary>
        private void KeepWinStreakSuccess()
        {
            QDebug.LogError("保连胜成功");
            MonoSingleton<Normal4JiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<Normal4JiesuanMgr>.Instance.isWin = true;

            victoryGObj.SetActive(true);
            failGObj.SetActive(false);
            colorPlayer = new UnityEngine.Color32(0xf1, 0x65, 0x09, 0xff); // 橙色 #F16509
            playerInfos[0].Find("txt_name").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_point").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_chip").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_multiple").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].Find("txt_scoreboard").GetComponent<Text>().color = colorPlayer;
            playerInfos[0].transform.Find("txt_scoreboard/btn_scoreboard_info").GetComponent<Image>().color = colorPlayer;
            jiesuanUserData.KeepWinStreakShow();
        }

        /// <summary>
        /// Sends the back-click event, closes this screen and the pop view, then sends
        /// N4_TABLE_DISMISS with 1.
        /// </summary>
        private void OnClickBtnReturn(Button btn)
        {
            EventCenter.Instance.SendEvent(EventID.JIESUAN_BACK_CLICK);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(EventID.N4_TABLE_DISMISS, 1);
        }

        /// <summary>
        /// Closes the same windows and sends the same dismiss event as Return, then starts a new
        /// game with StartGame(false).
        /// </summary>
        private void OnClickBtnContinue(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(EventID.N4_TABLE_DISMISS, 1);
            MonoSingleton<Normal4Manager>.Instance.StartGame(false);
        }

        /// <summary>
        /// Closes the two windows and calls StartGame(true). Unlike Return and Continue, it sends
        /// no N4_TABLE_DISMISS event first.
        /// </summary>
        private void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<Normal4Manager>.Instance.StartGame(true);
        }

        /// <summary>
        /// Event handler that reveals the exit buttons after the result animation. Return appears
        /// at once, Continue pops in with a scale animation, show-card-priority stays hidden, and
        /// the shark charge and task buttons are added. The MingPai start button keeps the hidden
        /// state ClearView gave it.
        /// </summary>
        private void ShowJiesuanBtn()
        {
            MonoSingleton<ShutDownMgr>.Instance.CheckAndShowShutDownView();
            // 以下按钮有些需要服务器下发
            buttonReturnGobj.gameObject.SetActive(true);

            ShowBtnWithScale(buttonContinueGameGobj);

            buttonShowCardPrioritGobj.SetActive(false);

            // Each call loads and instantiates a new charge button under _sharkBtnPos, and
            // _sharkChargeBtn then points at the newest one.
            ShowSharkChargeIcon();

            ShowBtnTask();
        }

        /// <summary>
        /// Kills running tweens, then scales the button from 0.1 to 1.2 in 0.33 s and down to 1 in
        /// 0.12 s after a 0.05 s delay, about 0.5 s in total. Only then does it enable the Animator
        /// that OnEnable turned off.
        /// </summary>
        private void ShowBtnWithScale(Transform btn)
        {
            btn.gameObject.SetActive(true);
            btn.DOKill();
            btn.localScale = Vector3.one * 0.1f;
            btn.DOScale(1.2f, 0.33f).onComplete += () =>
            {
                btn.DOScale(1f, 0.12f).SetDelay(.05f).onComplete += () =>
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
        /// Clears the pending-payment flag before sending the keep-win-streak request, so the
        /// payment is not treated as outstanding while the request is in flight.
        /// </summary>
        private void PaySuccessForKeepWinStreak()
        {
            MonoSingleton<Normal4JiesuanMgr>.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        /// <summary>
        /// Order matters here. The snapshot and listSeat must exist before ClearView and
        /// UpdateUIJiesuanView fill the rows, and the rows must be filled before the analytics
        /// event reads deltaCoinSelf and isPochanSelf.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameWin = MonoSingleton<Normal4Manager>.Instance.gameWinData;

            // Rebuilt on each showing, because the same view is reused for later rounds.
            listSeat.Clear();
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

            // Button animators stay off until ShowBtnWithScale finishes its pop tween and turns
            // them on again.
            buttonShowCardPrioritGobj.GetComponent<Animator>().enabled = false;
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            jiesuanUserData.TitleStatusClear();
            UpdateUIJiesuanView();
            // 称号信息
            jiesuanUserData.SetMyTitleInfo();
            jiesuanUserData.SetProtectLianSheng();

            // The bubble display is switched on only when at least one bullet was counted this
            // round.
            jsBFShow.SwitchBubbleShow(gameWin.bulletCount > 0);

            bool isWin = MonoSingleton<Normal4JiesuanMgr>.Instance.isWin;
            int round = 0;
            // Own position in playUserIds picks the matching entry from playModeCountList; round
            // stays 0 when that list is absent.
            if (gameWin.playModeCountList != null)
            {
                int index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                round = gameWin.playModeCountList[index];
            }

            MonoSingleton<TableManager>.Instance.CurPlayMode = "normal4";
            // Flat key and value pairs in alternating order, passed to the finishGame tracking
            // event.
            string[] keyCountPairs = {
                "product", "battling",
                "coreplay", "normal4",
                "session", MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId,
                "session_round", round.ToString(),
                "result", isWin ? "win" : "fail",
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy", isPochanSelf ? "0" : "1"
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", keyCountPairs);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Hides every panel, badge, button and popup and empties the details text, so a reused
        /// view starts blank. bubbleList is emptied or created, although SetPlayersInfo later
        /// replaces it with a new list.
        /// </summary>
        public void ClearView()
        {
            jiesuanShowGO.SetActive(false);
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
        /// Fills the rows and avatar at once, then starts the timed reveal. The title and medal
        /// setup must run before DoJieSuan calls BeforeXunZhangShow and XunZhangeChange.
        /// </summary>
        public void UpdateUIJiesuanView()
        {
            titleInfo.SetActive(true);
            SetPlayersInfo();
            ShowUserInfo();
            // 称号信息
            jiesuanUserData.JiesuanInitTitle();
            StartCoroutine(DoJieSuan());
        }

        /// <summary>
        /// Timeline from the start: the result panels show at 0 s, the tip bubbles pop at 0.5 s,
        /// and at 0.6 s the other players' titles are reset and the medal-change coroutine starts.
        /// </summary>
        IEnumerator DoJieSuan()
        {
            ShowJiesuanAnimationNew();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            ShowPlayerInfoBubble();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            jiesuanUserData.BeforeXunZhangShow(); // 重置其他玩家称号
            StartCoroutine(jiesuanUserData.XunZhangeChange());
        }

        /// <summary>
        /// 根据输赢显示相应的结果
        /// </summary>
        private void ShowJiesuanAnimationNew()
        {
            if (MonoSingleton<Normal4JiesuanMgr>.Instance.isWin)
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
            // A null avatar URL is replaced by an empty string before it is passed to the image
            // loader.
            if (UserData.Instance.purl == null)
            {
                UserData.Instance.purl = "";
            }
            userPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            userPic.GetComponent<URLRawImage>().ImgUrl = UserData.Instance.purl;
            // Fetches the own head-frame decoration data (kind 3) and draws it on the avatar
            // frame, then applies the own pendant.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out DecorationRewardData rewardData);
            LoadItemPicFromLocalOrWebForJiesuan(_rewardKuang, rewardData);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_userPendant);
        }

        /// <summary>
        /// Fills each seat's row. Status blocks run in a fixed order, and each later block hides
        /// the icons an earlier one showed, so the last one that applies wins: bankruptcy, then
        /// cap, then room upgrade, then calculation details, then private money. All of a row's
        /// icons share one tip bubble, so its text is whatever the last matching block wrote.
        /// </summary>
        private void SetPlayersInfo()
        {
            // Replaces the list emptied by ClearView with a new one for this fill.
            bubbleList = new List<GameObject>();
            if (MonoSingleton<Normal4JiesuanMgr>.Instance.isWin)
            {
                colorPlayer = new UnityEngine.Color32(0xf1, 0x65, 0x09, 0xff); // 橙色 #F16509
                colorOtherPlayer = new UnityEngine.Color32(0x49, 0x50, 0x6c, 0xff); // 深蓝色 #49506c
            }
            else
            {
                colorPlayer = new UnityEngine.Color32(0x35, 0x83, 0xea, 0xff); // 蓝色 #3583ea
                colorOtherPlayer = new UnityEngine.Color32(0x49, 0x50, 0x6c, 0xff); // 深蓝色 #49506c
            }

            Text txtName;
            Text txtPoint;
            Text txtMultiple;
            GameObject goDizhu;
            Text txtTipRefundNum;
            // Only rows with a seat entry are touched; extra rows keep whatever state they had.
            for (int i = 0; i < listSeat.Count; i++)
            {
                txtName = playerInfos[i].Find("txt_name").GetComponent<Text>();
                txtPoint = playerInfos[i].Find("txt_point").GetComponent<Text>();
                Text txtChip = playerInfos[i].Find("txt_chip").GetComponent<Text>();
                txtMultiple = playerInfos[i].Find("txt_multiple").GetComponent<Text>();
                goDizhu = playerInfos[i].Find("dizhu_label").gameObject;
                txtTipRefundNum = playerInfos[i].Find("refund/Text").GetComponent<Text>();
                Color32 txtColor = i == 0 ? colorPlayer : colorOtherPlayer;
                txtName.color = txtColor;
                txtPoint.color = txtColor;
                txtChip.color = txtColor;
                txtMultiple.color = txtColor;

                int seatId = i + 1;
                int j = i;
                long deltaChipCount = 0;
                // A null chip change is shown as 0.
                if (listSeat[j][0] != null)
                {
                    deltaChipCount = Convert.ToInt64(listSeat[j][0]);
                }
                txtChip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                // Every row shows the same base score, the room's roommulti.
                txtPoint.text = MonoSingleton<Normal4Manager>.Instance.tableInfo.config.roommulti.ToString(); // 底分
                // Seat names come from tableseatDict by seat id and are shortened to 4 by
                // ConvertLongStr2Short.
                txtName.text = GameCommon.ConvertLongStr2Short(MonoSingleton<Normal4Manager>.Instance.tableseatDict[seatId].name, 4);

                // When a refund applies, the own seat's badge slides in after a delay through
                // DoRefundAni and other seats' badges appear at once. The row index j is passed,
                // not the seat id.
                if (SetRefund(txtTipRefundNum, j, deltaChipCount))
                {
                    Transform bg = playerInfos[i].Find("refund");
                    if (seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                    {
                        StartCoroutine(DoRefundAni(bg));
                    }
                    else
                    {
                        bg.gameObject.SetActive(true);
                    }
                }
                // For the own seat, records the chip change for analytics and shows the scoreboard
                // button only in scoreboard mode.
                if (seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                {
                    deltaCoinSelf = deltaChipCount;
                    GameObject goScoreboard = playerInfos[i].transform.Find("txt_scoreboard/btn_scoreboard_info").gameObject;
                    goScoreboard.SetActive(showScoreboard);
                    // 显示记分牌模式
                    if (showScoreboard)
                    {
                        GameObject scoreboardInfo = goScoreboard.transform.Find("scoreboard_info").gameObject;
                        goScoreboard.GetComponent<Image>().color = colorPlayer;
                        goScoreboard.SetActive(true);
                        scoreboardInfo.SetActive(false);
                        // Listeners are cleared before adding one, because SetPlayersInfo runs on
                        // every OnEnable and would otherwise stack handlers on the same button.
                        goScoreboard.GetComponent<Button>().onClick.RemoveAllListeners();
                        goScoreboard.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            scoreboardInfo.SetActive(!scoreboardInfo.activeSelf);
                        });
                    }
                }

                // 地主图标
                if (seatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
                {
                    txtMultiple.text = SetDizhuMulti();
                    goDizhu.SetActive(true);
                }
                else
                {
                    txtMultiple.text = SetNongMinMulti(MonoSingleton<Normal4Manager>.Instance.gameWinData.seatmulti[seatId - 1]);
                    goDizhu.SetActive(false);
                }

                // The tip bubble and every status icon sit under the chip text. Each icon button,
                // after the same listener reset, toggles the same bubble through QipaoBtnFunc.
                GameObject goChip = txtChip.gameObject;
                GameObject tipsGO = goChip.transform.Find("tips").gameObject;
                GameObject goTips = tipsGO.transform.Find("txt_tips").gameObject;
                tipsGO.SetActive(false);
                tipsGO.GetComponent<Button>().onClick.RemoveAllListeners();
                tipsGO.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                GameObject goSifangBg = goChip.transform.Find("img_sifang_bg").gameObject;
                GameObject goSifang = goChip.transform.Find("img_sifang1").gameObject;
                GameObject goSifangNum = goChip.transform.Find("txt_sifang_num").gameObject;
                GameObject goPochan = goChip.transform.Find("btn_pochan").gameObject;
                GameObject goXiangqing = goChip.transform.Find("btn_xiangqing").gameObject;
                GameObject goFengding = goChip.transform.Find("btn_fengding").gameObject;
                GameObject goBaopei = goChip.transform.Find("btn_baopei").gameObject;
                GameObject goFanbei = goChip.transform.Find("btn_fanbei").gameObject;
                goSifangBg.GetComponent<Button>().onClick.RemoveAllListeners();
                goSifangBg.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                goSifang.GetComponent<Button>().onClick.RemoveAllListeners();
                goSifang.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                goPochan.GetComponent<Button>().onClick.RemoveAllListeners();
                goPochan.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                goFengding.GetComponent<Button>().onClick.RemoveAllListeners();
                goFengding.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                goBaopei.GetComponent<Button>().onClick.RemoveAllListeners();
                goBaopei.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                goFanbei.GetComponent<Button>().onClick.RemoveAllListeners();
                goFanbei.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO);
                });
                // 私房钱
                // 自己
                if (i == 0)
                {
                    // A round without scoreboard data shows the fee, even on a view set up for one.
                    if (!showScoreboard || gameWin.scoreRankingScoreUpDetail == null)
                    {
                        // Positive mendRoomFee shows "+fee" and widens the icon background to the
                        // text width plus 25. The bubble is sized to the tip text plus 50 on each
                        // axis and queued for display.
                        if (gameWin.mendRoomFee > 0)
                        {
                            goSifangBg.SetActive(true);
                            goSifang.SetActive(true);
                            goSifangNum.SetActive(true);
                            goSifangBg.GetComponent<Button>().enabled = true;
                            goSifang.GetComponent<Button>().enabled = true;
                            goChip.transform.Find("txt_sifang_num").GetComponent<Text>().text = $"+{GameCommon.ConvertLongNum2DisplayStrNew(gameWin.mendRoomFee)}";
                            goSifangBg.GetComponent<RectTransform>().sizeDelta = new Vector2(goChip.transform.Find("txt_sifang_num").GetComponent<Text>().preferredWidth + 25, goSifangBg.GetComponent<RectTransform>().sizeDelta.y);
                            Text tip = goTips.GetComponent<Text>();
                            tip.text = "哇，发现地主哥一笔私房钱";
                            tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tip.preferredWidth + 50, tip.preferredHeight + 50);
                            bubbleList.Add(tipsGO);
                        }
                        else
                        {
                            goSifangBg.SetActive(false);
                            goSifang.SetActive(false);
                            goSifangNum.SetActive(false);
                        }
                    }
                    else
                    {
                        // In scoreboard mode, the private-money icons are hidden and the own
                        // scoreboard text shows "+" followed by scoreUpTotal.
                        goSifangBg.SetActive(false);
                        goSifang.SetActive(false);
                        goSifangNum.SetActive(false);
                        ScoreRankingScoreUpDetail scoreboardData = MonoSingleton<Normal4Manager>.Instance.gameWinData.scoreRankingScoreUpDetail;
                        Text txtScoreboard = playerInfos[i].transform.Find("txt_scoreboard").GetComponent<Text>();
                        txtScoreboard.text = "+" + scoreboardData.scoreUpTotal.ToString();
                        txtScoreboard.color = colorPlayer;
                    }
                    // When calculation details exist, every status icon is hidden, the details
                    // button is shown and the bubble is taken out of the display queue. Later cap
                    // or bankruptcy blocks can still show icons again.
                    if (gameWin.calcDetails != null && gameWin.calcDetails.Count > 0)
                    {
                        goSifangBg.SetActive(false);
                        goSifang.SetActive(false);
                        goSifangNum.SetActive(false);
                        goFengding.SetActive(false);
                        goPochan.SetActive(false);
                        goBaopei.SetActive(false);
                        goFanbei.SetActive(false);
                        goXiangqing.SetActive(true);
                        tipsGO.SetActive(false);
                        if (bubbleList.Contains(tipsGO))
                        {
                            bubbleList.Remove(tipsGO);
                        }
                        string strSeat1;
                        string strSeat2;
                        string strSeat3;
                        string strSeat4;
                        // Maps table seat numbers 1 to 4 to names from the own seat's view. Seated
                        // at 1, seat 2 is right, 3 opposite and 4 left; each branch rotates the
                        // same pattern. The own name comes from UserData with emoji removed. An
                        // unknown seat keeps the "[n]" placeholders.
                        if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 1)
                        {
                            strSeat1 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                            strSeat2 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId].name;
                            strSeat3 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId].name;
                            strSeat4 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId].name;
                        }
                        else if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 2)
                        {
                            strSeat1 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId].name;
                            strSeat2 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                            strSeat3 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId].name;
                            strSeat4 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId].name;
                        }
                        else if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 3)
                        {
                            strSeat1 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId].name;
                            strSeat2 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId].name;
                            strSeat3 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                            strSeat4 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId].name;
                        }
                        else if (MonoSingleton<Normal4Manager>.Instance.mySeatId == 4)
                        {
                            strSeat1 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.rightSeatId].name;
                            strSeat2 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId].name;
                            strSeat3 = MonoSingleton<Normal4Manager>.Instance.tableseatDict[MonoSingleton<Normal4Manager>.Instance.leftSeatId].name;
                            strSeat4 = GameCommon.DeleteEmojiFromStr(UserData.Instance.userName);
                        }
                        else
                        {
                            strSeat1 = "[1]";
                            strSeat2 = "[2]";
                            strSeat3 = "[3]";
                            strSeat4 = "[4]";
                        }
                        QDebug.Log("jiesuan--->" + strSeat1 + "," + strSeat2 + "," + strSeat3);

                        string strUserDetail = "";
                        // Numbers the detail lines from 1 and puts a blank line after each. For
                        // example, one item "[1] wins" with seat 1 named A becomes "1. A  wins",
                        // then two newlines.
                        for (int k = 0; k < gameWin.calcDetails.Count; k++)
                        {
                            string item = gameWin.calcDetails[k].ToString();
                            item = item.Replace("[1]", $" {strSeat1} ");
                            item = item.Replace("[2]", $" {strSeat2} ");
                            item = item.Replace("[3]", $" {strSeat3} ");
                            item = item.Replace("[4]", $" {strSeat4} ");
                            strUserDetail = strUserDetail + (k + 1) + "." + item + "\n";
                            strUserDetail = strUserDetail + "\n";
                        }
                        desc.text = strUserDetail;
                        goXiangqing.GetComponent<Button>().onClick.RemoveAllListeners();
                        // Opening the details pops the window from scale 0 to 1.2 in 0.33 s, then
                        // to 1 in 0.12 s. The mask stays hidden.
                        goXiangqing.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            xiangqingWindow.SetActive(true);
                            xiangqingMask.SetActive(false);
                            xiangqingWindow.transform.localScale = Vector3.zero;
                            xiangqingWindow.transform.DOScale(1.2f, 0.33f).onComplete += () =>
                            {
                                xiangqingWindow.transform.DOScale(1f, 0.12f).SetDelay(.05f);
                            };
                        });
                    }
                    else
                    {
                        goXiangqing.SetActive(false);
                    }

                    // 主动升场
                    if (gameWin.roomLevelUpPromptReward)
                    {
                        goSifangBg.SetActive(false);
                        goSifang.SetActive(false);
                        goSifangNum.SetActive(false);
                        goFengding.SetActive(false);
                        goPochan.SetActive(false);
                        goBaopei.SetActive(false);
                        goFanbei.SetActive(false);
                        if (MonoSingleton<Normal4Manager>.Instance.selfIsWin)
                        {
                            goFanbei.SetActive(true);
                            Text tip = goTips.GetComponent<Text>();
                            tip.text = "主动升场，赢了翻倍";
                            tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tip.preferredWidth + 50, tip.preferredHeight + 50);
                            bubbleList.Add(tipsGO);
                        }
                        else
                        {
                            goBaopei.SetActive(true);
                            Text tip = goTips.GetComponent<Text>();
                            tip.text = "主动升场，输了包赔";
                            tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tip.preferredWidth + 50, tip.preferredHeight + 50);
                            bubbleList.Add(tipsGO);
                        }
                    }
                }

                // 封顶类型 
                long limitType = gameWin.limitInfo[j][0];
                long limitNum = gameWin.limitInfo[j][1];
                if (limitType != 0 && deltaChipCount == limitNum)
                {
                    goSifangBg.SetActive(false);
                    goSifang.SetActive(false);
                    goSifangNum.SetActive(false);
                    goBaopei.SetActive(false);
                    goFanbei.SetActive(false);
                    goFengding.SetActive(true);
                    Text txtTip = goTips.GetComponent<Text>();
                    // Type 1 words the tip around the coins the player holds. Types 2 and -2 use
                    // the same room-limit wording. Any other non-zero type gets a generic capped
                    // message. Win or loss wording follows the sign of the chip change.
                    if (limitType == 1)
                    {
                        if (deltaChipCount > 0)
                        {
                            txtTip.text = $"有{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币，最多也只能赢{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币!";
                        }
                        else
                        {
                            txtTip.text = $"有{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币，最多也只能输{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币!";
                        }
                    }
                    else if (limitType == 2)
                    {
                        if (deltaChipCount > 0)
                        {
                            txtTip.text = $"该房间最多只能赢{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币!";
                        }
                        else
                        {
                            txtTip.text = $"该房间最多只能输{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币!";
                        }
                    }
                    else if (limitType == -2)
                    {
                        if (deltaChipCount > 0)
                        {
                            txtTip.text = $"该房间最多只能赢{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币!";
                        }
                        else
                        {
                            txtTip.text = $"该房间最多只能输{GameCommon.ConvertLongNum2DisplayStrNew(limitNum)}金币!";
                        }
                    }
                    else
                    {
                        txtTip.text = $"输赢金币封顶!";
                    }
                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(txtTip.preferredWidth + 50, txtTip.preferredHeight + 50);
                    bubbleList.Add(tipsGO);
                }
                else
                {
                    goFengding.SetActive(false);
                }

                // 破产提示
                bool isPochan = Convert.ToInt64(listSeat[j][1]) == 0;
                if (seatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                {
                    isPochanSelf = isPochan;
                }
                if (isPochan)
                {
                    goSifangBg.SetActive(false);
                    goSifang.SetActive(false);
                    goSifangNum.SetActive(false);
                    goFengding.SetActive(false);
                    goBaopei.SetActive(false);
                    goFanbei.SetActive(false);
                    goPochan.SetActive(true);
                    Text txtTip = goTips.GetComponent<Text>();
                    txtTip.text = "金币都输光了哦!";
                    tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(txtTip.preferredWidth + 50, txtTip.preferredHeight + 50);
                    bubbleList.Add(tipsGO);
                }
                else
                {
                    goPochan.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Each refund label's first authored text, kept per Text component as its format template.
        /// </summary>
        private readonly Dictionary<Text, string> _refundFormats = new Dictionary<Text, string>();

        /// <summary>
        /// Returns whether the entry at this row index of refundCardInfo is true; a missing list or
        /// a short list counts as no refund. On a refund, it fills the saved template with the
        /// amount with any "-" removed, so if the amount converts to "-1200", the label shows 1200.
        /// </summary>
        private bool SetRefund(Text refundText, int seatId, long deltaChipCount)
        {
            bool isReturn = false;
            if (gameWin.refundCardInfo != null && gameWin.refundCardInfo.Count > seatId)
            {
                isReturn = gameWin.refundCardInfo[seatId];
                // 返还筹码
                if (isReturn)
                {
                    // The label's first text is kept as the format template, so a later call fills
                    // it again. The minus sign is stripped, so a loss shows as a positive refunded
                    // amount.
                    string refundFormat;
                    // Caching the first text lets the label be refilled on later rounds;
                    // formatting the already-filled text again would lose the {0} slot.
                    if (!_refundFormats.TryGetValue(refundText, out refundFormat))
                    {
                        refundFormat = refundText.text;
                        _refundFormats[refundText] = refundFormat;
                    }
                    refundText.text = string.Format(refundFormat, GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount).Replace("-", ""));
                }
            }

            return isReturn;
        }

        /// <summary>
        /// Waits 1 s of scaled time, then shows the badge 1000 units to the right of its position
        /// and slides it back in 0.5 s with OutExpo. The position must be read before the offset is
        /// added.
        /// </summary>
        protected IEnumerator DoRefundAni(Transform refund)
        {
            yield return new WaitForSeconds(1);
            Vector3 vec = refund.localPosition;
            refund.localPosition += new Vector3(1000, 0, 0);
            refund.gameObject.SetActive(true);
            refund.DOLocalMove(vec, 0.5f).SetEase(Ease.OutExpo);
        }

        /// <summary>
        /// Pops every queued bubble that is not already visible: scale 0 to 1.2 in 0.2 s, then to 1
        /// in 0.1 s after 0.04 s. A zero-length tween delayed 15 s then acts as a timer that hides
        /// it. A bubble queued twice is animated only once, because the second pass finds it
        /// already active.
        /// </summary>
        private void ShowPlayerInfoBubble()
        {
            foreach (var tipsGO in bubbleList)
            {
                if (tipsGO.activeSelf == false)
                {
                    tipsGO.SetActive(true);
                    tipsGO.transform.DOKill();
                    tipsGO.transform.localScale = Vector3.zero;
                    tipsGO.transform.DOScale(1.2f, 0.2f).onComplete += () =>
                    {
                        tipsGO.transform.DOScale(1f, 0.1f).SetDelay(.04f).onComplete += () =>
                        {
                            // 气泡显示15秒后隐藏
                            tipsGO.transform.DOScale(1f, 0f).SetDelay(15f).onComplete += () =>
                            {
                                tipsGO.SetActive(false);
                            };
                        };
                    };
                }
            }
        }

        /// <summary>
        /// Toggles a bubble by hand. DOKill first cancels any pending pop or 15 s auto-hide chain,
        /// so the timer cannot later hide a bubble the player just opened.
        /// </summary>
        private void QipaoBtnFunc(GameObject tipsGO)
        {
            tipsGO.transform.DOKill();
            if (tipsGO.activeSelf == true)
            {
                tipsGO.SetActive(false);
            }
            else
            {
                tipsGO.SetActive(true);
            }
        }

        /// <summary>
        /// Hands the frame's web and local picture children to ShowPlayerHeadFrame together with
        /// the decoration's kind and URL.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForJiesuan(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject _userPicGO = rewardGO.transform.Find("pic").gameObject;
            GameObject _userLocalPicGO = rewardGO.transform.Find("local_reward_pic").gameObject;

            GameCommon.ShowPlayerHeadFrame(_userPicGO, _userLocalPicGO, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize);
        }

        /// <summary>
        /// Multiplier is base × call (1 when call ≤ 0) × bombMulti × bcmulti × chuntian × the
        /// landlord's seatmulti × the sum of the other three seats' seatmulti. The four branches
        /// differ only in which relative seat is the landlord. If none matches, the result is 0.
        /// </summary>
        private string SetDizhuMulti()
        {
            TableCallGameWin tempGameWin = MonoSingleton<Normal4Manager>.Instance.gameWinData;
            long bombCount = tempGameWin.stat.bombMulti;
            int baseRoomMulti = MonoSingleton<Normal4Manager>.Instance.tableInfo.config.basemulti;
            int call = tempGameWin.stat.call <= 0 ? 1 : tempGameWin.stat.call;
            int dizhuMulti = 0;
            if (MonoSingleton<Normal4Manager>.Instance.mySeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
            {
                dizhuMulti =
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.dizhuSeatId - 1] *
                  (tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1]);
            }
            else if (MonoSingleton<Normal4Manager>.Instance.leftSeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
            {
                dizhuMulti =
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.dizhuSeatId - 1] *
                  (tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1]);
            }
            else if (MonoSingleton<Normal4Manager>.Instance.rightSeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
            {
                dizhuMulti =
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.dizhuSeatId - 1] *
                  (tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.oppositeSeatId - 1]);
            }

            else if (MonoSingleton<Normal4Manager>.Instance.oppositeSeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
            {
                dizhuMulti =
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.dizhuSeatId - 1] *
                  (tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.leftSeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.mySeatId - 1] +
                  tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.rightSeatId - 1]);
            }
            // For example, base 1, call 3, bomb 2, bcmulti 1, chuntian 1, landlord seatmulti 2 and
            // others 1, 1 and 2 give 2 × 4 = 8, and then 1 × 3 × 2 × 1 × 8 × 1 = 48.
            long multiple = baseRoomMulti * call * bombCount * tempGameWin.stat.bcmulti * dizhuMulti * tempGameWin.stat.chuntian;
            return multiple.ToString();
        }

        /// <summary>
        /// Uses the same factors as the landlord, but multiplies this seat's seatmulti by the
        /// landlord's. With the numbers from SetDizhuMulti, a farmer with seatmulti 2 gets 1 × 3 ×
        /// 2 × 1 × 2 × 1 × 2 = 24. The three farmers' values 12, 12 and 24 add up to the landlord's
        /// 48.
        /// </summary>
        private string SetNongMinMulti(int seatMulti)
        {
            TableCallGameWin tempGameWin = MonoSingleton<Normal4Manager>.Instance.gameWinData;
            long bombCount = tempGameWin.stat.bombMulti;
            int baseRoomMulti = MonoSingleton<Normal4Manager>.Instance.tableInfo.config.basemulti;
            int dizhuMulti = tempGameWin.seatmulti[MonoSingleton<Normal4Manager>.Instance.dizhuSeatId - 1];
            int call = tempGameWin.stat.call <= 0 ? 1 : tempGameWin.stat.call;
            long multiple = baseRoomMulti * call * bombCount * tempGameWin.stat.bcmulti * seatMulti * tempGameWin.stat.chuntian * dizhuMulti;

            return multiple.ToString();
        }

        /// <summary>
        /// Takes the scoreboard data when the load is requested. When the asset arrives, it
        /// instantiates the prefab under the first row's scoreboard info node, resets its local
        /// transform, and initialises it with that data.
        /// </summary>
        private void LoadScoreboardDetailsPrefab()
        {
            ScoreRankingScoreUpDetail scoreboardData = MonoSingleton<Normal4Manager>.Instance.gameWinData.scoreRankingScoreUpDetail;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(SCOREBOARD_DETAILS_PREFAB, typeof(GameObject), new Action<UnityEngine.Object>((pref) =>
            {
                var pretab = pref as GameObject;
                Transform scoreboardDetailsGo = UnityEngine.Object.Instantiate(pretab).transform;
                scoreboardDetailsGo.SetParent(_scoreboardDetailsParent);
                UnityExtension.LocalNormalize(scoreboardDetailsGo);
                scoreboardDetailsGo.gameObject.SetActive(true);
                UITableScoreboardDetails scoreboardDetails = CommonTools.GetOrAddComponent<UITableScoreboardDetails>(scoreboardDetailsGo.gameObject);
                scoreboardDetails.Init(scoreboardData);
            }), true, false);
        }

        private void ShowBtnTask()
        {
            _taskBtnObj.SetActive(true);
        }

        /// <summary>
        /// Loads the charge-button prefab asynchronously and quietly gives up if the asset is null,
        /// has no Button or the parent is gone. It instantiates a copy under the parent and shows
        /// either the normal or the privilege description depending on IsPrivilege.
        /// </summary>
        private void ShowSharkChargeIcon()
        {
            Transform sharkBtnParent = _sharkBtnPos;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(MonoSingleton<SharkChargeMgr>.Instance.SharkChargeBtnPrefabPath, typeof(GameObject), obj =>
            {
                if (obj == null)
                {
                    return;
                }
                var prefabBtn = ((GameObject)obj).GetComponent<Button>();
                if (prefabBtn == null)
                {
                    return;
                }
                if (sharkBtnParent == null)
                {
                    return;
                }
                _sharkChargeBtn = Instantiate(prefabBtn, sharkBtnParent);
                if (_sharkChargeBtn != null)
                {
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                }
            }, true, false);
        }

        private void SharkChargeBtnFunc()
        {
            // Passes the table-result entry point as an int to identify where the charge flow was
            // opened from.
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn((int)ShakeChargeEnum.tableResult);
        }


        #region 长按隐藏界面查看牌桌

        /// <summary>
        /// Starts a new press with the timer at zero and the content counted as visible.
        /// </summary>
        private void OnPointerDown_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
        }

        /// <summary>
        /// Ends the press. The screen is restored only if the press outlasted the threshold; a
        /// short tap changes nothing. For example, releasing after 0.15 s leaves the view as it
        /// was, while releasing after 1 s rescales both roots back to 1.
        /// </summary>
        private void OnPointerUp_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            isLongPress = false;
            // 显示内容
            if (curLongPressTime > longPressDurationTime)
            {
                //内容归位
                bgRoot.localScale = Vector3.one;
                contentRoot.localScale = Vector3.one;
                isHideContentRoot = false;
            }
            curLongPressTime = 0;
        }

        /// <summary>
        /// Advances the press timer every frame while a press is held and the content is not yet
        /// hidden. Once the time passes 0.2 s, it scales both roots to zero and stops counting
        /// until the next press.
        /// </summary>
        public void Update()
        {
            if (isLongPress)
            {
                if (!isHideContentRoot)
                {
                    curLongPressTime += Time.unscaledDeltaTime;  // 因为不能算在TimeScale里
                    if (curLongPressTime > longPressDurationTime)
                    {
                        // 隐藏内容
                        bgRoot.localScale = Vector3.zero;
                        contentRoot.localScale = Vector3.zero;
                        isHideContentRoot = true;
                    }
                }
            }
        }

        #endregion
    }

}
