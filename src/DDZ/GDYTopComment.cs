/*
 * Drives the top bar of the card table: a fold-out menu (settings, task, decoration, rules), a
 * return button, a pay-to-watch button with a count badge or price bubble, and the card-maker and
 * quick-buy panels. Awake finds every child by path, attaches the panel components and wires the
 * buttons, while OnEnable/OnDisable bind the event and message handlers to the component's active
 * lifetime. The table controller drives visibility by calling UpdateState with one of the STATE_
 * codes. Menu open and close are DOTween sequences timed by delays on a shared clock, and their
 * callbacks check for destroyed objects before touching them.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// topLeft is not declared here, so it is inherited from BaseTableTopComment, and Awake relies
    /// on it being set by the time base.Awake returns.
    /// </summary>
    public class GDYTopComment : BaseTableTopComment
    {
        #region 组件属性
        /// <summary>
        /// Container for the menu button and its fold-out part; UpdateState and ForShowJiesuan hide
        /// or show the whole menu through this object.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// The fold-out part. Its activeSelf is compared with the menu button's to tell whether the
        /// menu is open or closed.
        /// </summary>
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
        private GameObject _boxMenu_redpoint;
        private Button _boxMenuCloseBtn;
        private Button _boxSettingBtn;
        /// <summary>
        /// Optional button: Awake looks it up with ?., so every later use checks it for null.
        /// </summary>
        private Button _taskBtn;
        private Button _boxDecorationBtn;
        private Button _boxRuleBtn;
        private GameObject _boxDecoration_redpoint;
        private Image _imgMenubg;
        private Button _returnBtn;
        private Button _witchHideBtn;
        /// <summary>
        /// Badge under the watch-hide button that shows how many rounds remain; UpdateWatchHideTips
        /// shows either this or the price bubble, never both.
        /// </summary>
        private Transform _witchHideRed;
        /// <summary>
        /// Price bubble under the watch-hide button. Its bg child is also clickable and runs the
        /// same handler as the button.
        /// </summary>
        private Transform _btnWatchHideTips;
        private GDYMultiRoot _multiRoot;
        private Transform _topCenter;


        private Image _imgBaseCardDesc;
        private Image _imgBaseCardDetail;
        private Transform _showBaseCardView;
        private UIBaseCardShow _tableBaseCardShow;

        /// <summary>
        /// Full-screen mask shown only while the menu is open, so a tap outside the menu closes it.
        /// </summary>
        private Button _btn_mask;

        public UICardMakerCom cardMakerCom;
        private UITableBuyCardPanel _tableBuyItemPanel;

        public UIFakeTableBuyPanel fakeTableBuyPanel;


        private List<int> basecardList = new List<int>();
        //基础牌倍数图片路径
        const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";

        /// <summary>
        /// Maps a multiplier to its image path, e.g. 3 to IMG_PATH + "3bei.png"; only 2, 3 and 4
        /// have entries.
        /// </summary>
        Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>()
        {
            { 2, IMG_PATH + "2bei.png" },
            { 3, IMG_PATH + "3bei.png" },
            { 4, IMG_PATH + "4bei.png" }
        };

        /// <summary>
        /// Maps a hand-type description string to its image path under the same IMG_PATH folder.
        /// </summary>
        Dictionary<string,string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>()
        {
            { "豹子", IMG_PATH + "baozi.png" },
            { "顺子", IMG_PATH + "shunzi.png" },
            { "大王", IMG_PATH + "dawang.png" },
            { "小王", IMG_PATH + "xiaowang.png" },
            { "双王", IMG_PATH + "shuangwang.png" },
            { "同花", IMG_PATH + "tonghua.png" },
            { "同花顺", IMG_PATH + "tonghuashun.png" }
            
        };

        Coroutine baseCardShowCardCoroutine;
        #endregion

        //底牌牌组和倍数
        private List<int> _basecardShow = new List<int>();
        private string _bcdesc;
        private int _bcmulti;

        /// <summary>
        /// Event and message ids are matched by value against senders elsewhere, so they must not
        /// change on this side alone.
        /// </summary>
        private const int EVENT_HIDEBTN_UPDATE = 4011;
        private const int EVENT_TO_LOBBY = 400301;
        private const int EVENT_GUIDE_PLAY_FINISH = 3023;
        private const int EVENT_GUIDE_TABLE_CLOSE = 3022;
        private const int SELECT_MODE_SECONDARY_HALL = 13;

        /// <summary>
        /// State codes that UpdateState accepts. Any other value is still stored on GDYManager and
        /// passed to the card maker, but it changes nothing here.
        /// </summary>
        private const int STATE_IDLE = 10;
        private const int STATE_OTHERREADY = 11;
        private const int STATE_STARTREADY = 12;
        private const int STATE_STARTBET = 13;
        private const int STATE_STARTDEAL = 14;
        private const int STATE_GAMESTART = 20;
        private const int STATE_ROUND_OVER = 199;

        #region 生命周期
        /// <summary>
        /// All lookups by path throw if a child is missing, except BtnTask and GDYMultiRoot, which
        /// are treated as optional.
        /// </summary>
        private void Awake()
        {
            // Runs first because the lookups below use the inherited topLeft.
            base.Awake();
            var rightPart = transform.Find("TopRight");
            _btnBoxGo = rightPart.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxRuleBtn = _btnBoxGo.transform.Find("downPart/BtnRule").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            // The multiplier root is optional. When it exists, the component is attached once and
            // the root starts hidden.
            if (rightPart.Find("GDYMultiRoot"))
            {
                _multiRoot = rightPart.Find("GDYMultiRoot").gameObject.TryAddComponent<GDYMultiRoot>();
                _multiRoot.gameObject.SetActiveEx(false);
            }

            var totalCards = topLeft.Find("LayoutGroup");
            // The buy panel must exist before cardMakerCom is created, because it is handed to
            // cardMakerCom right after; its close button is the top bar's BtnClose.
            _tableBuyItemPanel = totalCards.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

            cardMakerCom = totalCards.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter = transform.Find("TopCenter");
            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The mask starts hidden; SwitchMenuPart toggles it with the menu.
            _btn_mask.gameObject.SetActive(false);
            // Runs after every field is found, since it reads _btnWatchHideTips and binds handlers
            // to the buttons.
            RegisterBtnsEventFunc();
            Updateredpoint();

            // 判断一下是否是粉丝见面会
            if (!FansMatchManager310.Instance.isFansMatchMode && _taskBtn != null)
            {
                // 不是粉丝见面会，都显示任务按钮
                _taskBtn.gameObject.SetActiveEx(true);

                // With the task button shown, the menu background is resized to 90x400 to hold the
                // extra button.
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 400f);
            }
        }

        
        /// <summary>
        /// Handlers are registered on enable and removed on disable in matching pairs, so a
        /// disabled top bar ignores these events.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }


        private void OnAddListener()
        {
            EventCenter.Instance.Register(EVENT_HIDEBTN_UPDATE, UpdateWatchHideTips);
            EventCenter.Instance.Register(EVENT_TO_LOBBY, BankruptToLobby);

            // Both delivery messages use the same handler, which only asks for fresh buy-item
            // info.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EVENT_HIDEBTN_UPDATE, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(EVENT_TO_LOBBY, BankruptToLobby);

            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }
        #endregion

        #region 按钮初始化绑定

        private void RegisterBtnsEventFunc()
        {
            // Each menu item that opens a window also folds the menu back; the task button below
            // does not.
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) =>
            {
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            });

            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, (btn) =>
                {
                    UITaskInTableMgr.Instance.SendBaseInfo();
                });
            }

            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (btn) =>
            {
                SwitchMenuPart(true);
            }, true);

            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
            {
                SwitchMenuPart(false);
            }, false);

            GameCommon.RegisterButtonClickEvent(_boxRuleBtn, (btn) =>
            {
                DDZUIMgr.Instance.OpenWindow<UIGameRuleV4View>();
            
                SwitchMenuPart(false);

            }, false);

            GameCommon.RegisterButtonClickEvent(_returnBtn, (btn) =>
            {
                ReturnBtnFunc();
            }, false);

            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (btn) =>
            {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, false);
            
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide,true);
            // The price bubble's background acts as a second watch-hide button.
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);
            
            // The mask only closes the menu when the fold-out part is actually showing, so a stray
            // tap during the closing animation does not start it again.
            GameCommon.RegisterButtonClickEvent(_btn_mask,btnb=>
            {
                if(_boxPartGo.activeSelf)
                    SwitchMenuPart(false);
            },true);
        }

        /// <summary>
        /// There are three outcomes. If a discount count is above zero, the in-game store opens and
        /// events 1100 and the first-tab event with "item" are sent once the view is ready.
        /// Otherwise the base-card product is bought with diamonds. If the player has 50 diamonds
        /// and the cost is 80, a pay-method query is sent instead; with 100 diamonds, BuyProduct is
        /// called with "80". A count of -1 (not yet fetched) also falls through to buying.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
                {
                    EventCenter.Instance.SendEvent(1100);//发1100
                    EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "item"); //发5120
                });
                return;
            }
            
            //未打折直接购买商品
            var showbaseCard = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard;
            var productInfo = showbaseCard.productInfo;

            // When diamonds are short, the exchange info string describes the product so the
            // pay-method request can carry it into the top-up flow.
            if(UserData.Instance.diamond < productInfo.cost.count)
            {
                //提示充值
                
                //pay_exchange  此类型商品说明: 只有金币购买  钻石不足 直接跳转支付弹窗
                // 1. 逻辑与商品卡片相同 先获取对应支付方式 在跳转充值
                string exchangeInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buy_type, productInfo.id,
                    productInfo.name, productInfo.price, productInfo.pic, "", "1", "");
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(productInfo.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchangeInfo);
                return;
            }
            MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id, productInfo.cost.count.ToString(), productInfo.name, "1", "",
                SKProductType.XYNormal);
        }
        #endregion


        #region 按钮方法触发
        /// <summary>
        /// Clears the bankrupt-new-round flag before leaving so this exit is not treated as a
        /// bankruptcy, then drops any pending target-task result.
        /// </summary>
        private void ReturnBtnFunc()
        {
            // 点击退出本局游戏
            // 无任何回复奖、胜利等后处理逻辑
            MonoSingleton<GDYManager>.Instance.isBankruptNewRound = false;
            LeaveTable();
            Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
        }

        private void DecorationBtnFunc()
        {
            // The action is set before the list request, so the reply is handled as opening the
            // decoration view in game.
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType((int)eDecorationType.DecorationTypeTable);
        }

        private void CancelToStartGame()
        {
            // No-op while a game is running; otherwise starts one with false.
            if (MonoSingleton<GDYManager>.Instance.inGame)
            {
                return;
            }
            MonoSingleton<GDYManager>.Instance.StartGame(false);
        }

        private void LeaveTable()
        {
            // During the guide, leaving goes back to the secondary hall and ends the guide with
            // false. It returns early, so no room-leave message is sent and the flags below stay
            // untouched.
            if (DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>())
            {
                //如果退出过程中处在引导界面，需要强制设置不继续引导
                SecondaryHallMgr.Instance.OpenSecondaryHall("gandengyan");
                EventCenter.Instance.SendEvent(EVENT_GUIDE_PLAY_FINISH, false);
                EventCenter.Instance.SendEvent(EVENT_GUIDE_TABLE_CLOSE, false);
                return;
            }
            else
            {
                //有可能在狙击的状态下退出
                DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
                DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            }

            SniperAnchorMgr.Instance.isTableToTable = false;
            MonoSingleton<GDYManager>.Instance.inGame = false;
            MonoSingleton<GDYManager>.Instance.ClearSniperResult();
            // The server is told to leave the room only after the local in-game flag and the
            // sniper result are cleared.
            TableMsgSender.Instance.SendMsg_RoomLeave();
            // Sets the room list's start mode to SELECT_MODE_SECONDARY_HALL for the next time it
            // opens.
            HallInfo.Instance.roomList.selectModeInit = SELECT_MODE_SECONDARY_HALL;
        }

        /// <summary>
        /// Same exit path as LeaveTable, but without the guide check. It first flags the table
        /// manager so the exit is handled as a bankruptcy return to the lobby.
        /// </summary>
        private void BankruptToLobby()
        {
            // 破产直接退出场景
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            MonoSingleton<GDYManager>.Instance.inGame = false;

            //有可能在狙击的状态下退出
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            
            SniperAnchorMgr.Instance.isTableToTable = false;
            MonoSingleton<GDYManager>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            HallInfo.Instance.roomList.selectModeInit = SELECT_MODE_SECONDARY_HALL;
        }

        /// <summary>
        /// On open, the menu button shrinks to 0.7 and fades out in 0.1 s, and the fold-out items
        /// then pop in one after another. Each item fades in and scales to 1.05 over 0.11 s, then
        /// settles to 1 over 0.04 s: close at 0.1 to 0.21 s, setting 0.13 to 0.24, decoration 0.17
        /// to 0.28, rule 0.2 to 0.31, task 0.23 to 0.35. On close, the items shrink in roughly
        /// reverse order and the menu button returns at 0.16 s.
        /// </summary>
        private void SwitchMenuPart(bool switchDo)
        {
            // Without the mask the menu is never toggled, not even closed.
            if (_btn_mask == null)
                return;

            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                // The callback can fire after the object is destroyed. Unity's == null catches
                // that, so the callback bails out.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete += () =>
                {
                    if (_boxMenuBtn == null)
                        return;

                    _boxMenuBtn.gameObject.SetActive(false );
                    _boxPartGo.SetActive(true);
                    // Items start small (0.2 to 0.25) so the staggered tweens below scale them up
                    // from there.
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f,0.25f,1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxRuleBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);

                };
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                // The background overshoots to 1.05 by 0.22 s, and the next tween, delayed to 0.22
                // s, settles it at 1.
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.21f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.24f);
                 

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.28f);
                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.2f);
                _boxRuleBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.2f);
                _boxRuleBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.31f);

                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
                    // The Animators are switched on only once the task button's settle tween
                    // completes at 0.35 s, after every other pop has finished.
                    _taskBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.35f).onComplete += () =>
                    {
                        if (_boxMenuCloseBtn == null)
                            return;

                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxRuleBtn.transform.GetComponent<Animator>().enabled = true;
                        _taskBtn.transform.GetComponent<Animator>().enabled = true;
                    };
                }
               


            }
            else
            {
                // The Animators are switched off first, before the close tweens start on the same
                // transforms.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;

                // The fold-out part is hidden and the menu button restored only when the
                // background fade ends (0.03 + 0.18 = 0.21 s).
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).onComplete +=
                    () => {

                        if (_boxPartGo == null)
                            return;

                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                    };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);

                }
                
                _boxRuleBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f );
                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);

                

                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);
                // Setting and close shrink all the way to 0, while rule, decoration and task stop
                // at 0.2 to 0.25. Each open starts them again from the preset scales.
                _boxSettingBtn.transform.DOScale(new Vector3(0f, 0f, 1), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0f, 1), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.1f);

                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
                // The menu button returns with a small bounce: 1.1 at 0.16 to 0.22 s, then 1 by
                // 0.25 s.
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.22f);

            }

        }

        private void SetBtnActive(GameObject obj,bool active)
        {
            // SetActive is called only when the state actually changes.
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        #endregion



        #region 方法接口
        /// <summary>
        /// The state is recorded on GDYManager and forwarded to the card maker before any UI here
        /// changes.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<GDYManager>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case STATE_IDLE:
                case STATE_OTHERREADY:
                    // The menu is reset to closed when the box is hidden, or when the fold-out and
                    // menu button are both shown or both hidden (a half-finished animation). An
                    // open menu (fold-out on, button off) is left as it is.
                    if (_btnBoxGo.activeSelf == false 
                    || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    // The return button follows the menu box's visibility.
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    // IDLE hides the card maker. OTHERREADY requests buy-item info and shows it.
                    if (stat == STATE_IDLE)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                        cardMakerCom.ShowCardMaker();
                    }
                    SetDiZhuCardState(false);
                    break;
                case STATE_STARTREADY:
                case STATE_STARTBET:

                case STATE_STARTDEAL:
                case STATE_GAMESTART:
                    if (_btnBoxGo.activeSelf == false
                    || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        // The menu box stays hidden while the card recorder is showing.
                        _btnBoxGo.SetActive(!cardMakerCom.GetCardRecorderShow());
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _returnBtn.gameObject.SetActive(false);
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ShowCardMaker();
                    //重连重置状态
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() == true)
                        cardMakerCom.ResetCardMaker();

                    fakeTableBuyPanel.ShowPanel(false);
                    // Passes true for every state in this group except STARTREADY.
                    SetDiZhuCardState(stat != STATE_STARTREADY);

                    break;
                // At round end the menu box is hidden and the return button shown. The badge and
                // bubble are refreshed, but they sit under the watch-hide button, which is hidden
                // here, so they stay invisible.
                case STATE_ROUND_OVER:
                    SetDiZhuCardState(false);
                    _btnBoxGo.SetActive(false);

                    _returnBtn.gameObject.SetActive(true);

                    UpdateWatchHideTips();
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ResetCardMaker();

                    fakeTableBuyPanel.ShowPanel(false);
                    break;
                default:
                    break;
            }

        }

        public void SetDiZhuCardState(bool state)
        {
           
        }

        public void SetDiZhuCardNum(int serverNum)
        {
        }

        /// <summary>
        /// Hides the menu box, the return and watch-hide buttons, and the card maker together.
        /// </summary>
        public void ForShowJiesuan()
        {
            _btnBoxGo.SetActive(false);
            _returnBtn.gameObject.SetActive(false);
            _witchHideBtn.gameObject.SetActive(false);
            cardMakerCom.HideCardMaker();

        }

        public void HideBaseCardShow()
        {
            
        }
        
        //设置底牌牌组和倍数
        public void SetBaseCardShow(List<int> basecardShow,string bcdesc = null,int bcmulti = -1)
        {
          
        }


        #endregion

        #region 非QMSG消息响应  
        /// <summary>
        /// Shows either a round-count badge or a price bubble on the watch-hide button. A count of
        /// -1 means the data has not been fetched: it asks for it and returns without changing
        /// anything.
        /// </summary>
        public void UpdateWatchHideTips()
        {
            var count = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            if (count == -1)
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }

            var tableInfo = MonoSingleton<GDYManager>.Instance.tableInfo;
            // With no table info there is no price to show, so the display is left unchanged.
            if (tableInfo == null)
            {
                return;
            }

            // A count of 0 (or anything below -1) shows the diamond price. The bubble is sized to
            // the text width plus 50, e.g. a preferred width of 40 gives 90.
            if (count <= 0)
            {
                var price = tableInfo.baseCardItemDiamondPrice;
                var text = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                text.text = price.ToString();
                var bg = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                bg.sizeDelta = new Vector2(text.preferredWidth + 50, bg.sizeDelta.y);
                
                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                var text = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts above 999 are capped and the suffix is drawn at size 18: 1500 becomes
                // "999<size=18>局</size>", while 5 becomes "5局".
                if (count > 999)
                {
                    count = 999;
                    text.supportRichText = true;
                    text.text = string.Format("{0}<size=18>局</size>", count);
                }
                else
                {
                    text.text = $"{count}局";
                }
            }
            
        }

        /// <summary>
        /// Waits 20 seconds, then hides the price bubble if it still exists and is still showing.
        /// </summary>
        private IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }
        #endregion


        #region 大厅Table服交互
        /// <summary>
        /// 基础牌商品购买回包
        /// </summary>
        /// <param name="netpackage"></param>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // Any delivery refreshes the buy-item info, which updates the counts that
            // UpdateWatchHideTips reads.
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }
        #endregion
        /// <summary>
        /// 更新红点
        /// </summary>
        public void Updateredpoint()
        {
            // Both red points are turned off unconditionally; nothing here turns them on.
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }

        /// <summary>
        /// 设置回退按钮的激活状态
        /// </summary>
        public void SetReturnBtnActive(bool active)
        {
            _returnBtn.gameObject.SetActive(active);
        }

    }
}
