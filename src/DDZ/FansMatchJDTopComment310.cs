/*
 * Runs the top strip of the fans-match table screen. Awake looks up its child widgets once and
 * wires their buttons, and UpdateState then switches the collapsible menu, the card maker
 * component and the three bottom-card slots for each state pushed to it. Bottom cards follow a
 * timed path: SetBaseCardShow starts a coroutine that plays the reveal view for three seconds,
 * DownCardShow then fills the slots from the sorted list, and BaseCardDown slides them in before
 * the multiplier badge appears. basecardList, filled by DownCardShow, is the shared record that
 * both CardChangeGray overloads match played cards against. Event and server-message listeners are
 * added in OnEnable and removed in OnDisable. Flags on the match manager singleton gate several
 * features, and the score-match flag hides the Mianshu and shark-charge icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using QFramework;
using DDZ;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    /// <summary>
    /// Extends BaseTableTopComment. topLeft, used in Awake but not declared here, comes from the
    /// base type.
    /// </summary>
    public class FansMatchJDTopComment310 : BaseTableTopComment
    {
        /// <summary>
        /// Root of the collapsible menu. UpdateState shows it in the table states and hides it on
        /// EXITING, and ForShowJiesuan also hides it.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// Expanded panel of the menu. SwitchMenuPart's tween callbacks flip it and _boxMenuBtn
        /// together, so exactly one of the two is visible once a tween finishes.
        /// </summary>
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
        private GameObject _boxMenu_redpoint;
        private Button _boxMenuCloseBtn;
        private Button _boxReturnBtn;
        private Button _boxSettingBtn;
        private GameObject _boxDecoration_redpoint;
        private Image _imgMenubg;
        private Button _returnBtn;
        /// <summary>
        /// Opens the store or buys the bottom-card item, depending on the count from
        /// DiscountStoreMgr. The tip bubble's background runs the same handler.
        /// </summary>
        private Button _witchHideBtn;
        /// <summary>
        /// Red point that shows the remaining rounds while the count is positive.
        /// </summary>
        private Transform _witchHideRed;
        /// <summary>
        /// Price bubble shown in place of the red point when the count is zero or below.
        /// </summary>
        private Transform _btnWatchHideTips;
        private Transform _topCenter;
        /// <summary>
        /// Public node that ChangeDownCardPos reparents between _topCenter and the card maker's
        /// cardsTrans.
        /// </summary>
        public Transform downCardsParentTrans;
        /// <summary>
        /// Holds the card slot children. DownCardShow fills them by index, so it needs at least as
        /// many children as cards passed in.
        /// </summary>
        private Transform _downCardsTrans;
        private Transform _downCardsTypeTrans;
        private Image _imgBaseCardDesc;       // 暗牌描述
        private Image _imgBaseCardDetail;     // 暗牌描述介绍
        private Transform _showBaseCardView;
        /// <summary>
        /// Reveal view component, added at runtime in Awake and hidden until a reveal starts.
        /// </summary>
        public UIBaseCardShow _tableBaseCardShow;
        private Button _btn_mask;
        public TopScoreboard _topScoreboard;       // 积分榜

        private Button _MianshuBtn;
        private Text _MianshuTimeTxt;
        private Text _MianshuDesc;
        private GameObject _MianshuTimeGo;
        // 抓牌器
        public UICardMakerCom cardMakerCom;

        // 雇凶购买
        private UITableBuyCardPanel _tableBuyItemPanel;
        // 假的购买
        public UIFakeTableBuyPanel fakeTableBuyPanel;

        /// <summary>
        /// Server numbers of the bottom cards in sorted order, where index i matches child i of
        /// _downCardsTrans. CardChangeGray depends on this match. DownCardShow clears the list on
        /// every call, so it stays empty when no valid cards were given.
        /// </summary>
        private List<int> basecardList = new List<int>();

        const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        const string EMPTY_PATH = "UI/Atlas/comment/other/80x80.png";

        /// <summary>
        /// Maps a multiplier to its badge image. A multiplier with no entry, such as 5, loads no
        /// badge image, although the detail image still loads.
        /// </summary>
        private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>{
                {2,IMG_PATH+"2bei.png"},
                {3,IMG_PATH+"3bei.png"},
                {4,IMG_PATH+"4bei.png"},
            };

        /// <summary>
        /// Maps a description string to its detail image. ShowBaseCardMultiInfo hides the type node
        /// when a description has no key here.
        /// </summary>
        private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>{
                {"豹子",IMG_PATH+"baozi.png"},
                {"顺子",IMG_PATH+"shunzi.png"},
                {"大王",IMG_PATH+"dawang.png"},
                {"小王",IMG_PATH+"xiaowang.png"},
                {"双王",IMG_PATH+"shuangwang.png"},
                {"同花",IMG_PATH+"tonghua.png"},
                {"同花顺",IMG_PATH+"tonghuashun.png"},
        };


        /// <summary>
        /// Handle for the reveal coroutine. It is non-null from SetBaseCardShow until the slide-in
        /// tween's callback clears it, and ChangeDownCardPos and StopAction check it.
        /// </summary>
        private Coroutine baseCardShowCardCoroutine;
        /// <summary>
        /// These three fields keep the last SetBaseCardShow arguments, so ChangeDownCardPos can
        /// apply the reveal's end state at once when it cuts the coroutine short.
        /// </summary>
        private List<int> _basecardShow = new List<int>();
        private string _bcdesc;
        private int _bcmulti;
        /// <summary>
        /// Set when a refresh is sent. A GameCommon.DelayExecute callback with a delay of 5 clears
        /// it, and until then further refresh clicks only show a tip.
        /// </summary>
        public bool _isRefrashing;

        // 暗牌描述 比例
        private Vector3 BASE_CARD_DESC_SCALE = new Vector3(2f, 2f, 2f);

        /// <summary>
        /// Created lazily from a prefab in ShowSharkChargeIcon. It stays null until the async load
        /// returns a prefab that has a Button.
        /// </summary>
        private Button _sharkChargeBtn;
        /// <summary>
        /// Set as soon as the load is requested, so a later state change does not start a second
        /// load, even when the first load returns nothing.
        /// </summary>
        public bool _isCallSharkBtnInit;

        /// <summary>
        /// Every lookup depends on the prefab's exact child paths. Transform.Find returns null for
        /// a missing path, so the .gameObject or GetComponent that follows throws and the rest of
        /// setup is skipped. The buy panel, card maker, fake buy panel, reveal view and scoreboard
        /// components are all added here at runtime.
        /// </summary>
        private void Awake()
        {
            base.Awake();

            Transform topRight = transform.Find("TopRight");

            _btnBoxGo = transform.Find("TopRightMenu/BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnRefrash").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            _MianshuBtn = topRight.transform.Find("btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = topRight.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = topRight.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            Transform topLeftLayoutGroup = topLeft.Find("LayoutGroup");
            // The buy panel is created first because the card maker below takes a reference to it.
            _tableBuyItemPanel = topLeftLayoutGroup.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

            cardMakerCom = topLeftLayoutGroup.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter = transform.Find("TopCenter");
            downCardsParentTrans = transform.Find("TopCenter/DownCards");
            _downCardsTrans = transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();
            // Card backs load once here and again on each ThemeChange event.
            UpdateCardBack();

            _showBaseCardView = transform.Find("TopCenter/ShowBaseCardView");
            _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIBaseCardShow>();
            GameObjectEx.SetActiveEx(_showBaseCardView.gameObject, false);

            _topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
            _topScoreboard.Init();
            // The scoreboard button starts hidden, and HideUIForMatch hides it again for score
            // matches.
            _topScoreboard.ShowScoreboardBtn(false);

            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The full-screen mask stays hidden until the menu opens. SwitchMenuPart shows and
            // hides it together with the panel.
            GameObjectEx.SetActiveEx(_btn_mask.gameObject, false);

            // HideUIForMatch runs last. UpdateMianshuIcon returns early in a score match, so
            // without this call the Mianshu button would keep whatever state the prefab gave it.
            RegisterBtnsEventFunc();
            Updateredpoint();
            UpdateMianshuIcon();
            MonoSingleton<AnonyMityManager>.Instance.SetAddAnoyMityState(topLeftLayoutGroup, AnonyMityType.JiPaiQi);
            MonoSingleton<AnonyMityManager>.Instance.SetAddAnoyMityState(_showBaseCardView, AnonyMityType.KanDiPai);
            HideUIForMatch();

        }

        //检查隐藏UI
        private void HideUIForMatch()
        {
            // Only score matches hide the Mianshu button and the scoreboard button.
            if (!FansMatchJDManager310.Instance.isMatch_Score) return;

            GameObjectEx.SetActiveEx(_MianshuBtn.gameObject, false);
            _topScoreboard.ShowScoreboardBtn(false);
        }

        private void UpdateCardBack()
        {
            // Each slot starts its own async load of the themed back sprite. The callback captures
            // that iteration's backCardImg, so each result goes to its own slot, and a null result
            // leaves the current sprite in place.
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                Transform child = _downCardsTrans.GetChild(i);
                Image backCardImg = child.Find("Panel/Back").GetComponent<Image>();
                string pathHeadDown = ThemeMgr.Instance.GetImgPathForUI("back_s", "table_base/card/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathHeadDown, typeof(Sprite), (Object obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    backCardImg.sprite = obj as Sprite;
                }, false, false);
            }
        }

        #region 生命周期

        /// <summary>
        /// Listener setup sits in OnEnable/OnDisable, so a disabled top bar stops reacting. The
        /// register and unregister lists must stay in step, so that every handler added here is
        /// removed.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventEnum.UpdateKDPVideoState, UpdateWatchHideTips);
            // Both delivery message names share one handler.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Register(EventEnum.UpdateMianshuIcon, UpdateMianshuIcon);
            EventCenter.Instance.Register(EventEnum.ThemeChange, UpdateCardBack);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventEnum.UpdateKDPVideoState, UpdateWatchHideTips);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Unregister(EventEnum.UpdateMianshuIcon, UpdateMianshuIcon);
            EventCenter.Instance.Unregister(EventEnum.ThemeChange, UpdateCardBack);
        }

        #endregion 生命周期

        private void RegisterBtnsEventFunc()
        {
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            }, true, true);

            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (btn) =>
            {
                EventCenter.Instance.SendEvent(EventEnum.AddSubCanvas, 3);
                SwitchMenuPart(true);
            }, true, true);

            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
            {
                SwitchMenuPart(false);
            });

            GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) =>
            {
                // Refresh is refused while the previous refresh's cooldown runs, and also outside
                // the START, JIAODIZHU and JIAOFEN states.
                if (_isRefrashing)
                {
                    GameCommon.ShowTips("点击过于频繁...");
                    return;
                }

                if (FansMatchJDManager310.Instance.curTopState != (int)INGAME_BTN_STATUS.START
                && FansMatchJDManager310.Instance.curTopState != (int)INGAME_BTN_STATUS.JIAODIZHU
                && FansMatchJDManager310.Instance.curTopState != (int)INGAME_BTN_STATUS.JIAOFEN)
                {
                    GameCommon.ShowTips("开始游戏才能刷新...");
                    return;
                }

                // The flag is set before the message goes out, so a quick second click is caught
                // by the check above.
                _isRefrashing = true;
                GameCommon.DelayExecute(5, delegate(object[] obj)
                {
                    _isRefrashing = false;
                });
                // Marks the incoming table data as a reconnect and drops the queued actions before
                // asking the server to resend the table. UpdateState later reads IsReconnect to
                // reset the card maker.
                TableLogicCtrl.Instance.SetReconnectFlag(true);
                FansMatchJDManager310.Instance.actionList.Clear();
                TableMsgSender.Instance.SendMsg_RefrashTable(FansMatchJDManager310.Instance.tableInfo.roomId, FansMatchJDManager310.Instance.tableInfo.tableId);
                SwitchMenuPart(false);
            });

            GameCommon.RegisterButtonClickEvent(_returnBtn, (btn) =>
            {
                ReturnBtnFunc();
            });

            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide, true, true);
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide, true, true);


            GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
            {
                // A tap on the mask collapses the menu only when the panel is expanded.
                if (_boxPartGo != null && _boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            }, true, true);
        }

        /// <summary>
        /// When the count is above 0, opens the in-game store and points it at the item tab.
        /// Otherwise it buys the bottom-card product: with a cost of 20 and 15 diamonds it goes to
        /// SendReqStoreQueryPayMethod, and with 20 diamonds it calls BuyProduct. A count of -1,
        /// which UpdateWatchHideTips treats as not loaded, also takes the buy path.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                {
                    EventCenter.Instance.SendEvent(EventEnum.MatchOpenStore);
                    // 商城定位到潜规则道具
                    EventCenter.Instance.SendEvent(EventEnum.StoreTypeNameRecorder, "item");
                });
            }
            else
            {
                var baseCardItem = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
                if (UserData.Instance.diamond < baseCardItem.cost.count)
                {
                    string goodsInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(baseCardItem.buy_type, baseCardItem.id, baseCardItem.name, baseCardItem.price, baseCardItem.pic, "", "1");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(baseCardItem.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", goodsInfo);
                }
                else
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(baseCardItem.buy_type, baseCardItem.id, baseCardItem.cost.count.ToString(), baseCardItem.name, "1", "");
                }
            }

        }

        /// <summary>
        /// The confirm dialog warns that leaving means elimination. Only the confirm action sends
        /// ExitMatchInTable and the quit message, and the cancel action is null.
        /// </summary>
        private void ReturnBtnFunc()
        {
            UINoticeTip.Instance.ShowTwoButtonTip("提示", "退出比赛后会被直接淘汰，是否退出？", "取消", "确定", null,
             () =>
            {
                EventCenter.Instance.SendEvent(EventEnum.ExitMatchInTable);
                FansMatchManager310.Instance.SendMsgFansMatchOut(); // 发送退赛消息
            });
        }

        // 装饰按钮点击后的回调
        private void DecorationBtnFunc()
        {
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
        }

        private void CancelToStartGame()
        {
            // Does nothing once a game is in progress. Otherwise it asks the manager to start with
            // false.
            if (FansMatchJDManager310.Instance.inGame)
            {
                //已经开局类型 设置为要求开局
                return;
            }

            FansMatchJDManager310.Instance.StartGame(false);
        }

        private void LeaveTable()
        {
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        /// <summary>
        /// 切换菜单面板
        /// </summary>
        /// <param name="switchDo"></param>
        private void SwitchMenuPart(bool switchDo)
        {
            //添加空指针判断
            if (_btn_mask == null)
            {
                // Without the mask no tween starts, so the menu keeps whatever layout it has.
                return;
            }

            /**************  动画时间线  start ***************/
            GameObjectEx.SetActiveEx(_btn_mask.gameObject, switchDo);

            // Open timeline in seconds: the menu button shrinks and fades over 0.1, then its
            // callback hides it, shows the panel and pre-shrinks the three buttons. The background
            // and buttons then fade in and overshoot to 1.05 with staggered delays (close 0.10,
            // settings 0.13, return 0.20) and settle at 1. The return button is last and settles
            // at 0.31 + 0.04 = 0.35.
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete =
                    () =>
                    {
                        GameObjectEx.SetActiveEx(_boxMenuBtn.gameObject, false);

                        GameObjectEx.SetActiveEx(_boxPartGo, true);
                        _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                        _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                        _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    };

                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.10f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1, 1), 0.04f).SetDelay(0.21f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1f, 1, 1), 0.04f).SetDelay(0.24f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.31f).onComplete =
                    () =>
                    {
                        // The buttons' Animators turn on only after the last tween ends at 0.35,
                        // and closing turns them off before any tween starts.
                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxReturnBtn.transform.GetComponent<Animator>().enabled = true;
                    };
            }
            else
            {
                // Close timeline: the Animators stop first, then the buttons shrink and fade in
                // reverse order (return, settings, close). The background fades from 0.03 to 0.21,
                // and its callback hides the panel and shows the menu button again. The menu
                // button's fade and 1.1 overshoot run from 0.16 to 0.25.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;

                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.18f).SetDelay(0.03f).onComplete =
                () =>
                {
                    GameObjectEx.SetActiveEx(_boxPartGo, false);
                    GameObjectEx.SetActiveEx(_boxMenuBtn.gameObject, true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);
                _boxSettingBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.10f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1, 1, 1), 0.03f).SetDelay(0.22f);
            }
            /**************  动画时间线  end ***************/
        }

        /// <summary>
        /// Calls SetActiveEx only when the current state differs from the requested one.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                GameObjectEx.SetActiveEx(obj, active);
            }
        }

        // 状态改变
        public void UpdateState(int stat)
        {
            // The state is stored on the manager first, because the refresh button reads
            // curTopState. The card maker also gets the state before any change here.
            FansMatchJDManager310.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case (int)INGAME_BTN_STATUS.NONE:
                case (int)INGAME_BTN_STATUS.CANCEL_TO_START:
                    UnityExtension.SetTransActive(_downCardsTypeTrans, false);
                    // Rebuilds the collapsed menu when the box is hidden or when the panel and the
                    // menu button are both visible or both hidden. SwitchMenuPart's callbacks
                    // never leave that mismatch, because they always flip the two together.
                    if (!_btnBoxGo.activeSelf || (_boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf))
                    {
                        GameObjectEx.SetActiveEx(_btnBoxGo, true);
                        GameObjectEx.SetActiveEx(_boxPartGo, false);
                        GameObjectEx.SetActiveEx(_boxMenuBtn.gameObject, true);
                        SwitchMenuPart(false);
                    }
                    GameObjectEx.SetActiveEx(_witchHideBtn.gameObject, false);
                    // NONE hides the card maker. CANCEL_TO_START requests the buy-item info and
                    // shows the card maker, but hides it again when the table has defenceInfo.
                    if (stat == (int)INGAME_BTN_STATUS.NONE)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo();
                        cardMakerCom.ShowCardMaker();
                        if (FansMatchJDManager310.Instance.tableInfo != null && FansMatchJDManager310.Instance.tableInfo.defenceInfo != null)
                            cardMakerCom.HideCardMaker();
                    }

                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    break;
                case (int)INGAME_BTN_STATUS.JIAODIZHU:
                case (int)INGAME_BTN_STATUS.JIAOFEN:
                case (int)INGAME_BTN_STATUS.START:
                    if (!_btnBoxGo.activeSelf || (_boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf))
                    {
                        GameObjectEx.SetActiveEx(_btnBoxGo, true);
                        GameObjectEx.SetActiveEx(_boxPartGo, false);
                        GameObjectEx.SetActiveEx(_boxMenuBtn.gameObject, true);
                        SwitchMenuPart(false);
                    }
                    GameObjectEx.SetActiveEx(_witchHideBtn.gameObject, false);

                    // On a reconnect, the recorder auto-show flag is set and the card maker is
                    // reset before it is shown.
                    if (TableLogicCtrl.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        cardMakerCom.ResetCardMaker();
                    }

                    cardMakerCom.ShowCardMaker();
                    if (FansMatchJDManager310.Instance.tableInfo != null && FansMatchJDManager310.Instance.tableInfo.defenceInfo != null)
                        cardMakerCom.HideCardMaker();

                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    fakeTableBuyPanel.ShowPanel(false);
                    // In the playing states the bottom-card slots become visible with their backs
                    // showing, and the fake buy panel is hidden.
                    SwitchDownCardShow(true);
                    break;
                case (int)INGAME_BTN_STATUS.EXITING:
                    // EXITING hides the menu, refreshes the tips, resets the card maker and hides
                    // the shark button if one exists.
                    GameObjectEx.SetActiveEx(_btnBoxGo, false);
                    UpdateWatchHideTips();
                    GameObjectEx.SetActiveEx(_witchHideBtn.gameObject, false);

                    cardMakerCom.ResetCardMaker();
                    fakeTableBuyPanel.ShowPanel(false);
                    if (_sharkChargeBtn != null)
                    {
                        SetBtnActive(_sharkChargeBtn.gameObject, false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the controls for the result screen. Unlike EXITING, it only hides the card maker
        /// and does not reset it.
        /// </summary>
        public void ForShowJiesuan()
        {
            // 隐藏按钮
            GameObjectEx.SetActiveEx(_btnBoxGo, false);
            // 隐藏看底牌按钮
            GameObjectEx.SetActiveEx(_witchHideBtn.gameObject, false);
            if (_sharkChargeBtn != null)
            {
                SetBtnActive(_sharkChargeBtn.gameObject, false);
            }
            // 隐藏抓牌器
            cardMakerCom.HideCardMaker();
        }

        public void SwitchDownCardShow(bool isShow)
        {
            GameObjectEx.SetActiveEx(downCardsParentTrans.gameObject, isShow);
        }

        // 底牌显示
        public void DownCardShow(List<int> downcards, bool doRotate)
        {
            // The list is cleared before validation, so a null list, an empty list or one starting
            // with -1 leaves no stale cards for CardChangeGray.
            basecardList.Clear();
            if (downcards == null || downcards.Count == 0 || downcards[0] == -1)
            {
                return;
            }

            // Slot i gets the i-th card of the sorted list, so basecardList follows the sorted
            // order, not the input order. TryAddComponent reuses the component a slot already has.
            var cards = CardCommon.GetCardListSorted(downcards);
            for (int i = 0; i < cards.Count; i++)
            {
                GameObject go = _downCardsTrans.GetChild(i).gameObject;
                var card = cards[i];
                go.TryAddComponent<JDCardEndComponent>().SetCardInfoByServerNum(card.ServerNum, doRotate, true);
                basecardList.Add(card.ServerNum);
            }
        }

        /// <summary>
        /// Hides the type badge and resets the reveal view before filling it with the single item
        /// passed in.
        /// </summary>
        public void ShowBaseCardShow(int baseCardItem)
        {
            UnityExtension.SetTransActive(_downCardsTypeTrans, false);
            GameObjectEx.SetActiveEx(_showBaseCardView.gameObject, true);
            _tableBaseCardShow.BackBaseCardShow();
            _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
        }
        // 关闭暗牌显示界面
        public void HideBaseCardShow()
        {
            // The view is reset before it is hidden, so the next show starts from its initial
            // layout.
            _tableBaseCardShow.BackBaseCardShow();
            GameObjectEx.SetActiveEx(_showBaseCardView.gameObject, false);
        }
        // 暗牌底牌显示
        public void StopAction()
        {
            // Stops the reveal coroutine and clears the handle. Unlike ChangeDownCardPos, it
            // applies no end state, so the slots and badge stay as they are.
            if (this.baseCardShowCardCoroutine != null)
            {
                StopCoroutine(this.baseCardShowCardCoroutine);
                this.baseCardShowCardCoroutine = null;
            }
        }

        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
            // The handle is kept so that ChangeDownCardPos or StopAction can cut the reveal short.
            this.baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
        }

        IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
        {
            // The arguments are saved before the wait, so an interruption during the 3-second
            // reveal can replay the end state.
            this._basecardShow = basecardShow;
            this._bcdesc = bcdesc;
            this._bcmulti = bcmulti;

            GameObjectEx.SetActiveEx(_showBaseCardView.gameObject, true);
            _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
            _tableBaseCardShow.RunAction();
            // The reveal view plays for 3 seconds. Then it is hidden, the cards are placed face up
            // without rotation, and they slide in.
            yield return new WaitForSeconds(3f);

            HideBaseCardShow();
            DownCardShow(basecardShow, false);
            BaseCardDown(bcdesc, bcmulti);
        }

        private void BaseCardDown(string bcdesc, int bcmulti)
        {
            // The cards start 80 units up and tween to 0 over 0.5 s. The position is set to 0
            // again in the callback in case the tween stopped short.
            _downCardsTrans.localPosition = new Vector2(0, 80);
            SwitchDownCardShow(true);
            _downCardsTrans.DOLocalMoveY(0, 0.5f).OnComplete(() =>
            {
                _downCardsTrans.localPosition = new Vector2(0, 0);
                // The multiplier badge is shown only when both a description and a multiplier were
                // passed. The defaults null and -1 skip it.
                // 停止协程
                this.baseCardShowCardCoroutine = null;
                if (bcdesc != null && bcmulti != -1)
                {
                    ShowBaseCardMultiInfo(bcdesc, bcmulti);
                }
            });
        }

        /// <summary>
        /// Makes sure each slot has a JDCardEndComponent and turns it face down. basecardList is
        /// left unchanged.
        /// </summary>
        public void DownCardResetShow()
        {
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                GameObject go = _downCardsTrans.GetChild(i).gameObject;
                if (go.GetComponent<JDCardEndComponent>() == null)
                {
                    go.AddComponent<JDCardEndComponent>().ShowBack();
                }
                else
                {
                    go.GetComponent<JDCardEndComponent>().ShowBack();
                }
            }
        }

        // 底牌变灰
        public void CardChangeGray(List<List<int>> outcards, bool isDizhuOutCard)
        {
            // 地主出牌 , 解决过 导致 底牌变灰 问题
            if (!isDizhuOutCard) return;

            //新版规则,每张牌只能变灰一次
            foreach (var outCard in outcards)
            {
                // Only the landlord's plays gray bottom cards. Each played card grays at most one
                // slot: the first whose number matches and is not gray yet, and then the loop
                // breaks. Example: with bottom [5, 5, 12], the landlord's first 5 grays slot 0, a
                // second 5 grays slot 1, and a third 5 finds no match.
                foreach (int card in outCard)
                {
                    // Three slots are checked. The Count test skips any slot index beyond
                    // basecardList, so a shorter or empty list grays nothing.
                    for (int i = 0; i < 3; i++)
                    {
                        if (basecardList.Count > i)
                        {
                            bool isHideEndShow = _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                            bool cond = card == basecardList[i] && !isHideEndShow;
                            // When isGoLaiziPlayMode is set, matching uses GameCommon.IsSameCardGo
                            // instead of exact server-number equality.
                            if (FansMatchJDManager310.Instance.isGoLaiziPlayMode) cond = GameCommon.IsSameCardGo(card, basecardList[i]) && !isHideEndShow;
                            if (cond)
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
        /// Uses the same one-slot-per-card matching as the nested overload, over a flat list and
        /// with no landlord check.
        /// </summary>
        public void CardChangeGray(List<int> outcards)
        {
            foreach (int card in outcards)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (basecardList.Count > i)
                    {
                        bool isHideEndShow = _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                        bool cond = card == basecardList[i] && !isHideEndShow;
                        if (FansMatchJDManager310.Instance.isGoLaiziPlayMode) cond = GameCommon.IsSameCardGo(card, basecardList[i]) && !isHideEndShow;
                        if (cond)
                        {
                            _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                            break;
                        }
                    }
                }
            }
        }

        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            // If a reveal is still pending, this stops it, kills the slide tween and applies the
            // end state at once from the saved arguments.
            if (this.baseCardShowCardCoroutine != null)
            {
                StopCoroutine(this.baseCardShowCardCoroutine);
                this.baseCardShowCardCoroutine = null;
                _downCardsTrans.DOKill();

                HideBaseCardShow();
                DownCardShow(_basecardShow, false);
                // With the default multiplier of -1, this loads the empty badge, because
                // ShowBaseCardMultiInfo treats values up to 1 as no multiplier.
                ShowBaseCardMultiInfo(_bcdesc, _bcmulti);
            }

            _downCardsTrans.localPosition = new Vector2(0, 0);
            SwitchDownCardShow(true);
            // The cards are reparented to the card maker's cardsTrans or back to _topCenter. Scale
            // and position are reset so they sit at the new parent's origin.
            if (isCardMakerShow)
            {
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

        // 暗牌显示
        public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
        {
            // A multiplier of 1 or less loads the empty image into the badge and stops here.
            // Example: 顺子 with 3 loads the 3bei badge and the shunzi detail, then plays the
            // animation 1.5 s later. 顺子 with 5 loads only shunzi and keeps the previous badge
            // image.
            if (bcMulti <= 1)
            {
                BaseCardsDescMultiLoad(EMPTY_PATH);
                return;
            }
            string imgName;
            if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out imgName))
            {
                if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                {
                    BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
                }
                BaseCardsDescMultiDetailLoad(imgName);
                StartCoroutine(CoPlayAni_BaseCardMulti());
            }
            else
            {
                // A description with no entry in the map hides the whole type node.
                UnityExtension.SetTransActive(_downCardsTypeTrans, false);
            }
        }
        IEnumerator CoPlayAni_BaseCardMulti()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            PlayAni_BaseCardMulti();
        }

        /// <summary>
        /// 暗牌倍数描述
        /// </summary>
        /// <param name="loadPath"></param>
        private void BaseCardsDescMultiLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDesc, loadPath);
        }


        /// <summary>
        /// 暗牌倍数描述介绍
        /// </summary>
        /// <param name="loadPath"></param>
        private void BaseCardsDescMultiDetailLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDetail, loadPath);
        }

        /// <summary>
        /// 暗牌显示动画
        /// </summary>
        private void PlayAni_BaseCardMulti()
        {
            // Running tweens are killed first so that a repeat call restarts cleanly. The badge
            // starts transparent at scale 2, and within 0.1 s it fades in, moves to y 26 and
            // shrinks to 1.
            if (null == _imgBaseCardDesc) return;
            _imgBaseCardDesc.DOKill();
            _imgBaseCardDesc.transform.DOKill();
            UnityExtension.SetTransActive(_downCardsTypeTrans, true);
            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0); // Alpha to 0
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
            _imgBaseCardDesc.DOFade(1, 0.1f);
            _imgBaseCardDesc.transform.DOLocalMoveY(26, 0.1f);
            // The detail fade is chained in OnKill rather than OnComplete. DOTween fires OnKill
            // when an auto-killed tween completes and also when it is killed, so a DOKill on the
            // badge transform still triggers the detail fade.
            _imgBaseCardDesc.transform.DOScale(Vector3.one, 0.1f).OnKill(() =>
            {
                // 描述出现
                _imgBaseCardDetail.DOFade(1, 0.2f).OnKill(() =>
                {
                    StartCoroutine(CoBaseCardDetailFade());
                });
            });

        }
        /// <summary>
        /// 结束时 暗牌描述出现之后停留一段时间给玩家看
        /// </summary>
        /// <returns></returns>
        IEnumerator CoBaseCardDetailFade()
        {
            // The detail stays 2 s and then fades out over 0.2 s. DOKill first stops a fade that
            // is still running on it.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
            _imgBaseCardDetail.DOKill();
            _imgBaseCardDetail.DOFade(0f, 0.2f);
        }

        // 潜规则提示相关
        public void UpdateWatchHideTips()
        {
            // Skipped in score matches. A count of -1 means the buy-item info is not loaded yet,
            // so the info is requested and the method returns. With a count of 0 or less it shows
            // the price bubble, and with a positive count it shows the red point with the number
            // of rounds.
            if (FansMatchJDManager310.Instance.isMatch_Score) return;
            int count = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            if (count == -1)
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo();
                return;
            }

            var tableInfo = FansMatchJDManager310.Instance.tableInfo;
            if (tableInfo == null) return;

            if (count <= 0)
            {
                var price = tableInfo.baseCardItemDiamondPrice;
                Text tipsTxt = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                tipsTxt.text = price.ToString();

                RectTransform bg = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                // The background width is the text's preferred width plus 50, and its height is
                // unchanged. For example, 40-wide text gives a width of 90.
                bg.sizeDelta = new Vector2(tipsTxt.preferredWidth + 50, bg.sizeDelta.y);

                GameObjectEx.SetActiveEx(_btnWatchHideTips.gameObject, true);
                GameObjectEx.SetActiveEx(_witchHideRed.gameObject, false);
            }
            else
            {
                Text desc = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                GameObjectEx.SetActiveEx(_witchHideRed.gameObject, true);
                GameObjectEx.SetActiveEx(_btnWatchHideTips.gameObject, false);
                // Counts above 999 show as 999 with a smaller 局 suffix through rich text, so 1500
                // displays as 999局.
                if (count > 999)
                {
                    count = 999;
                    desc.supportRichText = true;
                    desc.text = $"{count}<size=18>局</size>";
                }
                else
                {
                    desc.text = count + "局";
                }
            }
        }

        private IEnumerator HideWatchHideTips()
        {
            // After 20 seconds, hides the tips bubble if it still exists and is active.
            yield return new WaitForSeconds(20f);

            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                GameObjectEx.SetActiveEx(_btnWatchHideTips.gameObject, false);
            }
        }

        /// <summary>
        /// For either delivery message, refreshes the buy-item info. If the scoreboard button is
        /// showing, it also asks the server for scoreboard plugin info with actId
        /// activity_scoreboard.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            //1；更新雇凶购买产品信息
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo();

            if (_topScoreboard.GetScoreboardBtnShow())
            {
                BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>("dizhu", "getScoreboardTablePluginInfo");
                (package.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
                QMsgService.Instance.SendMsg(package);
            }
        }

        #region 锦标赛相关

        // 更新红点信息  装饰/菜单
        public void Updateredpoint()
        {
            // Both red points are cleared here, and no code in this class turns them on.
            GameObjectEx.SetActiveEx(_boxMenu_redpoint, false);
            GameObjectEx.SetActiveEx(_boxDecoration_redpoint, false);
        }

        #endregion 锦标赛相关

        // 摇一摇充值图标
        private void ShowSharkChargeIcon()
        {
            // Skipped in score matches. The first call with the flag on starts one async prefab
            // load, and the DOUYINZB channel gets its own prefab. Later calls only mirror the
            // manager's flag onto the button once it exists. If the flag is off and no button
            // exists, nothing happens.
            if (FansMatchJDManager310.Instance.isMatch_Score) return;

            bool willShowFlag = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + willShowFlag.ToString());
            if (willShowFlag == true && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                string showIconPath = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                if (Singleton<AppInfoManager>.Instance.isNeededChannel("DOUYINZB"))
                    showIconPath = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                var sharkParent = transform.Find("TopRight");

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(showIconPath, typeof(GameObject), (Object obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    Button btnPrefab = (obj as GameObject).GetComponent<Button>();
                    if (btnPrefab == null || sharkParent == null)
                    {
                        return;
                    }

                    // The button becomes the first sibling under TopRight, its old listeners are
                    // cleared before the click handler is added, and desc or desc2 shows according
                    // to IsPrivilege.
                    _sharkChargeBtn = GameObject.Instantiate(btnPrefab, sharkParent);
                    _sharkChargeBtn.transform.SetAsFirstSibling();
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    GameObjectEx.SetActiveEx(_sharkChargeBtn.transform.Find("yao/desc").gameObject, !MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    GameObjectEx.SetActiveEx(_sharkChargeBtn.transform.Find("yao/desc2").gameObject, MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                }, true);
                _isCallSharkBtnInit = true;
            }
            else
            {
                if (_sharkChargeBtn != null)
                {
                    GameObjectEx.SetActiveEx(_sharkChargeBtn.gameObject, MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
                }
            }
        }

        /// <summary>
        /// 免输界面打开
        /// </summary>
        private void OpenMianshu()
        {
            // Skipped in score matches. A privilegeLevel of 0 or above opens the VIP view, and a
            // negative level opens the plain view and logs a tracking event.
            if (FansMatchJDManager310.Instance.isMatch_Score) return;
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
                MonoSingleton<GAManager>.Instance.track("GameWinPopMianShu");
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// 更新免输状态
        /// </summary>
        private void UpdateMianshuIcon()
        {
            if (FansMatchJDManager310.Instance.isMatch_Score) return;

            // Shows the button when showIcon is 1, then hides it again if showTimestamp has
            // already passed the current UTC seconds. For example, a showTimestamp of 1000 at 1001
            // gives -1 and hides it.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                {
                    GameObjectEx.SetActiveEx(_MianshuBtn.gameObject, true);
                }
                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0 && _MianshuBtn)
                    GameObjectEx.SetActiveEx(_MianshuBtn.gameObject, false);
            }
            else
            {
                if (_MianshuBtn) GameObjectEx.SetActiveEx(_MianshuBtn.gameObject, false);
            }
        }

        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

        /// <summary>
        /// Frame count for the 300-frame swap in Update.
        /// </summary>
        int counter;
        private void Update()
        {
            // While the Mianshu button is active, each frame writes the remaining seconds as text
            // and hides the button once the value reaches 0 or below. Every 300 counted frames,
            // for example when the count goes from 299 to 300, it swaps between the time node and
            // the description, so the two alternate.
            if (_MianshuBtn && _MianshuBtn.gameObject.activeSelf)
            {
                int sec = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(sec, true);
                if (sec <= 0)
                {
                    GameObjectEx.SetActiveEx(_MianshuBtn.gameObject, false);
                    // The count is reset here and then incremented to 1 below, so a button shown
                    // again starts a new 300-frame cycle.
                    counter = 0;
                }

                counter++;
                if (counter % 300 == 0 && _MianshuTimeGo)
                {
                    if (_MianshuTimeGo.gameObject.activeSelf)
                    {
                        GameObjectEx.SetActiveEx(_MianshuDesc.gameObject, true);
                        GameObjectEx.SetActiveEx(_MianshuTimeGo.gameObject, false);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(_MianshuDesc.gameObject, false);
                        GameObjectEx.SetActiveEx(_MianshuTimeGo.gameObject, true);
                    }
                }
            }
        }
    }
}
