/*
 * Drives the top bar of a card-game table view. Awake finds the buttons by fixed hierarchy paths
 * under TopRight and topLeft, attaches the purchase-panel and card-maker components, and wires the
 * click handlers. While the object is enabled it listens for item-update and bankrupt events and
 * for two delivery messages. These refresh the watch-hide purchase info or leave the room.
 * UpdateState is called with each game status and decides which buttons, card maker and purchase
 * panel are visible. SwitchMenuPart plays the DOTween sequences that expand or collapse the
 * drop-down menu, and the mask button is active only while the menu is expanded.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYTopComment_XL : BaseTableTopComment
    {
        /// <summary>
        /// Holds the menu button and its drop-down. It is hidden during video and by
        /// ForShowJiesuan, and UpdateState reactivates it when the status changes.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// The drop-down part of the menu. UpdateState treats it as consistent only when exactly
        /// one of this and _boxMenuBtn is active.
        /// </summary>
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
        private GameObject _boxMenu_redpoint;
        private Button _boxMenuCloseBtn;
        private Button _boxSettingBtn;
        private Button _taskBtn;
        private Button _boxDecorationBtn;
        private Button _boxRuleBtn;
        private GameObject _boxDecoration_redpoint;
        private Image _imgMenubg;
        private Button _returnBtn;
        /// <summary>
        /// Opens the in-game store when items remain, otherwise buys or queries payment (see
        /// OnClick_BtnWitchHide).
        /// </summary>
        private Button _witchHideBtn;
        private Transform _witchHideRed;
        /// <summary>
        /// A price bubble, shown by UpdateWatchHideTips only when the remaining count is zero or
        /// below.
        /// </summary>
        private Transform _btnWatchHideTips;
        private Transform _topCenter;

        private Image _imgBaseCardDesc;
        private Image _imgBaseCardDetail;
        private Transform _showBaseCardView = null;
        private UIBaseCardShow _tableBaseCardShow = null;
        private GDYMultiRoot _multiRoot = null;

        private Button _btn_mask = null;

        /// <summary>
        /// Public so other table code can reach it; UpdateState forwards every status to it before
        /// changing the visibility of the top bar.
        /// </summary>
        public UICardMakerCom cardMakerCom;
        private UITableBuyCardPanel _tableBuyItemPanel = null;
        public UIFakeTableBuyPanel fakeTableBuyPanel;
        private List<int> basecardList = new List<int>();


        private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Maps a multiplier to an image path, e.g. 3 gives IMG_PATH + "3bei.png"; keys outside 2
        /// to 4 have no entry.
        /// </summary>
        private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>()
        {
            {2, IMG_PATH + "2bei.png" },
            {3, IMG_PATH + "3bei.png" },
            {4, IMG_PATH + "4bei.png" },
        };

        private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>()
        {
            {"豹子", IMG_PATH + "baozi.png" },
            {"顺子", IMG_PATH + "shunzi.png" },
            {"大王", IMG_PATH + "dawang.png" },
            {"小王", IMG_PATH + "xiaowang.png" },
            {"双王", IMG_PATH + "shuangwang.png" },
            {"同花", IMG_PATH + "tonghua.png" },
            {"同花顺", IMG_PATH + "tonghuashun.png" }
        };

        private Coroutine baseCardShowCardCoroutine = null;
        private List<int> _basecardShow = new List<int>();
        private string _bcdesc = null;
        private int _bcmulti = -1;

        /// <summary>
        /// Transform.Find returns null for a missing child, so every lookup here except BtnTask
        /// throws if the prefab lacks that path. BtnTask uses ?. and leaves _taskBtn null, and each
        /// later use of _taskBtn checks for null.
        /// </summary>
        void Awake()
        {
            // Runs the base setup before the lookups below, which use the inherited topLeft.
            base.Awake();

            // btn
            Transform topRight = transform.Find("TopRight");
            _btnBoxGo = topRight.Find("BtnBox").gameObject;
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

            // Adds or reuses a GDYMultiRoot component, then keeps that object hidden.
            _multiRoot = topRight.Find("GDYMultiRoot").gameObject.TryAddComponent<GDYMultiRoot>();
            _multiRoot.gameObject.SetActiveEx(false);
            //积分卡部分
            Transform layoutGroup = topLeft.Find("LayoutGroup");
            // The panel is created and initialised with the close button before cardMakerCom is
            // linked to it on the next lines.
            _tableBuyItemPanel = layoutGroup.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());
            cardMakerCom = layoutGroup.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;
            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter = transform.Find("TopCenter");

            // The mask starts hidden; SwitchMenuPart sets it active exactly when the menu is
            // expanded, so a tap outside the menu can close it.
            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            _btn_mask.gameObject.SetActive(false);

            RegisterBtnsEventFunc();
            // Forces both red points off at start-up.
            Updateredpoint();

            // Outside fans-match mode the task entry is shown, and the menu background is
            // stretched to 90x400 to make room for it.
            if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && _taskBtn != null)
            {
                _taskBtn.gameObject.SetActiveEx(true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 400);
            }
        }

        /// <summary>
        /// Registration and removal are paired with enable and disable, so handlers never run on a
        /// disabled top bar. The same method groups are passed each time so that Unregister
        /// matches.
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
            EventCenter.Instance.Register(InnerEventType.KDP_ITEM_UPDATE, UpdateWatchHideTips);
            EventCenter.Instance.Register(InnerEventType.BANKRUPT_TO_LOBBY, BankruptToLobby);
            // Both delivery message names go to the same handler.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(InnerEventType.KDP_ITEM_UPDATE, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(InnerEventType.BANKRUPT_TO_LOBBY, BankruptToLobby);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        // 按钮注册
        private void RegisterBtnsEventFunc()
        {
            // 设置
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn,
                (btn) => {
                    // The settings, rule and decoration actions each collapse the menu after
                    // opening their window; the task action leaves the menu as it is.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                    SwitchMenuPart();
                }, true);

            //任务
            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn,
               (btn) => {
                   MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
               }, true);
            }

            // 菜单栏展开
            GameCommon.RegisterButtonClickEvent(_boxMenuBtn,
                (btn) => {
                    SwitchMenuPart(true);
                }, true);
            // 菜单栏收起
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn,
                (btn) => {
                    SwitchMenuPart();
                }, true, false);

            // 规则
            GameCommon.RegisterButtonClickEvent(_boxRuleBtn,
                (btn) => {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleV4View>();
                    SwitchMenuPart();
                }, true, false);

            // 返回
            GameCommon.RegisterButtonClickEvent(_returnBtn,
                (btn) => {
                    ReturnBtnFunc();
                }, true, false);
            // 装扮
            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn,
              (btn) => {
                  DecorationBtnFunc();
                  SwitchMenuPart();
              }, true, false);

            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btn_mask,
                (btn) => {
                    // Collapses the menu only when the drop-down is active, so taps on the mask
                    // while the menu is closed do nothing.
                    if (_boxPartGo.activeSelf)
                    {
                        SwitchMenuPart();
                    }
                });
        }

        /// <summary>
        /// Takes one of three paths. With a positive count it opens the in-game store and, once the
        /// view is ready, sends the events that select the item page. Otherwise it compares
        /// diamonds with the product cost: a cost of 30 with 20 diamonds asks for a payment method,
        /// and 30 or more diamonds buys one unit directly.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(view =>
                {
                    EventCenter.Instance.SendEvent(InnerEventType.SHOW_STOERE_SEL_ITEM);
                    EventCenter.Instance.SendEvent(InnerEventType.GAME_TABLE_SHOW_DISCOUNT_CARD_PAGE, "item");
                });
                return;
            }

            // Reads the product through a chain of calls, so the buy-items info must already be
            // loaded by this point.
            fakeTableProduct cardInfo = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;

            // A strict less-than comparison, so holding exactly the cost counts as enough.
            if (UserData.Instance.diamond < cardInfo.cost.count)
            {
                string productStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(cardInfo.buy_type, cardInfo.id, 
                    cardInfo.name, cardInfo.price, cardInfo.pic, "", "1", "");
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(
                    cardInfo.cost.count,
                    UserData.Instance.diamond,
                    UserData.Instance.isFullPay,
                    "shop",
                    productStr
                );
            }
            else
            {
                MonoSingleton<StoreMgr>.Instance.BuyProduct(cardInfo.buy_type, cardInfo.id, cardInfo.cost.count.ToString(), cardInfo.name, "1"
                    , "", SKProductType.XYNormal);
            }
        }



        // 返回按钮功能
        private void ReturnBtnFunc()
        {
            // Clears the bankrupt-new-round flag before leaving. BankruptToLobby takes the other
            // route and sets TableManager.isBankruptToLobby instead.
            MonoSingleton<GDYManager_XL>.Instance.isBankruptNewRound = false;
            LeaveTable();
        }
        // 装扮按钮功能
        private void DecorationBtnFunc()
        {
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
        }
        //取消单机继续开局
        private void CancelToStartGame()
        {
            // Does nothing while a game is running; otherwise it starts one with false.
            if (MonoSingleton<GDYManager_XL>.Instance.inGame)
            {
                return;
            }
            MonoSingleton<GDYManager_XL>.Instance.StartGame(false);
        }
        // 离开桌子
        private void LeaveTable()
        {
            // While the guide window is open, leaving only returns to the secondary hall and sends
            // two hide/select events. No room-leave message is sent on this path.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
            {
                MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("zhahongyan");
                EventCenter.Instance.SendEvent(InnerEventType.HIDE_SECONDARY_UI, false);
                EventCenter.Instance.SendEvent(InnerEventType.HALL_STATE_SELECT_XXGAME_ROOM, false);
                return;
            }
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;

            // Resets the manager's in-game flag and clears the result before the room-leave
            // message. Setting selectModeInit to GDY makes the hall's room list start in this
            // area.
            MonoSingleton<GDYManager_XL>.Instance.inGame = false;
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            HallInfo.Instance.roomList.selectModeInit = HallAreaEnum.GDY;
        }

        /// <summary>
        /// Runs when the BANKRUPT_TO_LOBBY event fires. It matches the non-guide path of LeaveTable
        /// and also marks TableManager as bankrupt-to-lobby.
        /// </summary>
        private void BankruptToLobby()
        {
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;

            MonoSingleton<GDYManager_XL>.Instance.inGame = false;
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();

            HallInfo.Instance.roomList.selectModeInit = HallAreaEnum.GDY;
        }

        /// <summary>
        /// With switchDo true the menu expands; with the default false it collapses. Expanding
        /// shrinks the menu button to 0.7 and fades it out over 0.1s. The items then appear in
        /// order: close at 0.10s, setting at 0.13s, decoration at 0.17s, rule at 0.20s and task at
        /// 0.23s.
        /// </summary>
        private void SwitchMenuPart(bool switchDo = false)
        {
            if (_btn_mask == null)
            {
                return;
            }
            // Keeps the mask's visibility tied to the menu's open state.
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                // 菜单栏展开
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                // Tween callbacks can run after the object is destroyed. Unity's == null reports
                // destroyed objects as null, so the callback exits early. The item scales are
                // preset small here so that the staggered tweens grow them from that size.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete = delegate ()
                {
                    if (_boxMenuBtn == null)
                    {
                        return;
                    }
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxRuleBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                };
                // The background fades in from 0.10s to 0.22s, stretching to 1.05 in Y. The next
                // tween, delayed 0.22s, settles it back to 1 by 0.27s.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.0f, 0.05f).SetDelay(0.10f + 0.12f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
                // Each item overshoots to 1.05 over 0.11s, then settles to 1 over 0.04s; the
                // second tween's delay equals the first's start plus its duration.
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.1f + 0.11f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.03f + 0.10f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.03f + 0.1f);
                _boxSettingBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.03f + 0.10f + 0.11f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.07f + 0.10f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.07f + 0.10f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.07f + 0.10f + 0.11f);

                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.10f + 0.10f);
                _boxRuleBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.10f + 0.10f);
                _boxRuleBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.10f + 0.10f + 0.11f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.13f + 0.10f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.13f + 0.10f);
                    // This settle tween starts at 0.35s and ends at 0.39s. Its callback enables
                    // the idle Animators of the five items, which happens only after every scale
                    // tween has run.
                    _taskBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.13f + 0.10f + 0.12f).onComplete = delegate ()
                    {
                        if (_boxMenuCloseBtn == null)
                        {
                            return;
                        }
                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxRuleBtn.transform.GetComponent<Animator>().enabled = true;
                        _taskBtn.transform.GetComponent<Animator>().enabled = true;
                    };
                }
                
                return;
            }
            // Animators are disabled first on collapse so they do not drive the scales the tweens
            // below set.
            _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
            _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
            _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
            _boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
            if (_taskBtn != null)
            {
                _taskBtn.transform.GetComponent<Animator>().enabled = false;
            }
            // The background fades between 0.03s and 0.21s; on completion the drop-down is hidden
            // and the menu button shown again.
            _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).onComplete = delegate ()
            {
                if (_boxPartGo == null)
                {
                    return;
                }
                _boxPartGo.SetActive(false);
                _boxMenuBtn.gameObject.SetActive(true);
            };
            _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
            // Items shrink in the reverse of their appearance order: task, rule, decoration,
            // setting, then close, each offset by about 0.01 to 0.03s.
            if (_taskBtn != null)
            {
                _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
            }
            _boxRuleBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
            _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.0f + 0.01f);

            _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.02f + 0.01f);
            _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.03f + 0.01f);

            _boxSettingBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.06f + 0.01f);
            _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.07f + 0.01f);

            _boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.08f + 0.01f);
            _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.09f + 0.01f);


            // The menu button fades back in at 0.16s, pops to 1.1, then settles to 1 from 0.22s to
            // 0.25s.
            _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.15f + 0.01f);
            _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.15f + 0.01f);
            _boxMenuBtn.transform.DOScale(new Vector3(1, 1, 1), 0.03f).SetDelay(0.15f + 0.07f);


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
        /// Stores the status in the manager's curTopState and forwards it to the card maker before
        /// adjusting visibility here.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<GDYManager_XL>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case (int)GameStatus_GDY.WAIT_JOIN:
                case (int)GameStatus_GDY.WAIT_READY:
                    // Resets the menu to collapsed when the box is hidden or when the drop-down
                    // and menu button are both active or both inactive. A properly open menu
                    // (drop-down on, button off) is left open.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart();
                    }
                    // The return button follows the box's visibility in the waiting states.
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    // While waiting to join, the card maker is hidden. While waiting to get ready,
                    // the buy-items info is requested and the card maker is shown.
                    if (stat == (int)GameStatus_GDY.WAIT_JOIN)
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
                case (int)GameStatus_GDY.DEAL:
                case (int)GameStatus_GDY.UPGRADE:
                case (int)GameStatus_GDY.PLAYING:
                case (int)GameStatus_GDY.BOMB:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        // The box stays hidden while the card recorder is showing.
                        _btnBoxGo.SetActive(!cardMakerCom.GetCardRecorderShow());
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart();
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _returnBtn.gameObject.SetActive(false);
                    _witchHideBtn.gameObject.SetActive(false);
                    fakeTableBuyPanel.ShowPanel(false);
                    // Passes true for UPGRADE, PLAYING and BOMB, and false for DEAL.
                    SetDiZhuCardState(stat != (int)GameStatus_GDY.DEAL ? true : false);
                    break;
                case (int)GameStatus_GDY.VIDEO:
                    // Video playback hides the box and the watch-hide button, shows return,
                    // refreshes the tips and resets the card maker. The card maker is also hidden
                    // if the player won.
                    SetDiZhuCardState(false);
                    _btnBoxGo.SetActive(false);
                    _returnBtn.gameObject.SetActive(true);
                    UpdateWatchHideTips();
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ResetCardMaker();
                    fakeTableBuyPanel.ShowPanel(false);
                    if (MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    break;
                // FINISH only shows return and hides the card maker; RESULT and unknown statuses
                // change nothing.
                case (int)GameStatus_GDY.FINISH:
                    _returnBtn.gameObject.SetActive(true);
                    cardMakerCom.HideCardMaker();
                    break;
                case (int)GameStatus_GDY.RESULT:
                    break;
                default: break;
            }
        }

        public void SetDiZhuCardState(bool state)
        {
        }

        public void SetDiZhuCardNum(int serverNum)
        {
        }

        /// <summary>
        /// Hides the box, the watch-hide button and the card maker in one call.
        /// </summary>
        public void ForShowJiesuan()
        {
            _btnBoxGo.SetActive(false);
            _witchHideBtn.gameObject.SetActive(false);
            cardMakerCom.HideCardMaker();
        }

        public void HideBaseCardShow() { }
        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1) { }

        /// <summary>
        /// Also registered for KDP_ITEM_UPDATE, so it runs again whenever that event fires.
        /// </summary>
        public void UpdateWatchHideTips()
        {
            int kdpCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            // A count of -1 means the info is not loaded yet. It requests the info and returns
            // without touching the display.
            if (kdpCount == -1)
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }

            TableInfo tableinfo = MonoSingleton<GDYManager_XL>.Instance.tableInfo;
            if (tableinfo == null)
            {
                return;
            }
            // With no items left it shows the price bubble. The bubble is sized to the text's
            // preferred width plus 50, so a text 40 wide gives a background 90 wide. The count red
            // point is hidden.
            if (kdpCount <= 0)
            {
                int diamondPrice = tableinfo.baseCardItemDiamondPrice;
                var txtDiamond = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                txtDiamond.text = diamondPrice.ToString();
                var recTr = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                recTr.sizeDelta = new Vector2(txtDiamond.preferredWidth + 50, recTr.sizeDelta.y);
                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                int shownCount = kdpCount;
                Text txtCount = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // The count is capped for display: 1500 shows as 999 with a smaller rich-text
                // suffix, which needs supportRichText. A count of 12 shows as 12 followed by the
                // suffix.
                if (shownCount > 999)
                {
                    shownCount = 999;
                    txtCount.supportRichText = true;
                    txtCount.text = $"{shownCount}<size=18>局</size>";
                }
                else
                {
                    txtCount.text = shownCount.ToString() + "局";
                }
            }
        }

        /// <summary>
        /// Waits 20 seconds, then hides the price bubble if it still exists and is active.
        /// </summary>
        private IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20f);
            if (_btnWatchHideTips != null && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A delivery message under either name requests the table buy-items info again, with the
        /// same argument 1 as the other callers.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }



        /// <summary>
        /// Both red points are forced off; nothing in this class turns them on.
        /// </summary>
        public void Updateredpoint()
        {
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }

        /// <summary>
        /// Scaling to zero hides the card maker visually while its GameObject stays active, so its
        /// scripts keep running.
        /// </summary>
        public void SetCardMake(bool isShow)
        {
            if (isShow)
            {
                cardMakerCom.transform.localScale = Vector3.one;
            }
            else
            {
                cardMakerCom.transform.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// UpdateState sets this button again on later statuses, so this setting lasts only until
        /// the next status change.
        /// </summary>
        public void SetReturnBtnActive(bool active)
        {
            _returnBtn.gameObject.SetActive(active);
        }
    }
}
