/*
 * Runs the top strip of a card table view. Awake looks up the child widgets, attaches helper
 * components (card maker, buy panels, base card reveal, scoreboard) and wires the buttons, while
 * OnEnable and OnDisable add and remove the event and message listeners. UpdateState receives a
 * table state code, stores it on JingdianManager and switches which menu buttons, card maker and
 * down-card row are visible. The down cards follow a fixed order: SetBaseCardShow plays the reveal
 * view for three seconds, then DownCardShow fills the row and BaseCardDown slides it in and can
 * add a type and multiplier badge. The coroutine handle and cached reveal arguments are shared
 * with StopAction and ChangeDownCardPos, which can cut the reveal short.
 */
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Inherits from BaseTableTopComment and adds the menu, down cards, Mianshu timer and shop
    /// shortcuts on top of it.
    /// </summary>
    public class JDTopComment : BaseTableTopComment
    {
        /// <summary>
        /// Root of the collapsible top-right menu. When it is hidden, the menu button, the expanded
        /// part and the return button all go with it.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// Expanded menu panel. In a settled state exactly one of this and _boxMenuBtn is active,
        /// and UpdateState tests for that.
        /// </summary>
        private GameObject _boxPartGo;
        private Button     _boxMenuBtn;
        private GameObject _boxMenu_redpoint;
        private Button     _boxMenuCloseBtn;
        private Button     _boxReturnBtn;
        private Button     _boxSettingBtn;
        private Button     _taskBtn;
        private Button     _boxDecorationBtn;
        private GameObject _boxDecoration_redpoint;
        /// <summary>
        /// Background of the expanded menu. Awake resizes it when the task button is shown, and
        /// SwitchMenuPart stretches it vertically during the open and close tweens.
        /// </summary>
        private Image      _imgMenubg;

        private Button _returnBtn;
        private Button _witchHideBtn;
        private Transform _witchHideRed;
        private Transform _btnWatchHideTips;
        private Transform _topCenter;
        /// <summary>
        /// Container of the down-card row. ChangeDownCardPos moves it between _topCenter and the
        /// card maker's cardsTrans.
        /// </summary>
        public Transform downCardsParentTrans;
        /// <summary>
        /// Its children are the card slots, addressed by child index. DownCardShow needs at least
        /// as many children as cards given, and CardChangeGray reads the first three.
        /// </summary>
        private Transform _downCardsTrans;
        /// <summary>
        /// Holds the badge images (_imgBaseCardDesc, _imgBaseCardDetail). It is hidden whenever the
        /// reveal starts or a description has no image.
        /// </summary>
        private Transform _downCardsTypeTrans;
        private Image _imgBaseCardDesc;
        private Image _imgBaseCardDetail;
        private Transform      _showBaseCardView;
        public UIBaseCardShow _tableBaseCardShow;
        /// <summary>
        /// Full-area button that is active only while the menu is expanded, so a tap outside the
        /// menu collapses it.
        /// </summary>
        private Button _btn_mask;
        public TopScoreboard _topScoreboard;

        /// <summary>
        /// 面数
        /// </summary>
        private Button _MianshuBtn;
        /// <summary>
        /// Countdown label, rewritten every frame in Update while the Mianshu button is visible.
        /// </summary>
        private Text _MianshuTimeTxt;
        /// <summary>
        /// Alternates with _MianshuTimeGo every 300 frames in Update.
        /// </summary>
        private Text _MianshuDesc;
        /// <summary>
        /// 面数未展示时效时间显示
        /// </summary>
        private GameObject _MianshuTimeGo;
        /// <summary>
        /// Public so other table code can reach the card maker. UpdateState forwards every state
        /// code to it.
        /// </summary>
        public UICardMakerCom cardMakerCom;
        private UITableBuyCardPanel _tableBuyItemPanel;
        public UIFakeTableBuyPanel fakeTableBuyPanel;



        /// <summary>
        /// Folder prefix shared by every entry of the two image tables below.
        /// </summary>
        private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Loaded into the description image when the multiplier is 1 or lower.
        /// </summary>
        private const string EMPTY_PATH = "UI/Atlas/comment/other/80x80.png";

        /// <summary>
        /// Multiplier image per multiplier value. Only 2, 3 and 4 have entries; any other
        /// multiplier above 1 leaves the description image as it was.
        /// </summary>
        private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>()
        {
            { 2, IMG_PATH + "2bei.png" },
            { 3, IMG_PATH + "3bei.png" },
            { 4, IMG_PATH + "4bei.png" }
        };

        /// <summary>
        /// Detail image keyed by the description string the reveal receives. A description not
        /// listed here hides the badge.
        /// </summary>
        private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>()
        {
            { "豹子", IMG_PATH + "baozi.png" },
            { "顺子", IMG_PATH + "shunzi.png" },
            { "大王", IMG_PATH + "dawang.png" },
            { "小王", IMG_PATH + "xiaowang.png" },
            { "双王", IMG_PATH + "shuangwang.png" },
            { "同花", IMG_PATH + "tonghua.png" },
            { "同花顺", IMG_PATH + "tonghuashun.png" }
        };

        /// <summary>
        /// Handle of the running reveal coroutine. It stays set until the slide-in in BaseCardDown
        /// finishes, so ChangeDownCardPos can tell a reveal is still in progress.
        /// </summary>
        private Coroutine baseCardShowCardCoroutine;

        /// <summary>
        /// Server card numbers currently shown in the down-card row, in sorted slot order.
        /// DownCardShow rebuilds it and the CardChangeGray overloads compare played cards against
        /// it.
        /// </summary>
        private List<int> basecardList = new List<int>();
        /// <summary>
        /// Arguments of the last SetBaseCardShow call, cached so ChangeDownCardPos can finish an
        /// interrupted reveal with the same cards and badge.
        /// </summary>
        private List<int> _basecardShow = new List<int>();
        private string _bcdesc;
        private int _bcmulti;


        /// <summary>
        /// Throttle flag for the refresh button, set on a sent refresh and cleared five seconds
        /// later.
        /// </summary>
        private bool _isRefrashing;

        /// <summary>
        /// Created lazily by ShowSharkChargeIcon from an asynchronously loaded prefab, so it is
        /// null until that load completes.
        /// </summary>
        private Button _sharkChargeBtn;
        /// <summary>
        /// Set as soon as the prefab load is requested, so calls that arrive before the load
        /// finishes do not start a second load.
        /// </summary>
        public bool _isCallSharkBtnInit;

        private void Awake()
        {
            // The base setup runs before any lookups here. topLeft, used further down, is
            // inherited from BaseTableTopComment.
            base.Awake();

            Transform topRight = transform.Find("TopRight");

            // Every path below is required except BtnTask. A missing node makes the .gameObject or
            // GetComponent call fail during Awake.
            _btnBoxGo               = transform.Find("TopRightMenu/BtnBox").gameObject;
            _boxPartGo              = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn             = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint       = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn        = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn           = _btnBoxGo.transform.Find("downPart/BtnRefrash").GetComponent<Button>();
            _boxSettingBtn          = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            // The task button is optional, hence the null-conditional here and the null checks
            // wherever _taskBtn is used.
            _taskBtn                = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            _boxDecorationBtn       = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg              = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            _MianshuBtn             = topRight.transform.Find("btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc    = topRight.transform.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            // The timer group is found under _MianshuBtn, while the description and text are found
            // through topRight; both resolve under TopRight/btn_mianshu.
            _MianshuTimeGo  = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = topRight.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
            
            _returnBtn      = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn   = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed   = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips   = topLeft.Find("BtnWatchHide/BtnWatchHideTips");
            Transform _topLeftPoint = topLeft.Find("LayoutGroup");
            // The buy panel is attached at runtime to the Content node and is given the root
            // BtnClose button in InitUI.
            _tableBuyItemPanel = _topLeftPoint.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());
            
            
            

            // cardMakerCom
            cardMakerCom = _topLeftPoint.gameObject.AddComponent<UICardMakerCom>();
            // The card maker shares the buy panel created just above, so the buy panel must exist
            // first.
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            // fakeTableBuy
            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter              = transform.Find("TopCenter");
            downCardsParentTrans    = transform.Find("TopCenter/DownCards");
            _downCardsTrans         = transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans     = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc        = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail      = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();
            // Applies the current card back to every down-card slot before any card is shown.
            UpdateCardBack();

            _showBaseCardView = transform.Find("TopCenter/ShowBaseCardView");
            _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIBaseCardShow>();
            // The reveal view stays hidden until SetBaseCardShow or ShowBaseCardShow turns it on.
            _showBaseCardView.gameObject.SetActive(false);

            _topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
            _topScoreboard.Init();
            _topScoreboard.ShowScoreboardBtn(false);

            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // Hidden until SwitchMenuPart(true) expands the menu.
            _btn_mask.gameObject.SetActive(false);

            RegisterBtnsEventFunc();
            Updateredpoint();
            UpdateMianshuIcon();

            // The task button is shown only outside fans-match mode, and only if it exists. The
            // menu background is then resized to 90 by 400 to make room for it.
            if (!FansMatchManager310.Instance.isFansMatchMode && _taskBtn != null)
            {
                _taskBtn.gameObject.SetActiveEx(true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 400);
            }

            // Registers the card maker area and the reveal view with AnonyMityManager under
            // separate AnonyMityType values.
            MonoSingleton<AnonyMityManager>.Instance.SetAddAnoyMityState(_topLeftPoint, AnonyMityType.JiPaiQi);
            MonoSingleton<AnonyMityManager>.Instance.SetAddAnoyMityState(_showBaseCardView, AnonyMityType.KanDiPai);

        }

        /// <summary>
        /// Handler for MyDecorationAck. Only the card backs of the down-card slots react to it.
        /// </summary>
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// For each slot it finds Panel/Back and hands its Image to TableManager.ChangeCardBg.
        /// Slots whose Back node has no Image are skipped. It is also the ChangeDecoration handler.
        /// </summary>
        public void UpdateCardBack()
        {
            for(int i = 0; i < _downCardsTrans.childCount; i ++)
            {
                Image imgCardBack = _downCardsTrans.GetChild(i).Find("Panel/Back").GetComponent<Image>();
                if (imgCardBack != null)
                {
                    MonoSingleton<TableManager>.Instance.ChangeCardBg(imgCardBack);
                }
            }
        }

        /// <summary>
        /// Listeners exist only while the component is enabled. OnAddListener and OnRemoveListener
        /// must list the same event and handler pairs.
        /// </summary>
        void OnEnable()
        {
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EventId.HideWatchHideTips, UpdateWatchHideTips);
            EventCenter.Instance.Register(EventId.UpdateMianshu, UpdateMianshuIcon); 
            //Decoration
            EventCenter.Instance.Register(EventId.ChangeDecoration, UpdateCardBack);

            EventCenter.Instance.Register(EventLogicId.BankruptToLobby, BankruptToLobby);

            EventCenter.Instance.Register(EventId.MyDecorationAck, UpdateMyDecoration);


            // Both delivery message names go to the same handler, which reloads the buy items and,
            // if needed, the scoreboard.
            QMsgService.Instance.RegisterMsg("prod_delivery", this.ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", this.ProdDeliveryMsgRspHandler);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventId.HideWatchHideTips, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(EventId.UpdateMianshu, UpdateMianshuIcon);

            EventCenter.Instance.Unregister(EventId.ChangeDecoration, UpdateCardBack);

            EventCenter.Instance.Unregister(EventLogicId.BankruptToLobby, BankruptToLobby);

            EventCenter.Instance.Unregister(EventId.MyDecorationAck, UpdateMyDecoration);

            QMsgService.Instance.UnregisterMsg("prod_delivery", this.ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", this.ProdDeliveryMsgRspHandler);
        }

        /// <summary>
        /// Wires all menu and top-left buttons once, from Awake. The lambdas read fields at click
        /// time.
        /// </summary>
        private void RegisterBtnsEventFunc()
        {
            // Opening settings also collapses the menu.
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            });

            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, (Button btn) =>
                {
                    MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
                });
            }

            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (Button btn) =>
            {

                // Reports the menu click as a JDTableInteractionBtnClicked event before the expand
                // animation starts.
                EventCenter.Instance.SendEvent(EventId.JDTableInteractionBtnClicked, (int)JDTableInteractionType.JDMenuClick);

                SwitchMenuPart(true);
            });
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (Button btn) =>
            {
                SwitchMenuPart(false);
            }, true, false);

            // Table refresh, guarded twice. First a five-second throttle: a refresh sent at t=0
            // makes a click at t=3 only show a tip, and a click at t=6 goes through. Then a state
            // check. A click rejected by the state check does not start the throttle.
            GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (Button btn) =>
            {
                if (_isRefrashing)
                {
                    GameCommon.ShowTips("点击过于频繁...");
                    return;
                }

                // A refresh is allowed only in the StartGame, Battle and BasecardAnimation states
                // that UpdateState stored.
                if (MonoSingleton<JingdianManager>.Instance.curTopState != TableTopCommentState_JD.StartGame &&
                    MonoSingleton<JingdianManager>.Instance.curTopState != TableTopCommentState_JD.Battle &&
                    MonoSingleton<JingdianManager>.Instance.curTopState != TableTopCommentState_JD.BasecardAnimation)
                {
                    GameCommon.ShowTips("开始游戏才能刷新...");
                    return;
                }

                // The flag is set before the request is sent and cleared by the delayed callback
                // after five seconds, whether or not the server answers.
                _isRefrashing = true;
                GameCommon.DelayExecute(5.0f, (args) =>
                {
                    _isRefrashing = false;
                }, null);

                // The reconnect flag is raised and the pending action list emptied before the
                // refresh request. UpdateState checks TableLogicCtrl.IsReconnect() in the in-game
                // states to reset the card maker.
                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(true);
                MonoSingleton<JingdianManager>.Instance.actionList.Clear();
                TableMsgSender.Instance.SendMsg_RefrashTable(MonoSingleton<JingdianManager>.Instance.tableInfo.roomId,
                    MonoSingleton<JingdianManager>.Instance.tableInfo.tableId);

                SwitchMenuPart(false);
            }, true, false);

            GameCommon.RegisterButtonClickEvent(_returnBtn, (Button btn) =>
            {
                ReturnBtnFunc();
            }, true, false);

            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (Button btn) =>
            {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, true, false);

            // The watch-hide button and the background of its tips bubble run the same purchase
            // handler.
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(),OnClick_BtnWitchHide);
            // Collapses the menu only if the expanded part is actually showing.
            GameCommon.RegisterButtonClickEvent(_btn_mask,(Button btn) =>
            {
                if (_boxPartGo != null && _boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });
        }

        /// <summary>
        /// If the player still has count left (GetTableKDPCount above 0), it opens the in-game
        /// store and selects the item tab once the window is open. Otherwise it buys the
        /// showBaseCard product from the table buy items info.
        /// </summary>
        void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                {
                    EventCenter.Instance.SendEvent(EventId.OpenStoreInGame);
                    EventCenter.Instance.SendEvent(EventId.SetSelectedTab, "item");
                });
            }
            else
            {
                fakeTableProduct info = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
                // Example: cost 30 and diamond balance 20 sends a pay-method query for the
                // difference flow; with a balance of 30 or more the product is bought directly.
                if (UserData.Instance.diamond < info.cost.count)
                {
                    string proInfoDes = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(
                            info.buy_type, info.id,
                            info.name, info.price, info.pic,
                            "", "1", "");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(info.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", proInfoDes);
                }
                else
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.cost.count.ToString(), info.name, "1", "", SKProductType.XYNormal);
                }
            }
        }

        private void ReturnBtnFunc()
        {
            LeaveTable();
        }

        /// <summary>
        /// withAction is set before the list request, so the handling of the decoration list reply
        /// sees WithOpenDescorationInGame.
        /// </summary>
        private void DecorationBtnFunc()
        {
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
        }

        /// <summary>
        /// Starts a new game only when JingdianManager reports it is not already in a game.
        /// </summary>
        private void CancelToStartGame()
        {
            if (MonoSingleton<JingdianManager>.Instance.inGame)
            {
                return;
            }
            MonoSingleton<JingdianManager>.Instance.StartGame(false);
        }

        /// <summary>
        /// Leaving opens the two SniperAnchor views, marks that this is not a table-to-table move,
        /// sends the room leave message and clears the three stored match results.
        /// </summary>
        private void LeaveTable()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }
          
        /// <summary>
        /// Runs the same leave sequence as LeaveTable, but first sets
        /// TableManager.isBankruptToLobby.
        /// </summary>
        private void BankruptToLobby()
        {
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }

        /// <summary>
        /// Animates the menu open (true) or closed (false). It does nothing if the mask button was
        /// not found. The mask is switched at once, while the panels change only as tweens
        /// complete.
        /// </summary>
        private void SwitchMenuPart(bool switchDo)
        {
            if (_btn_mask == null)
            {
                return;
            }

            _btn_mask.gameObject.SetActive(switchDo);

            if (switchDo)
            {
                // Opening: over 0.1 s the menu button shrinks to 0.7 and fades out. When that fade
                // completes, it is hidden, the panel is shown and each item is preset to a small
                // scale to pop from.
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.1f);

                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).onComplete += () =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);

                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                };
                // The background fades in from 0.1 s, stretches to 1.05 in Y until 0.22 s, then
                // settles to 1 over 0.05 s.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1f,0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.12f + 0.1f);
                // Each item fades in and grows to 1.05 over 0.11 s, then settles to 1 over 0.04 s.
                // Start times are staggered: close 0.1, setting 0.13, decoration 0.17, return 0.2,
                // task 0.23.
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.1f + 0.11f);

                // Example: delay 0.02 × 1 + 0.11 = 0.13 s; the second scale tween starts at 0.24 s
                // and ends at 0.28 s.
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.02f * 1f + 0.11f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.02f * 1f + 0.11f);
                _boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.02f * 1f + 0.11f + 0.11f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.28f);

                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.31f);

                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.23f);
                    // The item Animators are switched on only when the last task tween finishes.
                    // Without a task button this callback never exists and the Animators stay off.
                    _taskBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.35f).onComplete += () =>
                    {
                        if (_boxMenuCloseBtn == null)
                        {
                            return;
                        }
                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                        _taskBtn.transform.GetComponent<Animator>().enabled = true;
                    };
                }


            }
            else
            {
                // Closing: the item Animators are turned off first, before the collapse tweens
                // start moving scale and alpha.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;

                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;
                }

                // The background fades out from 0.03 s to 0.21 s. Only then is the panel hidden
                // and the menu button reactivated.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.18f).SetDelay(0.03f).onComplete += () => {
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                if (_taskBtn != null)
                {
                    // Items shrink and fade out in reverse order: task and return at 0, decoration
                    // at 0.03 s, setting at 0.07 s, close at 0.09 s.
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f);
                }
                _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.01f);
                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.04f);
                _boxSettingBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.08f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.1f);
                // The menu button fades in and grows to 1.1 from 0.16 s (0.02 × 5 + 0.06), then
                // settles to 1 over 0.03 s from 0.22 s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.06f).SetDelay(0.02f * 5 + 0.06f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.02f * 5 + 0.06f);
                _boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.02f * 5 + 0.06f + 0.06f);
            }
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
        /// Applies a table state code. The code is stored on JingdianManager first (the refresh
        /// button reads it) and passed to the card maker. Codes not listed in the switch stop
        /// there.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<JingdianManager>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);

            switch (stat)
            {
                case TableTopCommentState_JD.JingdianQiangdizhu:
                case TableTopCommentState_JD.Invalid:

                    UnityExtension.SetTransActive(_downCardsTypeTrans, false);
                    // The menu is reset to collapsed when the box is hidden or when the panel and
                    // menu button are both on or both off. Example: panel open and menu button
                    // hidden is a settled open menu and is left alone.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }

                    // The return button follows the menu box visibility.
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);

                    _witchHideBtn.gameObject.SetActive(false);

                    // During the grab-landlord state the card maker is hidden. In Invalid it is
                    // shown unless the table has defenceInfo.
                    if (stat == TableTopCommentState_JD.JingdianQiangdizhu)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        //在发出第一次请求之前，Model中为空，不会收到响应
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);

                        cardMakerCom.ShowCardMaker();
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo != null && MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            cardMakerCom.HideCardMaker();
                        }
                    }
                    // Turns every down card face down again and refreshes the icon, for both the
                    // grab-landlord and Invalid states.
                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    break;
                case TableTopCommentState_JD.Battle:
                case TableTopCommentState_JD.StartGame:
                case TableTopCommentState_JD.BasecardAnimation:

                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }

                    // After a refresh or reconnect, the card recorder is set to show automatically
                    // and the card maker is rebuilt.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        cardMakerCom.ResetCardMaker();
                    }

                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);

                    _witchHideBtn.gameObject.SetActive(false);

                    // The card maker is shown, then hidden again if the table carries defenceInfo,
                    // so defenceInfo always wins.
                    cardMakerCom.ShowCardMaker();
                    if (MonoSingleton<JingdianManager>.Instance.tableInfo != null && MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    // Each arrival in one of these three states turns the down cards face down and
                    // shows the row. The cards are then filled later by DownCardShow or the
                    // reveal.
                    DownCardResetShow();
                    ShowSharkChargeIcon();

                    fakeTableBuyPanel.ShowPanel(false);
                    SwitchDownCardShow(true);
                    break;
                // Game over: the menu box is hidden while the return button stays available. The
                // watch-hide tips are refreshed but the button itself is hidden, the card maker is
                // reset and the charge icon is hidden.
                case TableTopCommentState_JD.FinishGame:

                    _btnBoxGo.SetActive(false);
                    _returnBtn.gameObject.SetActive(true);
                    UpdateWatchHideTips();
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ResetCardMaker();
                    fakeTableBuyPanel.ShowPanel(false);
                    if (_sharkChargeBtn != null)
                    {
                        SetBtnActive(_sharkChargeBtn.gameObject, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Hides the whole top strip for the settlement display. Unlike FinishGame, it also hides
        /// the return button and only hides the card maker rather than resetting it.
        /// </summary>
        public void ForShowJiesuan()
        {
            _btnBoxGo.SetActive(false);
            _returnBtn.gameObject.SetActive(false);
            _witchHideBtn.gameObject.SetActive(false);
            if (_sharkChargeBtn != null)
            {
                SetBtnActive(_sharkChargeBtn.gameObject, false);
            }
            cardMakerCom.HideCardMaker();
        }

        public void SwitchDownCardShow(bool isShow)
        {
            downCardsParentTrans.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Clears basecardList first, so null, empty or a leading -1 leaves it empty and later
        /// greying does nothing. Cards are sorted by CardCommon and written to slots by index, and
        /// their ServerNum values are stored in the same order.
        /// </summary>
        public void DownCardShow(List<int> downcards, bool doRotate)
        {
            basecardList.Clear();

            if (downcards == null || downcards.Count == 0 || downcards[0] == -1)
            {
                return;
            }

            List<CardInfo> cardList = CardCommon.GetCardListSorted(downcards);
            for (int i = 0; i < cardList.Count; i++)
            {
                var ui = _downCardsTrans.GetChild(i).gameObject;

                var cardInfo = cardList[i];
                // TryAddComponent reuses the slot's JDCardEndComponent or adds one. doRotate is
                // passed straight through.
                ui.TryAddComponent<JDCardEndComponent>().SetCardInfoByServerNum(cardInfo.ServerNum ,doRotate, true);
                basecardList.Add(cardInfo.ServerNum);
            }
        }

        /// <summary>
        /// Reveal driven by an item value rather than a card list: the badge is hidden, the view is
        /// shown and reset, then filled from baseCardItem.
        /// </summary>
        public void ShowBaseCardShow(int baseCardItem)
        {
            UnityExtension.SetTransActive(_downCardsTypeTrans, false);
            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.BackBaseCardShow();
            _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
        }

        /// <summary>
        /// Resets the reveal view before hiding it, so the next show starts from its base state.
        /// </summary>
        public void HideBaseCardShow()
        {
            _tableBaseCardShow.BackBaseCardShow();
            _showBaseCardView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stops a pending reveal. The row filling and slide-in that follow the three-second wait
        /// are then skipped.
        /// </summary>
        public void StopAction()
        {
            if (baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
            }
        }

        /// <summary>
        /// bcdesc null or bcmulti -1 means no badge after the slide-in.
        /// </summary>
        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
            baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
        }

        private IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
        {
            // The arguments are cached before the wait so ChangeDownCardPos can replay them if the
            // reveal is interrupted.
            _basecardShow = basecardShow;
            _bcdesc = bcdesc;
            _bcmulti = bcmulti;

            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
            _tableBaseCardShow.RunAction();

            // The reveal view plays for three seconds before the cards move into the row.
            yield return new WaitForSeconds(3.0f);

            HideBaseCardShow();
            // The row is filled without rotation, then slid in by BaseCardDown.
            DownCardShow(basecardShow, false);
            BaseCardDown(bcdesc, bcmulti);
        }

        private void BaseCardDown(string bcdesc, int bcmulti)
        {
            // The row starts 80 units above its rest position and slides down to 0 over 0.5 s.
            _downCardsTrans.localPosition = new Vector2(0, 80);
            SwitchDownCardShow(true);
            _downCardsTrans.DOLocalMoveY(0, 0.5f, false).onComplete += () =>
            {
                _downCardsTrans.localPosition = new Vector2(0, 0);
                // The handle is cleared once the reveal has finished, with or without a multiplier,
                // so ChangeDownCardPos does not replay the reveal result once more.
                baseCardShowCardCoroutine = null;
                // The badge appears only when both a description and a multiplier other than -1
                // were given.
                if (bcdesc != null && bcmulti != -1)
                {
                    ShowBaseCardMultiInfo(bcdesc, bcmulti);
                }
            };
        }

        /// <summary>
        /// Makes sure every slot has a JDCardEndComponent and shows its back. basecardList is left
        /// as it is.
        /// </summary>
        public void DownCardResetShow()
        {
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                GameObject ui = _downCardsTrans.GetChild(i).gameObject;
                if (ui.GetComponent<JDCardEndComponent>() == null)
                {
                    ui.AddComponent<JDCardEndComponent>().ShowBack();
                }
                else
                {
                    ui.GetComponent<JDCardEndComponent>().ShowBack();
                }
            }
        }

        /// <summary>
        /// Greys down cards that were played, only when isDizhuOutCard is true. Each played code
        /// greys at most one slot: the first of the first three slots that matches and is not yet
        /// grey.
        /// </summary>
        public void CardChangeGray(List<List<int>> outcards, bool isDizhuOutCard)
        {
            if (!isDizhuOutCard)
            {
                return;
            }

            foreach (var playercards in outcards)
            {
                foreach (var cardCode in playercards)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (basecardList.Count > i)
                        {
                            bool isGray = _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                            // The break below stops duplicates from greying twice. Example:
                            // basecardList [5, 5, 20] and a play of 5 greys slot 0; a second play
                            // of 5 greys slot 1.
                            bool isShow = cardCode == basecardList[i] && !isGray;

                            // In GoLaizi play mode the match uses GameCommon.IsSameCardGo instead
                            // of plain equality.
                            if (MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
                            {
                                isShow = GameCommon.IsSameCardGo(cardCode, basecardList[i]) && !isGray;
                            }

                            if (isShow)
                            {
                                _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same greying rule as the overload above, for one flat list of played codes and with no
        /// dizhu check.
        /// </summary>
        public void CardChangeGray(List<int> outcards)
        {
            foreach (var cardCode in outcards)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (basecardList.Count > i)
                    {
                        bool isGray = _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                        bool isShow = cardCode == basecardList[i] && !isGray;

                        if (MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
                        {
                            isShow = GameCommon.IsSameCardGo(cardCode, basecardList[i]) && !isGray;
                        }

                        if (isShow)
                        {
                            _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If a reveal is still pending (including the 0.5 s slide), it cancels the coroutine and
        /// the slide tween. It then hides the reveal view and shows the cached cards and badge at
        /// once. Afterwards the row is parented under the card maker or back under _topCenter.
        /// </summary>
        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            if (baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
                _downCardsTrans.DOKill();

                HideBaseCardShow();
                DownCardShow(_basecardShow, false);
                // With the default cached arguments (null, -1), the multiplier is 1 or lower, so
                // only the empty image is loaded and no badge animation starts.
                ShowBaseCardMultiInfo(_bcdesc, _bcmulti);
            }

            _downCardsTrans.localPosition = new Vector2(0, 0);
            SwitchDownCardShow(true);
            if (isCardMakerShow)
            {
                // Scale and local position are reset after reparenting so the row sits at the
                // origin of its new parent at full size.
                downCardsParentTrans.SetParent(cardMakerCom.cardsTrans);
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
                downCardsParentTrans.localPosition = Vector3.zero;
            }
            else
            {
                downCardsParentTrans.SetParent(_topCenter);
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
                downCardsParentTrans.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Multiplier 1 or lower: the empty image goes into the description slot and the badge is
        /// not turned on here. A known description with multiplier 3 loads 3bei.png and that
        /// description's detail image, then animates after 1.5 s.
        /// </summary>
        public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
        {
            if (bcMulti <= 1)
            {
                BaseCardsDescMultiLoad(EMPTY_PATH);
            }
            else
            {
                if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out string loadPath))
                {
                    // Multipliers without an image (above 4) keep whatever description image was
                    // loaded before.
                    if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                    {
                        BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
                    }

                    BaseCardsDescMultiDetailLoad(loadPath);
                    StartCoroutine(CoPlayAni_BaseCardMulti());
                }
                else
                {
                    UnityExtension.SetTransActive(_downCardsTypeTrans, false);
                }
            }
        }

        /// <summary>
        /// Waits 1.5 s so the badge animation follows the row's 0.5 s slide-in.
        /// </summary>
        private IEnumerator CoPlayAni_BaseCardMulti()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            PlayAni_BaseCardMulti();
        }


        #region BaseCardMultiShow
        private void BaseCardsDescMultiLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDesc, loadPath);
        }

        private void BaseCardsDescMultiDetailLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDetail, loadPath);
        }

        /// <summary>
        /// 底牌明面处理
        /// </summary>
        private void PlayAni_BaseCardMulti()
        {
            if (null == _imgBaseCardDesc)
            {
                return;
            }

            _imgBaseCardDesc.DOKill();
            _imgBaseCardDesc.transform.DOKill();

            UnityExtension.SetTransActive(_downCardsTypeTrans, true);
            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0f);
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;

            _imgBaseCardDesc.DOFade(1f, 0.1f);
            _imgBaseCardDesc.transform.DOLocalMoveY(26f, 0.1f, false);
            // OnKill runs when the scale tween ends and is removed, or when a later DOKill cuts it
            // short. Either way the detail fade-in follows, and after it the delayed fade-out.
            _imgBaseCardDesc.transform.DOScale(Vector3.one, 0.1f).OnKill(() =>
            {
                _imgBaseCardDetail.DOFade(1f, 0.2f).OnKill(() =>
                {
                    StartCoroutine(CoBaseCardDetailFade());
                });
            });
        }

        /// <summary>
        /// The detail image stays visible for 2 s, then any tween on it is killed and it fades out
        /// over 0.2 s.
        /// </summary>
        private IEnumerator CoBaseCardDetailFade()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2.0f);

            _imgBaseCardDetail.DOKill();
            _imgBaseCardDetail.DOFade(0f, 0.2f);
        }

        /// <summary>
        /// Start scale of the description image before it shrinks to 1 in PlayAni_BaseCardMulti.
        /// </summary>
        private readonly Vector3 BASE_CARD_DESC_SCALE = new Vector3(2f, 2f, 2f);
        #endregion


        /// <summary>
        /// Count -1 means the buy info is not loaded yet: it requests the info and returns. At 0 or
        /// below it shows a tips bubble with the diamond price. Above 0 it shows a red point with
        /// the count. It is also the HideWatchHideTips event handler.
        /// </summary>
        public void UpdateWatchHideTips()
        {
            int kdpCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            if (kdpCount == -1)
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }

            TableInfo tableInfo = MonoSingleton<JingdianManager>.Instance.tableInfo;
            if (tableInfo == null)
                return;

            if (kdpCount <= 0)
            {
                int price = tableInfo.baseCardItemDiamondPrice;
                Text txt_line = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                txt_line.text = price.ToString();
                RectTransform rtf = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                // The bubble width follows the text: a price text 40 units wide makes the
                // background 90 wide; the height is kept.
                rtf.sizeDelta = new Vector2(txt_line.preferredWidth + 50, rtf.sizeDelta.y);

                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                Text text = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts are capped at 999. Example: 1500 becomes "999" followed by the suffix
                // wrapped in a size 18 rich-text tag; counts up to 999 use the plain suffix.
                if (kdpCount > 999)
                {
                    kdpCount = 999;
                    text.supportRichText = true;
                    text.text = $"{kdpCount}<size=18>局</size>";
                }
                else
                {
                    text.text = kdpCount.ToString() + "局";
                }
            }
        }

        /// <summary>
        /// Hides the tips bubble after 20 s if it is still visible.
        /// </summary>
        private IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20f);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// After a product delivery, the table buy items are reloaded. Scoreboard plugin info is
        /// requested only when the scoreboard button is currently shown.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
            if (_topScoreboard.GetScoreboardBtnShow()) {
                BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>("dizhu", "getScoreboardTablePluginInfo");
                (package.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
                QMsgService.Instance.SendMsg(package);
            }
        }

        /// <summary>
        /// Turns off both the menu and decoration red points.
        /// </summary>
        public void Updateredpoint()
        {
            GameObjectEx.SetActiveEx(_boxMenu_redpoint, false);
            _boxDecoration_redpoint.SetActive(false);
        }

        /// <summary>
        /// The first call that finds the icon enabled starts loading a prefab (a channel-specific
        /// path for DOUYINZB) and marks the load as started. Later calls only toggle the created
        /// button's visibility.
        /// </summary>
        private void ShowSharkChargeIcon()
        {
            bool showicon = SharkChargeMgr.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + showicon);
            if (showicon && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                string url = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel("DOUYINZB"))
                {
                    url = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab"; 
                }
                Transform sharkParent = this.transform.Find("TopRight");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                url,
                typeof(GameObject),
                (obj) =>
                {
                    // The load callback gives up without a button if the asset has no Button or
                    // the TopRight parent was not found.
                    if (obj == null)
                    {
                        return;
                    }
                    Button prefab = ((GameObject)obj).GetComponent<Button>();
                    if (prefab == null || sharkParent == null)
                    {
                        return;
                    }
                    _sharkChargeBtn = GameObject.Instantiate<Button>(prefab , sharkParent);
                    // The button is placed first under TopRight, and its listeners are replaced
                    // with SharkChargeBtnFunc.
                    _sharkChargeBtn.transform.SetAsFirstSibling();
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    // desc and desc2 are shown as opposites, chosen by IsPrivilege.
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!SharkChargeMgr.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(SharkChargeMgr.Instance.IsPrivilege);

                }, true);

                _isCallSharkBtnInit = true;
            }
            else
            {
                if (_sharkChargeBtn != null)
                {
                    _sharkChargeBtn.gameObject.SetActive(SharkChargeMgr.Instance.ShowSharkChargeIcon);
                }
            }
        }

        

        /// <summary>
        /// A privilegeLevel of 0 or higher opens the VIP view. Otherwise the regular view opens and
        /// the popup is tracked. The click sound plays in both cases.
        /// </summary>
        private void OpenMianshu()
        {
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
                MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinPopMianShu");//GA-跳转免输弹窗
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// Shows the button when info exists and showIcon is 1, then hides it again if
        /// showTimestamp is already past. Example: showTimestamp 1000 and now 1005 gives -5, so it
        /// is hidden. It also runs on the UpdateMianshu event.
        /// </summary>
        private void UpdateMianshuIcon()
        {
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(true);
                }
                //针对断线重连，通过计算出时间进行开关
                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
                {
                    if (_MianshuBtn)
                    {
                        _MianshuBtn.gameObject.SetActive(false);
                    }
                }
            }
            else if(_MianshuBtn)
            {
                _MianshuBtn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Forwards the click to SharkChargeMgr with the argument 2.
        /// </summary>
        private void SharkChargeBtnFunc()
        {
            SharkChargeMgr.Instance.OnClickShakeBtn(2);
        }

        //免输的计时器
        int counter = 0;
        /// <summary>
        /// Runs only while the Mianshu button is visible. Each frame it recomputes the remaining
        /// seconds (showTimestamp minus now) for the label and hides the button once that reaches
        /// 0.
        /// </summary>
        private void Update()
        {
            if (_MianshuBtn && _MianshuBtn.gameObject.activeSelf)
            {
                //计算倒计时
                int remainSeconds = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());

                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(remainSeconds,true);
                if (remainSeconds <= 0)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                    // The counter restarts when the button is hidden, so the swap cycle starts
                    // over when the button is shown again.
                    counter = 0;
                }

                counter++;
                // counter counts frames, so the description and timer labels swap every 300
                // frames: about every 5 s at 60 fps.
                if (counter%300 == 0)
                {
                    if (_MianshuTimeGo)
                    {
                        if (_MianshuTimeGo.gameObject.activeSelf)
                        {
                            _MianshuDesc.gameObject.SetActive(true);
                            _MianshuTimeGo.gameObject.SetActive(false);
                        }
                        else
                        {
                            _MianshuDesc.gameObject.SetActive(false);
                            _MianshuTimeGo.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }
}
