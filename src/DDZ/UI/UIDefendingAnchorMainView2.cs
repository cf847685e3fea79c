/*
 * Drives the main screen of the defending-anchor event. initView caches references to child nodes
 * and wires the fixed buttons, and it must run before OnEnable, which uses those fields. OnEnable
 * opens the barrage window, subscribes to EventCenter events, starts a coroutine that asks
 * DefendingAnchorMgr for fresh info every five seconds, and loads the background through a PNG
 * cache on disk. The view keeps no model of its own: Init and InitDefendListInfo read
 * DefendingAnchorMgr.Instance._defendingAnchorInfo on each call and choose the status panel,
 * buttons and defender slots from the user's identity and the match state. Server replies arrive
 * as events whose handlers read the matching result object on the manager, show its tip, and may
 * then request info, close this window or open the store. OnDisable reverses the subscriptions and
 * closes the companion windows.
 */
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System;
using EvmeTia;
using UnityEngine.Networking;

namespace DDZ.UI
{
    /// <summary>
    /// Lifecycle runs through the initView, OnEnable and OnDisable overrides of UIAniBaseView.
    /// Nearly every handler below reads shared state from DefendingAnchorMgr.Instance rather than
    /// from fields of this view, so the manager's data must be current before a redraw.
    /// </summary>
    public class UIDefendingAnchorMainView2 : UIAniBaseView
    {
        /// <summary>
        /// Callback type for LoadTexture. It receives the texture, which is null when a download
        /// fails, together with the URL that was requested.
        /// </summary>
        public delegate void LoadEnd(Texture2D texture, string url);

        /// <summary>
        /// Main body of the screen. initView hides it, and OnEnable shows it only once the
        /// background image has been resolved, either loaded or known to be absent.
        /// </summary>
        protected Transform contentRoot;
        /// <summary>
        /// Top bar holding the pool, coin, help, back and sponsor controls; unlike contentRoot it
        /// is not hidden while the background loads.
        /// </summary>
        protected Transform contentTopRoot;
        /// <summary>
        /// Back button. Its handler in initView chooses between a confirm prompt, an immediate exit
        /// to the lobby, or a refusal tip, depending on identity and match state.
        /// </summary>
        protected Button btn_x;

        //main
        protected Text awardPool;
        /// <summary>
        /// Local user's chip balance, written by Init and again by UpdateCoin whenever
        /// LOBBY_MSG_GET_MONEY_CHANGE fires.
        /// </summary>
        protected Text textAllCoin;
        protected UISoundButton sponsorBtn;
        /// <summary>
        /// Anchor portrait button. initView disables it, and InitDefendListInfo enables it when the
        /// local user is a defender and slot 1 is PLAYING, which is when OnClickAnchorToOb can be
        /// reached.
        /// </summary>
        protected Button btnAnchor;
        protected Text anchorName;
        /// <summary>
        /// Anchor avatar, loaded by assigning ImgUrl. Init also passes it a flag that is true when
        /// the anchor is ELIMINATED.
        /// </summary>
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
        /// <summary>
        /// Marker over the anchor portrait. Init and InitDefendListInfo hide it on every redraw;
        /// InitDefendListInfo turns it back on together with btnAnchor.
        /// </summary>
        protected Transform anchorObFlag;
        protected Text playmode;
        protected Button signUpBtn;
        /// <summary>
        /// Holds outBtn, which asks for confirmation before sending a sign-out. It is shown for
        /// signed-in and defender users while the match is UNMATCH.
        /// </summary>
        protected Transform outBox;
        protected Button outBtn;
        protected Button challengeBtn;
        protected Text challengeTxt;
        /// <summary>
        /// The status panels under status/ (sign-up, out, challenge, wait, save, anchor-begin) are
        /// switched as a group by most Init branches, each turning on the control for its state and
        /// the rest off.
        /// </summary>
        protected Transform waitOtherBox;
        protected Transform saveOtherBox;
        protected Transform waitAnchorBox;
        protected Text waitAnchorTips;
        /// <summary>
        /// Anchor-only panel shown while WAITING. It carries the round label and either the live
        /// start button or its grey twin.
        /// </summary>
        protected Transform anchorBeginBox;
        protected Text anchorBeginRound;
        protected Button anchorBeginBtn;
        protected Image fightStartGreyBtn;
        /// <summary>
        /// Handle of the TimeCountDown coroutine started for the anchor's REVIVING state; Over
        /// stops the coroutine through this handle.
        /// </summary>
        protected Coroutine reviveoRoutime;
        /// <summary>
        /// Handle that AuchorBeginOver stops when AnchorBeginTimeCountDown reaches zero.
        /// </summary>
        protected Coroutine anchorBeginRoutime;
        //排行
        protected UISoundButton _rankBtn;
        /// <summary>
        /// Arrow on the rank button. It rotates to 180 degrees on z while the rank page is open and
        /// back to 0 when it closes.
        /// </summary>
        protected Transform _rankBtnArrow;

        //钱袋子图标
        protected UISoundButton btn_coin;
        /// <summary>
        /// Local position the rank button tweens to when the page opens; the Vector2 converts to a
        /// Vector3 with z = 0.
        /// </summary>
        protected Vector3 _rankBtnTargetPos = new Vector2(501, 0);
        protected Vector3 _rankBtnArrowTargetRotate = new Vector3(0, 0, 180);
        /// <summary>
        /// Rank page component, attached by initView. ShowRankPage slides it between its scene
        /// position and local zero.
        /// </summary>
        protected DefendingAnchorRankPage _rankPage;
        /// <summary>
        /// Scene positions captured in initView, so closing the page can tween page and button back
        /// to where the prefab placed them.
        /// </summary>
        protected Vector3 _rankPageDefualtLocPos;
        protected Vector3 _rankBtnDefualtPos;
        /// <summary>
        /// Tab selected on the rank page, starting on Round. It persists across close and reopen,
        /// so reopening shows the last tab used.
        /// </summary>
        protected DefendingAnchorRankType _curShowRankType = DefendingAnchorRankType.Round;
        /// <summary>
        /// Round shown on the Round tab. ShowRankPage resets it to the current match round, and
        /// RankPageTabClick keeps it between 1 and that round.
        /// </summary>
        protected int _curRankRound = 0;

        /// <summary>
        /// Top-bar text listing the donate messages one per line, rebuilt from the manager's list
        /// on GAME_ANCHOR_DONATE_SHOW.
        /// </summary>
        protected Text donateShowTxt;
        protected UISoundButton sponsorRank;
        protected Button btn_help;
        /// <summary>
        /// Last state seen per defender slot, keyed by slot number 1 to 13. OnEnable replaces it
        /// with an empty dictionary, and InitDefendListInfo inserts or overwrites the entry for
        /// each filled slot.
        /// </summary>
        protected Dictionary<int, AnchorStateEnum> lastStatusDic;
        /// <summary>
        /// Anchor state from the latest Init; OnEnable resets it to DEFAULT before the first
        /// redraw.
        /// </summary>
        protected AnchorStateEnum anchorLastStatus;
        /// <summary>
        /// Top sponsor strip. RefreshMainSponsor hides it whenever there is no current sponsorship
        /// data.
        /// </summary>
        protected Transform sponsorRankBox;

        /// <summary>
        /// Rounds for which UIDefendingAnchorRoundPlayView has already been opened. Init adds a
        /// round the first time it sees MATCHING in it, so the window opens once per round. The
        /// dictionary is only initialised here and never cleared, so its entries survive disabling
        /// and re-enabling the same instance.
        /// </summary>
        protected Dictionary<int, bool> roundStartDic = new Dictionary<int, bool>();
        /// <summary>
        /// Round tip banner faded through its CanvasGroup. It stays active after fading out, so the
        /// WAITING branches of Init replay the tip only after some other branch has deactivated it.
        /// </summary>
        protected Transform tipsNode;
        protected Text roundTipsTxt;

        private Image bgImage;
        /// <summary>
        /// Cache folder for background images. Because it is static, all instances share it;
        /// OnEnable sets it once to persistentDataPath plus "/ImageCache/".
        /// </summary>
        private static string path;
        /// <summary>
        /// Whether the rank page is open. ShowRankPage flips it, and RankRefresh redraws the page
        /// only while it is true.
        /// </summary>
        private bool isRankShow;

        /// <summary>
        /// Every child is looked up by its path under the view, so renaming or moving a node in the
        /// prefab breaks the matching Find here. Most buttons wired through onClick have their
        /// listeners cleared first, so running initView again does not stack duplicate handlers.
        /// </summary>
        public override void initView()
        {
            bgImage = transform.Find("bg1").GetComponent<Image>();
            contentRoot = transform.Find("ContentRoot");
            // Kept hidden until OnEnable knows what the background will be, so the content appears
            // together with it.
            contentRoot.gameObject.SetActive(false);
            contentTopRoot = transform.Find("ContentTopRoot");

            //main
            awardPool = contentTopRoot.Find("moneyNode/moneyBg/awardPool").GetComponent<Text>();
            sponsorBtn = contentTopRoot.Find("moneyNode/sponsorBtn").GetComponent<UISoundButton>();
            btnAnchor = contentRoot.Find("center/anchorHeadBox").GetComponent<Button>();
            // Disabled until InitDefendListInfo finds slot 1 PLAYING for a defender user; until
            // then clicks on the portrait do nothing.
            btnAnchor.enabled = false;
            // The registered handler receives the clicked Button, matching the Button parameter of
            // OnClickAnchorToOb.
            GameCommon.RegisterButtonClickEvent(btnAnchor, OnClickAnchorToOb, true, true);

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
            anchorObFlag = contentRoot.Find("center/anchorHeadBox/obFlag");

            playmode = contentRoot.Find("Image/playmode").GetComponent<Text>();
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
            // The live start button and this grey image occupy the same spot; Init shows exactly
            // one of them in the anchor's WAITING state.
            fightStartGreyBtn = anchorBeginBox.Find("fightStartGreyBtn").GetComponent<Image>();

            donateShowTxt = contentTopRoot.Find("top/Panel/text").GetComponent<Text>();
            // Parent of the sponsor strip, the top-three avatars and the donate text;
            // RefreshMainSponsor toggles it as a whole.
            sponsorRankBox = contentTopRoot.Find("top"); ;

            //提示
            tipsNode = contentRoot.Find("tipsNode");
            roundTipsTxt = tipsNode.Find("text").GetComponent<Text>();
            //规则
            btn_help = contentTopRoot.Find("btn_Help").GetComponent<Button>();
            // Help opens the rule window and plays the positive click sound.
            btn_help.onClick.RemoveAllListeners();
            btn_help.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainRuleView>();
            });
            //赞助(顶部)
            sponsorRank = contentTopRoot.Find("top/rankBtn").GetComponent<UISoundButton>();
            sponsorRank.onClick.RemoveAllListeners();
            sponsorRank.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The sponsor rank window is opened with view data carrying the manager's current
                // anchorId.
                UIDefendingAnchorSponsorRanViewData uIDefendingAnchorSponsorRanViewData = new UIDefendingAnchorSponsorRanViewData();
                uIDefendingAnchorSponsorRanViewData.anchorId = DefendingAnchorMgr.Instance.anchorId;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSponsorRankView>(null, uIDefendingAnchorSponsorRanViewData);
            });
            //退出
            btn_x = contentTopRoot.Find("btn_back").GetComponent<Button>();
            // Back button rules: defenders and non-defenders follow separate paths, and some cases
            // need a confirmation before anything is sent.
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // Defender path. A defender who is not the anchor, while the match is still
                // UNMATCH, gets a confirm prompt; every other defender case goes through
                // DefenderCheckOut.
                if (DefendingAnchorMgr.Instance.IsDefender())
                {
                    if (DefendingAnchorMgr.Instance._defendingAnchorInfo.anchorId != UserData.Instance.userId && DefendingAnchorMgr.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.UNMATCH)
                    {
                        // Of the three callbacks only the second does anything: it sends the
                        // sign-out, closes this window and requests a fresh anchor list, in that
                        // order. The other two are empty, so that outcome of the prompt leaves
                        // everything as it was.
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", "退出将自动退出报名，确定退出吗？", "取消", "确定", delegate () {
                            
                        }, delegate () {
                            DefendingAnchorMgr.Instance.SendSignOut(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                            DefendingAnchorMgr.Instance.SendAnchorList2();
                        }, delegate () {
                            
                        });
                    }
                    else
                    {
                        // DefenderCheckOut's result decides whether leaving is allowed. True
                        // closes this view, clears LobbyMgr's defendingAnchorInfo and opens the
                        // lobby; false keeps the user here and shows a tip.
                        bool isSignInUser = DefendingAnchorMgr.Instance.DefenderCheckOut();
                        if (isSignInUser)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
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
                    // Non-defender path. A signed-in user must confirm, because leaving also
                    // withdraws the registration; any other identity signs out, clears the manager
                    // and returns to the lobby without a prompt.
                    if (DefendingAnchorMgr.Instance._defendingAnchorInfo.identity == UserIdentityEnum.SignIn)
                    {
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", "退出将自动退出报名，确定退出吗？", "取消", "确定", delegate () {
                            
                        }, delegate () {
                            DefendingAnchorMgr.Instance.SendSignOut(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                            DefendingAnchorMgr.Instance.SendAnchorList2();
                        }, delegate () {
                            
                        });
                    }
                    else
                    {
                        // The sign-out reads roomId and anchorId from the manager before Clear
                        // runs further down, so these steps keep this order.
                        DefendingAnchorMgr.Instance.SendSignOut(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                        DefendingAnchorMgr.Instance.Clear();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                    }
                }
            });

            //打赏
            sponsorBtn.RemoveAllListeners();
            // OpenDonateView requests donate data if none is cached yet, then opens the donate
            // window.
            sponsorBtn.AddListener(OpenDonateView, true, true);

            //排行榜
            _rankBtn = contentRoot.Find("rankroot/rankBtn").GetComponent<UISoundButton>();
            // The rank button toggles the page open and closed; see ShowRankPage.
            _rankBtn.RemoveAllListeners();
            _rankBtn.AddListener(ShowRankPage,true, true);
            // Captured before any tween runs, so it is the position the prefab gave the button.
            _rankBtnDefualtPos=_rankBtn.transform.localPosition;

            _rankBtnArrow = contentRoot.Find("rankroot/rankBtn/arrow");

            // The rank page component is attached here at runtime; its scene position is recorded
            // next as the closed position.
            _rankPage = contentRoot.Find("rankroot/defendinganchorrankpage").gameObject.TryAddComponent<DefendingAnchorRankPage>();
            _rankPageDefualtLocPos = _rankPage.transform.localPosition;

            btn_coin = contentTopRoot.Find("btn_coin").GetComponent<UISoundButton>();
            // The coin button opens the in-game store on its coin tab.
            btn_coin.AddListener(OnClickCoin,true, true);
        }

        /// <summary>
        /// Order matters. Handlers are registered before the first info request, so an event raised
        /// by the reply finds them in place. StartCoroutine runs RequestInfo up to its first yield
        /// immediately, so one SendInfo goes out during this call. lastStatusDic is recreated
        /// before Init's slot redraw writes into it.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            // The barrage window lives alongside this view and is closed again in OnDisable.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorBarrageView>();

            RegisterEventHandler();
            StartCoroutine(RequestInfo());
            lastStatusDic = new Dictionary<int, AnchorStateEnum>();
            anchorLastStatus = AnchorStateEnum.DEFAULT;
            // Init draws from whatever info the manager already holds; if that is null or not ok,
            // it closes this window and returns to the lobby.
            Init();

            // The cache folder path is built once and shared; the folder itself is created
            // whenever it is missing.
            if (string.IsNullOrEmpty(path))
            {
                path = Application.persistentDataPath + "/ImageCache/";
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // bgPic on the current info selects the background. An empty value skips loading and
            // shows the content at once.
            string bgUrl = DefendingAnchorMgr.Instance._defendingAnchorInfo.bgPic;
            if (!string.IsNullOrEmpty(bgUrl))
            {
                StartCoroutine(LoadTexture(bgUrl,delegate (Texture2D tex2d, string url) {
                    // A failed download still shows contentRoot, which initView deactivated,
                    // but keeps the default background sprite.
                    if (tex2d == null)
                    {
                        bgImage.gameObject.SetActive(true);
                        contentRoot.gameObject.SetActive(true);
                        return;
                    }
                    bgImage.gameObject.SetActive(true);
                    contentRoot.gameObject.SetActive(true);
                    // The sprite covers the whole texture with its pivot at the centre.
                    // SetNativeSize then sizes the image to the texture's pixels, so a 1080 by
                    // 1920 download becomes a 1080 by 1920 rect.
                    Sprite sprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f));
                    transform.Find("bg1").GetComponent<Image>().sprite = sprite;
                    transform.Find("bg1").GetComponent<Image>().SetNativeSize();
                }));
            }
            else
            {
                bgImage.gameObject.SetActive(true);
                contentRoot.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Each registration here has a matching Unregister with the same handler in
        /// UnRegisterEventHandler. Any event added here has to be mirrored there, or the handler
        /// stays attached after the view is disabled.
        /// </summary>
        private void RegisterEventHandler()
        {
            // GAME_ANCHOR_CHANGE runs the full Init redraw. The other anchor events go to narrower
            // handlers that mostly show a server tip and may request info again.
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_CHANGE, Init);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_SIGN_IN, SignInRefresh);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_SIGN_OUT, SignOutRefresh);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_CHALLENGE, ChallengeRefresh);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_REVIVE, ReviveRefresh);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_ROUND_START, RoundStartRefresh);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_DONATE_SHOW, DonateShowRefresh);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_RANK, RankRefresh);
            EventCenter.Instance.Register((uint)GameEvent.GAME_ANCHOR_ROOM_CLOSE, DestroyRefresh);

            EventCenter.Instance.Register((uint)GameEvent.LOBBY_MSG_GET_MONEY_CHANGE, UpdateCoin);
            // Reconnecting to a table closes this view through Reconnect2Table_Handler.
            EventCenter.Instance.Register((uint)GameEvent.LOBBY_RE_CONNECT_2_TABLE, Reconnect2Table_Handler);
        }

        /// <summary>
        /// The sponsor rank window is closed before base.OnDisable, and the donate and barrage
        /// windows after unregistering. The store is closed only when it is currently open.
        /// </summary>
        protected override void OnDisable()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
            base.OnDisable();
            UnRegisterEventHandler();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorDonateView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorBarrageView>();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            }
        }

        /// <summary>
        /// Removes exactly the handlers RegisterEventHandler added, so events raised while the view
        /// is hidden no longer reach Init or the refresh methods.
        /// </summary>
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_CHANGE, Init);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_SIGN_IN, SignInRefresh);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_SIGN_OUT, SignOutRefresh);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_CHALLENGE, ChallengeRefresh);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_REVIVE, ReviveRefresh);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_ROUND_START, RoundStartRefresh);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_DONATE_SHOW, DonateShowRefresh);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_RANK, RankRefresh);
            EventCenter.Instance.Unregister((uint)GameEvent.GAME_ANCHOR_ROOM_CLOSE, DestroyRefresh);

            EventCenter.Instance.Unregister((uint)GameEvent.LOBBY_MSG_GET_MONEY_CHANGE, UpdateCoin);
            EventCenter.Instance.Unregister((uint)GameEvent.LOBBY_RE_CONNECT_2_TABLE, Reconnect2Table_Handler);
        }

        /// <summary>
        /// Toggles the rank page. Opening slides page, button and arrow over 0.2 seconds, asks the
        /// server for the selected tab's data, hooks the page's tab and paging callbacks, and draws
        /// at once from what the manager has cached. Closing slides everything back and unhooks the
        /// callbacks, so clicks on the hidden page do nothing.
        /// </summary>
        protected void ShowRankPage()
        {
            isRankShow = !isRankShow;
            if (isRankShow)
            {
                _rankPage.InitUI();
                _rankPage.transform.DOLocalMove(Vector3.zero, 0.2f);
                _rankBtn.transform.DOLocalMove(_rankBtnTargetPos, 0.2f);
                _rankBtnArrow.DOLocalRotate(_rankBtnArrowTargetRotate, 0.2f);
                if (_curShowRankType == DefendingAnchorRankType.Round)
                {
                    // The Round tab always reopens on the current match round. For example, in
                    // round 4 of 10 it shows round 4 even if round 2 was being browsed when the
                    // page closed.
                    _curRankRound = DefendingAnchorMgr.Instance._defendingAnchorInfo.matchState.round;
                    DefendingAnchorMgr.Instance.SendRoundResult(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                }
                else
                {
                    DefendingAnchorMgr.Instance.SendRank(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId, _curShowRankType);
                }
                _rankPage.SetClickAction(RankTabClick);
                _rankPage.SetClickPageCal(RankPageTabClick);
                // Draws from cached data now. Replies reported through GAME_ANCHOR_RANK for the
                // shown tab are drawn later by RankRefresh while the page stays open.
                RefeshRankPageData(_curShowRankType);
            }
            else
            {
                _rankPage.transform.DOLocalMove(_rankPageDefualtLocPos, 0.2f);
                _rankBtn.transform.DOLocalMove(_rankBtnDefualtPos, 0.2f);
                _rankBtnArrow.DOLocalRotate(new Vector3(0,0,0), 0.2f);
                _rankPage.SetClickAction(null);
                _rankPage.SetClickPageCal(null);
            }
        }

        /// <summary>
        /// Picks the cached list for the selected tab from the manager: per-round results at
        /// _curRankRound for the Round tab, otherwise the rank list for that type. It hands that
        /// list, together with the round, to SelectTab. The tab is read from _curShowRankType.
        /// </summary>
        protected void RefeshRankPageData(DefendingAnchorRankType clickType)
        {
            List<DefendingAnchorRankIemViewData> datas;
            if (_curShowRankType == DefendingAnchorRankType.Round)
            {
                datas = DefendingAnchorMgr.Instance.GetRoundData(DefendingAnchorMgr.Instance.anchorId, _curRankRound);
            }
            else
            {
                datas = DefendingAnchorMgr.Instance.GetRankData(DefendingAnchorMgr.Instance.anchorId, _curShowRankType);

            }
            _rankPage.SelectTab(_curShowRankType, datas, _curRankRound);
        }

        /// <summary>
        /// Clicking the tab already selected returns early, so no duplicate request is sent.
        /// Switching to Round keeps _curRankRound as it was last set rather than resetting it to
        /// the current round.
        /// </summary>
        protected void RankTabClick(DefendingAnchorRankType clickType)
        {
            if (_curShowRankType == clickType)
            {
                return;
            }
            _curShowRankType = clickType;

            if (_curShowRankType == DefendingAnchorRankType.Round)
            {
                DefendingAnchorMgr.Instance.SendRoundResult(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
            }
            else
            {
                DefendingAnchorMgr.Instance.SendRank(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId, _curShowRankType);
            }
            RefeshRankPageData(_curShowRankType);
        }

        /// <summary>
        /// Pages the Round tab one round at a time using cached data only, without sending a
        /// request. A clickType of 1 moves back and any other value moves forward. Both directions
        /// stop at the ends: with matchState.round 3, forward on round 3 stays on 3, and back on
        /// round 1 stays on 1.
        /// </summary>
        protected void RankPageTabClick(int clickType)
        {
            if (clickType == 1)
            {//left
                if (_curRankRound > 1)
                {
                    _curRankRound--;
                }
            }
            else
            {
                if (_curRankRound < DefendingAnchorMgr.Instance._defendingAnchorInfo.matchState.round)
                {
                    _curRankRound++;
                }
            }
            List<DefendingAnchorRankIemViewData> datas = DefendingAnchorMgr.Instance.GetRoundData(DefendingAnchorMgr.Instance.anchorId, _curRankRound);
            _rankPage.SelectTab(_curShowRankType, datas, _curRankRound);
        }


        //请求info
        private IEnumerator RequestInfo()
        {
            // Sends one info request immediately and then one every five seconds, until the
            // coroutine is stopped. Replies update the manager and are drawn by the event
            // handlers, not here.
            while(true)
            {
                DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                yield return new WaitForSeconds(5);
            }
        }

        /// <summary>
        /// Redraws the whole screen from the manager's info. It closes the UIJiesuanXL and
        /// UIJiesuanJD windows if they are open and leaves for the lobby when the info is missing
        /// or not ok. It then fills the shared labels and switches on identity and match state to
        /// pick the visible panel and wire its button. Most branches end by redrawing the defender
        /// slots.
        /// </summary>
        private void Init()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanXL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            }


            DefendingAnchorInfoResult mainInfo = DefendingAnchorMgr.Instance._defendingAnchorInfo;

            //活动超时后客户端断开)
            if (mainInfo == null)
            {
                // A missing info object and isOk == 0 are handled the same way: a one-button
                // notice, this window closed and the lobby opened. Returning keeps the rest of
                // Init from reading a null object.
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("主播保卫战", "等待超时，活动自动关闭", "确定", null, null, true);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                return;
            }

            if (mainInfo.isOk == 0)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("主播保卫战", "等待超时，活动自动关闭", "确定", null, null, true);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                return;
            }
            // Reset on each redraw; InitDefendListInfo turns the flag back on when slot 1 can be
            // watched.
            anchorObFlag.gameObject.SetActive(false);
            anchorHeadEffect.gameObject.SetActive(true);

            // The chip balance is converted to the shared short display form used across the
            // lobby.
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);

            //奖池
            awardPool.text = string.Format("金库 {0}", mainInfo.poolChip.ToString("N0"));
            // N0 adds group separators without decimals, e.g. 1234567 becomes 1,234,567 under an
            // English culture. The text's parent and grandparent layouts are rebuilt now, so their
            // size fits the new text in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(awardPool.transform.parent.gameObject.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(awardPool.transform.parent.parent.gameObject.GetComponent<RectTransform>());
            //主播信息
            anchorName.text = mainInfo.anchorInfo.name;
            // Setting ImgUrl starts the avatar load inside URLRawImage.
            anchorIcon.ImgUrl = mainInfo.anchorInfo.avatar;
            // The mode label is playmode followed by the minimum chips in brackets. A positive
            // buyinChip adds a second line with the per-game carry-in cap; a buyinChip of 0 keeps
            // it to one line.
            string playmode_str = string.Format("{0}({1}以上)", mainInfo.matchSetting.playmode, GameCommon.ConvertLongNum2DisplayStr(mainInfo.matchSetting.minChip));
            if (mainInfo.matchSetting.buyinChip > 0)
            {
                playmode_str = string.Format("{0}\n单局带入上限:{1}", playmode_str, GameCommon.ConvertLongNum2DisplayStr(mainInfo.matchSetting.buyinChip));
            }
            playmode.text = playmode_str;
            // The flag is true only for ELIMINATED, so every other anchor state uses the normal
            // material.
            anchorIcon.SetImgMaterial(mainInfo.anchorInfo.state == AnchorStateEnum.ELIMINATED, null);
            anchorLastStatus = mainInfo.anchorInfo.state;
            // The waiting text names the next round, capped at 10: round 3 gives 4, while rounds 9
            // and 10 both give 10. When the current round equals maxRound, the text instead asks
            // the user to wait for the result.
            string waittips = string.Format("等待主播开启第{0}轮...", Math.Min(mainInfo.matchState.round + 1, 10));
            if (mainInfo.matchState.round == mainInfo.matchSetting.maxRound)
            {
                waittips = "请等待活动结果...";
            }
            waitAnchorTips.text = waittips;
            // Each identity has its own set of states. Anchor has no catch-all branch, so an
            // Anchor state not listed leaves the panels as they were, as does any identity outside
            // these four.
            switch (mainInfo.identity)
            {
                case UserIdentityEnum.Normal:  //未报名
                    // An unregistered user while UNMATCH sees only the sign-up button.
                    if (mainInfo.matchState.state == MatchStateEnum.UNMATCH)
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
                        // Cleared before adding because Init runs on every info update; without
                        // this, each refresh would add another SendSigin call to the button.
                        signUpBtn.onClick.RemoveAllListeners();
                        signUpBtn.onClick.AddListener(delegate () {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            DefendingAnchorMgr.Instance.SendSigin(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                        });
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.MATCHING)
                    {
                        signUpBtn.gameObject.SetActive(false);
                        outBox.gameObject.SetActive(false);
                        // An unregistered user while MATCHING sees the challenge button for the
                        // current round.
                        challengeBtn.gameObject.SetActive(true);
                        waitOtherBox.gameObject.SetActive(false);
                        saveOtherBox.gameObject.SetActive(false);
                        waitAnchorBox.gameObject.SetActive(false);
                        anchorBeginBox.gameObject.SetActive(false);
                        tipsNode.gameObject.SetActive(false);
                        InitDefendListInfo();
                        // Shows the current round over maxRound, e.g. round 2 of 5.
                        challengeTxt.text = string.Format("第{0}/{1}轮", mainInfo.matchState.round, mainInfo.matchSetting.maxRound);
                        challengeBtn.onClick.RemoveAllListeners();
                        challengeBtn.onClick.AddListener(delegate () {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            // Before the attack request, LobbyMgr's quick-start flag is set and
                            // LOBBY_STORE_INIT_PROP is raised. UIJiesuanJD is then closed if it is
                            // still open.
                            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                            EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_STORE_INIT_PROP);
                            DefendingAnchorMgr.Instance.SendAttack(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);

                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
                            }
                        });
                        // Opens the round-play window only the first time this instance sees
                        // MATCHING in a round; later polls in the same round find the key and skip
                        // it.
                        if (!roundStartDic.ContainsKey(mainInfo.matchState.round))
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorRoundPlayView>();
                            roundStartDic.Add(mainInfo.matchState.round, true);
                        }
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.WAITING)//主播未开启
                    {
                        
                        // The tip runs only while tipsNode is inactive. Nothing in this branch
                        // hides it again, so one WAITING stretch shows the tip once: a fade in
                        // over 2 seconds, a 10-second hold, then a fade out over 2 seconds.
                        if (!tipsNode.gameObject.activeSelf)
                        {
                            tipsNode.gameObject.SetActive(true);
                            // The revive tip names the following round: a reviveRound of 3 reached
                            // in round 3 shows round 4. If DefenderCheckAllOut also holds, its
                            // text replaces this one while both fade tweens run.
                            if (mainInfo.matchState.round == mainInfo.matchSetting.reviveRound)
                            {
                                roundTipsTxt.text = string.Format("第{0}轮开启后保卫者不能复活", mainInfo.matchState.round +1);
                                tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2).OnComplete(delegate
                                {
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2).SetDelay(10);
                                });
                            }
                            if (DefendingAnchorMgr.Instance.DefenderCheckAllOut())
                            {
                                roundTipsTxt.text = "保卫者全倒，主播不能被复活";
                                tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2).OnComplete(delegate
                                {
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2).SetDelay(10);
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
                    else if(mainInfo.matchState.state == MatchStateEnum.RESULT)
                    {
                        // RESULT replaces this screen with the result view, for every identity
                        // that lists it.
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                    }
                    else  //其他状态展示"等待主播开启第%d轮"
                    {
                        // Any other state for an unregistered user shows the waiting panel with
                        // the text built above.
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
                    break;
                case UserIdentityEnum.SignIn:
                    if (mainInfo.matchState.state == MatchStateEnum.UNMATCH)  //报名成功没抽中
                    {
                        signUpBtn.gameObject.SetActive(false);
                        outBox.gameObject.SetActive(true);
                        challengeBtn.gameObject.SetActive(false);
                        waitOtherBox.gameObject.SetActive(false);
                        saveOtherBox.gameObject.SetActive(false);
                        waitAnchorBox.gameObject.SetActive(false);
                        anchorBeginBox.gameObject.SetActive(false);
                        InitDefendListInfo();
                        // outBtn only asks for confirmation. The confirm callback sends the
                        // sign-out, and SignOutRefresh requests fresh info when the reply
                        // succeeds.
                        outBtn.onClick.RemoveAllListeners();
                        outBtn.onClick.AddListener(delegate () {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", "确认退出报名吗？", "取消", "确定", delegate () {
                                
                            }, delegate () {
                                DefendingAnchorMgr.Instance.SendSignOut(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                            }, delegate () {
                                
                            });
                        });
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.MATCHING)
                    {
                        // A signed-in user in MATCHING gets only the round-play window. The status
                        // panels and defender slots keep whatever the previous redraw showed.
                        if (!roundStartDic.ContainsKey(mainInfo.matchState.round))
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorRoundPlayView>();
                            roundStartDic.Add(mainInfo.matchState.round, true);
                        }
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.RESULT)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                    }
                    else  //保卫者匹配中，展示"等待主播开启第%d轮"
                    {
                        signUpBtn.gameObject.SetActive(false);
                        outBox.gameObject.SetActive(false);
                        challengeBtn.gameObject.SetActive(false);
                        waitOtherBox.gameObject.SetActive(false);
                        saveOtherBox.gameObject.SetActive(false);
                        waitAnchorBox.gameObject.SetActive(true);
                        anchorBeginBox.gameObject.SetActive(false);
                        InitDefendListInfo();
                    }
                    break;
                case UserIdentityEnum.Defender:
                    if (mainInfo.matchState.state == MatchStateEnum.UNMATCH)
                    {
                        // Same panel set as the signed-in UNMATCH case, except that the tip banner
                        // is also hidden here.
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
                        outBtn.onClick.AddListener(delegate () {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", "确认退出报名吗", "取消", "确定", delegate () {
                                
                            }, delegate () {
                                DefendingAnchorMgr.Instance.SendSignOut(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                            }, delegate () {
                                
                            });
                        });
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.MATCHING)
                    {
                        // A defender in MATCHING sees the waiting panel and, unlike the other
                        // identities, does not get the round-play window.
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
                    else if (mainInfo.matchState.state == MatchStateEnum.WAITING)//主播未开启
                    {
                        // Same one-shot tip logic as the unregistered WAITING branch.
                        if (!tipsNode.gameObject.activeSelf)
                        {
                            tipsNode.gameObject.SetActive(true);
                            if (mainInfo.matchState.round == mainInfo.matchSetting.reviveRound)
                            {
                                roundTipsTxt.text = string.Format("第{0}轮开启后保卫者不能复活", mainInfo.matchState.round + 1);
                                tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2).OnComplete(delegate
                                {
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2).SetDelay(10);
                                });
                            }
                            if (DefendingAnchorMgr.Instance.DefenderCheckAllOut())
                            {
                                roundTipsTxt.text = "保卫者全倒，主播不能被复活";
                                tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2).OnComplete(delegate
                                {
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2).SetDelay(10);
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
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                    }
                    else  //其他状态展示"等待主播开启第%d轮"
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
                    break;
                case UserIdentityEnum.Anchor:
                    if (mainInfo.matchState.state == MatchStateEnum.MATCHING)  //等待匹配
                    {
                        // Only the slots are redrawn; the status panels stay as the previous state
                        // set them.
                        InitDefendListInfo();
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.PLAYING)  //对战中
                    {
                        // While PLAYING, the anchor sees the panel for waiting on the other
                        // players' games.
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
                    else if (mainInfo.matchState.state == MatchStateEnum.REVIVING)  //复活中
                    {
                        signUpBtn.gameObject.SetActive(false);
                        outBox.gameObject.SetActive(false);
                        challengeBtn.gameObject.SetActive(false);
                        waitOtherBox.gameObject.SetActive(false);
                        saveOtherBox.gameObject.SetActive(true);
                        waitAnchorBox.gameObject.SetActive(false);
                        anchorBeginBox.gameObject.SetActive(false);
                        tipsNode.gameObject.SetActive(false);
                        InitDefendListInfo();
                        // Here countDown is used as a number of seconds for TimeCountDown to tick
                        // down. The handle is kept so Over can stop the coroutine.
                        reviveoRoutime = StartCoroutine(TimeCountDown(mainInfo.matchState.countDown));
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.WAITING)  //等待下一轮
                    {
                        signUpBtn.gameObject.SetActive(false);
                        outBox.gameObject.SetActive(false);
                        challengeBtn.gameObject.SetActive(false);
                        waitOtherBox.gameObject.SetActive(false);
                        saveOtherBox.gameObject.SetActive(false);
                        waitAnchorBox.gameObject.SetActive(false);
                        anchorBeginBox.gameObject.SetActive(true);
                        InitDefendListInfo();
                        // Same round-over-maxRound label as the challenge button, shown on the
                        // anchor's begin panel.
                        anchorBeginRound.text = string.Format("第{0}/{1}轮", mainInfo.matchState.round, mainInfo.matchSetting.maxRound);
                        // Here countDown is compared with GameUtils.GetUniversalTimeSec(): while
                        // it lies in the future the grey button shows, and after that the live
                        // start button. The choice is made again only on the next Init call, so a
                        // countDown 30 seconds ahead stays grey until a redraw after those 30
                        // seconds.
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
                        // The live button sends SendRoundStart; RoundStartRefresh shows the
                        // server's tip for the reply.
                        anchorBeginBtn.onClick.RemoveAllListeners();
                        anchorBeginBtn.onClick.AddListener(delegate () {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            DefendingAnchorMgr.Instance.SendRoundStart(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                        });

                        // Same one-shot tip logic as the other WAITING branches, shown here to the
                        // anchor.
                        if (!tipsNode.gameObject.activeSelf)
                        {
                            tipsNode.gameObject.SetActive(true);
                            if (mainInfo.matchState.round == mainInfo.matchSetting.reviveRound)
                            {
                                roundTipsTxt.text = string.Format("第{0}轮开启后保卫者不能复活", mainInfo.matchState.round + 1);
                                tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2).OnComplete(delegate
                                {
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2).SetDelay(10);
                                });
                            }
                            if (DefendingAnchorMgr.Instance.DefenderCheckAllOut())
                            {
                                roundTipsTxt.text = "保卫者全倒，主播不能被复活";
                                tipsNode.GetComponent<CanvasGroup>().DOFade(1, 2).OnComplete(delegate
                                {
                                    tipsNode.GetComponent<CanvasGroup>().DOFade(0, 2).SetDelay(10);
                                });
                            }
                        }
                    }
                    else if (mainInfo.matchState.state == MatchStateEnum.RESULT)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                    }
                    break;
            }
        }

        /// <summary>
        /// Enters watch mode on the anchor's table. It returns silently when there is no anchor or
        /// no table location. The target user, room and table are stored on the manager before
        /// SendEnterObTable, with the is-anchor flag fixed at 0 and obUserIsAnchor false on this
        /// path.
        /// </summary>
        private void OnClickAnchorToOb(Button btn)
        {
            DefendingAnchor anchorUser = DefendingAnchorMgr.Instance._defendingAnchorInfo.anchorInfo;
            if (anchorUser == null || anchorUser.tableLoc == null)
            {
                return;
            }
            long tableId = anchorUser.tableLoc.tableId;
            int roomId = anchorUser.tableLoc.roomId;
            int userId = anchorUser.userId;
            int isAnchor = 0;
            DefendingAnchorMgr.Instance.obUserId = userId;
            DefendingAnchorMgr.Instance.obRoomId = roomId;
            DefendingAnchorMgr.Instance.obTableId = tableId;
            DefendingAnchorMgr.Instance.obUserIsAnchor = false;
            DefendingAnchorMgr.Instance.SendEnterObTable(roomId, tableId, userId, isAnchor);

        }
        private void OnClickItemToOb(Button btn)
        {
            // Slot buttons are named userItem1 to userItem13. Substring(8) skips the eight letters
            // of userItem, so userItem3 yields 3 and list index 2.
            int itemIndex = int.Parse(btn.name.Substring(8)) - 1;
            DefendingAnchorInfoResult mainInfo = DefendingAnchorMgr.Instance._defendingAnchorInfo;

            DefendingAnchor defendingUser = null;
            // A slot beyond the end of the defender list returns without sending anything.
            if (mainInfo.defenderList.Count > 0 && mainInfo.defenderList.Count > itemIndex)
            {
                defendingUser = mainInfo.defenderList[itemIndex];
            }
            else
            {
                return;
            }
            if (defendingUser == null || defendingUser.tableLoc == null)
            {
                return;
            }
            long tableId = defendingUser.tableLoc.tableId;
            int roomId = defendingUser.tableLoc.roomId;
            int userId = defendingUser.userId;
            // Both flags come from whether the local user is the anchor: 1 and true for the
            // anchor, 0 and false for anyone else.
            int isAnchor = UserData.Instance.userId == mainInfo.anchorId ? 1 : 0;
            DefendingAnchorMgr.Instance.obUserId = userId;
            DefendingAnchorMgr.Instance.obRoomId = roomId;
            DefendingAnchorMgr.Instance.obTableId = tableId;
            DefendingAnchorMgr.Instance.obUserIsAnchor = UserData.Instance.userId == mainInfo.anchorId;
            DefendingAnchorMgr.Instance.SendEnterObTable(roomId, tableId, userId, isAnchor);
        }

        /// <summary>
        /// Redraws the 13 fixed slots: slot i shows defenderList[i - 1], or an empty placeholder
        /// when the list is shorter. Every node is found by path on each call. A state node is
        /// rewritten only when it is not already active, so a redraw in an unchanged state leaves
        /// running fades alone. Odd-numbered slots show their state node, and even-numbered ones
        /// keep it hidden.
        /// </summary>
        private void InitDefendListInfo()
        {
            // Reset here so only a PLAYING slot 1 in this pass can turn it back on.
            anchorObFlag.gameObject.SetActive(false);
            DefendingAnchorInfoResult mainInfo = DefendingAnchorMgr.Instance._defendingAnchorInfo;
            for (int i = 1; i <= 13; i++)
            {
                Transform itemTrans = contentRoot.Find("center/userBox/userItem" + i.ToString());
                Button itemButton = itemTrans.GetComponent<Button>();
                // Each pass starts with the slot disabled; only a PLAYING defender seen by a
                // defender user enables it again.
                itemButton.enabled = false;
                Transform defaultTrans = itemTrans.Find("default");
                Transform defaultEffect = itemTrans.Find("defaultEffect");
                Transform headBox = itemTrans.Find("headBox");
                URLRawImage userIcon = itemTrans.Find("headBox/userIcon").GetComponent<URLRawImage>();
                Text userName = itemTrans.Find("headBox/userName").GetComponent<Text>();
                Transform statusSuccess = itemTrans.Find("status/success");
                Transform statusMatching = itemTrans.Find("status/matching");
                Transform statusFighting = itemTrans.Find("status/fighting");
                Transform statusOut = itemTrans.Find("status/out");
                Text outText = itemTrans.Find("status/out/bg/text").GetComponent<Text>();
                Transform saveNode = itemTrans.Find("status/saveNode");
                Button saveBtn = saveNode.Find("saveBtn").GetComponent<Button>();
                Transform winAgain = itemTrans.Find("winAgain");
                Text winAgainTxt = itemTrans.Find("winAgain/text").GetComponent<Text>();
                Transform progress = saveNode.Find("progress");
                Transform obFlag = itemTrans.Find("obFlag");
                obFlag.gameObject.SetActive(false);
                DefendingAnchor defending = null;
                // The click handler is registered on every pass; OnClickItemToOb works out which
                // slot was clicked from the button's name.
                GameCommon.RegisterButtonClickEvent(itemButton, OnClickItemToOb, true, true);
                // Count > i - 1 is the bounds check; the Count > 0 test adds nothing, because i
                // starts at 1.
                if (mainInfo.defenderList.Count > 0 && mainInfo.defenderList.Count > i - 1)
                {
                    defending = mainInfo.defenderList[i - 1];
                }
                if (defending != null)
                {
                    defaultTrans.gameObject.SetActive(false);
                    defaultEffect.gameObject.SetActive(false);
                    headBox.gameObject.SetActive(true);
                    userIcon.ImgUrl = defending.avatar;
                    userName.text = defending.name;
                    // As for the anchor, the flag is true only for ELIMINATED defenders.
                    userIcon.SetImgMaterial(defending.state == AnchorStateEnum.ELIMINATED, null);
                    if (defending.state == AnchorStateEnum.DEFAULT)
                    {
                        if (!statusSuccess.gameObject.activeSelf)
                        {
                            // Odd slots show the state node and even slots hide it. On an even
                            // slot the node stays inactive, so this block runs again on every
                            // redraw.
                            if (i % 2 == 1)
                            {
                                statusSuccess.gameObject.SetActive(true);
                            }
                            else
                            {
                                statusSuccess.gameObject.SetActive(false);
                            }
                            statusFighting.gameObject.SetActive(false);
                            statusOut.gameObject.SetActive(false);
                            saveNode.gameObject.SetActive(false);
                            statusMatching.gameObject.SetActive(false);
                        }
                        // A streak of 2 or more shows the count, e.g. winStreak 3 shows 3 with the
                        // streak label. It fades in over 2 seconds, waits 2, then fades out over
                        // 2. The node stays active after fading, so the animation does not replay
                        // while the streak lasts.
                        if (defending.winStreak >= 2)
                        {
                            if (!winAgain.gameObject.activeSelf)
                            {
                                if (i % 2 == 1)
                                {
                                    winAgain.gameObject.SetActive(true);
                                }
                                else
                                {
                                    winAgain.gameObject.SetActive(false);
                                }
                                winAgainTxt.text = string.Format("{0}连胜", defending.winStreak);
                                winAgain.GetComponent<CanvasGroup>().DOFade(1, 2).OnComplete(delegate
                                {
                                    winAgain.GetComponent<CanvasGroup>().DOFade(0, 2).SetDelay(2f);
                                });
                            }
                           
                        }
                    }
                    else if (defending.state == AnchorStateEnum.MATCHING)
                    {
                        if (!statusMatching.gameObject.activeSelf)
                        {
                            if (i % 2 == 1)
                            {
                                statusMatching.gameObject.SetActive(true);
                            }
                            else
                            {
                                statusMatching.gameObject.SetActive(false);
                            }
                            statusSuccess.gameObject.SetActive(false);
                            statusFighting.gameObject.SetActive(false);
                            statusOut.gameObject.SetActive(false);
                            saveNode.gameObject.SetActive(false);
                        }
                        // Leaving DEFAULT hides the streak node, so a later return to DEFAULT with
                        // a streak replays its fade.
                        winAgain.gameObject.SetActive(false);
                    }
                    else if (defending.state == AnchorStateEnum.PLAYING)
                    {
                        // Watching is offered only when the local user is a defender. Slot 1 also
                        // enables the anchor portrait and its marker.
                        if (DefendingAnchorMgr.Instance.IsDefender())
                        {
                            //只对玩家显示ob
                            itemButton.enabled = true;
                            obFlag.gameObject.SetActive(true);
                            if (i == 1)
                            {
                                btnAnchor.enabled = true;
                                anchorObFlag.gameObject.SetActive(true);
                            }
                        }
                        if (!statusFighting.gameObject.activeSelf)
                        {
                            if (i % 2 == 1)
                            {
                                statusFighting.gameObject.SetActive(true);
                            }
                            else
                            {
                                statusFighting.gameObject.SetActive(false);
                            }
                            statusSuccess.gameObject.SetActive(false);
                            statusOut.gameObject.SetActive(false);
                            saveNode.gameObject.SetActive(false);
                            statusMatching.gameObject.SetActive(false);
                        }
                        winAgain.gameObject.SetActive(false);
                    }
                    else if (defending.state == AnchorStateEnum.REVIVING)
                    {
                        // Five pips, progress0 to progress4; pip j shows when reviveProgress > j.
                        // For example, a reviveProgress of 3 shows pips 0, 1 and 2 and hides 3 and
                        // 4.
                        for (int j = 0; j < 5; j++)
                        {
                            progress.Find("layout/progress" + j.ToString()).gameObject.SetActive(defending.reviveProgress > j);
                        }
                        if (!saveNode.gameObject.activeSelf)
                        {
                            if (i % 2 == 1)
                            {
                                saveNode.gameObject.SetActive(true);
                            }
                            else
                            {
                                saveNode.gameObject.SetActive(false);
                            }
                            statusSuccess.gameObject.SetActive(false);
                            statusOut.gameObject.SetActive(false);
                            statusFighting.gameObject.SetActive(false);
                            statusMatching.gameObject.SetActive(false);
                        }
                        winAgain.gameObject.SetActive(false);
                    }
                    else if (defending.state == AnchorStateEnum.ELIMINATED)
                    {
                        if (!statusOut.gameObject.activeSelf)
                        {
                            if (i % 2 == 1)
                            {
                                statusOut.gameObject.SetActive(true);
                            }
                            else
                            {
                                statusOut.gameObject.SetActive(false);
                            }
                            saveNode.gameObject.SetActive(false);
                            statusSuccess.gameObject.SetActive(false);
                            statusFighting.gameObject.SetActive(false);
                            statusMatching.gameObject.SetActive(false);
                        }
                        winAgain.gameObject.SetActive(false);
                        // Shows the round in which the defender was knocked out, taken from the
                        // defender's maxRound.
                        outText.text = string.Format("倒在第{0}轮", defending.maxRound.ToString());
                    }
                    // Inserts or overwrites the slot's entry, so the dictionary holds one state
                    // per filled slot.
                    if (lastStatusDic.ContainsKey(i))
                    {
                        lastStatusDic[i] = defending.state;
                    }
                    else
                    {
                        lastStatusDic.Add(i, defending.state);
                    }

                    // The listener captures this iteration's defending and mainInfo, so each
                    // slot's button revives its own groupIndex. The texts give progressChip for
                    // one help and progressChip * totalProgress for a full revive: 1000 and 5 give
                    // 1000 now and 5000 in total.
                    saveBtn.onClick.RemoveAllListeners();
                    saveBtn.onClick.AddListener(delegate () {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        StartCoroutine(LoadUITip(string.Format("花费{0}金币扶一把", GameCommon.ConvertLongNum2DisplayStr(mainInfo.matchSetting.qixingRevive.progressChip)), string.Format("(共需{0}才能复活)", GameCommon.ConvertLongNum2DisplayStr(mainInfo.matchSetting.qixingRevive.progressChip * mainInfo.matchSetting.qixingRevive.totalProgress)), defending.groupIndex));
                    });
                }
                else
                {
                    // Empty slot: every state node and the header are hidden and the placeholder
                    // is shown.
                    statusFighting.gameObject.SetActive(false);
                    statusOut.gameObject.SetActive(false);
                    saveNode.gameObject.SetActive(false);
                    statusSuccess.gameObject.SetActive(false);
                    statusMatching.gameObject.SetActive(false);
                    headBox.gameObject.SetActive(false);
                    defaultTrans.gameObject.SetActive(true);
                    defaultEffect.gameObject.SetActive(false);
                    winAgain.gameObject.SetActive(false);
                }
                // The placeholder glow appears only on empty slots, and only for a user whose
                // identity is SignIn.
                if (mainInfo.identity == UserIdentityEnum.SignIn && defending == null)
                {
                    defaultEffect.gameObject.SetActive(true);
                }
                else
                {
                    defaultEffect.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Ticks once a second, writes the remaining seconds into the save panel's tip, then calls
        /// Over. A start of 3 writes 2, 1 and 0 before Over; a start of 0 or less calls Over at
        /// once without writing.
        /// </summary>
        private IEnumerator TimeCountDown(long time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
                contentRoot.Find("status/saveOtherBox/tips").GetComponent<Text>().text = string.Format("点击“救救我”复活该玩家...({0}s)", time);
            }
            Over();
        }
        /// <summary>
        /// Stops the coroutine held in reviveoRoutime, which may be the calling coroutine itself.
        /// It then asks for fresh info so the next redraw reflects the state after the revive
        /// window.
        /// </summary>
        private void Over()
        {
            if (reviveoRoutime != null)
            {
                StopCoroutine(reviveoRoutime);
            }
            DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
        }

        /// <summary>
        /// Same countdown without any text update; at zero, AuchorBeginOver stops the coroutine
        /// held in anchorBeginRoutime.
        /// </summary>
        private IEnumerator AnchorBeginTimeCountDown(long time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
            }
            AuchorBeginOver();
        }
        private void AuchorBeginOver()
        {
            if (anchorBeginRoutime != null)
            {
                StopCoroutine(anchorBeginRoutime);
            }
        }

        /// <summary>
        /// Waits a frame, loads the revive confirm prefab asynchronously, instantiates it under the
        /// scene object named TopLayer, and shows the two cost texts. Confirm sends SendRevive2 for
        /// the given groupIndex; confirm and cancel both destroy the popup and clear go.
        /// </summary>
        private IEnumerator LoadUITip(string content, string needStr, int groupIndex)
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/defendingAnchor/UIDefendingAnchorReviveConfirm2.prefab", typeof(GameObject), delegate (UnityEngine.Object pref) {
                GameObject root = GameObject.Find("TopLayer");
                // The popup is kept in go so both button callbacks can destroy it.
                go = GameObject.Instantiate(pref as GameObject, root.transform);
                go.TryAddComponent<UIDefendingAnchorReviveConfirm2>().ShowTip(content, needStr, delegate () {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    DefendingAnchorMgr.Instance.SendRevive2(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId, groupIndex);
                    UnityEngine.GameObject.Destroy(go);
                    go = null;
                }, delegate () {
                    UnityEngine.GameObject.Destroy(go);
                    go = null;
                });
            }, true, false);
        }

        /// <summary>
        /// Revive confirm popup created by LoadUITip; null when none is open.
        /// </summary>
        private GameObject go;

        //更新金币
        private void UpdateCoin()
        {
            // Refreshes the balance from UserData on LOBBY_MSG_GET_MONEY_CHANGE, including the
            // events raised when the store opens.
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }

        //报名
        private void SignInRefresh()
        {
            // On success it requests info again so Init redraws with the new identity, shows the
            // server tip and logs an analytics event. On failure it shows the tip, logs a failure
            // event and, for code -998, opens the store.
            if (DefendingAnchorMgr.Instance._defendingAnchorSignInInfo.isOk == 1)
            {
                DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorSignInInfo.tip);
                // Analytics fields go as alternating keys and values: card1 sign, card2 the anchor
                // id, card3 the outcome.
                string[] trackInfo = new string[]{"card1", "sign", "card2", DefendingAnchorMgr.Instance.anchorId.ToString(), "card3", "报名成功" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "Battle", trackInfo);
            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorSignInInfo.tip);
                if (DefendingAnchorMgr.Instance._defendingAnchorSignInInfo.code == -998)
                {
                    // After the store opens, a money-change event refreshes coin displays,
                    // including UpdateCoin here, and LOBBY_SWITCH_TAB moves the store to its coin
                    // tab.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(delegate (UIBaseView view) {
                        EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_MSG_GET_MONEY_CHANGE);
                        EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_SWITCH_TAB, "coin");
                    });
                }
                string[] trackInfo = new string[]{"card1", "sign", "card2", DefendingAnchorMgr.Instance.anchorId.ToString(), "card3", "报名失败" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "Battle", trackInfo);
            }
        }

        //退出报名
        private void SignOutRefresh()
        {
            // Success requests fresh info so the panels leave the registered state; either way the
            // server tip is shown.
            if (DefendingAnchorMgr.Instance._defendingAnchorSignOutInfo.isOk == 1)
            {
                DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorSignOutInfo.tip);
            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorSignOutInfo.tip);
            }
        }

        private void DestroyRefresh()
        {

        }

        //挑战
        private void ChallengeRefresh()
        {
            // A successful challenge shows the tip and closes this window. Failure keeps it open
            // and, for code -998, opens the store as the sign-in handler does.
            if (DefendingAnchorMgr.Instance._defendingAnchorChallengeInfo.isOk == 1)
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorChallengeInfo.tip);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorChallengeInfo.tip);
                if (DefendingAnchorMgr.Instance._defendingAnchorChallengeInfo.code == -998)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(delegate (UIBaseView view) {
                        EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_MSG_GET_MONEY_CHANGE);
                        EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_SWITCH_TAB, "coin");
                    });
                }
            }
        }

        //复活
        private void ReviveRefresh()
        {
            // Success logs two analytics events, a revive record and a charge record. Failure
            // shows the tip and, for code -998, opens the store.
            if (DefendingAnchorMgr.Instance._defendingAnchorSevenStarReviveInfo.isOk == 1)
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorSevenStarReviveInfo.tip);
                // Keys and values alternate. card4 carries the pool chip count, and card3, card5
                // and card6 go out as empty strings.
                string[] trackInfo = new string[]{"card1", "revive", "card2", DefendingAnchorMgr.Instance.anchorId.ToString(), "card3", "", "card4",DefendingAnchorMgr.Instance._defendingAnchorInfo.poolChip.ToString(), "card5", "", "card6", ""};
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "Battle", trackInfo);
                string[] trackInfo2 = new string[] { "card1", "chargeLog", "card2", "battleFuhuo" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "Battle", trackInfo2);
            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorSevenStarReviveInfo.tip);
                if (DefendingAnchorMgr.Instance._defendingAnchorSevenStarReviveInfo.code == -998)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(delegate (UIBaseView view) {
                        EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_MSG_GET_MONEY_CHANGE);
                        EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_SWITCH_TAB, "coin");
                    });
                }
            }
        }

        //开启下一轮
        private void RoundStartRefresh()
        {
            // Both outcomes only show the server's tip; the panels change once the next info reply
            // triggers Init.
            if (DefendingAnchorMgr.Instance._defendingAnchorRoundStartInfo.isOk == 1)
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorRoundStartInfo.tip);
            }
            else
            {
                GameCommon.ShowDefendingAnchorTips(DefendingAnchorMgr.Instance._defendingAnchorRoundStartInfo.tip);
            }
        }
        //打赏
        private void DonateShowRefresh()
        {
            // Every message is followed by a newline, so ["a", "b"] becomes "a\nb\n" and an empty
            // list clears the text.
            List<string> msgList = DefendingAnchorMgr.Instance._donateShowList;
            string showTxt = "";
            foreach(var str in msgList) {
                showTxt = showTxt + str + "\n";
            }
            donateShowTxt.text = showTxt;
        }



        /// <summary>
        /// The event's integer is cast to the rank type. CurSponsorship updates the top strip. Any
        /// other type redraws the rank page only when the page is open on that same tab.
        /// </summary>
        private void RankRefresh(int tabId)
        {
            DefendingAnchorRankType type = (DefendingAnchorRankType)tabId;
            if (type == DefendingAnchorRankType.CurSponsorship)
            {
                RefreshMainSponsor();
            }
            else
            {
                if (isRankShow && _curShowRankType == type)
                {
                    RefeshRankPageData(_curShowRankType);
                }
            }
        }

        private void RefreshMainSponsor()
        {
            // The indexer needs a CurSponsorship entry to exist in the dictionary. Up to three
            // avatars are shown: two entries fill userIconCell1 and userIconCell2 and hide
            // userIconCell3. An empty list hides the strip and every cell, while a null list hides
            // the strip and returns without touching the cells.
            List<DefendingAnchorRankInfo> datas = DefendingAnchorMgr.Instance._defendingAnchorRankDict[DefendingAnchorRankType.CurSponsorship];
            sponsorRankBox.gameObject.SetActive(datas != null && datas.Count > 0);
            if (datas == null)
            {
                return;
            }
            List<DefendingAnchorRankInfo> topList = new List<DefendingAnchorRankInfo>();
            if (datas.Count >= 1)
            {
                topList.Add(datas[0]);
            }
            if (datas.Count >= 2)
            {
                topList.Add(datas[1]);
            }
            if (datas.Count >= 3)
            {
                topList.Add(datas[2]);
            }
            for (int i = 0; i < 3; i++)
            {
                Transform userCell = contentTopRoot.Find("top/layout/userIconCell" + (i + 1).ToString());
                if (topList.Count > i)
                {
                    userCell.gameObject.SetActive(true);
                    URLRawImage iconImage = userCell.Find("userIcon").GetComponent<URLRawImage>();
                    iconImage.ImgUrl = topList[i].avatar;
                }
                else
                {
                    userCell.gameObject.SetActive(false);
                }
            }
        }

        private void OpenDonateView()
        {
            // Donate info is requested only when none is cached, while the value from
            // SendGetSheniuValue is requested on every open.
            if (DefendingAnchorMgr.Instance._donateInfo == null)
            {
                DefendingAnchorMgr.Instance.SendDnateInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
            }
            DefendingAnchorMgr.Instance.SendGetSheniuValue(DefendingAnchorMgr.Instance.roomId);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDonateView>();
        }


        private void OnClickCoin()
        {
            // Same store-opening callback as the sign-in, challenge and revive failures.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(delegate (UIBaseView view) {
                EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_MSG_GET_MONEY_CHANGE);
                EventCenter.Instance.SendEvent((uint)GameEvent.LOBBY_SWITCH_TAB, "coin");
            });
        }



        /// <summary>
        /// Looks for a cached PNG named after the URL's hash code inside path. A hit decodes it
        /// from disk; a miss downloads it, calls back, then saves it. path must be set first, as
        /// OnEnable does. A callback has to be supplied, because both branches invoke it directly.
        /// </summary>
        private IEnumerator LoadTexture(string url, LoadEnd callback = null)
        {
            // An empty URL ends the coroutine without calling back.
            if (string.IsNullOrEmpty(url))
            {
                yield break;
            }
            // The file name is the hash code plus .png, e.g. a hash of -12345 maps to path plus
            // "-12345.png".
            string newPath = path + (url.GetHashCode().ToString() + ".png");

            if (File.Exists(newPath))
            {
                yield return LoadLocalImageFile(newPath, delegate (bool state, Texture2D localTexture) {
                    callback(localTexture, url);
                });
            }
            else
            {
                yield return DownloadImage(url, delegate (bool state, Texture2D downloadTexture) {
                    callback(downloadTexture, url);
                    // Save2LocalPath returns early on a null texture, so a failed download is
                    // never written to the cache.
                    Save2LocalPath(path + (url.GetHashCode().ToString() + ".png"), downloadTexture);
                });
            }
        }

        /// <summary>
        /// Reads the whole file synchronously, waits one frame, then decodes the bytes into a new
        /// texture and reports success.
        /// </summary>
        private IEnumerator LoadLocalImageFile(string filePath, Action<bool, Texture2D> downloadEnd)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            yield return null;

            // The 2 by 2 size is a placeholder; LoadImage resizes the texture to the PNG's
            // dimensions. Apply with makeNoLongerReadable true then uploads it and drops the CPU
            // copy.
            var tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            tex.LoadImage(bytes, false);
            tex.Apply(false, true);
            downloadEnd(true, tex);
        }
        /// <summary>
        /// The using block disposes the request after the callback has run in either branch.
        /// </summary>
        public IEnumerator DownloadImage(string url, Action<bool, Texture2D> downloadEnd)
        {
            using (var request = new UnityWebRequest(url))
            {
                // A readable texture is needed because Save2LocalPath calls EncodeToPNG on it,
                // which works only on CPU-side pixel data.
                var download = new DownloadHandlerTexture(true);
                request.downloadHandler = download;
                yield return request.SendWebRequest();
                // An empty error string counts as success. Any error reports false with a null
                // texture, which the background callback in OnEnable treats as a failed load.
                if (string.IsNullOrEmpty(request.error))
                {
                    var tex = download.texture;
                    downloadEnd(true, tex);
                }
                else
                {
                    downloadEnd(false, null);
                }
            }
        }
        /// <summary>
        /// Writes the texture to the cache as PNG. A null texture is ignored, and a write failure
        /// is logged rather than thrown, so a full or read-only disk does not break the screen.
        /// </summary>
        private void Save2LocalPath(string filepath, Texture2D texture)
        {
            if (texture == null)
            {
                return;
            }
            // Encoding happens outside the try, so only the file write is guarded.
            var bytes = texture.EncodeToPNG();
            try
            {
                File.WriteAllBytes(filepath, bytes);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        private void Reconnect2Table_Handler(int roomId)
        {
            // Moving to a table after a reconnect closes this view; OnDisable then removes its
            // handlers and companion windows.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>();
        }
    }
}
