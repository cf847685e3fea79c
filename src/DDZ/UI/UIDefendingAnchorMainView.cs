/*
 * Drives the main screen of the defending-anchor event. initView caches UI nodes by hierarchy path
 * and wires the fixed buttons. OnEnable registers event handlers, starts a 5-second info poll, and
 * loads a cached or downloaded background before it shows the content; OnDisable removes the
 * handlers and closes the companion windows. Every refresh runs through Init, which reads the
 * shared DefendingAnchorMgr snapshot and uses the anchor's state, the user's identity and the
 * match state to toggle status nodes, rebind button listeners and fill ten defender slots. Server
 * replies arrive as EventCenter events, whose handlers show tips, record tracking events, open
 * windows or request a fresh snapshot.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// OnEnable and Init dereference the nodes that initView caches, so initView has to have run
    /// before the view is first enabled.
    /// </summary>
    public class UIDefendingAnchorMainView : UIAniBaseView
    {
        /// <summary>
        /// initView hides this root. It is shown only once the background has loaded, or at once
        /// when there is no background URL, so the defender slots and status buttons appear after
        /// the backdrop.
        /// </summary>
        protected Transform contentRoot;
        protected Transform contentTopRoot;

        protected Button btn_x;
        protected Text awardPool;
        protected Text textAllCoin;

        protected UISoundButton sponsorBtn;


        protected Text anchorName;
        protected URLRawImage anchorIcon;
        protected Transform anchorSuccessStatus;
        protected Transform anchorMatchStatus;
        protected Transform anchorFightStatus;
        protected Transform anchorOutStatus;
        protected Text anchorOutText;
        protected Button anchorSaveBtn;
        protected Transform anchorSaveNode;
        protected Transform anchorHeadEffect;
        protected Transform anchorWinAgain;
        protected Text anchorWinAgainTxt;

        protected Text playmode;


        protected Button signUpBtn;

        protected Transform outBox;
        protected Button outBtn;

        protected Button challengeBtn;
        protected Text challengeTxt;

        protected Transform waitOtherBox;
        protected Transform saveOtherBox;

        protected Transform waitAnchorBox;
        protected Text waitAnchorTips;

        protected Transform anchorBeginBox;
        protected Text anchorBeginRound;
        protected Button anchorBeginBtn;
        protected Image fightStartGreyBtn;

        /// <summary>
        /// Handle of the running revive countdown. Init stops it before starting another, so only
        /// one countdown writes the save box tip at a time.
        /// </summary>
        protected Coroutine reviveoRoutime;
        protected Coroutine anchorBeginRoutime;

        protected UISoundButton _rankBtn;
        protected Transform _rankBtnArrow;

        /// <summary>
        /// Evaluates to (501, 0, 0): 678.5 - 177.5 = 501, and the Vector2 widens to a Vector3 with
        /// z = 0. ShowRankPage tweens the rank button to this spot when the page opens.
        /// </summary>
        protected Vector3 _rankBtnTargetPos = new Vector2(678.5f -177.5f, 0);   //坐标向左偏移
        /// <summary>
        /// ShowRankPage rotates the arrow to this angle on opening and back to zero on closing.
        /// </summary>
        protected Vector3 _rankBtnArrowTargetRotate = new Vector3(0, 0, 180);   //美术素材是向右的，所以这里是偏转180度

        protected UISoundButton btn_coin;

        protected DefendingAnchorRankPage _rankPage;
        /// <summary>
        /// The page slides to local zero when shown and back to this captured position when hidden.
        /// initView reads it once, before any tween has moved the node.
        /// </summary>
        protected Vector3 _rankPageDefualtLocPos;

        protected Vector3 _rankBtnDefualtPos;

        /// <summary>
        /// Tab the rank page shows. It is kept across closing and reopening, so the page reopens on
        /// the last tab chosen.
        /// </summary>
        protected DefendingAnchorRankType _curShowRankType = DefendingAnchorRankType.Round;
        /// <summary>
        /// Round whose results the Round tab shows. ShowRankPage resets it to the current match
        /// round, and RankPageTabClick pages it between 1 and the current round.
        /// </summary>
        protected int _curRankRound = 0;	//当前排行榜轮次

        protected Text donateShowTxt;

        protected UISoundButton sponsorRank;

        protected Button btn_help;

        private Image bgImage;

        /// <summary>
        /// Callback type of LoadTexture. The texture is null when a download fails, and url is the
        /// address that was requested.
        /// </summary>
        public delegate void LoadEnd(Texture2D texture, string url);
        /// <summary>
        /// Static cache folder shared by every instance. OnEnable fills it once per process, and
        /// LoadTexture and its save step build file names from it, so it must be set before
        /// LoadTexture runs.
        /// </summary>
        private static string path;

        /// <summary>
        /// Last known state of each filled defender slot, keyed by slot number 1 to 10. OnEnable
        /// replaces it with an empty dictionary before Init writes to it.
        /// </summary>
        protected Dictionary<int, AnchorStateEnum> lastStatusDic;

        /// <summary>
        /// State of the anchor as of the last Init. It is reset to DEFAULT on every enable.
        /// </summary>
        protected AnchorStateEnum anchorLastStatus;

        protected Transform sponsorRankBox;

        /// <summary>
        /// Revive-rule banner. Its active flag doubles as a marker that the banner has been shown,
        /// so its fades play only after some branch has hidden the node again.
        /// </summary>
        protected Transform tipsNode;
        protected Text roundTipsTxt;

        /// <summary>
        /// Rounds for which the round-start window has already opened. It is created with the
        /// instance and never cleared here, so it survives disable and re-enable, and each round
        /// number opens that window at most once per instance.
        /// </summary>
        protected Dictionary<int, bool> roundStartDic = new Dictionary<int, bool>();

        /// <summary>
        /// Flipped by ShowRankPage. RankRefresh redraws the page only while this is true.
        /// </summary>
        private bool isRankShow = false;

        public override void initView()
        {
            // Each Find path must exist in the prefab. Find returns null for a missing child, and
            // the GetComponent call or later use that follows would then throw.
            bgImage = transform.Find("bg1").GetComponent<Image>();
            contentRoot = transform.Find("ContentRoot");
            // Content stays hidden until OnEnable has the background ready.
            contentRoot.gameObject.SetActive(false);
            contentTopRoot = transform.Find("ContentTopRoot");

            awardPool = contentTopRoot.Find("moneyNode/moneyBg/awardPool").GetComponent<Text>();

            sponsorBtn = contentTopRoot.Find("moneyNode/sponsorBtn").GetComponent<UISoundButton>();


            anchorName = contentRoot.Find("center/anchorHeadBox/anchorName").GetComponent<Text>();
            anchorIcon = contentRoot.Find("center/anchorHeadBox/anchorIcon").GetComponent<URLRawImage>();
            anchorSuccessStatus = contentRoot.Find("center/anchorHeadBox/success");
            anchorMatchStatus = contentRoot.Find("center/anchorHeadBox/matching");
            anchorFightStatus = contentRoot.Find("center/anchorHeadBox/fighting");
            anchorOutStatus = contentRoot.Find("center/anchorHeadBox/out");
            anchorOutText = contentRoot.Find("center/anchorHeadBox/out/bg/text").GetComponent<Text>();
            anchorSaveNode = contentRoot.Find("center/anchorHeadBox/saveNode");
            anchorSaveBtn = contentRoot.Find("center/anchorHeadBox/saveNode/saveBtn").GetComponent<Button>();
            anchorHeadEffect = contentRoot.Find("center/anchorHeadBox/anchorHeadEffect");
            anchorWinAgain = contentRoot.Find("center/anchorHeadBox/winAgain");
            anchorWinAgainTxt = contentRoot.Find("center/anchorHeadBox/winAgain/text").GetComponent<Text>();


            playmode = contentRoot.Find("playmode").GetComponent<Text>();


            signUpBtn = contentRoot.Find("status/signUpBtn").GetComponent<Button>();

            outBox = contentRoot.Find("status/outBox");
            outBtn = outBox.Find("outBtn").GetComponent<Button>();

            challengeBtn = contentRoot.Find("status/challengeBtn").GetComponent<Button>();
            challengeTxt = contentRoot.Find("status/challengeBtn/round").GetComponent<Text>();

            waitOtherBox = contentRoot.Find("status/waitOtherBox");
            saveOtherBox = contentRoot.Find("status/saveOtherBox");

            waitAnchorBox = contentRoot.Find("status/waitAnchorBox");
            waitAnchorTips = contentRoot.Find("status/waitAnchorBox/tips").GetComponent<Text>();

            textAllCoin = contentTopRoot.Find("btn_coin/txtCoin").GetComponent<Text>();
            anchorBeginBox = contentRoot.Find("status/anchorBeginBox");
            anchorBeginRound = anchorBeginBox.Find("round").GetComponent<Text>();
            anchorBeginBtn = anchorBeginBox.Find("fightStartBtn").GetComponent<Button>();

            fightStartGreyBtn = anchorBeginBox.Find("fightStartGreyBtn").GetComponent<Image>();


            donateShowTxt = contentTopRoot.Find("top/Panel/text").GetComponent<Text>();
            sponsorRankBox = contentTopRoot.Find("top");

            tipsNode = contentRoot.Find("tipsNode");
            roundTipsTxt = tipsNode.Find("text").GetComponent<Text>();
            btn_help = contentTopRoot.Find("btn_Help").GetComponent<Button>();
            // Clearing runtime listeners before adding one keeps each button at a single handler
            // even if initView runs again.
            btn_help.onClick.RemoveAllListeners();
            btn_help.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainRuleView>();
            });

            sponsorRank = contentTopRoot.Find("top/rankBtn").GetComponent<UISoundButton>();
            sponsorRank.onClick.RemoveAllListeners();
            sponsorRank.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                UIDefendingAnchorSponsorRanViewData uiData = new UIDefendingAnchorSponsorRanViewData();
                // The sponsor rank window receives the current anchorId through its view data.
                uiData.anchorId = Singleton<DefendingAnchorMgr>.Instance.anchorId;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSponsorRankView>(null, uiData);
            });

            btn_x = contentTopRoot.Find("btn_back").GetComponent<Button>();
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // The back button picks one of four exits from the user's role and the match
                // state. The exits differ in whether the user is asked first, whether a sign-out
                // is sent, and where the user lands.
                if (Singleton<DefendingAnchorMgr>.Instance.IsDefender())
                {
                    // A defender who is not the anchor, before the match begins, is asked to
                    // confirm. The second action, paired with the second button label, sends a
                    // sign-out, closes this view and requests the anchor list again.
                    if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.anchorId != UserData.Instance.userId && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.NOTBEGIN)
                    {
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 　　示", "退出将自动退出报名，确定退出吗？", "取消", "确定", () => { }
                        , () =>
                        {
                            Singleton<DefendingAnchorMgr>.Instance.SendSignOut(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                            Singleton<DefendingAnchorMgr>.Instance.SendAnchorList2();
                        }
                        , () => { }, true);
                    }
                    else
                    {
                        //是否有保卫者没倒，没倒不能退
                        if (Singleton<DefendingAnchorMgr>.Instance.DefenderCheckOut())
                        {
                            // DefenderCheckOut gates this exit. When it passes, the lobby's stored
                            // event info is cleared before the lobby opens; otherwise a tip is
                            // shown and the view stays open.
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                            MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo = null;
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                        }
                        else
                        {
                            GameCommon.ShowDefendingAnchorTips("参与活动中，暂不能退出");
                        }
                    }
                }
                else
                {
                    // A user who has only signed up gets the same confirmation flow as above.
                    if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.identity == UserIdentityEnum.SignIn)
                    {
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 　　示", "退出将自动退出报名，确定退出吗？", "取消", "确定", () => { }
                        , () =>
                        {
                            Singleton<DefendingAnchorMgr>.Instance.SendSignOut(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                            Singleton<DefendingAnchorMgr>.Instance.SendAnchorList2();
                        }
                        , () => { }, true);
                    }
                    else
                    {
                        // Anyone else leaves at once, with no prompt: a sign-out request for this
                        // room and anchor is sent, the view closes, the manager is cleared and the
                        // lobby opens.
                        Singleton<DefendingAnchorMgr>.Instance.SendSignOut(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                        Singleton<DefendingAnchorMgr>.Instance.Clear();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                    }
                }
            });


            sponsorBtn.RemoveAllListeners();
            sponsorBtn.AddListener(OpenDonateView, true);


            _rankBtn = contentRoot.Find("rankroot/rankBtn").GetComponent<UISoundButton>();
            _rankBtn.RemoveAllListeners();
            _rankBtn.AddListener(ShowRankPage, true);
            // Captured before any tween, so that ShowRankPage can return the button to this spot.
            _rankBtnDefualtPos = _rankBtn.transform.localPosition;

            _rankBtnArrow = contentRoot.Find("rankroot/rankBtn/arrow");

            //活动的排行榜
            _rankPage = contentRoot.Find("rankroot/defendinganchorrankpage").gameObject.TryAddComponent<DefendingAnchorRankPage>();
            // TryAddComponent attaches the rank page behaviour if it is missing. The page's local
            // position is read here, before any slide, and serves as its closed position.
            _rankPageDefualtLocPos = _rankPage.transform.localPosition;
            btn_coin = contentTopRoot.Find("btn_coin").GetComponent<UISoundButton>();
            btn_coin.AddListener(OnClickCoin, true);
        }


        protected override void OnEnable()
        {
            // The barrage window opened here is closed again in OnDisable.
            base.OnEnable();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorBarrageView>();
            // Handlers are registered before the first request goes out, so any event raised after
            // that request reaches this view. UnRegisterEventHandler in OnDisable undoes this
            // registration.
            RegisterEventHandler();

            // StartCoroutine runs the coroutine up to its first yield at once, so the first
            // SendInfo goes out here and then repeats every 5 seconds.
            StartCoroutine(RequestInfo());

            // The slot-state dictionary must exist before Init, because InitDefendListInfo writes
            // to it for every filled slot.
            lastStatusDic = new Dictionary<int, AnchorStateEnum>();
            anchorLastStatus = AnchorStateEnum.DEFAULT;
            // Init draws from whatever snapshot the manager already holds, so the screen fills
            // without waiting for the poll's reply. If that snapshot is null or not ok, the view
            // closes itself here.
            Init();

            // The static path is computed once per process, and later enables reuse it.
            if (String.IsNullOrEmpty(path))
            {
                path = Application.persistentDataPath + "/ImageCache/";
            }

            // The directory check runs on every enable, so a removed cache folder is recreated
            // before LoadTexture writes to it.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string bgUrl = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.bgPic;
            if (!string.IsNullOrEmpty(bgUrl))
            {
                LoadEnd callback = delegate (Texture2D tex2d, string url)
                {
                    // On a failed load the texture is null and this returns early, after
                    // ContentRoot, which initView hid, has been shown.
                    bgImage.gameObject.SetActive(true);
                    contentRoot.gameObject.SetActive(true);
                    if (tex2d == null)
                    {
                        return;
                    }
                    // On success the texture becomes a sprite that covers the whole image with a
                    // centred pivot, and the Image is resized to the texture's native size.
                    var splite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f));
                    transform.Find("bg1").GetComponent<Image>().sprite = splite;
                    transform.Find("bg1").GetComponent<Image>().SetNativeSize();
                };
                // The content stays hidden until this coroutine calls back, whether the image
                // comes from the disk cache or from the network.
                StartCoroutine(LoadTexture(bgUrl, callback));
            }
            else
            {
                // With no background URL, nothing is loaded and the content is shown straight
                // away.
                bgImage.gameObject.SetActive(true);
                contentRoot.gameObject.SetActive(true);
            }

            // Any of the four table and settlement windows named here that are still open are
            // closed. Then the lobby-return event is sent and the lobby and play-mode flags are
            // set.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableJD>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableWuWangZha>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanWuWangZha>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();
            }
            EventCenter.Instance.SendEvent(TableEvent.DefendingAnchorReturnLobby);
            MonoSingleton<LobbyMgr>.Instance._isBackFromTable = true;
            MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = false;

        }
        /// <summary>
        /// Each registration here has a matching Unregister in UnRegisterEventHandler. Adding one
        /// without the other could leave a handler bound after the view is disabled.
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorInfo, Init);
            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorSignIn, SignInRefresh);
            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorSignOut, SignOutRefresh);

            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorAttack, ChallengeRefresh);
            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorRevive, ReviveRefresh);
            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorRoundStart, RoundStartRefresh);

            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorDonateResult, DonateShowRefresh);
            // RankRefresh takes the tab id as an int argument that the event carries.
            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorRank, RankRefresh);
            EventCenter.Instance.Register(DefendingAnchorEvent.DefendingAnchorDestroy, DestroyRefresh);

            EventCenter.Instance.Register(EventTypesRegister.UpdateCoin, UpdateCoin);
        }
        protected override void OnDisable()
        {

            //这里关闭一下打赏榜的界面
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();

            // After the base disable, event handlers are removed and the donate and barrage
            // windows that belong to this screen are closed.
            base.OnDisable();
            UnRegisterEventHandler();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorDonateView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorBarrageView>();
        }
        /// <summary>
        /// Mirrors RegisterEventHandler entry for entry, with the same event and handler pairs.
        /// </summary>
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorInfo, Init);
            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorSignIn, SignInRefresh);
            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorSignOut, SignOutRefresh);

            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorAttack, ChallengeRefresh);
            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorRevive, ReviveRefresh);
            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorRoundStart, RoundStartRefresh);

            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorDonateResult, DonateShowRefresh);
            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorRank, RankRefresh);
            EventCenter.Instance.Unregister(DefendingAnchorEvent.DefendingAnchorDestroy, DestroyRefresh);

            EventCenter.Instance.Unregister(EventTypesRegister.UpdateCoin, UpdateCoin);
        }


        /// <summary>
        /// Toggles the slide-out rank page. Opening slides the page and button in over 0.2 s, asks
        /// the server for the current tab and draws cached data at once. Closing slides both back
        /// and unbinds the page callbacks.
        /// </summary>
        protected void ShowRankPage()
        {
            isRankShow = !isRankShow;
            if (isRankShow)
            {
                // InitUI runs on every open, before the callbacks are bound and before data is
                // drawn.
                _rankPage.InitUI();
                _rankPage.transform.DOLocalMove(Vector3.zero, 0.2f);
                _rankBtn.transform.DOLocalMove(_rankBtnTargetPos, 0.2f);

                _rankBtnArrow.DOLocalRotate(_rankBtnArrowTargetRotate, 0.2f);
                // The Round tab is reset to the match's current round on every open, so paging
                // back to earlier rounds does not carry over between openings.
                if (_curShowRankType == DefendingAnchorRankType.Round)
                {
                    _curRankRound = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.round;
                    Singleton<DefendingAnchorMgr>.Instance.SendRoundResult(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                }
                else
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId, _curShowRankType);
                }


                _rankPage.SetClickAction(RankTabClick);
                _rankPage.SetClickPageCal(RankPageTabClick);
                // Cached data is drawn immediately. When the requested reply arrives, RankRefresh
                // redraws the page if it is still open on that tab.
                RefeshRankPageData(_curShowRankType);
            }
            else
            {
                _rankPage.transform.DOLocalMove(_rankPageDefualtLocPos, 0.2f);
                _rankBtn.transform.DOLocalMove(_rankBtnDefualtPos, 0.2f);
                _rankBtnArrow.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);

                // With the callbacks cleared, tab or paging clicks on the hidden page cannot
                // change the state.
                _rankPage.SetClickAction(null);
                _rankPage.SetClickPageCal(null);
            }
        }
        /// <summary>
        /// 刷新排行版
        /// </summary>
        /// <param name="clickType"></param>
        protected void RefeshRankPageData(DefendingAnchorRankType clickType)
        {
            // The list is chosen by _curShowRankType, and every caller in this file passes that
            // same field as clickType. Round data is looked up by _curRankRound, other tabs by
            // their type.
            List<DefendingAnchorRankIemViewData> data;
            if (_curShowRankType == DefendingAnchorRankType.Round)
            {
                data = Singleton<DefendingAnchorMgr>.Instance.GetRoundData(Singleton<DefendingAnchorMgr>.Instance.anchorId, _curRankRound);
            }
            else
            {
                data = Singleton<DefendingAnchorMgr>.Instance.GetRankData(Singleton<DefendingAnchorMgr>.Instance.anchorId, _curShowRankType);
            }
            _rankPage.SelectTab(_curShowRankType, data, _curRankRound);
        }
        protected void RankTabClick(DefendingAnchorRankType clickType)
        {
            // Clicking the tab already shown does nothing, so no duplicate request is sent.
            if (_curShowRankType == clickType) return;

            _curShowRankType = clickType;
            // Switching to Round keeps the last _curRankRound instead of jumping to the current
            // round as ShowRankPage does.
            if (_curShowRankType == DefendingAnchorRankType.Round)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendRoundResult(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
            }
            else
            {
                Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId, _curShowRankType);
            }


            // Cached data is drawn now; RankRefresh draws the fresh reply when it arrives.
            RefeshRankPageData(_curShowRankType);
        }
        protected void RankPageTabClick(int clickType)
        {
            // clickType 1 steps back and any other value steps forward, clamped to 1 through the
            // current match round. With the match in round 3: from round 3, forward stays at 3 and
            // back gives 2; from round 1, back stays at 1.
            if (clickType == 1)
            {
                //切换上一轮
                if (_curRankRound > 1)
                {
                    _curRankRound--;
                }
            }
            else
            {
                //切换下一轮
                if (_curRankRound < Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.round)
                {
                    _curRankRound++;
                }
            }
            // Paging sends no request. It draws whatever data the manager has cached for that
            // round.
            List<DefendingAnchorRankIemViewData> data = Singleton<DefendingAnchorMgr>.Instance.GetRoundData(Singleton<DefendingAnchorMgr>.Instance.anchorId, _curRankRound); ;
            _rankPage.SelectTab(_curShowRankType, data, _curRankRound);
        }
        /// <summary>
        /// Polls every 5 seconds with no exit condition. It ends only when Unity stops the view's
        /// coroutines, and OnEnable starts a new one each time.
        /// </summary>
        IEnumerator RequestInfo()
        {
            while (true)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                yield return new WaitForSeconds(5);
            }
        }

        /// <summary>
        /// Most recent revive popup created by LoadUITip. Its button callbacks destroy whatever
        /// this field refers to and then clear it.
        /// </summary>
        GameObject go = null;

        /// <summary>
        /// Rebuilds the whole screen from the manager's current snapshot. It runs from OnEnable and
        /// on every DefendingAnchorInfo event, so it has to tolerate repeated runs: listeners are
        /// cleared before they are added, and one-shot animations are gated by node visibility or
        /// by roundStartDic.
        /// </summary>
        void Init()
        {

            DefendingAnchorInfoResult mainInfo = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo;

            // A null snapshot and an isOk of 0 both end the activity. A one-button notice is shown
            // and this view closes before any node is touched.
            if (mainInfo == null)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("主播保卫战", "等待超时，活动自动关闭", "确定");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                return;
            }

            if (mainInfo.isOk == 0)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("主播保卫战", "等待超时，活动自动关闭", "确定");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                return;
            }


            // The head effect is switched on at every refresh; only the REVIVING branch switches
            // it off again.
            anchorHeadEffect.gameObject.SetActive(true);
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            // N0 adds group separators and no decimals. For example, a pool of 1234567 shows as
            // 1,234,567 under an English culture.
            awardPool.text = String.Format("金库 {0}", mainInfo.poolChip.ToString("N0"));
            // The text's parent and grandparent layouts are rebuilt now, so the pool box fits the
            // new text in this frame rather than at the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(awardPool.transform.parent.gameObject.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(awardPool.transform.parent.parent.gameObject.GetComponent<RectTransform>());

            anchorName.text = mainInfo.anchorInfo.name;
            anchorIcon.ImgUrl = mainInfo.anchorInfo.avatar;
            // Shows the play mode followed by the minimum chip in its short display form.
            playmode.text = String.Format("{0}({1})", mainInfo.matchSetting.playmode, GameCommon.ConvertLongNum2DisplayStr(mainInfo.matchSetting.minChip));

            // The avatar material switch depends only on whether the anchor is ELIMINATED.
            anchorIcon.SetImgMaterial(mainInfo.anchorInfo.state == AnchorStateEnum.ELIMINATED);


            // Each anchor state shows its own status node and hides the others. The active check
            // only skips re-activating a node that is already shown.
            if (mainInfo.anchorInfo.state == AnchorStateEnum.OK)
            {
                if (!anchorSuccessStatus.gameObject.activeSelf)
                {
                    anchorSuccessStatus.gameObject.SetActive(true);
                }
                anchorFightStatus.gameObject.SetActive(false);
                anchorMatchStatus.gameObject.SetActive(false);
                anchorOutStatus.gameObject.SetActive(false);
                anchorSaveNode.gameObject.SetActive(false);

                // The streak banner plays only while it is inactive: it fades in over 2 s, waits 2
                // s and fades out over 2 s. It stays active at alpha 0 afterwards, so it replays
                // only after a non-OK state has hidden it. A streak of 1 never shows it.
                if (mainInfo.anchorInfo.winStreak >= 2 && !anchorWinAgain.gameObject.activeSelf)
                {
                    anchorWinAgain.gameObject.SetActive(true);
                    anchorWinAgainTxt.text = string.Format("{0}连胜", mainInfo.anchorInfo.winStreak); 
                    anchorWinAgain.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                    {
                        anchorWinAgain.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(2.0f);
                    });
                }
            }
            else if (mainInfo.anchorInfo.state == AnchorStateEnum.MATCHING)
            {
                if (!anchorMatchStatus.gameObject.activeSelf)
                {
                    anchorMatchStatus.gameObject.SetActive(true);
                }
                // In MATCHING the anchor-begin label is prefilled with the current over the
                // maximum round, for example round 2 of 10.
                anchorBeginRound.text = string.Format("第{0}/{1}轮", mainInfo.matchState.round, mainInfo.matchSetting.maxRound);
                anchorSuccessStatus.gameObject.SetActive(false);
                anchorFightStatus.gameObject.SetActive(false);
                anchorOutStatus.gameObject.SetActive(false);
                anchorSaveNode.gameObject.SetActive(false);
                anchorWinAgain.gameObject.SetActive(false);
            }
            else if (mainInfo.anchorInfo.state == AnchorStateEnum.PLAYING)
            {
                if (!anchorFightStatus.gameObject.activeSelf)
                {
                    anchorFightStatus.gameObject.SetActive(true);
                }
                anchorSuccessStatus.gameObject.SetActive(false);
                anchorMatchStatus.gameObject.SetActive(false);
                anchorOutStatus.gameObject.SetActive(false);
                anchorSaveNode.gameObject.SetActive(false);
                anchorWinAgain.gameObject.SetActive(false);
            }
            else if (mainInfo.anchorInfo.state == AnchorStateEnum.REVIVING)
            {
                if (!anchorSaveNode.gameObject.activeSelf)
                {
                    anchorSaveNode.gameObject.SetActive(true);
                }
                // Only this branch turns off the head effect. The save node is the single status
                // shown while the anchor awaits revival.
                anchorHeadEffect.gameObject.SetActive(false);
                anchorSuccessStatus.gameObject.SetActive(false);
                anchorMatchStatus.gameObject.SetActive(false);
                anchorFightStatus.gameObject.SetActive(false);
                anchorOutStatus.gameObject.SetActive(false);
                anchorWinAgain.gameObject.SetActive(false);

                // The save listener is cleared and rebound on every refresh, so repeated polls do
                // not stack handlers. The closure keeps this refresh's snapshot for the fee and
                // user id.
                anchorSaveBtn.onClick.RemoveAllListeners();
                anchorSaveBtn.onClick.AddListener(delegate
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    // The prompt wording depends on whether the anchor is the current user. The
                    // anchor's userId is passed as the revive target, and the fee shown is the
                    // anchor revive fee.
                    string strtip = mainInfo.anchorInfo.userId == UserData.Instance.userId ? "花费{0}金币可以复活自己" : "花费{0}金币可以复活他";
                    StartCoroutine(LoadUITip(string.Format(strtip, GameCommon.ConvertLongNum2DisplayStr(mainInfo.matchSetting.reviveFee.anchor.count)), mainInfo.anchorInfo.userId));
                });

            }
            else if (mainInfo.anchorInfo.state == AnchorStateEnum.ELIMINATED)
            {
                if (!anchorOutStatus.gameObject.activeSelf)
                {
                    anchorOutStatus.gameObject.SetActive(true);
                }
                anchorSuccessStatus.gameObject.SetActive(false);
                anchorMatchStatus.gameObject.SetActive(false);
                anchorFightStatus.gameObject.SetActive(false);
                anchorSaveNode.gameObject.SetActive(false);
                anchorWinAgain.gameObject.SetActive(false);
                // The label names the round the anchor fell in, taken from anchorInfo.maxRound.
                anchorOutText.text = string.Format("倒在第{0}轮", mainInfo.anchorInfo.maxRound.ToString());
            }


            anchorLastStatus = mainInfo.anchorInfo.state;

            // The next-round waiting text is capped at round 10: round 3 gives 4, while round 9
            // and round 10 both give 10. When the current round equals maxRound, the text is
            // replaced by a wait-for-results message.
            string title = string.Format("等待主播开启第{0}轮...", Math.Min(mainInfo.matchState.round + 1, 10));
            if(mainInfo.matchState.round == mainInfo.matchSetting.maxRound)
            {
                title = "请等待活动结果...";
            }
            waitAnchorTips.text = title;
            // Sets the status area from identity and match state. A RESULT state under any of the
            // four identities closes this view, opens the result view and returns immediately.
            switch (mainInfo.identity)
            {
                case UserIdentityEnum.Normal:
                    {
                        // Plain viewers before the start see only the sign-up button. Its click
                        // sends a sign-in for this room and anchor, and SignInRefresh handles the
                        // reply.
                        if (mainInfo.matchState.state == MatchStateEnum.NOTBEGIN)
                        {
                            signUpBtn.gameObject.SetActive(true);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(false);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);

                            InitDefendListInfo();

                            signUpBtn.onClick.RemoveAllListeners();
                            signUpBtn.onClick.AddListener(delegate
                            {
                                SoundMgr.Instance.PlayVoice("btn_click_positive");
                                Singleton<DefendingAnchorMgr>.Instance.SendSigin(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                            });
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.MATCHING)
                        {
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(true);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(false);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);

                            InitDefendListInfo();

                            // The challenge button shows the current over the maximum round. Its
                            // click sends an attack; ChallengeRefresh closes this view on success.
                            challengeTxt.text = string.Format("第{0}/{1}轮", mainInfo.matchState.round, mainInfo.matchSetting.maxRound);
                            challengeBtn.onClick.RemoveAllListeners();
                            challengeBtn.onClick.AddListener(delegate
                            {
                                SoundMgr.Instance.PlayVoice("btn_click_positive");
                                Singleton<DefendingAnchorMgr>.Instance.SendAttack(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                                
                                //这里把可能因为主主播剩余不足被强制结算的界面关闭了
                                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
                                }

                            });


                            // The round-start window opens once per round number. The first
                            // refresh in MATCHING for a round records the round in roundStartDic,
                            // so later polls in the same round skip it.
                            if (!roundStartDic.ContainsKey(mainInfo.matchState.round))
                            {
                                 MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorRoundPlayView>();
                                 roundStartDic.Add(mainInfo.matchState.round, true);
                            }


                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.WAITING)
                        {

                            //复活提示
                            if (!tipsNode.gameObject.activeSelf)
                            {
                                // Showing the node marks the banner as shown. Because the node
                                // stays active after fading, later polls in this state do not
                                // repeat the fade.
                                tipsNode.gameObject.SetActive(true);
                                // At the last revivable round the banner names the next round; for
                                // example, reviveRound 5 in round 5 gives round 6. If all
                                // defenders are out, the second message overwrites that text and
                                // both fades run. Each fade takes 2 s in, holds for 10 s and takes
                                // 2 s out.
                                if (mainInfo.matchState.round == mainInfo.matchSetting.reviveRound)
                                {
                                    roundTipsTxt.text = string.Format("第{0}轮开启后保卫者不能复活", mainInfo.matchState.round + 1);
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                                    {
                                        tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(10); ;
                                    });
                                }
                                if (Singleton<DefendingAnchorMgr>.Instance.DefenderCheckAllOut())
                                {
                                    roundTipsTxt.text = string.Format("保卫者全倒，主播不能被复活");
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                                    {
                                        tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(10);
                                    });
                                }
                            }

                            // Viewers in WAITING see only the wait-for-anchor box. tipsNode is
                            // left as the block above set it.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(true);
                            anchorBeginBox.gameObject.SetActive(false);

                            InitDefendListInfo();
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.RESULT)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                            return;
                        }
                        else
                        {
                            // Any other match state for a viewer shows only the waiting box and
                            // hides the banner.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(true);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);

                            InitDefendListInfo();
                        }
                    }
                    break;
                case UserIdentityEnum.SignIn:
                    {
                        // Signed-up users before the start get the withdraw box. The
                        // confirmation's second action sends a sign-out, and on a successful reply
                        // SignOutRefresh requests fresh info. tipsNode is not changed in this
                        // branch.
                        if (mainInfo.matchState.state == MatchStateEnum.NOTBEGIN)
                        {
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(true);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(false);
                            anchorBeginBox.gameObject.SetActive(false);

                            InitDefendListInfo();
                            outBtn.onClick.RemoveAllListeners();
                            outBtn.onClick.AddListener(delegate
                            {
                                SoundMgr.Instance.PlayVoice("btn_click_positive");
                                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 　　示", "确认退出报名吗？", "取消", "确定", () => { }
                                , () =>
                                {
                                    Singleton<DefendingAnchorMgr>.Instance.SendSignOut(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                                }
                                , () => { });

                            });
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.MATCHING)
                        {
                            // Only the round-start window is handled here. The status boxes keep
                            // whatever visibility the previous refresh left.
                            if (!roundStartDic.ContainsKey(mainInfo.matchState.round))
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorRoundPlayView>();
                                roundStartDic.Add(mainInfo.matchState.round, true);
                            }

                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.RESULT)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                            return;
                        }
                        else
                        {
                            // Other states show the waiting box. For signed-up users tipsNode is
                            // left unchanged.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(true);
                            anchorBeginBox.gameObject.SetActive(false);

                            InitDefendListInfo();
                        }
                    }
                    break;
                case UserIdentityEnum.Defender:
                    {
                        if (mainInfo.matchState.state == MatchStateEnum.NOTBEGIN)
                        {
                            // Defenders before the start get the same withdraw box and
                            // confirmation as signed-up users, and the banner is hidden.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(true);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(false);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);

                            InitDefendListInfo();
                            outBtn.onClick.RemoveAllListeners();
                            outBtn.onClick.AddListener(delegate
                            {
                                SoundMgr.Instance.PlayVoice("btn_click_positive");
                                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 　　示", "确认退出报名吗", "取消", "确定", () => { }
                                , () =>
                                {
                                    Singleton<DefendingAnchorMgr>.Instance.SendSignOut(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                                }
                                , () => { });
                            });
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.MATCHING)
                        {
                            // During matching a defender sees only the waiting box: there is no
                            // challenge button and no round-start window.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(true);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);

                            InitDefendListInfo();
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.WAITING)
                        {
                            //复活提示
                            if (!tipsNode.gameObject.activeSelf)
                            {
                                // Defenders in WAITING get the same one-time revive banner as
                                // plain viewers, with the same 2 s, 10 s and 2 s fades.
                                tipsNode.gameObject.SetActive(true);
                                if (mainInfo.matchState.round == mainInfo.matchSetting.reviveRound)
                                {
                                    roundTipsTxt.text = string.Format("第{0}轮开启后保卫者不能复活", mainInfo.matchState.round + 1);
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                                    {
                                        tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(10); ;
                                    });
                                }
                                if (Singleton<DefendingAnchorMgr>.Instance.DefenderCheckAllOut())
                                {
                                    roundTipsTxt.text = string.Format("保卫者全倒，主播不能被复活");
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                                    {
                                        tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(10);
                                    });
                                }
                            }

                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(true);
                            anchorBeginBox.gameObject.SetActive(false);

                            InitDefendListInfo();
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.RESULT)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                            return;
                        }
                        else
                        {
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(true);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);

                            InitDefendListInfo();
                        }
                    }
                    break;
                case UserIdentityEnum.Anchor:
                    {

                        // For the anchor in MATCHING only the defender slots are redrawn, and the
                        // status boxes are untouched. Match states with no branch here, such as
                        // NOTBEGIN, change no status node.
                        if (mainInfo.matchState.state == MatchStateEnum.MATCHING)
                        {
                            InitDefendListInfo();
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.PLAYING)
                        {
                            // While a match is playing, the anchor sees the wait-for-others box.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(true);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(false);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);
                            InitDefendListInfo();
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.REVIVING)
                        {
                            // While reviving, the anchor sees the save box, whose tip the
                            // countdown below keeps updating.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(true);
                            waitAnchorBox.gameObject.SetActive(false);
                            anchorBeginBox.gameObject.SetActive(false);
                            tipsNode.gameObject.SetActive(false);


                            InitDefendListInfo();
                            // Here the same countDown field is passed as a number of seconds to
                            // count down. Init runs every poll, so each poll in this state stops
                            // the previous countdown coroutine and starts a fresh one.
                            if (reviveoRoutime != null)
                            {
                                StopCoroutine(reviveoRoutime);
                            }
                            reviveoRoutime = StartCoroutine(TimeCountDown(mainInfo.matchState.countDown));

                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.WAITING)
                        {
                            // While waiting, the anchor sees the round-begin box with the current
                            // over the maximum round.
                            signUpBtn.gameObject.SetActive(false);
                            outBox.gameObject.SetActive(false);
                            challengeBtn.gameObject.SetActive(false);
                            waitOtherBox.gameObject.SetActive(false);
                            saveOtherBox.gameObject.SetActive(false);
                            waitAnchorBox.gameObject.SetActive(false);
                            anchorBeginBox.gameObject.SetActive(true);

                            InitDefendListInfo();

                            anchorBeginRound.text = string.Format("第{0}/{1}轮", mainInfo.matchState.round, mainInfo.matchSetting.maxRound);

                            // Here countDown is compared with the current universal time in
                            // seconds, so it acts as the moment the round may start. Before that
                            // moment the grey image stands in for the start button. Each 5-second
                            // poll re-checks, so the button can appear up to one poll interval
                            // late.
                            if (mainInfo.matchState.countDown > GameUtils.GetUniversalTimeSec())
                            {
                                fightStartGreyBtn.gameObject.SetActive(true);
                                anchorBeginBtn.gameObject.SetActive(false);
                            }
                            else
                            {
                                fightStartGreyBtn.gameObject.SetActive(false);
                                anchorBeginBtn.gameObject.SetActive(true);
                            }


                            // The click sends a round-start request, and RoundStartRefresh shows
                            // the reply's tip.
                            anchorBeginBtn.onClick.RemoveAllListeners();
                            anchorBeginBtn.onClick.AddListener(delegate
                            {
                                SoundMgr.Instance.PlayVoice("btn_click_positive");
                                Singleton<DefendingAnchorMgr>.Instance.SendRoundStart(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                            });

                            //复活提示
                            if (!tipsNode.gameObject.activeSelf)
                            {
                                // The anchor gets the same one-time revive banner as viewers and
                                // defenders.
                                tipsNode.gameObject.SetActive(true);
                                if (mainInfo.matchState.round == mainInfo.matchSetting.reviveRound)
                                {
                                    roundTipsTxt.text = string.Format("第{0}轮开启后保卫者不能复活", mainInfo.matchState.round + 1);
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                                    {
                                        tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(10); ;
                                    });
                                }
                                if (Singleton<DefendingAnchorMgr>.Instance.DefenderCheckAllOut())
                                {
                                    roundTipsTxt.text = string.Format("保卫者全倒，主播不能被复活");
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                                    {
                                        tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(10);
                                    });
                                }
                            }
                        }
                        else if (mainInfo.matchState.state == MatchStateEnum.RESULT)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                            return;
                        }
                    }
                    break;
            }


        }
        /// <summary>
        /// Fills the ten fixed slots userItem1 to userItem10 from defenderList in order, so slot i
        /// shows defenderList[i - 1]. With three defenders, slots 1 to 3 are filled and slots 4 to
        /// 10 show the empty placeholder. Entries past the tenth are not drawn.
        /// </summary>
        private void InitDefendListInfo()
        {
            DefendingAnchorInfoResult mainInfo = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo;

            for (int i = 1; i <= 10; i++)
            {
                // Every node is looked up by path on each call, so the prefab must contain all ten
                // items with these children.
                Transform item = contentRoot.Find("center/userBox/userItem" + i.ToString());
                Transform unsign = item.Find("default");
                Transform unsignEffect = item.Find("defaultEffect");
                Transform sign = item.Find("headBox");
                URLRawImage icon = item.Find("headBox/userIcon").GetComponent<URLRawImage>();
                Text name = item.Find("headBox/userName").GetComponent<Text>();

                Transform success = item.Find("status/success");
                Transform matching = item.Find("status/matching");
                Transform fighting = item.Find("status/fighting");
                Transform outdate = item.Find("status/out");
                Text outdateStatusText = item.Find("status/out/bg/text").GetComponent<Text>();
                Transform saveNode = item.Find("status/saveNode");
                Button saveBtn = saveNode.Find("saveBtn").GetComponent<Button>();
                Transform winAgain = item.Find("winAgain");
                Text winAgainText = item.Find("winAgain/text").GetComponent<Text>();


                // Declared inside the loop body, so each slot's save-button closure captures its
                // own defender rather than the one from the last iteration.
                DefendingAnchor defending = null;
                // Because i starts at 1, the two checks reduce to Count >= i.
                if (mainInfo.defenderList.Count > 0 && mainInfo.defenderList.Count > i - 1)
                {
                    defending = mainInfo.defenderList[i - 1];
                }

                if (defending != null)
                {
                    unsign.gameObject.SetActive(false);
                    unsignEffect.gameObject.SetActive(false);
                    sign.gameObject.SetActive(true);
                    icon.ImgUrl = defending.avatar;
                    name.text = defending.name;
                    // The avatar material is switched only for ELIMINATED defenders.
                    icon.SetImgMaterial(defending.state == AnchorStateEnum.ELIMINATED);


                    // Unlike the anchor head, the sibling nodes are hidden only inside the guard.
                    // When a slot's node for its state is already active, the other nodes are left
                    // as they are.
                    if (defending.state == AnchorStateEnum.OK)
                    {

                        if (!success.gameObject.activeSelf)
                        {
                            success.gameObject.SetActive(true);
                            fighting.gameObject.SetActive(false);
                            outdate.gameObject.SetActive(false);
                            saveNode.gameObject.SetActive(false);
                            matching.gameObject.SetActive(false);
                        }

                        // Same one-shot streak banner as the anchor's: 2 s in, 2 s hold, 2 s out,
                        // and it replays only after a non-OK state has hidden it.
                        if (defending.winStreak >= 2 && !winAgain.gameObject.activeSelf)
                        {
                            winAgain.gameObject.SetActive(true);
                            winAgainText.text = string.Format("{0}连胜", defending.winStreak);
                            winAgain.GetComponent<CanvasGroup>().DOFade(1, 2.0f).OnComplete(delegate
                            {
                                winAgain.GetComponent<CanvasGroup>().DOFade(0, 2.0f).SetDelay(2);
                            });
                        }
                    }
                    else if (defending.state == AnchorStateEnum.MATCHING)
                    {
                        if (!matching.gameObject.activeSelf)
                        {
                            matching.gameObject.SetActive(true);
                            success.gameObject.SetActive(false);
                            fighting.gameObject.SetActive(false);
                            outdate.gameObject.SetActive(false);
                            saveNode.gameObject.SetActive(false);

                        }
                        winAgain.gameObject.SetActive(false);
                    }
                    else if (defending.state == AnchorStateEnum.PLAYING)
                    {

                        if (!fighting.gameObject.activeSelf)
                        {
                            fighting.gameObject.SetActive(true);
                            success.gameObject.SetActive(false);
                            outdate.gameObject.SetActive(false);
                            saveNode.gameObject.SetActive(false);
                            matching.gameObject.SetActive(false);
                        }
                        winAgain.gameObject.SetActive(false);
                    }
                    else if (defending.state == AnchorStateEnum.REVIVING)
                    {
                        if (!saveNode.gameObject.activeSelf)
                        {
                            saveNode.gameObject.SetActive(true);
                            success.gameObject.SetActive(false);
                            outdate.gameObject.SetActive(false);
                            fighting.gameObject.SetActive(false);
                            matching.gameObject.SetActive(false);
                        }
                        winAgain.gameObject.SetActive(false);

                    }
                    else if (defending.state == AnchorStateEnum.ELIMINATED)
                    {
                        if (!outdate.gameObject.activeSelf)
                        {
                            outdate.gameObject.SetActive(true);
                            saveNode.gameObject.SetActive(false);
                            success.gameObject.SetActive(false);
                            fighting.gameObject.SetActive(false);
                            matching.gameObject.SetActive(false);
                        }
                        winAgain.gameObject.SetActive(false);
                        // The label names the round this defender fell in, taken from maxRound.
                        outdateStatusText.text = string.Format("倒在第{0}轮", defending.maxRound.ToString());
                    }

                    // Records this slot's state under its slot number, overwriting the previous
                    // state for that slot.
                    if (lastStatusDic.ContainsKey(i))
                    {
                        lastStatusDic[i] = defending.state;
                    }
                    else
                    {
                        lastStatusDic.Add(i, defending.state);
                    }

                    // Rebound on every call so clicks do not stack. The prompt uses the defender
                    // revive fee from this call's snapshot and targets this slot's defender
                    // userId.
                    saveBtn.onClick.RemoveAllListeners();
                    saveBtn.onClick.AddListener(delegate
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        StartCoroutine(LoadUITip(string.Format("花费{0}金币可以复活他", GameCommon.ConvertLongNum2DisplayStr(mainInfo.matchSetting.reviveFee.defender.count)), defending.userId));
                    });


                }
                else
                {

                    // An empty slot hides every status node, the head box and the streak banner,
                    // and shows only the placeholder.
                    outdate.gameObject.SetActive(false);
                    saveNode.gameObject.SetActive(false);
                    success.gameObject.SetActive(false);
                    matching.gameObject.SetActive(false);
                    fighting.gameObject.SetActive(false);
                    sign.gameObject.SetActive(false);
                    unsign.gameObject.SetActive(true);
                    unsignEffect.gameObject.SetActive(false);
                    winAgain.gameObject.SetActive(false);
                }
                // The placeholder effect shows only to a signed-up user on an empty slot. In every
                // other case it is off, whatever the branch above set.
                if(mainInfo.identity == UserIdentityEnum.SignIn && defending == null)
                {
                    unsignEffect.gameObject.SetActive(true);
                }
                else
                {
                    unsignEffect.gameObject.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Counts whole seconds: it waits one second, decrements, then writes the remaining time
        /// into the save box tip. Starting from 3 it shows 2, 1 and 0 over three seconds, then
        /// calls Over. A start of 0 or less calls Over at once without touching the text.
        /// </summary>
        IEnumerator TimeCountDown(long time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
                // The tip Text is looked up by path on every tick.
                contentRoot.Find("status/saveOtherBox/tips").GetComponent<Text>().text = string.Format("点击“救救我”复活该玩家...({0}s)", time);
            }

            Over();
        }
        /// <summary>
        /// Stops the stored countdown handle and requests fresh info right away, instead of waiting
        /// for the next poll.
        /// </summary>
        void Over()
        {
            if (reviveoRoutime != null)
            {
                StopCoroutine(reviveoRoutime);
            }
            Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
        }

        /// <summary>
        /// Counts down in one-second steps with no display, then calls AuchorBeginOver, which stops
        /// the coroutine held in anchorBeginRoutime if there is one.
        /// </summary>
        IEnumerator AnchorBeginTimeCountDown(long time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
            }

            AuchorBeginOver();
        }
        void AuchorBeginOver()
        {
            if (anchorBeginRoutime != null)
            {
                StopCoroutine(anchorBeginRoutime);
            }
        }

        /// <summary>
        /// Waits one frame, then loads the revive confirmation prefab through ResourceMgr and
        /// parents a new instance to the scene object named TopLayer. The first action sends a
        /// revive for defendId in this room and anchor and destroys the popup; the second only
        /// destroys it.
        /// </summary>
        IEnumerator LoadUITip(string content, int defendId)
        {
            yield return null;

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/defendingAnchor/UIDefendingAnchorReviveConfirm.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                // GameObject.Find returns only an active object, so an active object named
                // TopLayer must exist in the scene.
                GameObject topLayer = GameObject.Find("TopLayer");
                // Only the latest popup is kept in go. Both callbacks destroy whatever go refers
                // to at the moment they run.
                go = UnityEngine.Object.Instantiate(pref as GameObject, topLayer.transform);
                go.TryAddComponent<UIDefendingAnchorReviveConfirm>().ShowTip(content,
                delegate ()
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    Singleton<DefendingAnchorMgr>.Instance.SendRevive(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId, defendId);
                    UnityEngine.Object.Destroy(go);
                    go = null;
                },
                    delegate ()
                    {
                        UnityEngine.Object.Destroy(go);
                        go = null;
                    });
            }, true, false);


        }

        /// <summary>
        /// Called through the UpdateCoin event, including the event the store callbacks in this
        /// file send.
        /// </summary>
        private void UpdateCoin()
        {
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }

        /// <summary>
        /// Reads the sign-in reply the manager stored. On isOk 1 it requests fresh info so that
        /// Init redraws the signed-up state, shows the reply tip and records a tracking event.
        /// Otherwise it shows the tip, opens the store when code is -998, and records a failure
        /// event.
        /// </summary>
        private void SignInRefresh()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorSignInInfo.isOk == 1)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorSignInInfo.tip);

                // The tracking payload alternates keys and values: card1 holds the action, card2
                // the anchor id and card3 the outcome text.
                string[] myshare = new string[6] { "card1", "sign", "card2", Singleton<DefendingAnchorMgr>.Instance.anchorId.ToString(), "card3", "报名成功" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", myshare);

            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorSignInInfo.tip);

                if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorSignInInfo.code == -998)
                {
                    // The store opens with a callback that sends UpdateCoin, which refreshes this
                    // view's coin text, and OpenStoreWinds with "coin".
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
                    {
                        EventCenter.Instance.SendEvent(EventTypesRegister.UpdateCoin);
                        EventCenter.Instance.SendEvent(EventTypesRegister.OpenStoreWinds, "coin");
                    });
                }

                string[] myshare = new string[6] { "card1", "sign", "card2", Singleton<DefendingAnchorMgr>.Instance.anchorId.ToString(), "card3", "报名失败" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", myshare);

            }
        }

        /// <summary>
        /// Both outcomes show the reply tip. Only success requests fresh info; after a failure the
        /// screen waits for the next poll.
        /// </summary>
        private void SignOutRefresh()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorSignOutInfo.isOk == 1)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorSignOutInfo.tip);
            }
            else
            {
                GameCommon.ShowDefendingAnchorTips( Singleton<DefendingAnchorMgr>.Instance._defendingAnchorSignOutInfo.tip);

            }
        }

        private void DestroyRefresh()
        {

        }

        /// <summary>
        /// On success the tip is shown and this view closes. On failure the tip is shown, and code
        /// -998 opens the store as in SignInRefresh.
        /// </summary>
        private void ChallengeRefresh()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorChallengeInfo.isOk == 1)
            {
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorChallengeInfo.tip);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();

            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorChallengeInfo.tip);
                if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorChallengeInfo.code == -998)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
                    {
                        EventCenter.Instance.SendEvent(EventTypesRegister.UpdateCoin);
                        EventCenter.Instance.SendEvent(EventTypesRegister.OpenStoreWinds, "coin");
                    });
                }
            }
        }

        /// <summary>
        /// On success the tip is shown and two tracking events are recorded. The first carries the
        /// anchor id and the pool chip as text, with empty values for card3, card5 and card6; the
        /// second carries a charge entry. A failure shows the tip and, on code -998, opens the
        /// store.
        /// </summary>
        private void ReviveRefresh()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorReviveInfo.isOk == 1)
            {
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorReviveInfo.tip);

                
                string[] myshare = new string[12] { "card1", "revive", "card2", Singleton<DefendingAnchorMgr>.Instance.anchorId.ToString(), "card3", "", "card4", Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.poolChip.ToString(), "card5", "", "card6", "" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", myshare);

                string[] myshare3 = new string[4] { "card1", "chargeLog", "card2", "battleFuhuo" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", myshare3);


            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorReviveInfo.tip);
                if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorReviveInfo.code == -998)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
                    {
                        EventCenter.Instance.SendEvent(EventTypesRegister.UpdateCoin);
                        EventCenter.Instance.SendEvent(EventTypesRegister.OpenStoreWinds, "coin");
                    });
                }
            }
        }
        /// <summary>
        /// Shows the reply tip in both cases. The screen itself changes only when Init runs again,
        /// for example on the next poll.
        /// </summary>
        private void RoundStartRefresh()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorRoundStartInfo.isOk == 1)
            {
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorRoundStartInfo.tip);
            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorRoundStartInfo.tip);
            }
        }
        /// <summary>
        /// Joins the manager's donate lines, each followed by a newline: ["a", "b"] gives "a\nb\n",
        /// and an empty list clears the text.
        /// </summary>
        private void DonateShowRefresh()
        {
            List<string> donateShowList = Singleton<DefendingAnchorMgr>.Instance._donateShowList;
            string str = "";
            foreach (var s in donateShowList)
            {
                str += s + "\n";
            }
            donateShowTxt.text = str;
        }
        /// <summary>
        /// The event's int is cast to the rank type. The sponsorship type always refreshes the top
        /// strip, whether or not the page is open. Other types redraw the page only while it is
        /// shown on that same tab, so replies for other tabs are ignored here.
        /// </summary>
        private void RankRefresh(int tabId)
        {
            DefendingAnchorRankType rankType = (DefendingAnchorRankType)tabId;
            if (rankType == DefendingAnchorRankType.CurSponsorship)
            {
                //赞助榜特殊处理
                RefreshMainSponsor();
                return;
            }
            //other
            if (isRankShow && _curShowRankType == rankType)
            {
                RefeshRankPageData(_curShowRankType);
            }
        }
        /// <summary>
        /// The top box is shown only when the cached sponsorship list has entries. A null list also
        /// returns before any cell is touched.
        /// </summary>
        private void RefreshMainSponsor()
        {
            List<DefendingAnchorRankInfo> data = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorRankDict[DefendingAnchorRankType.CurSponsorship];
            sponsorRankBox.gameObject.SetActive(data != null && data.Count > 0);
            if(data == null) return;
            List<DefendingAnchorRankInfo> showData = new List<DefendingAnchorRankInfo>();
            // Copies at most the first three entries. With two entries, cells 1 and 2 get avatars
            // and cell 3 is hidden; with five entries, the fourth and fifth are not shown.
            if (data.Count >= 1) { showData.Add(data[0]); }
            if (data.Count >= 2) { showData.Add(data[1]); }
            if (data.Count >= 3) { showData.Add(data[2]); }

            for (int i = 0; i < 3; i++)
            {
                Transform cell = contentTopRoot.Find("top/layout/userIconCell" + (i + 1).ToString());
                if (showData.Count > i)
                {
                    cell.gameObject.SetActive(true);
                    cell.Find("userIcon").GetComponent<URLRawImage>().ImgUrl = showData[i].avatar;
                }
                else
                {
                    cell.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Donate info is requested only when none is cached, while the SendGetSheniuValue request
        /// goes out on every click. The window opens at once, without waiting for either reply.
        /// </summary>
        private void OpenDonateView()
        {
            //赞助前先检查奖池刷新
            if (Singleton<DefendingAnchorMgr>.Instance._donateInfo == null)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendDnateInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
            }
            Singleton<DefendingAnchorMgr>.Instance.SendGetSheniuValue(Singleton<DefendingAnchorMgr>.Instance.roomId);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDonateView>();
        }

        private void OnClickCoin()
        {
            // The store callback sends UpdateCoin, so the coin text here refreshes, and then asks
            // the store for its "coin" page.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
            {
                EventCenter.Instance.SendEvent(EventTypesRegister.UpdateCoin);
                EventCenter.Instance.SendEvent(EventTypesRegister.OpenStoreWinds, "coin");
            });
        }

        /// <summary>
        /// The cache file name is the URL string's hash code plus .png, inside the static path. A
        /// cache hit is decoded from disk; a miss is downloaded, handed to the callback first and
        /// then written to the cache. An empty URL ends the coroutine without calling back.
        /// </summary>
        IEnumerator LoadTexture(string url, LoadEnd callback = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                yield break;
            }

            string fileName = url.GetHashCode() + ".png";
            string localPath = path + fileName;

            if (File.Exists(localPath))
            {
                yield return LoadLocalImageFile(localPath, (state, localTexture) =>
                {
                    // The success flag is not used; the callback receives only the texture and the
                    // URL.
                    callback(localTexture, url);
                });


            }
            else
            {
                yield return DownloadImage(url, (state, downloadTexture) =>
                {
                    callback(downloadTexture, url);
                    // Saving happens after the callback. A failed download yields a null texture,
                    // which Save2LocalPath skips, so failures are not cached.
                    Save2LocalPath(path + url.GetHashCode() + ".png", downloadTexture);
                });
            }





        }

        /// <summary>
        /// Reads the file synchronously, yields one frame, then decodes. LoadImage resizes the 2x2
        /// placeholder to the image's size, and Apply(false, true) uploads without mipmaps and
        /// drops the CPU-side copy, so the loaded texture is no longer readable.
        /// </summary>
        private IEnumerator LoadLocalImageFile(string filePath, Action<bool, Texture2D> downloadEnd)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            yield return null;
            Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            texture.LoadImage(bytes);
            texture.Apply(false, true);
            downloadEnd(true, texture);
        }

        /// <summary>
        /// DownloadHandlerTexture(true) keeps the texture readable, which EncodeToPNG in
        /// Save2LocalPath needs. Success is judged by an empty error string; on an error the
        /// callback receives false and null. The using block disposes the request after the
        /// callback has run.
        /// </summary>
        public IEnumerator DownloadImage(string url, Action<bool, Texture2D> downloadEnd)
        {
            using (UnityWebRequest request = new UnityWebRequest(url))
            {
                DownloadHandlerTexture downloadHandler = new DownloadHandlerTexture(true);
                request.downloadHandler = downloadHandler;
                yield return request.SendWebRequest();
                if (string.IsNullOrEmpty(request.error))
                {
                    Texture2D texture = downloadHandler.texture;
                    downloadEnd(true, texture);
                }
                else
                {
                    downloadEnd(false, null);
                }
            }
        }

        /// <summary>
        /// A null texture writes nothing. Encoding happens outside the try, so only the file write
        /// is guarded; a failed write is logged and the texture stays in use without being cached.
        /// </summary>
        private void Save2LocalPath(string filepath, Texture2D texture)
        {
            if (texture == null)
            {
                return;
            }
            byte[] bytes = texture.EncodeToPNG();
            try
            {
                File.WriteAllBytes(filepath, bytes);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

    }

}
