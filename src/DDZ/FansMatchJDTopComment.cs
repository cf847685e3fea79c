/*
 * Drives the top strip of the fans-match table UI. It looks up its child widgets once in Awake,
 * wires the collapsible top-right menu and the leave, refresh and base-card-view buttons, and
 * attaches helper components for the card counter, the quick-buy panels, the scoreboard and the
 * base-card reveal. UpdateState is the main entry point: it stores each table state in
 * FansMatchJDManager.curTopState, where the refresh button reads it back, and it switches which
 * widgets show. The three base cards pass from SetBaseCardShow through a timed reveal into
 * DownCardShow, which records their sorted server numbers in basecardList so CardChangeGray can
 * gray them as they are played. Event and message handlers are registered in OnEnable and removed
 * in OnDisable, and Update runs the membership countdown text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    public class FansMatchJDTopComment : BaseTableTopComment
    {
        #region topleft UI

        /// <summary>
        /// Root of the top-right menu. The collapsed menu button, the expanded downPart and the
        /// outside-click mask all sit under it, so hiding it hides the whole menu.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// SwitchMenuPart toggles this against _boxMenuBtn, so once an animation has finished one
        /// of the two is showing and the other is hidden.
        /// </summary>
        private GameObject _boxPartGo;    //开启后的组件

        private Button _boxMenuBtn;
        private GameObject _boxMenu_redpoint;
        private Button _boxMenuCloseBtn;
        /// <summary>
        /// Sends a table refresh request. Clicks are throttled by _isRefrashing and are accepted
        /// only in certain table states.
        /// </summary>
        private Button _boxReturnBtn;     //刷新
        private Button _boxSettingBtn;
        private Button _boxDecorationBtn;
        private GameObject _boxDecoration_redpoint;
        private Image _imgMenubg;

        private Button _returnBtn;              //离开房间
        private Button _witchHideBtn;           //查看底牌
        /// <summary>
        /// Red dot with the remaining-count text; UpdateWatchHideTips shows it instead of the price
        /// tip when views remain.
        /// </summary>
        private Transform _witchHideRed;
        /// <summary>
        /// Price tip; its bg child is also a button that runs the same handler as _witchHideBtn.
        /// </summary>
        private Transform _btnWatchHideTips;
        #endregion

        private Transform _topCenter;
        /// <summary>
        /// Public because ChangeDownCardPos reparents it between _topCenter and the card maker's
        /// cardsTrans. _downCardsTrans and _downCardsTypeTrans are its children and move with it.
        /// </summary>
        public Transform downCardsParentTrans;
        /// <summary>
        /// Children are read by index 0 to 2 in the same order as basecardList, and CardChangeGray
        /// depends on that order.
        /// </summary>
        private Transform _downCardsTrans;      //3张牌
        private Transform _downCardsTypeTrans;

        /// <summary>
        /// Multiplier badge and pattern image shown above the base cards by ShowBaseCardMultiInfo
        /// and animated by PlayAni_BaseCardMulti.
        /// </summary>
        private Image _imgBaseCardDesc;
        private Image _imgBaseCardDetail;
        private Transform _showBaseCardView;
        public UIBaseCardShow _tableBaseCardShow;

        private Button _btn_mask;
        public TopScoreboard _topScoreboard;
        private Button _MianshuBtn;
        private Text _MianshuTimeTxt;
        private Text _MianshuDesc;
        private GameObject _MianshuTimeGo;
        /// <summary>
        /// Public so other code can reach it; ChangeDownCardPos parents the base cards under its
        /// cardsTrans.
        /// </summary>
        public UICardMakerCom cardMakerCom;           //发牌器
        private UITableBuyCardPanel _tableBuyItemPanel;
        public UIFakeTableBuyPanel fakeTableBuyPanel;   //伪造快捷充值

        //本地底牌排列存储
        private List<int> basecardList = new List<int>();

        /// <summary>
        /// Folder prefix shared by every image path in the two lookup tables below.
        /// </summary>
        private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Placeholder loaded into the multiplier image when the multiplier is 1 or less, so the
        /// badge from an earlier reveal is not left in place.
        /// </summary>
        private const string EMPTY_PATH = "UI/Atlas/comment/other/80x80.png";
        /// <summary>
        /// Maps a multiplier to a badge image. Only 2, 3 and 4 have entries, so any other
        /// multiplier above 1 leaves the badge image unchanged.
        /// </summary>
        private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>()
        {
            { 2, IMG_PATH + "2bei.png" },
            { 3, IMG_PATH + "3bei.png" },
            { 4, IMG_PATH + "4bei.png" },
        };
        /// <summary>
        /// Maps a pattern description to an image. ShowBaseCardMultiInfo matches bcdesc exactly
        /// against these keys and hides the type area for any string not listed.
        /// </summary>
        private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>()
        {
            { "豹子", IMG_PATH + "baozi.png" },
            { "顺子", IMG_PATH + "shunzi.png" },
            { "大王", IMG_PATH + "dawang.png" },
            { "小王", IMG_PATH + "xiaowang.png" },
            { "双王", IMG_PATH + "shuangwang.png" },
            { "同花", IMG_PATH + "tonghua.png" },
            { "同花顺", IMG_PATH + "tonghuashun.png" },
        };
        /// <summary>
        /// Handle of the running reveal. It stays set through the three-second display and the
        /// slide-down tween and is cleared when the slide ends, so a non-null value means a reveal
        /// is still in progress.
        /// </summary>
        private Coroutine baseCardShowCardCoroutine = null;
        /// <summary>
        /// Last reveal arguments, kept so ChangeDownCardPos can finish an interrupted reveal with
        /// the same cards and multiplier info.
        /// </summary>
        private List<int> _basecardShow = new List<int>();
        private string _bcdesc;
        private int _bcmulti;

        /// <summary>
        /// Set for five seconds after a refresh request so that repeated refresh clicks are
        /// rejected.
        /// </summary>
        private bool _isRefrashing;
        /// <summary>
        /// Starting scale for the badge pop-in; PlayAni_BaseCardMulti shrinks the badge from this
        /// scale to 1.
        /// </summary>
        private Vector3 BASE_CARD_DESC_SCALE = new Vector3(2, 2, 2);

        #region 摇钱树

        /// <summary>
        /// Created from a loaded prefab by ShowSharkChargeIcon, so it stays null until that load
        /// finishes; every use checks for null first.
        /// </summary>
        private Button _sharkChargeBtn;
        public bool _isCallSharkBtnInit ;  //true之后不再请求资源

        #endregion

        /// <summary>
        /// Finds every child widget once by fixed path, so renaming any of these objects in the
        /// prefab breaks the lookups here. Order matters: the widgets are found before
        /// RegisterBtnsEventFunc wires them, and HideUIForMatch runs last so the earlier setup does
        /// not undo its hiding.
        /// </summary>
        void Awake()
        {
            //topleft
            base.Awake();

            var tr = this.transform.Find("TopRight");
            _btnBoxGo = this.transform.Find("TopRightMenu/BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;

            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnRefrash").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();

            // The membership button sits under TopRight. Update alternates its desc and time
            // children.
            this._MianshuBtn = tr.transform.Find("btn_mianshu").GetComponent<Button>();
            this._MianshuBtn.onClick.AddListener(OpenMianshu);
            this._MianshuDesc = tr.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            this._MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            this._MianshuTimeTxt = tr.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();


            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            var topLeftCardBuyArea = topLeft.Find("LayoutGroup");

            // The buy-card panel is added to the Content object at runtime and given the table's
            // close button, and the card maker keeps a reference to that same panel.
            _tableBuyItemPanel = topLeftCardBuyArea.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());
            cardMakerCom = topLeftCardBuyArea.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;
            // Quick-buy panel; UpdateState hides it again once the play states begin.
            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();


            //topcenter
            _topCenter = transform.Find("TopCenter");
            // The base-card group and its pattern area are found under TopCenter, which
            // ChangeDownCardPos later uses as the default parent.
            downCardsParentTrans = transform.Find("TopCenter/DownCards");
            _downCardsTrans = transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();
            // Applies the current card back to the base cards as soon as they are found.
            UpdateCardBack();

            _showBaseCardView = transform.Find("TopCenter/ShowBaseCardView");
            _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIBaseCardShow>();
            // The reveal view starts hidden; SetBaseCardShow and ShowBaseCardShow turn it on.
            _showBaseCardView.gameObject.SetActiveEx(false);

            _topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
            _topScoreboard.Init();
            // The scoreboard button starts hidden; ProdDeliveryMsgRspHandler checks its visibility
            // later.
            _topScoreboard.ShowScoreboardBtn(false);

            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The mask shows only while the menu is expanded.
            _btn_mask.gameObject.SetActiveEx(false);

            RegisterBtnsEventFunc();
            Updateredpoint();

            UpdateMianshuIcon();

            var anonyMityMgr = MonoSingleton<AnonyMityManager>.Instance;
            // The card counter area and the reveal view are registered with AnonyMityManager, each
            // under its own type.
            anonyMityMgr.SetAddAnoyMityState(topLeftCardBuyArea, AnonyMityType.JiPaiQi);
            anonyMityMgr.SetAddAnoyMityState(_showBaseCardView, AnonyMityType.KanDiPai);

            HideUIForMatch();
        }

        /// <summary>
        /// Hides the membership and scoreboard buttons, but only in score-match mode; in other
        /// modes they stay as set up.
        /// </summary>
        private void HideUIForMatch()
        {
            if (!MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
            {
                return;
            }
            _MianshuBtn.gameObject.SetActiveEx(false);
            _topScoreboard.ShowScoreboardBtn(false);

        }


        /// <summary>
        /// Re-skins each base card back through TableManager. It also runs on the
        /// DXXYUpdateDownCardback event, so a changed card back takes effect on the table.
        /// </summary>
        public void UpdateCardBack()
        {
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                Image img = _downCardsTrans.GetChild(i).Find("Panel/Back").GetComponent<Image>();
                if (img != null)
                {
                    TableManager.Instance.ChangeCardBg(img, false);
                }
            }
        }

        /// <summary>
        /// Listeners are added on enable and removed on disable, so a disabled top bar gets no
        /// events. Each Unregister passes the same handler as its Register so the two match.
        /// </summary>
        void OnEnable()
        {
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(MGEventID.Client_UpdateWatchCardInfo, UpdateWatchHideTips);

            // Both delivery message names share one handler.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);

            EventCenter.Instance.Register(MGEventID.Event_NewMaindDeliveryShark, UpdateMianshuIcon);

            EventCenter.Instance.Register(DXXYGEvent.DXXYUpdateDownCardback, UpdateCardBack);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(MGEventID.Client_UpdateWatchCardInfo, UpdateWatchHideTips);

            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Unregister(MGEventID.Event_NewMaindDeliveryShark, UpdateMianshuIcon);

            EventCenter.Instance.Unregister(DXXYGEvent.DXXYUpdateDownCardback, UpdateCardBack);
        }

        #region 按钮监听

        /// <summary>
        /// Runs once from Awake, after every button has been found.
        /// </summary>
        private void RegisterBtnsEventFunc()
        {
            //boxpart
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) =>
            {
                // Settings opens its window and then collapses the menu.
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            });
            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (btn) => 
            {
                // Opening the menu also sends a guide refresh event with the back-to-lobby guide
                // step before expanding.
                EventCenter.Instance.SendEvent(MGEventID.Client_RefreshGuide, (int)GameCtrlView.GuideEnum.Going_BackLobby);
                SwitchMenuPart(true);
            });
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) => 
            {
                SwitchMenuPart(false); 
            }, true, false); 
            GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) =>
            {
                // Five-second throttle. The flag is set before the request and cleared by a
                // delayed call, so a second click within that time only shows a tip.
                if (_isRefrashing)
                {
                    GameCommon.ShowTips("点击过于频繁...");
                    return;
                }
                // Refresh is accepted only while curTopState, which UpdateState writes, is 15, 18
                // or 20. For example, in state 10 the click shows a tip and sends nothing.
                if (MonoSingleton<FansMatchJDManager>.Instance.curTopState != 20 && MonoSingleton<FansMatchJDManager>.Instance.curTopState != 15 && MonoSingleton<FansMatchJDManager>.Instance.curTopState != 18)
                {
                    GameCommon.ShowTips("开始游戏才能刷新...");
                    return;
                }

                _isRefrashing = true;
                GameCommon.DelayExecute(5f, (obj) =>
                {
                    _isRefrashing = false;
                });

                // Marks the coming table data as a reconnect and drops queued actions, then asks
                // the server to resend the table for the current room and table ids. UpdateState
                // later checks IsReconnect and resets the card maker.
                TableLogicCtrl.Instance.SetReconnectFlag(true);
                FansMatchJDManager.Instance.actionList.Clear();
                TableMsgSender.Instance.SendMsg_RefrashTable(FansMatchJDManager.Instance.tableInfo.roomId, FansMatchJDManager.Instance.tableInfo.tableId);
                SwitchMenuPart(false);
            }, true, false);
            GameCommon.RegisterButtonClickEvent(_returnBtn, (btn) =>
            {
                ReturnBtnFunc();
            }, true, false);
            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (btn) =>
            {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, true, false);

            //rightpart
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            // The price tip's background button runs the same handler as the base-card button.
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);

            //other
            GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
            {
                // A click on the mask outside the menu collapses it, but only if the expanded part
                // is showing.
                if(_boxPartGo != null && _boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });
        }

        /// <summary>
        /// With remaining paid views, this opens the in-game store; once the window is ready, the
        /// store is refreshed and switched to its item tab. With none, it buys the base-card view
        /// product: if the diamond balance is below the product cost, it sends a pay-method query
        /// instead, and otherwise it buys through StoreMgr directly. A count of -1 also takes the
        /// buy path.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                {
                    //打开時刷新店面
                    EventCenter.Instance.SendEvent(MGEventID.Event_DXXYG_Refresh_Store);
                    EventCenter.Instance.SendEvent(MGEventID.Event_ToggleChange_Store, "item");
                });
            }
            else
            {
                fakeTableProduct info = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
                // Example: with a cost of 20 and a balance of 15, the pay-method query is sent;
                // with a balance of 20, the product is bought directly.
                if (UserData.Instance.diamond < info.cost.count)
                {
                    string prizePriceStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(info.buy_type, info.id, info.name, info.price, info.pic, "", "1");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(info.cost.count, UserData.Instance.diamond,
                        UserData.Instance.isFullPay, "shop", prizePriceStr);
                }
                else
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.cost.count.ToString(),
                        info.name, "1", "", SKProductType.XYNormal);
                }
            }
        }

        private void ReturnBtnFunc()
        {
            // Leaving only sends the room-leave request; this method does not tear down the table
            // UI.
            LeaveTable();
        }

        private void DecorationBtnFunc()
        {
            // The follow-up action is stored on DecorationMgr before the type 2 list request is
            // sent.
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
        }
        #endregion

        //发送消息：自己取消准备
        private void CancelToStartGame()
        {
            // Does nothing once a game is in progress; otherwise it calls the manager's StartGame
            // with false.
            if (MonoSingleton<FansMatchJDManager>.Instance.inGame == true)
                return;
            MonoSingleton<FansMatchJDManager>.Instance.StartGame(false);
        }

        //玩家发送消息请求离开该房间
        private void LeaveTable()
        {
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        #region btnstip交互

        /// <summary>
        /// 切换菜单栏状态
        /// </summary>
        /// <param name="switchDo"></param>
        private void SwitchMenuPart(bool switchDo)
        {
            // Expands (true) or collapses (false) the menu with staggered tweens. The mask follows
            // the new state at once, so an outside click can collapse the menu. Every tweened item
            // needs a CanvasGroup, and each of the four buttons needs an Animator.
            if (this._btn_mask == null)
            {
                return;
            }
            this._btn_mask.gameObject.SetActiveEx(switchDo);

            if (switchDo)
            {
                //菜单部分的展开动画
                this._boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                // Opening: the menu button shrinks to 0.7 and fades out over 0.1 s. Only then is
                // it hidden, the expanded part shown and each button set to a small starting scale
                // for the pop-in below.
                this._boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete += () =>
                {
                    this._boxMenuBtn.gameObject.SetActiveEx(false);
                    this._boxPartGo.SetActiveEx(true);
                    this._boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    this._boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                    this._boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    this._boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                };

                // The background and buttons fade in and overshoot to 1.05 before settling at 1,
                // each starting a few hundredths of a second after the last. For example, the
                // refresh button starts at 0.2 s, settles from 0.31 s and ends at 0.35 s, the last
                // tween of the sequence.
                DG.Tweening.DOTweenModuleUI.DOFade(this._imgMenubg.transform.GetComponent<CanvasGroup>(), 1, 0.12f).SetDelay(0.1f);
                DG.Tweening.ShortcutExtensions.DOScaleY(this._imgMenubg.transform, 1.05f, 0.12f).SetDelay(0.1f);
                DG.Tweening.ShortcutExtensions.DOScaleY(this._imgMenubg.transform, 1f, 0.05f).SetDelay(0.22f);

                DG.Tweening.DOTweenModuleUI.DOFade(this._boxMenuCloseBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.1f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxMenuCloseBtn.transform, new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.1f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxMenuCloseBtn.transform, new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.21f);

                DG.Tweening.DOTweenModuleUI.DOFade(this._boxSettingBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.13f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxSettingBtn.transform, new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.13f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxSettingBtn.transform, new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.24f);

                DG.Tweening.DOTweenModuleUI.DOFade(this._boxDecorationBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.17f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxDecorationBtn.transform, new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.17f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxDecorationBtn.transform, new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.28f);

                DG.Tweening.DOTweenModuleUI.DOFade(this._boxReturnBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.2f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxReturnBtn.transform, new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.2f);
                // The button Animators are enabled only after the last tween ends, so they do not
                // fight the scale tweens.
                DG.Tweening.ShortcutExtensions.DOScale(this._boxReturnBtn.transform, new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.31f).onComplete += () =>
                {
                    this._boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                    this._boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                    this._boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                    this._boxReturnBtn.transform.GetComponent<Animator>().enabled = true;
                };
            }
            else
            {
                // Closing disables the Animators first so the shrink tweens control the scale.
                this._boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                this._boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                this._boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                this._boxReturnBtn.transform.GetComponent<Animator>().enabled = false;

                // The background fade ends at 0.21 s (0.03 delay plus 0.18), and at that point the
                // expanded part is hidden and the menu button shown again. Meanwhile the buttons
                // shrink and fade in reverse order between 0 and 0.16 s.
                DG.Tweening.DOTweenModuleUI.DOFade(this._imgMenubg.transform.GetComponent<CanvasGroup>(), 0, 0.18f).SetDelay(0.03f).onComplete += () =>
                {
                    this._boxPartGo.SetActiveEx(false);
                    this._boxMenuBtn.gameObject.SetActiveEx(true);
                };
                DG.Tweening.ShortcutExtensions.DOScaleY(this._imgMenubg.transform, 0.25f, 0.16f).SetDelay(0.03f);

                DG.Tweening.ShortcutExtensions.DOScale(this._boxReturnBtn.transform, new Vector3(0.2f, 0.2f, 1f), 0.07f);
                DG.Tweening.DOTweenModuleUI.DOFade(this._boxReturnBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.01f);

                DG.Tweening.ShortcutExtensions.DOScale(this._boxDecorationBtn.transform, new Vector3(0.25f, 0.25f, 1f), 0.07f).SetDelay(0.03f);
                DG.Tweening.DOTweenModuleUI.DOFade(this._boxDecorationBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.04f);

                DG.Tweening.ShortcutExtensions.DOScale(this._boxSettingBtn.transform, new Vector3(0.0f, 0f, 1f), 0.07f).SetDelay(0.07f);
                DG.Tweening.DOTweenModuleUI.DOFade(this._boxSettingBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.08f);

                DG.Tweening.ShortcutExtensions.DOScale(this._boxMenuCloseBtn.transform, new Vector3(0.0f, 0f, 1f), 0.07f).SetDelay(0.09f);
                DG.Tweening.DOTweenModuleUI.DOFade(this._boxMenuCloseBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.1f);

                // The menu button fades back in and pops to 1.1 from 0.16 s, settling at 1 by 0.25
                // s.
                DG.Tweening.DOTweenModuleUI.DOFade(this._boxMenuBtn.transform.GetComponent<CanvasGroup>(), 1, 0.06f).SetDelay(0.16f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxMenuBtn.transform, new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                DG.Tweening.ShortcutExtensions.DOScale(this._boxMenuBtn.transform, new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.22f);

            }
        }

        /// <summary>
        /// Calls SetActiveEx only when the state actually changes.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActiveEx(active);
            }
        }

        /// <summary>
        /// Records the table state on the manager, forwards it to the card maker, then sets up the
        /// widgets for that state. States not listed below only get the record and the forward.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<FansMatchJDManager>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);

            switch (stat)
            {
                // States 10 and 99 hide the pattern area and the leave and base-card buttons, and
                // turn the base cards face down. State 10 also hides the card maker; state 99
                // requests the buy items and shows the card maker unless defenceInfo is set.
                case 10:
                case 99:
                    _downCardsTypeTrans.SetTransActive(false);

                    // The menu is reset when the box is hidden, or when the expanded part and the
                    // menu button are both shown or both hidden, which are states SwitchMenuPart
                    // does not end in. Otherwise a menu that is open stays open.
                    if (!this._btnBoxGo.activeSelf || this._boxPartGo.activeSelf == this._boxMenuBtn.gameObject.activeSelf)
                    {
                        this._btnBoxGo.SetActiveEx(true);
                        this._boxPartGo.SetActiveEx(false);
                        this._boxMenuBtn.gameObject.SetActiveEx(true);
                        SwitchMenuPart(false);
                    }

                    this._returnBtn.gameObject.SetActiveEx(false);
                    this._witchHideBtn.gameObject.SetActiveEx(false);

                    if(stat == 10)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                        cardMakerCom.ShowCardMaker();

                        if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo != null && MonoSingleton<FansMatchJDManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            cardMakerCom.HideCardMaker();
                        }
                    }

                    DownCardResetShow();

                    ShowSharkChargeIcon();
                    break;

                // States 15, 18 and 20 are the ones the refresh button accepts. They show the card
                // maker and base cards and hide the quick-buy panel.
                case 15:
                case 18:
                case 20:

                    if (!this._btnBoxGo.activeSelf || this._boxPartGo.activeSelf == this._boxMenuBtn.gameObject.activeSelf)
                    {
                        this._btnBoxGo.SetActiveEx(true);
                        this._boxPartGo.SetActiveEx(false);
                        this._boxMenuBtn.gameObject.SetActiveEx(true);
                        SwitchMenuPart(false);
                    }
                    this._returnBtn.gameObject.SetActiveEx(false);
                    this._witchHideBtn.gameObject.SetActiveEx(false);

                    // After a refresh or reconnect, the card recorder is set to auto-show and the
                    // card maker is reset before being shown again.
                    if (TableLogicCtrl.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        cardMakerCom.ResetCardMaker();
                    }

                    cardMakerCom.ShowCardMaker();

                    // A table with defenceInfo keeps the card maker hidden even though it was just
                    // shown.
                    if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo != null && MonoSingleton<FansMatchJDManager>.Instance.tableInfo.defenceInfo != null)
                    {
                        cardMakerCom.HideCardMaker();
                    }

                    DownCardResetShow();

                    ShowSharkChargeIcon();

                    fakeTableBuyPanel.ShowPanel(false);
                    SwitchDownCardShow(true);
                    break;
                case 199: //游戏不可以允许观战，不能重开
                    // State 199 hides the menu box, the leave and base-card buttons, the quick-buy
                    // panel and the shark button, and resets the card maker.
                    this._btnBoxGo.SetActiveEx(false);
                    this._returnBtn.gameObject.SetActiveEx(false);
                    UpdateWatchHideTips();  //这里不能处理状态
                    this._witchHideBtn.gameObject.SetActiveEx(false);
                    cardMakerCom.ResetCardMaker();

                    fakeTableBuyPanel.ShowPanel(false);

                    if (this._sharkChargeBtn != null)
                    {
                        SetBtnActive(this._sharkChargeBtn.gameObject, false);
                    }

                    break;
            }
        }

        //结算方式展示时的接口
        public void ForShowJiesuan()
        {
            // Hides the menu, the leave, base-card and shark buttons and the card maker while
            // settlement is shown; a later UpdateState call restores them.
            this._btnBoxGo.SetActiveEx(false);
            this._returnBtn.gameObject.SetActiveEx(false);
            this._witchHideBtn.gameObject.SetActiveEx(false);

            if (this._sharkChargeBtn != null)
            {
                SetBtnActive(this._sharkChargeBtn.gameObject, false);
            }
            cardMakerCom.HideCardMaker();
        }

        /// <summary>
        /// 切换底牌显示状态
        /// </summary>
        /// <param name="isShow"></param>
        public void SwitchDownCardShow(bool isShow)
        {
            // Toggles the whole base-card group, including the pattern area under it.
            downCardsParentTrans.gameObject.SetActiveEx(isShow);
        }

        /// <summary>
        /// Clears basecardList first, so input that is null, empty or starts with -1 leaves nothing
        /// to gray. Otherwise the cards are sorted, child i shows card i (rotated if doRotate) and
        /// its server number is appended, so the list order matches the child order. There must be
        /// no more cards than children.
        /// </summary>
        public void DownCardShow(List<int> downcards, bool doRotate)
        {
            this.basecardList.Clear();
            if (downcards == null || downcards.Count == 0 || downcards[0] == -1)
            {
                return;
            }

            List<CardInfo> cards = CardCommon.GetCardListSorted(downcards);
            for (int i = 0; i < cards.Count; i++)
            {
                var downItem = _downCardsTrans.GetChild(i).gameObject;
                var card = cards[i];
                downItem.TryAddComponent<JDCardEndComponent>().SetCardInfoByServerNum(card.ServerNum, doRotate);
                this.basecardList.Add(card.ServerNum);
            }
        }

        #region 底牌展示

        /// <summary>
        /// Shows the reveal view for one item: it hides the pattern area, then resets the view
        /// before updating it.
        /// </summary>
        public void ShowBaseCardShow(int baseCardItem)
        {
            _downCardsTypeTrans.SetTransActive(false);
            _showBaseCardView.gameObject.SetActiveEx(true);

            _tableBaseCardShow.BackBaseCardShow();
            _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
        }

        public void HideBaseCardShow()
        {
            // Resets the reveal view before hiding it, so the next show starts from a clean view.
            _tableBaseCardShow.BackBaseCardShow();
            _showBaseCardView.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Stops the reveal coroutine and clears its handle. Unlike ChangeDownCardPos, it neither
        /// kills the slide tween nor finishes the reveal, so if it is called during the
        /// three-second display the cards are never placed.
        /// </summary>
        public void StopAction()
        {
            if (this.baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
            }
        }

        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
            // Starts a new reveal and overwrites the stored handle; a reveal that is still running
            // is not stopped here.
            baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
        }

        /// <summary>
        /// Stores its arguments for ChangeDownCardPos and shows and animates the reveal view for
        /// three seconds. It then hides the view, places the cards without rotation and slides them
        /// down.
        /// </summary>
        IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
        {
            _basecardShow = basecardShow;
            _bcdesc = bcdesc;
            _bcmulti = bcmulti;

            _showBaseCardView.gameObject.SetActiveEx(true);
            _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
            _tableBaseCardShow.RunAction();
            yield return new WaitForSeconds(3);
            HideBaseCardShow();
            DownCardShow(basecardShow, false);

            BaseCardDown(bcdesc, bcmulti);
        }

        #endregion

        private void BaseCardDown(string bcdesc, int bcmulti)
        {
            // The cards start 80 units above their rest position and slide down over 0.5 s. The
            // multiplier info shows only when a description and a multiplier other than -1 were
            // both passed.
            _downCardsTrans.localPosition = new Vector2(0, 80);
            SwitchDownCardShow(true);
            _downCardsTrans.DOLocalMoveY(0, 0.5f).onComplete = () =>
            {
                _downCardsTrans.localPosition = new Vector2(0, 0);

                // The reveal has finished, so the handle is cleared whether or not the multiplier
                // info shows.
                baseCardShowCardCoroutine = null;
                if (bcdesc != null && bcmulti != -1)
                {
                    ShowBaseCardMultiInfo(bcdesc, bcmulti);
                }
            };
        }

        //当入桌时，直接显示牌家，不需要额外动画，底牌翻开
        public void DownCardResetShow()
        {
            // Adds the card component to any child that lacks one and turns every card face down.
            // basecardList is not cleared here, so graying still uses the last revealed cards.
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                var downItem = _downCardsTrans.GetChild(i).gameObject;
                if (downItem.GetComponent<JDCardEndComponent>() == null)
                {
                    var cardDown = downItem.AddComponent<JDCardEndComponent>();
                    cardDown.ShowBack();
                }
                else
                {
                    var cardDown = downItem.GetComponent<JDCardEndComponent>();
                    cardDown.ShowBack();
                }
            }
        }

        #region  cardGray

        //底牌变灰
        public void CardChangeGray(List<List<int>> outcards, bool isDizhuOutCard)
        {
            // Runs only when isDizhuOutCard is true. For each card in each group, the first
            // base-card position that matches and is not yet gray gets grayed, and the break stops
            // that card from graying a second position. For example, with basecardList [a, a, b],
            // playing one a grays child 0, and a later a grays child 1.
            if (!isDizhuOutCard)
            {
                return;
            }

            foreach (var list in outcards)
            {
                foreach (var card in list)
                {
                    // Only three positions are checked; indexes past basecardList's count are
                    // skipped, so an empty list grays nothing.
                    for (int i = 0; i < 3; i++)
                    {
                        if (basecardList.Count <= i)
                        {
                            continue;
                        }
                        bool grayShow = _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                        bool needGray = card == basecardList[i] && !grayShow;
                        // When isGoLaiziPlayMode is set, matching uses GameCommon.IsSameCardGo
                        // instead of exact server-number equality.
                        if (MonoSingleton<FansMatchJDManager>.Instance.isGoLaiziPlayMode)
                        {
                            needGray = GameCommon.IsSameCardGo(card, basecardList[i]) && !grayShow;
                        }
                        if (needGray)
                        {
                            _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                            break;
                        }
                    }
                }
            }
        }

        public void CardChangeGray(List<int> outcards)
        {
            // Same first-match graying as the overload above, for one flat list and without the
            // isDizhuOutCard check.
            foreach (var card in outcards)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (basecardList.Count <= i)
                    {
                        continue;
                    }
                    bool grayShow = _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                    bool needGray = card == basecardList[i] && !grayShow;
                    if (MonoSingleton<FansMatchJDManager>.Instance.isGoLaiziPlayMode)
                    {
                        needGray = GameCommon.IsSameCardGo(card, basecardList[i]) && !grayShow;
                    }
                    if (needGray)
                    {
                        _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                        break;
                    }
                }
            }
        }
        #endregion

        //底牌位置变化，如果底牌价在cardmaker上就要发生变化
        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            //如果底牌融化动画没结束，强制结束,不同情况下不同处理
            if (baseCardShowCardCoroutine != null)
            {
                // A reveal is still running, either in its display or its slide. It is stopped,
                // the slide tween is killed, and the end state is applied at once from the stored
                // arguments, so cards moved mid-reveal still end up face up. With a stored
                // _bcmulti of -1, this only loads the empty badge.
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;

                _downCardsTrans.DOKill();

                HideBaseCardShow();
                DownCardShow(_basecardShow, false);

                ShowBaseCardMultiInfo(_bcdesc, _bcmulti);
            }

            //修改底牌树形关系
            _downCardsTrans.localPosition = new Vector2(0, 0);
            // The cards return to their rest position and are shown. The whole base-card group
            // then moves under the card maker's cardsTrans when the card maker shows, or back
            // under _topCenter, with scale and position reset relative to the new parent.
            SwitchDownCardShow(true);

            if (isCardMakerShow)
            {
                downCardsParentTrans.SetParent(cardMakerCom.cardsTrans);
                downCardsParentTrans.localScale = new Vector3(1, 1, 1);
                downCardsParentTrans.localPosition = Vector3.zero;
            }
            else
            {
                downCardsParentTrans.SetParent(_topCenter);
                downCardsParentTrans.localScale = new Vector3(1, 1, 1);
                downCardsParentTrans.localPosition = Vector3.zero;
            }
        }


        public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
        {
            // A multiplier of 1 or less loads the empty placeholder and leaves the pattern area as
            // it is.
            if (bcMulti <= 1)
            {
                BaseCardsDescMultiLoad(EMPTY_PATH);
                return;
            }
            string path = null;
            // For a listed pattern, the badge is loaded only for multipliers 2 to 4, the pattern
            // image is always loaded, and the animation starts after 1.5 s. For example, a
            // multiplier of 3 loads 3bei.png, while a multiplier of 5 loads only the pattern
            // image. An unlisted pattern hides the pattern area.
            if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out path))
            {
                if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                {
                    BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
                }
                BaseCardsDescMultiDetailLoad(path);
                StartCoroutine(CoPlayAni_BaseCardMulti());
            }
            else
            {
                _downCardsTypeTrans.SetTransActive(false);
            }
        }
        IEnumerator CoPlayAni_BaseCardMulti()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            PlayAni_BaseCardMulti();
        }

        //加载底牌数
        private void BaseCardsDescMultiLoad(string loadPath)
        {
            // Both loaders only forward a path to GameCommon.LoadImage for their own image.
            GameCommon.LoadImage(_imgBaseCardDesc, loadPath);
        }

        private void BaseCardsDescMultiDetailLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDetail, loadPath);
        }

        private void PlayAni_BaseCardMulti()
        {
            // Kills earlier tweens on the badge so a replay starts clean and shows the pattern
            // area. It then pops the badge in from scale 2 and alpha 0 to scale 1 and full alpha
            // over 0.1 s, while moving it to y 26.
            if (null == _imgBaseCardDesc)
            {
                return;
            }

            _imgBaseCardDesc.DOKill();
            _imgBaseCardDesc.transform.DOKill();
            _downCardsTypeTrans.SetTransActive(true);
            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0);
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
            _imgBaseCardDesc.DOFade(1, 0.1f);

            _imgBaseCardDesc.transform.DOLocalMoveY(26, 0.1f);
            // The detail fade is chained from OnKill, which DOTween also fires when a tween
            // completes, so the chain runs after the pop-in ends or if the pop-in is killed early.
            // The pattern image fades in over 0.2 s, then a coroutine fades it out.
            _imgBaseCardDesc.transform.DOScale(Vector3.one, 0.1f).OnKill(() =>
            {
                _imgBaseCardDetail.DOFade(1, 0.2f).OnKill(() =>
                {
                    StartCoroutine(CoBaseCardDetailFade());
                });
            });
        }

        IEnumerator CoBaseCardDetailFade()
        {
            // Keeps the pattern image visible for two seconds, then fades it out over 0.2 s; the
            // next PlayAni_BaseCardMulti fades it in again from that zero alpha.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
            _imgBaseCardDetail.DOKill();
            _imgBaseCardDetail.DOFade(0, 0.2f);
        }
        #region 底牌情况

        public void UpdateWatchHideTips()
        {
            // Does nothing in score-match mode, and changes nothing when no table info is present.
            if ( MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
            {
                return;
            }
            int kdpCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            // A count of -1 means the buy info has not been fetched yet, so it is requested and
            // nothing is drawn.
            if (kdpCount == -1) //返回默认值-1，刷新
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }

            var tableInfo = MonoSingleton<FansMatchJDManager>.Instance.tableInfo;
            if (tableInfo == null)
            {
                return;
            }

            // With no paid views left, the price tip shows the table's diamond price, and its
            // background is sized to the text width plus 50; for example, text 40 wide gives 90.
            // The red dot is hidden.
            if (kdpCount <= 0)
            {
                int priceInt = tableInfo.baseCardItemDiamondPrice;
                var priceTxt = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                priceTxt.text = priceInt.ToString();
                var rect = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(priceTxt.preferredWidth + 50, rect.sizeDelta.y);
                _btnWatchHideTips.gameObject.SetActiveEx(true);
                _witchHideRed.gameObject.SetActiveEx(false);
            }
            else
            {
                var txt_number = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();

                _witchHideRed.gameObject.SetActiveEx(true);
                _btnWatchHideTips.gameObject.SetActiveEx(false);   //免费也要展示购买次数

                // Counts above 999 show as 999 with a smaller suffix through rich text; for
                // example, 1500 becomes 999 followed by a size 18 suffix. Smaller counts get the
                // suffix at normal size.
                if (kdpCount > 999)
                {
                    kdpCount = 999;
                    txt_number.supportRichText = true;
                    txt_number.text = $"{kdpCount}<size=18>局</size>";
                }
                else
                {
                    txt_number.text = kdpCount.ToString() + "局";
                }
            }
        }

        IEnumerator HideWatchHideTips()
        {
            // Hides the price tip after 20 seconds if it is still showing; the transform is
            // checked first in case the object has been destroyed.
            yield return new WaitForSeconds(20f);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActiveEx(false);
            }
        }

        #endregion


        //消息管理 ---------------------

        //发牌器购买完毕
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // After any delivery, the table buy info is requested again so that counts and prices
            // refresh. The scoreboard plugin info is requested only while the scoreboard button is
            // showing.
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);

            if (_topScoreboard.GetScoreboardBtnShow())
            {
                BaseNetSendPackage reqPackage = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>("dizhu", "getScoreboardTablePluginInfo");
                (reqPackage.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
                QMsgService.Instance.SendMsg(reqPackage);
            }
        }

        //--------更新btn状态信息

        public void Updateredpoint()
        {
            // Both red dots are simply turned off.
            this._boxMenu_redpoint.gameObject.SetActiveEx(false);
            this._boxDecoration_redpoint.gameObject.SetActiveEx(false);
        }

        #endregion

        private void ShowSharkChargeIcon()
        {
            // Skipped in score-match mode. The button prefab is loaded at most once:
            // _isCallSharkBtnInit is set right after the async load starts, so calls before it
            // finishes do not start another load, and a failed load leaves the button null. Once
            // the button exists, later calls only set its visibility to
            // SharkChargeMgr.ShowSharkChargeIcon.
            if ( MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
            {
                return;
            }

            var show = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + show.ToString());
            if (show && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                //加载
                string path = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";

                // The listed channel gets its own prefab path; every other channel uses the common
                // one.
                if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    path = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }

                var parent = transform.Find("TopRight");  //强制写入
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    var prefab = ((GameObject)obj).GetComponent<Button>();
                    if (prefab == null || parent == null)
                    {
                        return;
                    }
                    // The instance goes first among TopRight's children, gets a single click
                    // listener, and shows desc or desc2 depending on IsPrivilege.
                    this._sharkChargeBtn = GameObject.Instantiate(prefab, parent);
                    this._sharkChargeBtn.transform.SetAsFirstSibling();
                    this._sharkChargeBtn.onClick.RemoveAllListeners();
                    this._sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    this._sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActiveEx(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    this._sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActiveEx(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                });
                _isCallSharkBtnInit = true;
            }
            else
            {
                if (_sharkChargeBtn != null)
                {
                    this._sharkChargeBtn.gameObject.SetActiveEx(MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
                }
            }
        }


        void OpenMianshu()    //是否开通面熟会员
        {
            // Ignored in score-match mode. A privilegeLevel of 0 or more opens the VIP view; a
            // negative one opens the plain view and sends an analytics event. The click sound
            // plays either way.
            if ( MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
            {
                return;
            }
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UIMianshuView>();  //弹面熟窗口
                MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinPopMianShu");
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        private void UpdateMianshuIcon()
        {
            // Shows the button only when showIcon is 1 and showTimestamp has not yet passed the
            // current UTC second count. For example, a timestamp 30 s ahead shows it, and one 1 s
            // behind hides it. It runs from Awake and on the delivery-shark event.
            if ( MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
            {
                return;
            }
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)   //默认是0
            {
                if (this._MianshuBtn)
                {
                    this._MianshuBtn.gameObject.SetActiveEx(true);
                }

                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0 && this._MianshuBtn)
                {
                    this._MianshuBtn.gameObject.SetActiveEx(false);
                }
            }
            else if (this._MianshuBtn)
            {
                this._MianshuBtn.gameObject.SetActiveEx(false);
            }
        }

        private void SharkChargeBtnFunc()
        {
            // Passes 2 to SharkChargeMgr's click handler.
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

		/// <summary>
		/// Counts Update calls while the membership button shows, and drives the swap between desc
		/// and time.
		/// </summary>
		private int counter;
		/// <summary>
		/// Every frame while the membership button shows, the remaining seconds (showTimestamp
		/// minus now) are formatted into the time text, and the button hides once they reach 0.
		/// </summary>
		void Update()
        {
            if (this._MianshuBtn && this._MianshuBtn.gameObject.activeSelf)
            {
                int last_time = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());  //剩余时间戳,直接计算
                this._MianshuTimeTxt.text = GameUtils.GetLastTimeStr(last_time, true);

                if (last_time <= 0)
                {
                    this._MianshuBtn.gameObject.SetActiveEx(false);
                    // Restarts the swap count, so swapping begins afresh when the button shows
                    // again.
                    counter = 0;
                }

                counter++;
                // Every 300 counted calls (20 * 15), the desc text and the countdown swap places,
                // for example at the 300th, 600th and 900th calls.
                if (counter % (20 * 15) == 0 && this._MianshuTimeGo)
                {
                    if (this._MianshuTimeGo.gameObject.activeSelf)
                    {
                        this._MianshuDesc.gameObject.SetActiveEx(true);
                        this._MianshuTimeGo.gameObject.SetActiveEx(false);
                    }
                    else
                    {
                        this._MianshuDesc.gameObject.SetActiveEx(false);
                        this._MianshuTimeGo.gameObject.SetActiveEx(true);
                    }
                }
            }
        }
    }
}
