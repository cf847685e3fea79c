/*
 * Drives the top HUD of a card table: the collapsible top-right menu, the return and watch-hide
 * buttons, the face-down base cards with their reveal and multiplier badge, and a countdown
 * button. Awake finds every child node by fixed path, attaches helper components, wires the
 * buttons and sets the starting visibility. After that an outside caller drives it through
 * UpdateState, which records the table state on WuWangZhaManager and shows or hides parts for that
 * state. SetBaseCardShow starts the reveal: a 3-second view, then the cards slide into their
 * slots, then an optional badge. ChangeDownCardPos can cut the reveal short using the cached
 * arguments. Event and message listeners follow the enabled state, and Update runs the countdown
 * every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using YooAsset;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    public class WuWangZhaTopComment: MonoBehaviour
    {
        /// <summary>
        /// Root of the collapsible top-right menu. UpdateState hides it in the final state,
        /// ForShowJiesuan hides it outright, and the other states force it on.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// Expanded part of the menu, holding the close, refresh, setting, task and decoration
        /// buttons. SwitchMenuPart keeps it and _boxMenuBtn in opposite active states once its
        /// tweens finish.
        /// </summary>
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
        private GameObject _boxMenu_redpoint;
        private Button _boxMenuCloseBtn;
        private Button _boxReturnBtn;
        private Button _boxSettingBtn;
        /// <summary>
        /// Can be null, because Awake looks it up with a null-conditional; every use below checks
        /// it first.
        /// </summary>
        private Button _taskBtn;
        private Button _boxDecorationBtn;
        private GameObject _boxDecoration_redpoint;
        /// <summary>
        /// Menu background. Awake resizes it to 90x300 when the task button is shown, and
        /// SwitchMenuPart fades and scales it.
        /// </summary>
        private Image _imgMenubg;

        private Button _returnBtn;
        private Button _witchHideBtn;
        private Transform _witchHideRed;
        private Transform _btnWatchHideTips;

        /// <summary>
        /// Parent of the face-down base cards. ChangeDownCardPos re-parents it between the card
        /// maker's cards node and _topCenter, so its parent changes at runtime.
        /// </summary>
        public Transform downCardsParentTrans;
        /// <summary>
        /// Its children are the card slots, filled by index. DownCardShow needs at least as many
        /// children as cards it is given, and the gray methods read the first three.
        /// </summary>
        private Transform _downCardsTrans;
        private Transform _downCardsTypeTrans;
        private Image _imgBaseCardDesc;
        private Image _imgBaseCardDetail;

        /// <summary>
        /// Holder for the reveal animation. It stays inactive from Awake until ShowBaseCardShow or
        /// the reveal coroutine turns it on.
        /// </summary>
        private Transform _showBaseCardView;
        public UIBaseCardShow _tableBaseCardShow;
        private Button _btn_mask;
        public TopScoreboard _topScoreboard;
        /// <summary>
        /// Visibility is set by UpdateMianshuIcon and is also turned off by Update's countdown once
        /// the timestamp passes.
        /// </summary>
        private Button _MianshuBtn;
        private Text _MianshuTimeTxt;
        private Text _MianshuDesc;
        private Transform topLeft;
        private Transform topRight;
      
        public UICardMakerCom cardMakerCom;
        private UITableBuyCardPanel _tableBuyItemPanel;
        public UIFakeTableBuyPanel fakeTableBuyPanel;
        /// <summary>
        /// Server numbers of the base cards now shown, in sorted slot order. Both CardChangeGray
        /// overloads match played cards against it by index. DownCardShow clears it on every call,
        /// even when it then returns early.
        /// </summary>
        private List<int> basecardList = new List<int>();
    
        private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Loaded into the description image when the multiplier is 1 or less.
        /// </summary>
        private const string EMPTY_PATH = "UI/Atlas/comment/other/80x80.png";
        /// <summary>
        /// Maps multipliers 2 to 5 to badge images. A larger multiplier gets no badge load, so the
        /// image already in the slot stays.
        /// </summary>
        private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>(){
            {2, IMG_PATH + "2bei.png"},
            {3, IMG_PATH + "3bei.png"},
            {4, IMG_PATH + "4bei.png"},
            {5, IMG_PATH + "5bei.png"},
        };
        /// <summary>
        /// Maps the hand description that comes with the reveal to its detail image. A description
        /// missing here makes ShowBaseCardMultiInfo hide the type node instead.
        /// </summary>
        private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>(){
            {"豹子", IMG_PATH + "baozi.png"},
            {"顺子", IMG_PATH + "shunzi.png"},
            {"大王", IMG_PATH + "dawang.png"},
            {"小王", IMG_PATH + "xiaowang.png"},
            {"双王", IMG_PATH + "shuangwang.png"},
            {"同花", IMG_PATH + "tonghua.png"},
            {"同花顺", IMG_PATH + "tonghuashun.png"},
            {"单王", IMG_PATH + "danwang.png"},
            {"三王", IMG_PATH + "sanwang.png"}
        };

        /// <summary>
        /// Created lazily by ShowSharkChargeIcon from an async-loaded prefab, so it stays null
        /// until that load completes; each use checks for null.
        /// </summary>
        private Button _sharkChargeBtn;

        /// <summary>
        /// Lookups use fixed paths, so a renamed node makes the chained call throw here; only the
        /// task button lookup tolerates absence. Components added here are created once per
        /// instance. Button clicks are wired once here, while event listeners are attached in
        /// OnEnable.
        /// </summary>
        private void Awake()
        {
            
             // Both corner transforms must be found first, because the top-right and top-left
             // sections below search under them.
             topLeft = this.transform.Find("TopLeft");
             topRight = this.transform.Find("TopRight");
            // BtnBox
            _btnBoxGo = this.transform.Find("TopRightMenu/BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnRefrash").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();

            // top right
            _MianshuBtn = topRight.transform.Find("btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = topRight.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            // _MianshuTimeGo is declared further down with Update's fields. Update alternates it
            // with _MianshuDesc.
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = topRight.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            // LayoutGroup
            Transform layoutGroupTran = topLeft.Find("LayoutGroup");
            // The buy panel is attached to the layout group's Content and given the shared close
            // button. The card maker then receives this same panel instance.
            _tableBuyItemPanel = layoutGroupTran.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(this.transform.Find("BtnClose").GetComponent<Button>());
            cardMakerCom = layoutGroupTran.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;
            fakeTableBuyPanel = this.transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();
            
            // down card
            _topCenter = this.transform.Find("TopCenter");
            downCardsParentTrans = this.transform.Find("TopCenter/DownCards");
            _downCardsTrans = this.transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();
            // Applies the current card-back style to every slot before any card is shown.
            UpdateCardBack();

            _showBaseCardView = this.transform.Find("TopCenter/ShowBaseCardView");
            _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIBaseCardShow>();
            _showBaseCardView.gameObject.SetActive(false);
            _topScoreboard = this.transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
            _topScoreboard.Init();
            // The scoreboard starts with its button hidden; ProdDeliveryMsgRspHandler only queries
            // scoreboard info while that button is showing.
            _topScoreboard.ShowScoreboardBtn(false);

            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // Starts hidden. SwitchMenuPart toggles it together with the menu, and clicking it
            // collapses an open menu.
            _btn_mask.gameObject.SetActive(false);

            // Clicks are wired here because Awake runs once per instance; registering them in
            // OnEnable would add duplicate handlers on every re-enable.
            RegisterBtnsEventFunc();
            Updateredpoint();
            UpdateMianshuIcon();
            
            // isFansMatchMode
            if (!FansMatchManager310.Instance.isFansMatchMode )
            {
                if (_taskBtn != null)
                {
                    _taskBtn.gameObject.SetActiveEx(true);
                    _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 300);
                }
            }
            // Registers the card-tracker group and the base-card view with AnonyMityManager, each
            // under its own type.
            AnonyMityManager.Instance.SetAddAnoyMityState(layoutGroupTran, AnonyMityType.JiPaiQi);
            AnonyMityManager.Instance.SetAddAnoyMityState(_showBaseCardView, AnonyMityType.KanDiPai);
        }

        /// <summary>
        /// For each slot, finds the Panel/Back image and lets TableManager apply the card
        /// background. It also runs on replay requests and decoration changes.
        /// </summary>
        public void UpdateCardBack()
        {
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                Image imgCardBack = _downCardsTrans.GetChild(i).Find("Panel/Back").GetComponent<Image>();
                if (imgCardBack != null)
                {
                    TableManager.Instance.ChangeCardBg(imgCardBack);
                }
            }
        }

        // 牌桌有背景更新的时候
        private void UpdateMyDecoration()
        {
            // Decoration changes only redraw the card backs.
            UpdateCardBack();
        }

        private void OnEnable()
        {
            // Listeners follow the enabled state, so a disabled HUD receives no events. Each
            // Register in OnAddListener has a matching Unregister in OnRemoveListener, and the two
            // lists must stay in step.
            OnAddListener();
        }
        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(GameEventEnum.TableAboutUsingProp, UpdateWatchHideTips);
            EventCenter.Instance.Register(DDZEventEnum.MianshuStateChanged, UpdateMianshuIcon);
            EventCenter.Instance.Register(GameEventEnum.NeedReplayActionList, UpdateCardBack);
            EventCenter.Instance.Register(DDZEventEnum.BankruptPushDlgSure, BankruptToLobby);
            EventCenter.Instance.Register(GameEventEnum.ChangeMyDecoration, UpdateMyDecoration);

            // Both product-delivery message names go to the same handler.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(GameEventEnum.TableAboutUsingProp, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(DDZEventEnum.MianshuStateChanged, UpdateMianshuIcon);
            EventCenter.Instance.Unregister(GameEventEnum.NeedReplayActionList, UpdateCardBack);
            EventCenter.Instance.Unregister(DDZEventEnum.BankruptPushDlgSure, BankruptToLobby);
            EventCenter.Instance.Unregister(GameEventEnum.ChangeMyDecoration, UpdateMyDecoration);

            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        /// <summary>
        /// Wires every button. Most menu actions collapse the menu afterwards with
        /// SwitchMenuPart(false).
        /// </summary>
        private void RegisterBtnsEventFunc()
        {
            // menu part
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
                // Sends the guide's next-step event with the value 3 before opening the menu.
                EventCenter.Instance.SendEvent(GuideEventEnum.GuideRoomNextStep, 3);
                SwitchMenuPart(true);
            });
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
            {
                SwitchMenuPart(false);
            }, true, false);

            GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) =>
            {
                // Throttle: the first accepted click sets _isRefrashing, and a 5-second delay
                // clears it. A click at 0s refreshes, one at 3s shows the too-frequent tip, and
                // one at 6s refreshes again.
                if (_isRefrashing)
                {
                    GameCommon.ShowTips("点击过于频繁...");
                    return;
                }
                // Refresh is allowed only in the landlord, double and playing states, the same set
                // UpdateState handles as in progress. Idle, waiting and final states show a tip
                // instead.
                if (WuWangZhaManager.Instance.curTopState != WuWangZhaManager.TABLE_STATE_USER_DIZHU && 
                    WuWangZhaManager.Instance.curTopState != WuWangZhaManager.TABLE_STATE_USER_JIABEI && 
                    WuWangZhaManager.Instance.curTopState != WuWangZhaManager.TABLE_STATE_PLAYING)
                {
                    GameCommon.ShowTips("开始游戏才能刷新...");
                    return;
                }
                _isRefrashing = true;

               GameCommon.DelayExecute(5,(objs)=>{
                    _isRefrashing = false;
                });

                // Sets the reconnect flag and empties the local action list before asking the
                // server to resend the table. When UpdateState later sees IsReconnect, it resets
                // the card maker.
                TableLogicCtrl.Instance.SetReconnectFlag(true);
                WuWangZhaManager.Instance.actionList.Clear();
                TableMsgSender.Instance.SendMsg_RefrashTable(WuWangZhaManager.Instance.tableInfo.roomId, WuWangZhaManager.Instance.tableInfo.tableId);
                SwitchMenuPart(false);
            }, true, false);

            GameCommon.RegisterButtonClickEvent(_returnBtn, (btn) =>
            {
                ReturnBtnFunc();
            }, true, false);
            
            // 装修
            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (btn) =>
            {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, true, false);
            // The watch-hide button and its price tip background both run the same purchase path.
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
            {
                // The mask collapses the menu only when the expanded part is actually open.
                if (_boxPartGo != null && _boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });

        }

        /// <summary>
        /// Three outcomes. With a remaining count above zero, it opens the in-game store and sends
        /// the page-switch and buy-item events. Otherwise, with fewer diamonds than the cost, it
        /// queries pay methods with the cost and current diamonds. With enough diamonds it buys
        /// directly. A count of -1, which UpdateWatchHideTips answers with a fetch, also takes the
        /// purchase branches.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {

            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                {
                    EventCenter.Instance.SendEvent(DDZEventEnum.SwitchPageStoreView);
                    EventCenter.Instance.SendEvent(DDZEventEnum.BuyItemInTable, "item");
                });
                return;
            }

            var fakeTableProduct = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
            if (UserData.Instance.diamond < fakeTableProduct.cost.count)
            {
                string productInfoEx =
                    StoreMgr.Instance.GetExchangeProductInfoStr(fakeTableProduct.buy_type, fakeTableProduct.id,
                        fakeTableProduct.name, fakeTableProduct.price,
                        fakeTableProduct.pic, "", "1", "");
                    // Example: a cost of 20 with 15 diamonds lands here and passes 20 and 15; with
                    // 25 diamonds it skips to BuyProduct.
                    StoreMgr.Instance.SendReqStoreQueryPayMethod(fakeTableProduct.cost.count, UserData.Instance.diamond,
                        UserData.Instance.isFullPay, "shop",productInfoEx);
                return;
            }

            StoreMgr.Instance.BuyProduct(fakeTableProduct.buy_type, fakeTableProduct.id, fakeTableProduct.cost.count.ToString(),
                fakeTableProduct.name, "1", "", SKProductType.XYNormal);
        }

        private void ReturnBtnFunc()
        {
            // The return button only delegates to LeaveTable.
            LeaveTable();
        }

        private void DecorationBtnFunc()
        {
                // withAction is set before the list request so the decoration manager already
                // holds it when the list request is handled.
                Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
                Singleton<DecorationMgr>.Instance.GetDecorationListByType((int)eDecorationType.DecorationTypeTable);
        }

        private void CancelToStartGame()
        {
            // Returns without effect while a game is in progress; otherwise it asks
            // WuWangZhaManager to start one.
            if (WuWangZhaManager.Instance.inGame) // 正在玩，点了也没用
            {
                return;
            }

            WuWangZhaManager.Instance.StartGame();
        }

        private void LeaveTable()
        {
            // While the guide table window is active, leaving skips the room-leave message and
            // opens the secondary hall for the play mode at list index 11.
            if (DDZUIMgr.Instance.GetWindowActive<GuideUITableWuWangZha>() == true)
            {
                HallInfo.Instance.roomList.selectModeInit = 11;
                HallInfo.Instance.isPlayNotice = false;
                string playMode = RoomMgr.Instance.GetPlayModeByListIndex(HallInfo.Instance.roomList.selectModeInit);
                SecondaryHallMgr.Instance.OpenSecondaryHall(playMode);
                return;
            }

            // The normal path opens the two sniper anchor views and sends the leave message. It
            // then nulls the manager's match, supei and radar results.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();

            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            HallInfo.Instance.roomList.selectModeInit = 11;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }

        private void BankruptToLobby()
        {
            // Same sequence as LeaveTable's normal path, started by the bankrupt dialog's confirm
            // event. It first sets isBankruptToLobby and never takes the guide-window branch.
            TableManager.Instance.isBankruptToLobby = true;
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();

            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            HallInfo.Instance.roomList.selectModeInit = 11;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }

        /// <summary>
        /// Animates the menu open or closed with DOTween. A missing mask returns before anything is
        /// toggled, so the mask also acts as the guard for the whole method.
        /// </summary>
        private void SwitchMenuPart(bool switchDo)
        {
            if (_btn_mask == null)
            {
                return;
            }
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo) // 打开
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                // When the 0.1s fade ends, the menu button is hidden and the expanded part shown.
                // Each inner button gets a small start scale of 0.2 or 0.25 to grow from.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).OnComplete(() =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                });

                // The background fades in and stretches to 1.05 in Y from 0.1s, then a 0.05s tween
                // starting at 0.22s settles it to 1.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1, 0.05f).SetDelay(0.22f);

                // Every button uses one pattern: fade in and grow to 1.05 over 0.11s, then settle
                // to 1 in 0.04s starting 0.11s later. Start delays step from 0.1s to 0.23s, so the
                // buttons appear one after another.
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.21f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.24f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.28f);

                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.31f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
                    // This tween finishes last. Its completion turns on the Animators of the
                    // close, setting, decoration and task buttons, and the null check covers a
                    // button destroyed before the tween ends. Without a task button, this step
                    // does not run.
                    _taskBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.35f).OnComplete(() => 
                    {
                        if (_boxMenuCloseBtn == null)
                            return;
                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                        _taskBtn.transform.GetComponent<Animator>().enabled = true;
                    });
                }

                
            }
            else
            {
                // Closing disables the Animators before tweening the buttons back down.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;

                // The expanded part is hidden and the menu button restored only after the
                // background's 0.18s fade, which starts after 0.03s, so the collapse plays out
                // before the swap.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).OnComplete(() =>
                {
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                });
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
                }
                // Buttons shrink and fade in reverse order of opening: return first, close last,
                // each within about 0.07s. The menu button then fades back in from 0.16s with a
                // 1.1 overshoot.
                _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);
                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);
                _boxSettingBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.08f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.10f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1, 1, 1), 0.03f).SetDelay(0.22f);
            }
        }

        private void SetBtnActive(GameObject obj, bool active)
        {
            // Calls SetActive only when the state actually changes.
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        public void UpdateState(int stat)
        {
            // The state is stored on WuWangZhaManager first, because the refresh button's check
            // reads it from there, and it is then forwarded to the card maker. A state value not
            // listed below gets only these two steps.
            WuWangZhaManager.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
            case WuWangZhaManager.TABLE_STATE_IDLE:
            case WuWangZhaManager.TABLE_STATE_WAITING_START:
                UnityExtension.SetTransActive(_downCardsTypeTrans, false);
                    // The menu is reset to collapsed when the whole box is hidden, or when the
                    // expanded part and menu button are both active or both inactive. A normally
                    // open or closed menu is left alone.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    // The return button follows the box, which the branch above has just made
                    // active.
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);

                    // Idle hides the card maker. Waiting-to-start requests table purchase info and
                    // shows the card maker, then hides it again when the table info carries
                    // defenceInfo.
                    if (stat == WuWangZhaManager.TABLE_STATE_IDLE)
                    {
                        cardMakerCom.HideCardMaker();

                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                        cardMakerCom.ShowCardMaker();
                        if (WuWangZhaManager.Instance.tableInfo != null && WuWangZhaManager.Instance.tableInfo.defenceInfo != null)
                        {
                            cardMakerCom.HideCardMaker();
                        }
                        
                    }
                    // Both pre-game states turn every slot face-down and refresh the charge icon.
                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    break;
                case WuWangZhaManager.TABLE_STATE_USER_DIZHU:
                case WuWangZhaManager.TABLE_STATE_USER_JIABEI:
                case WuWangZhaManager.TABLE_STATE_PLAYING:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }

                    // After a reconnect, such as a menu refresh, the recorder is set to auto-show
                    // and the card maker is reset before it is shown below.
                    if (TableLogicCtrl.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        cardMakerCom.ResetCardMaker();
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ShowCardMaker();
                    if (WuWangZhaManager.Instance.tableInfo != null && WuWangZhaManager.Instance.tableInfo.defenceInfo != null)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    
                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    //立即购买
                    fakeTableBuyPanel.ShowPanel(false);
                    //发牌过程中需要判断是否显示隐藏底牌
                    SwitchDownCardShow(true);
                    break;
                // The final state hides the menu box, keeps only the return button, refreshes the
                // watch-hide tip, and resets the card maker. It also hides the buy panel and the
                // charge icon.
                case WuWangZhaManager.TABLE_STATE_FINAL:
                    _btnBoxGo.SetActive(false);
                    _returnBtn.gameObject.SetActive(true);
                    UpdateWatchHideTips();
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ResetCardMaker();
                    fakeTableBuyPanel.ShowPanel(false);
                    if (_sharkChargeBtn != null)
                        SetBtnActive(_sharkChargeBtn.gameObject, false);
                    break;
            }
        }

        // 特殊情况时使用
        public void ForShowJiesuan()
        {
            // Hides what the final state hides, plus the return button. The card maker is hidden
            // rather than reset.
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

        // 刷新底牌显示 --- 只显示新的头上的3张
        public void DownCardShow(List<int> downcards,bool doRotate)
        {
            // Clearing comes first, so a null, empty or -1-led list leaves the slot images
            // unchanged but empties the gray-matching list.
            basecardList.Clear();
            if (downcards == null || downcards.Count == 0 || downcards[0] == -1)
            {
                return;
            }
            // Cards are sorted before placement, so slot i holds the i-th sorted card and
            // basecardList[i] its server number. Example: server cards [a, b, c] sorting to [c, a,
            // b] put c in slot 0.
            List<CardInfo> temp = CardCommon.GetCardListSorted(downcards);
            for (int i = 0; i < temp.Count; i++)
            {
                var item = _downCardsTrans.GetChild(i).gameObject;
                var carditem = temp[i];
                // The card component is added on first use and reused afterwards.
                item.TryAddComponent<JDCardEndComponent>().SetCardInfoByServerNum(carditem.ServerNum, doRotate);
                basecardList.Add(carditem.ServerNum);
            }
        }

        // 显示底牌展示
        public void ShowBaseCardShow(int baseCardItem)
        {
            // Hides the multiplier badge, opens the reveal view and resets it before showing the
            // single item.
            UnityExtension.SetTransActive(_downCardsTypeTrans, false);
            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.BackBaseCardShow();
            _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
        }

        public void HideBaseCardShow()
        {
            // The view is reset before it is hidden, so the next opening starts from the back
            // side.
            _tableBaseCardShow.BackBaseCardShow();
            _showBaseCardView.gameObject.SetActive(false);
        }
        
        // 能外部强制结束该协程
        public void StopAction()
        {
            // Stops only the coroutine. Unlike ChangeDownCardPos, it does not lay out the cards or
            // show the badge.
            if (baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
            }
        }


        /// <summary>
        /// Starts the reveal and keeps its handle so StopAction and ChangeDownCardPos can cut it
        /// short. A null bcdesc or a bcmulti of -1 skips the badge at the end.
        /// </summary>
        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
            baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
        }

        /// <summary>
        /// Copies of the last reveal's arguments. ChangeDownCardPos uses them to finish an
        /// interrupted reveal at once.
        /// </summary>
        List<int> _basecardShow = new List<int>();
        string _bcdesc;
        int _bcmulti;
        /// <summary>
        /// Refresh throttle flag, set by the refresh button and cleared 5 seconds later.
        /// </summary>
        bool _isRefrashing = false;
        Coroutine baseCardShowCardCoroutine;
        /// <summary>
        /// Shows the reveal animation for 3 seconds, then hides it, places the cards without
        /// rotation and slides them in. The handle is cleared only in BaseCardDown's tween
        /// completion, so it stays set during the slide as well.
        /// </summary>
        IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
        {
            _basecardShow = basecardShow;
            _bcdesc = bcdesc;
            _bcmulti = bcmulti;
            
            // 显示底牌展示
            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
            _tableBaseCardShow.RunAction();

            yield return new WaitForSeconds(3f);

            HideBaseCardShow();
            DownCardShow(basecardShow,false);
            BaseCardDown(bcdesc, bcmulti);
        }

        private Vector3 BASE_CARD_DESC_SCALE = new Vector3(2f, 2f, 2f);

        private void BaseCardDown(string bcdesc, int bcmulti)
        {
            // The cards start 80 units above rest and move to Y 0 over 0.5s. The completion snaps
            // them exactly to (0,0) and clears the coroutine handle before the badge.
            _downCardsTrans.localPosition = new Vector2(0, 80);
            SwitchDownCardShow(true);
            _downCardsTrans.DOLocalMoveY(0, 0.5f).OnComplete(() =>
            {
                _downCardsTrans.localPosition = new Vector2(0, 0);

                // 底牌描述
                baseCardShowCardCoroutine = null;
                // The badge appears only when both a description and a multiplier were supplied.
                if (bcdesc != null && bcmulti != -1)
                {
                    ShowBaseCardMultiInfo(bcdesc, bcmulti);
                }
            });
        }
        
        public void DownCardResetShow()
        {
            // Turns every slot face-down, adding the card component first where it is missing.
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                var item = _downCardsTrans.GetChild(i).gameObject;
                if (item.GetComponent<JDCardEndComponent>() == null)
                {
                    item.AddComponent<JDCardEndComponent>().ShowBack();
                }
                else
                {
                    item.GetComponent<JDCardEndComponent>().ShowBack();
                }
            }
        }


        // 另一农阶段出牌变灰
        public void CardChangeGray(List<List<int>> outcards, bool isDizhuOutCard)
        {
            // Only landlord plays gray out base cards in this overload. For each played card, the
            // first of up to three slots that is not yet gray and matches is grayed, and the slot
            // loop stops. Two equal cards played therefore gray two matching slots, one per card.
            if (!isDizhuOutCard)
            {
                return;
            }
            foreach (var cardlist in outcards)
            {
                foreach (var cardInfo in cardlist)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Guards against fewer than three recorded base cards, because the loop
                        // always runs three times.
                        if (basecardList.Count > i)
                        {
                            bool grayChange = _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                            var isSame = cardInfo == basecardList[i] && grayChange == false;
                            // In isGoLaiziPlayMode, matching goes through GameCommon.IsSameCardGo
                            // instead of plain number equality.
                            if (WuWangZhaManager.Instance.isGoLaiziPlayMode)
                            {
                                isSame = GameCommon.IsSameCardGo(cardInfo, basecardList[i]) && grayChange == false;
                            }
                            if (isSame)
                            {
                                _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                                break;
                            }
                        }
                    }
                }
            }
        }

        // 农民出牌时变灰
        public void CardChangeGray(List<int> outcards)
        {
            // Same matching as the landlord overload, but it applies to every call without a side
            // check.
            foreach (var cardInfo in outcards)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (basecardList.Count > i)
                    {
                        bool grayChange =
                            _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow();
                        var isSame = cardInfo == basecardList[i] && grayChange == false;
                        if (WuWangZhaManager.Instance.isGoLaiziPlayMode)
                        {
                            isSame = GameCommon.IsSameCardGo(cardInfo, basecardList[i]) && grayChange == false;
                        }
                        if (isSame)
                        {
                            _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Home parent for the down cards, found in Awake.
        /// </summary>
        private Transform _topCenter;

        // 改变显示的位置
        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            // If a reveal is still running, jumps to its end state: stops it, hides the view,
            // places the cached cards and shows the cached badge. With no badge arguments the
            // cached multiplier is -1, so the empty image is loaded.
            if (baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
                // DOKill stops the slide before its completion runs, which is why the handle is
                // cleared here instead.
                _downCardsTrans.DOKill();
                HideBaseCardShow();
                DownCardShow(_basecardShow, false);
                ShowBaseCardMultiInfo(_bcdesc, _bcmulti);
            }

            // Cards go back to rest and are shown, then parented under the card maker's cards node
            // or back under _topCenter. Both cases use scale 1 and zero local position.
            _downCardsTrans.localPosition = new Vector2(0, 0);
            SwitchDownCardShow(true);
            if (isCardMakerShow)
            {
                downCardsParentTrans.SetParent(cardMakerCom.cardsTrans);
                
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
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
            // A multiplier of 1 or less only loads the empty image into the description slot. The
            // type node's visibility is not changed here.
            if (bcMulti <= 1)
            {
                BaseCardsDescMultiLoad(EMPTY_PATH);
                return;
            }

            string path;
            // For a known description, a multiplier of 2 to 5 loads its badge and the detail image
            // loads, and the pop animation plays after 1.5s. Example: ("双王", 3) loads 3bei and
            // shuangwang. With ("双王", 6) only the detail loads.
            if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out path))
            {
                if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                {
                    BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
                }
                BaseCardsDescMultiDetailLoad(path);
                StartCoroutine(CoPlayAni_BaseCardMulti());
                return;
            }

            // An unknown description with a multiplier above 1 hides the type node and loads
            // nothing.
            UnityExtension.SetTransActive(_downCardsTypeTrans, false);
        }

        IEnumerator CoPlayAni_BaseCardMulti()
        {
            // Uses WaitForTimeMgr's wait object for the 1.5s delay before the pop.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            PlayAni_BaseCardMulti();
        }


        private void BaseCardsDescMultiLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDesc, loadPath);
        }

        private void BaseCardsDescMultiDetailLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDetail, loadPath);
        }

        private void PlayAni_BaseCardMulti()
        {
            if (null == _imgBaseCardDesc)
            {
                return;
            }

            // Tweens on the image and its transform are killed first, so a replay does not stack
            // on a running one.
            _imgBaseCardDesc.DOKill();
            _imgBaseCardDesc.transform.DOKill();
            UnityExtension.SetTransActive(_downCardsTypeTrans, true);
            // The badge starts fully transparent at scale 2, then fades in, moves to Y 26 and
            // shrinks to 1, each over 0.1s.
            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0);
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
            _imgBaseCardDesc.DOFade(1, 0.1f);
            _imgBaseCardDesc.transform.DOLocalMoveY(26f, 0.1f);
            // The chain uses OnKill, which DOTween also fires when an auto-killed tween completes.
            // The detail fade-in therefore follows the scale tween whether it ends or is killed,
            // and the fade-out coroutine follows that.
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
            // The detail stays visible for 2 seconds, then its tweens are killed and it fades out
            // over 0.2s.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
            _imgBaseCardDetail.DOKill();
            _imgBaseCardDetail.DOFade(0, 0.2f);
        }


        // 更新是否显示 断线后查看底牌的图标
        public void UpdateWatchHideTips()
        {
            // A count of -1 only requests the table purchase info and returns, leaving the display
            // unchanged.
            int tableProduceCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            if (tableProduceCount == -1) {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }
            // Without table info there is no price to show, so nothing changes.
            var v = WuWangZhaManager.Instance.tableInfo;
            if (v == null)
            {
                return;
            }
            // With no remaining uses, the tip shows the table's diamond price. Its background
            // width is the text width plus 50, so a 40-unit price gives 90, and the red point is
            // hidden.
            if (tableProduceCount <= 0) 
            {
                int baseCardItemDiamondPrice = v.baseCardItemDiamondPrice;
                Text txt_tips = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                txt_tips.text = baseCardItemDiamondPrice.ToString();
                RectTransform rect_bg = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                rect_bg.sizeDelta = new Vector2(txt_tips.preferredWidth + 50, rect_bg.sizeDelta.y);
                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                Text txt_redPoint = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts above 999 show as 999, with the unit suffix in a smaller rich-text size.
                if (tableProduceCount > 999)
                {
                    tableProduceCount = 999;
                    txt_redPoint.supportRichText = true;
                    txt_redPoint.text = string.Format("{0}<size=18>局</size>", tableProduceCount);
                }
                else
                {
                    txt_redPoint.text = tableProduceCount.ToString() + "局";
                }
            }
        }

        IEnumerator HideWatchHideTips()
        {
            // Hides the price tip after 20 seconds if it is still showing.
            yield return new WaitForSeconds(20f);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // Any product delivery refreshes table purchase info, so the watch-hide counts can
            // update.
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
            //牌桌积分榜道具数量变更
            if (_topScoreboard.GetScoreboardBtnShow())
            {
                BaseNetSendPackage pac = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>(
                    "dizhu", "getScoreboardTablePluginInfo");
                (pac.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
                QMsgService.Instance.SendMsg(pac);
            }
        }
    
        public void Updateredpoint()
        {
            // Both red points are hidden unconditionally.
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }
      
        private void ShowSharkChargeIcon()
        {
            bool show = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + show.ToString());
            // The button is created once. The first call that finds the icon enabled starts an
            // async load and sets _isCallSharkBtnInit at once, so later calls cannot start a
            // second load before the first completes. A disabled icon with no button does nothing.
            if (show && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                string path = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                //抖音
                if (AppInfoManager.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    path = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }
                var sharkParent = this.transform.Find("TopRight");
                ResourceMgr.Instance.LoadAsync(path, typeof(GameObject), (obj) =>
                {
                    if (obj == null)
                        return;
                    Button parObj = ((GameObject)obj).GetComponent<Button>();
                    if (parObj == null || sharkParent == null)
                        return;
                    // The copy is placed first under TopRight, its listeners are replaced with
                    // SharkChargeBtnFunc, and desc or desc2 is shown depending on IsPrivilege.
                    _sharkChargeBtn = GameObject.Instantiate<Button>(parObj, sharkParent);
                    _sharkChargeBtn.transform.SetAsFirstSibling();
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                }, true);
                _isCallSharkBtnInit = true;
                return;
            }
            // Once created, later calls only toggle the button to match ShowSharkChargeIcon.
            if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
            }
        }

        private void OpenMianshu()
        {
            // A privilege level of 0 or more opens the VIP view. Otherwise the normal view opens
            // with a tracking event. The click sound plays in both cases.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UIMianshuView>();
                GAManager.Instance.track("GameWinPopMianShu");
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        private void UpdateMianshuIcon()
        {
            // Shown only when the info exists, showIcon is 1 and showTimestamp has not passed the
            // current UTC seconds.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo!=null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(true);
                }
                // Example: timestamp 1000 at time 1001 gives -1 and hides the button; at time 1000
                // it gives 0 and the button stays until Update hides it.
                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp- int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
                {
                    if(_MianshuBtn)
                        _MianshuBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                }
            }
        }
      

        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }


        /// <summary>
        /// Frame counter that paces the label swap in Update.
        /// </summary>
        private int counter;
        public bool _isCallSharkBtnInit;
        private GameObject _MianshuTimeGo;
        private void Update()
        {
            // While the button is visible, the remaining seconds are recomputed and formatted
            // every frame.
            if (_MianshuBtn&&_MianshuBtn.gameObject.activeSelf)
            {
                int counterTime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(counterTime, true);
                // At 0 or below the button hides and counter resets. It is still incremented to 1
                // in this same frame.
                if (counterTime <= 0)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                    counter = 0;
                }

                counter++;
                // Every 300th visible frame, the time label and the description swap. The pace is
                // tied to frame rate, about 5 seconds at 60 fps.
                if (counter % 300 == 0)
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
