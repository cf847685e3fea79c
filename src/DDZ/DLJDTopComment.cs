/*
 * Runs the top strip of this mode's card table: the folding top-right menu, the return and "view
 * bottom cards" buttons, the bottom-card row with its multiplier badge, the card-recorder panel
 * and two timed promo buttons. UpdateState is the main entry point. The table state it receives
 * decides which of these parts are visible, and it resets the bottom cards to their backs. Bottom
 * cards arrive through SetBaseCardShow, which runs a coroutine: it shows a reveal view for three
 * seconds, then fills the card row with DownCardShow and slides it into place before
 * ShowBaseCardMultiInfo plays the badge. basecardList keeps the server numbers now on screen, so
 * CardChangeGray can grey each slot as its card is played. Event and network handlers are
 * registered in OnEnable and removed in OnDisable.
 */
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

namespace DDZ
{
/// <summary>
/// A scene component whose Awake finds every child by fixed hierarchy paths and attaches helper
/// components at runtime. A missing path makes Awake throw, except for the task button, which is
/// looked up with a null-conditional.
/// </summary>
public class DLJDTopComment : BaseTableTopComment
{
    /// <summary>
    /// Root of the top-right menu. In the final table state the whole object is switched off, which
    /// hides the menu button and the expanded part together.
    /// </summary>
    GameObject _btnBoxGo;
    /// <summary>
    /// Expanded part of the menu. SwitchMenuPart shows it while hiding _boxMenuBtn, and does the
    /// reverse, so in a settled menu exactly one of the two is active.
    /// </summary>
    GameObject _boxPartGo;
    Button _boxMenuBtn;
    GameObject _boxMenu_redpoint;
    Button _boxMenuCloseBtn;
    Button _boxReturnBtn;
    Button _boxSettingBtn;
    /// <summary>
    /// May be null when the prefab has no BtnTask child, so every use below checks it first.
    /// </summary>
    Button _taskBtn;
    Button _boxDecorationBtn;
    GameObject _boxDecoration_redpoint;
    Image _imgMenubg;
    Button _returnBtn;
    Button _witchHideBtn;
    Transform _witchHideRed;
    /// <summary>
    /// Price bubble next to the view-bottom-cards button. It is shown only when no free uses
    /// remain, and its background is sized to fit the price text.
    /// </summary>
    Transform _btnWatchHideTips;

    Transform _topCenter;
    /// <summary>
    /// Can be reparented by ChangeDownCardPos, between _topCenter and the card maker's cardsTrans.
    /// </summary>
    public Transform downCardsParentTrans;
    /// <summary>
    /// Each child is one card slot. Slots 0-2 hold the first landlord's bottom cards and slots 3-5
    /// hold the second landlord's, as the index ranges in CardChangeGray show.
    /// </summary>
    public Transform _downCardsTrans;
    Transform _downCardsTypeTrans;
    /// <summary>
    /// A runtime clone of _downCardsTypeTrans, created only in double-landlord mode by
    /// PlayAni_BaseCardMulti and destroyed by ClearDoubleLandlordCardType.
    /// </summary>
    Transform _downCardsTypeTrans2; // 2副地主的牌型
    Transform _downCardsCapTrans;//手牌的牌背
    Image _imgBaseCardDesc;
    Image _imgBaseCardDesc2;
    Image _imgBaseCardDetail;
    Image _imgBaseCardDetail2;
    public Transform _showBaseCardView;
    public UIDLJDCardShow _tableBaseCardShow;
    Button _btn_mask;
    public TopScoreboard _topScoreboard;

    private Button _MianshuBtn;
    private Text _MianshuTimeTxt;
    private Text _MianshuDesc;//面饰btn描述
    private GameObject _MianshuTimeGo;

    public UICardMakerCom cardMakerCom;

    UITableBuyCardPanel _tableBuyItemPanel;
    public UIFakeTableBuyPanel fakeTableBuyPanel;
    /// <summary>
    /// Server card numbers in the same order as the slots under _downCardsTrans. DownCardShow fills
    /// it, and CardChangeGray compares played cards against it by index.
    /// </summary>
    List<int> basecardList = new List<int>();

    const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
    /// <summary>
    /// Loaded into the badge image when the multiplier is 1 or lower, so that no multiplier picture
    /// is left showing.
    /// </summary>
    const string EMPTY_PATH = "UI/Atlas/comment/other/80x80.png";

    /// <summary>
    /// Only multipliers 2, 3 and 4 have a picture. For any other value above 1 the previously
    /// loaded picture stays in place.
    /// </summary>
    Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string> {
        { 2, IMG_PATH + "2bei.png"}, { 3, IMG_PATH + "3bei.png"}, { 4, IMG_PATH + "4bei.png"},
    };


    /// <summary>
    /// Keyed by the description string that comes with the bottom cards. A description with no
    /// entry here hides the whole type row.
    /// </summary>
    Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>
    {
        { "豹子", IMG_PATH + "baozi.png"}, { "顺子", IMG_PATH + "shunzi.png"},
        { "大王", IMG_PATH + "dawang.png"}, { "小王", IMG_PATH + "xiaowang.png"}, {"双王", IMG_PATH + "shuangwang.png"},
        { "同花", IMG_PATH + "tonghua.png"}, {"同花顺", IMG_PATH + "tonghuashun.png"},
    };

    /// <summary>
    /// Non-null while a reveal is in progress. ChangeDownCardPos uses it to finish a running reveal
    /// at once instead of waiting for it.
    /// </summary>
    Coroutine baseCardShowCardCoroutine = null; // 看底牌的协程

    /// <summary>
    /// The arguments of the latest reveal, cached so that ChangeDownCardPos can finish that reveal
    /// early with the same cards and badge.
    /// </summary>
    List<int> _basecardShow = new List<int>();
    string _bcdesc;
    int _bcmulti;
    /// <summary>
    /// Throttles the refresh button. It is set on a click and cleared 5 seconds later, whatever
    /// happens to the request.
    /// </summary>
    bool _isRefrashing = false;

    /// <summary>
    /// Start scale of the badge: it pops in at 2x and shrinks to 1x over 0.1 s.
    /// </summary>
    Vector3 BASE_CARD_DESC_SCALE = new Vector3(2, 2, 2);

    Button _sharkChargeBtn;
    /// <summary>
    /// Set as soon as the charge-button prefab load is requested, before the async load returns.
    /// Repeated ShowSharkChargeIcon calls therefore never request the load a second time.
    /// </summary>
    public bool _isCallSharkBtnInit = false;

   /// <summary>
   /// Frame counter that Update uses to alternate the timed button between its countdown and its
   /// description every 300 frames.
   /// </summary>
   int counter = 0;

    #region generated add code begin

    /// <summary>
    /// Lookups, component setup and initial visibility all happen here, before OnEnable registers
    /// handlers, so every field used by the handlers is already set. topLeft is used from the line
    /// that finds BtnReturn onward and is not assigned in this class.
    /// </summary>
    void Awake() {
        base.Awake();
        _btnBoxGo = transform.Find("TopRightMenu/BtnBox").gameObject;
        _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
        _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
        _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
        _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
        _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnRefrash").GetComponent<Button>();
        _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
        // The null-conditional leaves _taskBtn null when BtnTask is absent; the menu then works
        // without it.
        _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
        _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
        _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
        _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
        _MianshuBtn = transform.Find("TopRight").transform.Find("btn_mianshu").GetComponent<Button>();
        _MianshuBtn.onClick.AddListener(OpenMianshu);
        _MianshuDesc = transform.Find("TopRight").transform.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
        _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
        _MianshuTimeTxt = transform.Find("TopRight").transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
        _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
        _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
        _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
        _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

        var cardMakerTrans = topLeft.Find("LayoutGroup");
        // The buy panel must be created before the card maker, because the card maker receives it
        // right after being added.
        _tableBuyItemPanel = cardMakerTrans.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
        _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

        cardMakerCom = cardMakerTrans.gameObject.AddComponent<UICardMakerCom>();
        cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

        fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
        fakeTableBuyPanel.InitUI();

        //底牌
        _topCenter = transform.Find("TopCenter");
        downCardsParentTrans = transform.Find("TopCenter/DownCards");
        _downCardsTrans = transform.Find("TopCenter/DownCards/Cards");
        _downCardsTypeTrans = downCardsParentTrans.Find("Type");
        _downCardsCapTrans = downCardsParentTrans.Find("Cap");
        _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
        _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();

        _showBaseCardView = transform.Find("TopCenter/ShowBaseCardView");
        // The reveal view is driven by UIDLJDCardShow and starts hidden. ShowBaseCardShow and the
        // reveal coroutine make it visible.
        _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIDLJDCardShow>();
        _showBaseCardView.gameObject.SetActive(false);

        _topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
        _topScoreboard.Init();
        // The scoreboard button starts hidden. ProdDeliveryMsgRspHandler asks for scoreboard data
        // only while this button is visible.
        _topScoreboard.ShowScoreboardBtn(false);

        _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
        // The full-area mask starts hidden. SwitchMenuPart turns it on together with the open
        // menu, so a tap outside the menu closes it.
        _btn_mask.gameObject.SetActive(false);

        // 赋内容
        RegisterBtnsEventFunc();
        // Switches off both red points, on the menu button and on the decoration button.
        Updateredpoint();
        // 免输刚进界面有一张切图，10s后才请求接口变动界面的问题
        UpdateMianshuIcon();

        // 非比赛场 显示菜单中的任务按钮
        if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && _taskBtn != null)
        {
            // Outside fan-match mode the task entry is shown, and the menu background is enlarged
            // to 90x400 so it can hold one more button.
            GameObjectEx.SetActiveEx(_taskBtn.gameObject, true);
            (_imgMenubg.GetComponent<RectTransform>()).sizeDelta = new Vector2(90, 400);
        }

        MonoSingleton<AnonyMityManager>.Instance.SetAddAnoyMityState(cardMakerTrans, AnonyMityType.JiPaiQi);
        MonoSingleton<AnonyMityManager>.Instance.SetAddAnoyMityState(_showBaseCardView, AnonyMityType.KanDiPai);

        // 清除DLJDTopComment下可能存在的DoubleLandlordCardType
        ClearDoubleLandlordCardType();
    }
    /// <summary>
    /// Registering in OnEnable and unregistering in OnDisable keeps the handlers from running while
    /// the strip is inactive and from being added twice after a re-enable.
    /// </summary>
    private void OnEnable()
    {
        OnAddListener();
    }
    private void OnDisable()
    {
        OnRemoveListener();
    }

    void OnAddListener()
    {
        // The final score update also refreshes the price or free-count hint on the
        // view-bottom-cards button.
        EventCenter.Instance.Register((uint)EventId.UpdateJiesuanScore, UpdateWatchHideTips);
        EventCenter.Instance.Register((uint)ModuleGameEventId.MIANSHU_INFO_CHANGED, UpdateMianshuIcon);
        EventCenter.Instance.Register((uint)TableClientEvent.BankruptToLobby, BankruptToLobby);
        // Both delivery message names go to the same handler, which re-requests the in-table buy
        // items.
        QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
        QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
    }

    void OnRemoveListener()
    {
        EventCenter.Instance.Unregister((uint)EventId.UpdateJiesuanScore, UpdateWatchHideTips);
        EventCenter.Instance.Unregister((uint)ModuleGameEventId.MIANSHU_INFO_CHANGED, UpdateMianshuIcon);
        EventCenter.Instance.Unregister((uint)TableClientEvent.BankruptToLobby, BankruptToLobby);
        QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
        QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
    }


    /// <summary>
    /// Called once from Awake. Each button gets one click handler, and opening or closing the menu
    /// is always routed through SwitchMenuPart.
    /// </summary>
    void RegisterBtnsEventFunc()
    {
        GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) => //设
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
            SwitchMenuPart(false);
        });
        if (_taskBtn != null)
        {
            GameCommon.RegisterButtonClickEvent(_taskBtn, (btn) =>
            {
                MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
            });
        }
        GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (btn) =>
        {
            // Besides opening the menu, this click sends an in-game click event of the in-game
            // type.
            EventCenter.Instance.SendEvent((uint)MailEventConst.BTN_CLICK_IN_GAMING_EVENT, (int)MailClickType.IN_GAMING);
            SwitchMenuPart(true);
        });
        GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
        {
            SwitchMenuPart(false);
        }, false);
        GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) => //返
        {
            // A second click within 5 seconds of the last accepted refresh only shows a tip.
            if (_isRefrashing)
            {
                GameCommon.ShowTips("点击过于频繁...");
                return;
            }
            // A refresh is allowed only while the table is in the landlord-call, doubling or
            // playing state, which UpdateState writes to curTopState.
            if (MonoSingleton<DLJingdianManager>.Instance.curTopState != DLJingdianManager.TABLE_STATE_USER_DIZHU
                && MonoSingleton<DLJingdianManager>.Instance.curTopState != DLJingdianManager.TABLE_STATE_PLAYING
                && MonoSingleton<DLJingdianManager>.Instance.curTopState != DLJingdianManager.TABLE_STATE_USER_JIABEI)
            {
                GameCommon.ShowTips("开始游戏才能刷新...");
                return;
            }
            // The flag is set before the request goes out and is cleared only by the 5-second
            // timer, so a failed or slow response does not unlock the button sooner.
            _isRefrashing = true;
            GameCommon.DelayExecute(5f, _ =>
            {
                _isRefrashing = false;
            }, null);

            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(true);//返回大厅再进入等于重连需要设置为真
            // Pending actions are cleared before the refresh request is sent, so actions queued
            // from the old table state are dropped.
            MonoSingleton<DLJingdianManager>.Instance.actionList.Clear();
            TableMsgSender.Instance.SendMsg_RefrashTable(MonoSingleton<DLJingdianManager>.Instance.tableInfo.roomId
                , MonoSingleton<DLJingdianManager>.Instance.tableInfo.tableId);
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
        GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
        // Tapping the price bubble's background starts the same buy-or-use flow as the button
        // itself.
        GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);

        GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
        {
            // Closing through the mask happens only while the expanded part is active, so a tap
            // during the closing animation does not start it again.
            if (_boxPartGo != null && _boxPartGo.activeSelf)
            {
                SwitchMenuPart(false);
            }
        });

    }

    /// <summary>
    /// 查看底牌 点击
    /// </summary>
    /// <param name="btn"></param>
    private void OnClick_BtnWitchHide(Button btn)
    {
        //有免费次数
        if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
        {
            // While free uses remain, the click only opens the in-game store and, once it has
            // opened, sends the red-point and store-view events.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(opencallback: view =>
            {
                EventCenter.Instance.SendEvent((uint)NewStoreEvent.RedPointUpdated);
                EventCenter.Instance.SendEvent((uint)EventId.ON_POP_NEW_STORE_VIEW, "item");
            });
            return;
        }

        //无免费次数
        var productInfo = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
        // When diamonds are short of the item's cost, the code asks the store for payment methods
        // for the missing amount instead of buying.
        if (UserData.Instance.diamond < productInfo.cost.count)
        {
            var productSendInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buy_type, productInfo.id, productInfo.name, productInfo.price, productInfo.pic, "", "1", "");
            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(productInfo.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay,"shop", productSendInfo);
            return;
        }

        // With enough diamonds the item is bought straight away, with its diamond cost passed as a
        // string.
        MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id,productInfo.cost.count.ToString(), productInfo.name, "1", "", SKProductType.XYNormal);
    }


    /// <summary>
    /// Every leave goes through LeaveTable, which picks between the guide path and the normal path.
    /// </summary>
    void ReturnBtnFunc() //左上角返回按钮推出房间
    {
        LeaveTable();
    }

    void DecorationBtnFunc()
    {
        Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
        Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
    }

    /// <summary>
    /// Does nothing while a game is running; otherwise it asks the manager to start a game with
    /// false.
    /// </summary>
    void CancelToStartGame()
    {
        if (MonoSingleton<DLJingdianManager>.Instance.inGame) return;
        MonoSingleton<DLJingdianManager>.Instance.StartGame(false);
    }

    /// <summary>
    /// 离开桌子
    /// </summary>
    void LeaveTable()
    {
        // While the guide window is open, leaving goes to the secondary hall and hides the two
        // newbie reward views, and no room-leave message is sent.
        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.GuideUITableJD_DL>())
        {
            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("bomb_shuangdizhu");//单局回大厅
            EventCenter.Instance.SendEvent((uint)NewbieGuideEvent.HIDE_NEWUSERHONGBAO, false);
            EventCenter.Instance.SendEvent((uint)NewbieGuideEvent.HIDE_NEWUSER2HONGBAO, false);
        }
        else
        {
            // Normal leave: this preselects the room type, opens two views, sends room-leave and
            // clears the three cached match results, so stale results are not reused later.
            HallInfo.Instance.roomList.selectModeInit = (int)RoomType.DL_TABLE;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }
    }

    /// <summary>
    /// Repeats the normal branch of LeaveTable step for step, after first marking the table manager
    /// as leaving because of bankruptcy.
    /// </summary>
    void BankruptToLobby()
    {
        MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
        HallInfo.Instance.roomList.selectModeInit = (int)RoomType.DL_TABLE;
        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
        TableMsgSender.Instance.SendMsg_RoomLeave();
        Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
        Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
    }

    /// <summary>
    /// true opens the menu and false closes it. The mask changes at once, while the swap between
    /// the menu button and the expanded part happens in tween callbacks. Animators on the items are
    /// switched off before the closing tweens run.
    /// </summary>
    void SwitchMenuPart(bool switchDo)
    {
        // Without the mask nothing is animated or toggled at all.
        if (_btn_mask == null) return;
        _btn_mask.gameObject.SetActive(switchDo);
        if (switchDo)
        {
            _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
            // Opening step one: the menu button shrinks to 0.7 and fades out over 0.1 s. When that
            // ends, the expanded part appears with its items at small start scales, ready to grow.
            DOTweenModuleUI.DOFade(_boxMenuBtn.transform.GetComponent<CanvasGroup>(), 0, 0.1f).onComplete += () =>
            {
                _boxMenuBtn.gameObject.SetActive(false);
                _boxPartGo.SetActive(true);
                _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            };

            // The background and each item fade in on staggered delays of 0.10, 0.13, 0.17, 0.20
            // and 0.23 s. Each one overshoots to 1.05, then settles at 1. For example, the
            // settings button grows from 0.13 to 0.24 s and settles by 0.28 s.
            DOTweenModuleUI.DOFade(_imgMenubg.transform.GetComponent<CanvasGroup>(), 1, 0.12f).SetDelay(0.1f);
            _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
            _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);

            DOTweenModuleUI.DOFade(_boxMenuCloseBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.1f);
            _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
            _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.21f);

            DOTweenModuleUI.DOFade(_boxSettingBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.13f);
            _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.13f);
            _boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.24f);

            DOTweenModuleUI.DOFade(_boxDecorationBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.17f);
            _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.17f);
            _boxDecorationBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.28f);
            DOTweenModuleUI.DOFade(_boxReturnBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.20f);
            _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.20f);
            _boxReturnBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.31f);

            if (_taskBtn != null)
            {
                DOTweenModuleUI.DOFade(_taskBtn.transform.GetComponent<CanvasGroup>(), 1, 0.11f).SetDelay(0.23f);
                _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
                // The item Animators are turned back on only in this callback, at about 0.39 s.
                // The callback exists only when the task button is present.
                _taskBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.35f).onComplete += () =>
                {
                    // Guards against the component's objects having been destroyed before the
                    // delayed callback runs.
                    if (_boxMenuCloseBtn == null) return;
                    _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                    _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                    _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                    _taskBtn.transform.GetComponent<Animator>().enabled = true;
                }; ;
            }
        }
        else
        {
            _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
            _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
            _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
            _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
            if (_taskBtn != null)
            {
                _taskBtn.transform.GetComponent<Animator>().enabled = false;
            }

            // The expanded part is hidden and the menu button restored only when the background
            // fade ends, at 0.03 + 0.18 = 0.21 s.
            DOTweenModuleUI.DOFade(_imgMenubg.transform.GetComponent<CanvasGroup>(), 0, 0.18f).SetDelay(0.03f).onComplete += () =>
            {
                _boxPartGo.SetActive(false);
                _boxMenuBtn.gameObject.SetActive(true);
            };
            _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);

            // Closing plays in reverse order. The task and return buttons shrink first, decoration
            // and settings follow, and the close button goes last at 0.09 s. The menu button then
            // fades back in at 0.16 s with a 1.1 overshoot.
            if (_taskBtn != null)
            {
                _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                DOTweenModuleUI.DOFade(_taskBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f);
            }

            _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
            DOTweenModuleUI.DOFade(_boxReturnBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.01f);
            _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
            DOTweenModuleUI.DOFade(_boxDecorationBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.04f);

            _boxSettingBtn.transform.DOScale(new Vector3(0.0f, 0.0f, 1), 0.07f).SetDelay(0.07f);
            DOTweenModuleUI.DOFade(_boxSettingBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.08f);

            _boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.09f);
            DOTweenModuleUI.DOFade(_boxMenuCloseBtn.transform.GetComponent<CanvasGroup>(), 0, 0.06f).SetDelay(0.10f);
            DOTweenModuleUI.DOFade(_boxMenuBtn.transform.GetComponent<CanvasGroup>(), 1, 0.06f).SetDelay(0.16f);
            _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
            _boxMenuBtn.transform.DOScale(new Vector3(1, 1f, 1f), 0.03f).SetDelay(0.22f);
        }
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes.
    /// </summary>
    void SetBtnActive(GameObject obj, bool active) {
        if (obj.activeSelf != active) {
            obj.SetActive(active);
        }
    }

    #endregion

    #region 桌子状态处理

    /// <summary>
    /// stat is written to the manager first, because the refresh button's state check reads
    /// curTopState from there. The card maker then gets the same state before this class's own
    /// parts are updated.
    /// </summary>
    public void UpdateState(int stat)
    {
        //界面元素状态处理
        MonoSingleton<DLJingdianManager>.Instance.curTopState = stat;

        cardMakerCom.UpdateState(stat);
        switch (stat)
        {
            case DLJingdianManager.TABLE_STATE_IDLE:
            case DLJingdianManager.TABLE_STATE_WAITING_START:
                UnityExtension.SetTransActive(_downCardsTypeTrans, false);
                // The layout is reset to a collapsed menu when the menu box is hidden, or when the
                // expanded part and the menu button are both on or both off. A normally open menu
                // (part on, button off) is left as it is.
                if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)//处于开始按钮显示且菜单打开状态
                {
                    _btnBoxGo.SetActive(true);
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                    SwitchMenuPart(false);
                }
                // The return button follows the visibility of the menu box.
                _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                _witchHideBtn.gameObject.SetActive(false);
                // In the idle state the card maker is hidden. While waiting to start, the buy
                // items are requested and the card maker is shown, unless the table carries
                // defenceInfo.
                if (stat == DLJingdianManager.TABLE_STATE_IDLE)
                {
                    cardMakerCom.HideCardMaker();
                }
                else
                {
                    Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                    cardMakerCom.ShowCardMaker();
                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo != null && MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                }
                // Every new round starts with the bottom cards face down, the charge icon
                // rechecked and any second type row removed.
                DownCardResetShow();
                ShowSharkChargeIcon();
                ClearDoubleLandlordCardType();
                break;
            case DLJingdianManager.TABLE_STATE_USER_DIZHU:
            case DLJingdianManager.TABLE_STATE_USER_JIABEI:
            case DLJingdianManager.TABLE_STATE_PLAYING:
                {
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)//处于开始按钮显示且菜单打开状态
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }

                    //主角需要特殊处理
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        cardMakerCom.ResetCardMaker();
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ShowCardMaker();
                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo != null && MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    // During play the quick-buy panel is hidden and the bottom-card row is made
                    // visible.
                    fakeTableBuyPanel.ShowPanel(false);
                    SwitchDownCardShow(true);
                    break;
                }
            case DLJingdianManager.TABLE_STATE_FINAL:
                // Final state: the menu box is hidden while the return button stays available, and
                // the recorder and the charge button are cleared.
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
    /// 强制显示结算界面右上角XX缺NX
    /// </summary>
    public void ForShowJiesuan()
    {
        // Hides every top control, the card maker included, so the settlement view is left
        // uncovered.
        _btnBoxGo.SetActive(false);
        _returnBtn.gameObject.SetActive(false);
        _witchHideBtn.gameObject.SetActive(false);
        if (_sharkChargeBtn != null)
        {
            SetBtnActive(_sharkChargeBtn.gameObject, false);
        }
        cardMakerCom.HideCardMaker();
    }

    #endregion

    #region 右下角处理

    /// <summary>
    /// 显示右下角牌
    /// </summary>
    /// <param name="isShow"></param>
    public void SwitchDownCardShow(bool isShow)
    {
        // Toggles the whole bottom-card group, which includes the card row, the type row and the
        // cap.
        downCardsParentTrans.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Needs at least three cards. The sorted list is extended with its own first three entries, so
    /// three cards fill six slots. For example, sorted [a,b,c] becomes [a,b,c,a,b,c] for slots 0-5.
    /// basecardList is cleared before the checks, so null, empty or unknown input (first entry -1)
    /// leaves it empty.
    /// </summary>
    public void DownCardShow(List<int> downcards, bool doRotate)
    {
        basecardList.Clear();
        if (downcards == null || downcards.Count == 0 || downcards[0] == -1)
        {
            return;
        }
        //排列扑克牌
        List<CardInfo> cardList = CardCommon.GetCardListSorted(downcards);
        cardList.Add(cardList[0]);
        cardList.Add(cardList[1]);
        cardList.Add(cardList[2]);
        for (int i = 0; i < cardList.Count; i++)
        {
            GameObject go = _downCardsTrans.GetChild(i).gameObject;
            CardInfo info = cardList[i];
            // Adds the slot's card component if it is missing, then shows the card by its server
            // number and records that number at the same index.
            go.TryAddComponent<JDCardEndComponent>().SetCardInfoByServerNum(info.ServerNum, doRotate, true);
            basecardList.Add(info.ServerNum);
        }
    }

    /// <summary>
    /// 展示底牌（title、底牌+倍数
    /// </summary>
    /// <param name="baseCardItem"></param>
    public void ShowBaseCardShow(int baseCardItem)
    {
        // The type row is hidden before the reveal view shows, and the view is reset before the
        // item is filled in.
        UnityExtension.SetTransActive(_downCardsTypeTrans, false);
        _showBaseCardView.gameObject.SetActive(true);

        _tableBaseCardShow.BackBaseCardShow();
        _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
    }

    /// <summary>
    /// 隐藏展示底牌界面
    /// </summary>
    public void HideBaseCardShow()
    {
        // Hides the reveal view and returns its contents to their second reset state.
        _showBaseCardView.gameObject.SetActive(false);
        _tableBaseCardShow.BackBaseCardShow2();

    }

    /// <summary>
    /// Only stops the reveal coroutine. The reveal view and the card row stay exactly as they were
    /// at that moment.
    /// </summary>
    public void StopAction()
    {
        if (baseCardShowCardCoroutine != null)
        {
            StopCoroutine(baseCardShowCardCoroutine);
            baseCardShowCardCoroutine = null;
        }
    }

    public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
    {
        // The returned coroutine is stored so StopAction and ChangeDownCardPos can stop it.
        baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
    }

    IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
    {
        // The arguments are cached before the first yield, so an early finish in ChangeDownCardPos
        // has them even in the reveal's first frame.
        _basecardShow = basecardShow;
        _bcdesc = bcdesc;
        _bcmulti = bcmulti;
        _showBaseCardView.gameObject.SetActive(true);
        _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
        _tableBaseCardShow.UpdateDoubleLandlordBaseCardShowCard(basecardShow);

        _tableBaseCardShow.RunAction();
        // The reveal view stays up for 3 s. After that the cards move into the row and slide in,
        // and the badge follows once the slide completes.
        yield return new WaitForSeconds(3);
        HideBaseCardShow();
        DownCardShow(basecardShow, false);
        BaseCardDown(bcdesc, bcmulti);
    }

    void BaseCardDown(string bcdesc, int bcmulti)//底牌下
    {
        // The row starts 80 units above its place and slides down to 0 over 0.5 s.
        _downCardsTrans.localPosition = new Vector2(0, 80);
        SwitchDownCardShow(true);
        _downCardsTrans.DOLocalMoveY(0, 0.5f).onComplete = delegate ()
        {
            _downCardsTrans.localPosition = new Vector2(0, 0);
            // The reveal has finished, so the coroutine reference is cleared. Multiplier info is
            // shown only when both a description and a multiplier were given.
            baseCardShowCardCoroutine = null;
            // A description given with the default multiplier of -1 skips the badge entirely.
            if (bcdesc != null && bcmulti != -1)
            {
                ShowBaseCardMultiInfo(bcdesc, bcmulti);
            }

        };
    }

    /// <summary>
    /// Every slot gets a card component if it has none, then shows its back. No slot stays face up
    /// from the last round.
    /// </summary>
    public void DownCardResetShow()//显示牌背
    {
        for (int i = 0; i < _downCardsTrans.childCount; i++)
        {
            GameObject g = _downCardsTrans.GetChild(i).gameObject;
            if (g.GetComponent<JDCardEndComponent>() == null)
            {
                var gEnd = g.AddComponent<JDCardEndComponent>();
                gEnd.ShowBack();
            }
            else
            {
                g.GetComponent<JDCardEndComponent>().ShowBack();
            }

        }
    }

    /// <summary>
    /// Works only when the landlord played. For each played card it checks slots 0-2 and greys the
    /// first slot that matches and is not grey yet. The break makes two identical played cards grey
    /// two slots, not one. In wildcard mode the comparison uses IsSameCardGo instead of plain
    /// equality.
    /// </summary>
    public void CardChangeGray(List<List<int>> outcards, bool isDizhuOutCard)
    {
        if (!isDizhuOutCard)
        {
            return;
        }
        foreach (var card in outcards)
        {
            foreach (var ser in card)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (basecardList.Count > j)
                    {
                        var fade = _downCardsTrans.GetChild(j).GetComponent<JDCardEndComponent>().IsGrayShow();
                        var isSame = ser == basecardList[j] && !fade;
                        if (MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
                        {
                            isSame = GameCommon.IsSameCardGo(ser, basecardList[j]) && !fade;
                        }

                        if (isSame == true)
                        {
                            _downCardsTrans.GetChild(j).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更新地主位置牌变灰
    /// </summary>
    /// <param name="outcards"></param>
    /// <param name="outCardOpID"></param>
    public void CardChangeGray(List<List<int>> outcards, int outCardOpID)
    {
        // outCardOpID selects which landlord's bottom cards to check. 0 is ignored, 1 checks slots
        // 0-2, and any other value checks slots 3-5. For example, 2 scans j = 3, 4, 5.
        if (outCardOpID == 0)
        {
            return;
        }
        int start, end;
        if (outCardOpID == 1)
        {
            start = 0;
            end = 3;
        }
        else
        {
            start = 3;
            end = 6;
        }
        foreach (var card in outcards)
        {
            foreach (var ser in card)
            {
                for (int j = start; j < end; j++)
                {
                    // Skips slots past the end of basecardList, so a shorter list never indexes
                    // out of range.
                    if (basecardList.Count > j)
                    {
                        var fade = _downCardsTrans.GetChild(j).GetComponent<JDCardEndComponent>().IsGrayShow();
                        var isSame = ser == basecardList[j] && !fade;
                        if (MonoSingleton<DLJingdianManager>.Instance.isGoLaiziPlayMode)
                        {
                            isSame = GameCommon.IsSameCardGo(ser, basecardList[j]) && !fade;
                        }

                        if (isSame == true)
                        {
                            _downCardsTrans.GetChild(j).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When a reveal is still running, it is finished at once: the coroutine and the slide tween
    /// are stopped, the view is hidden, and the row and badge are filled from the cached values.
    /// The row is then reset to 0 and reparented under the card maker or the top centre.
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
            ShowBaseCardMultiInfo(_bcdesc, _bcmulti);
        }

        _downCardsTrans.localPosition = new Vector2(0, 0);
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
            // Away from the card maker, double-landlord mode shifts the group 60 units left to
            // make room for the second set of slots.
            if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
            {
                downCardsParentTrans.localPosition = new Vector3(-60, 0, 0);
            }
            else
            {
                downCardsParentTrans.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// A multiplier of 1 or lower loads the empty image and leaves the row's visibility alone. That
    /// check runs before the dictionary lookup, so a null description cached with multiplier -1
    /// never reaches TryGetValue.
    /// </summary>
    public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
    {
        if (bcMulti <= 1)
        {
            BaseCardsDescMultiLoad(EMPTY_PATH);
            return;
        }
        string multiDetail;
        // A known description loads the multiplier picture (when it is 2-4) and the detail
        // picture, then plays the badge after a 1.5 s wait. An unknown description hides the type
        // row.
        if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out multiDetail))
        {
            if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
            {
                BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
            }
            BaseCardsDescMultiDetailLoad(multiDetail);

            StartCoroutine(CoPlayAni_BaseCardMulti());
            return;
        }
        UnityExtension.SetTransActive(_downCardsTypeTrans, false);
    }

    IEnumerator CoPlayAni_BaseCardMulti()
    {
        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
        PlayAni_BaseCardMulti();
    }

    void BaseCardsDescMultiLoad(string loadPath)
    {
        GameCommon.LoadImage(_imgBaseCardDesc, loadPath);
    }

    void BaseCardsDescMultiDetailLoad(string loadPath)
    {
        GameCommon.LoadImage(_imgBaseCardDetail, loadPath);
    }

    /// <summary>
    /// Running tweens are killed first, so a repeated call restarts cleanly. The badge fades in,
    /// moves to y 26 and shrinks from 2x to 1x in 0.1 s. OnKill also fires when a tween completes
    /// and is auto-killed, so the detail fade and its delayed fade-out chain from that point.
    /// </summary>
    void PlayAni_BaseCardMulti()
    {
        if (null == _imgBaseCardDesc)
        {
            return;
        }

        _imgBaseCardDesc.DOKill();
        _imgBaseCardDesc.transform.DOKill();

        UnityExtension.SetTransActive(_downCardsTypeTrans, true);
        _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0);
        _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;

        DOTweenModuleUI.DOFade(_imgBaseCardDesc, 1, 0.1f);
        _imgBaseCardDesc.transform.DOLocalMoveY(26, 0.1f);
        _imgBaseCardDesc.transform.DOScale(Vector3.one, 0.1f).OnKill(delegate ()
        {
            DOTweenModuleUI.DOFade(_imgBaseCardDetail, 1, 0.2f).OnKill(delegate ()
            {
                StartCoroutine(CoBaseCardDetailFade());
            });
        });

        if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
        {
            // In double-landlord mode the type row is cloned under the card group at y -92, and
            // the same animation runs on the clone's images.
            _downCardsTypeTrans2 = Instantiate(_downCardsTypeTrans, downCardsParentTrans);
            _downCardsTypeTrans2.name = "Type2";
            _downCardsTypeTrans2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -92);
            _imgBaseCardDesc2 = _downCardsTypeTrans2.Find("ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail2 = _downCardsTypeTrans2.Find("ImgDetail").GetComponent<Image>();

            _imgBaseCardDesc2.DOKill();
            _imgBaseCardDesc2.transform.DOKill();
            _imgBaseCardDesc2.color = new Color(_imgBaseCardDesc2.color.r, _imgBaseCardDesc2.color.g, _imgBaseCardDesc2.color.b, 0);
            _imgBaseCardDesc2.transform.localScale = BASE_CARD_DESC_SCALE;

            DOTweenModuleUI.DOFade(_imgBaseCardDesc2, 1, 0.1f);
            _imgBaseCardDesc2.transform.DOLocalMoveY(26, 0.1f);
            _imgBaseCardDesc2.transform.DOScale(Vector3.one, 0.1f).OnKill(delegate ()
            {
                DOTweenModuleUI.DOFade(_imgBaseCardDetail2, 1, 0.2f).OnKill(delegate ()
                {
                    StartCoroutine(CoBaseCardDetailFade2());
                });
            });
            
        }
    }

    /// <summary>
    /// Keeps the detail picture visible for 2 s, then fades it out over 0.2 s.
    /// </summary>
    IEnumerator CoBaseCardDetailFade()
    {
        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
        _imgBaseCardDetail.DOKill();
        DOTweenModuleUI.DOFade(_imgBaseCardDetail, 0, 0.2f);
    }
    IEnumerator CoBaseCardDetailFade2()
    {
        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
        _imgBaseCardDetail2.DOKill();
        DOTweenModuleUI.DOFade(_imgBaseCardDetail2, 0, 0.2f);
    }

    #endregion

    /// <summary>
    /// 更新看底牌按钮的价格提示或剩余局数
    /// </summary>
    public void UpdateWatchHideTips()
    {
        // -1 means the buy-item info has not arrived yet. The code requests it and leaves both
        // hints unchanged.
        int kdpCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
        if (kdpCount == -1)
        {
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
            return;
        }
        var tableInfo = MonoSingleton<DLJingdianManager>.Instance.tableInfo;
        if (tableInfo == null)
        {
            return;
        }
        // With no free uses, the diamond price is shown in the bubble. The bubble is resized to
        // the text's preferred width plus 50, and the red point is hidden.
        if (kdpCount <= 0)
        {
            int price = tableInfo.baseCardItemDiamondPrice;
            Text txtTips = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
            txtTips.text = price.ToString();
            RectTransform bgRect = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
            bgRect.sizeDelta = new Vector2(txtTips.preferredWidth + 50, bgRect.sizeDelta.y);
            _btnWatchHideTips.gameObject.SetActive(true);
            _witchHideRed.gameObject.SetActive(false);
            return;
        }
        Text txtRedPoint = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
        _witchHideRed.gameObject.SetActive(true);
        _btnWatchHideTips.gameObject.SetActive(false);
        // Counts above 999 are shown as 999, with the unit suffix drawn smaller through rich text.
        // For example, 1500 displays as 999 with a size-18 unit.
        if (kdpCount > 999)
        {
            kdpCount = 999;
            txtRedPoint.supportRichText = true;
            txtRedPoint.text = string.Format("{0}<size=18>局</size>", kdpCount);
            return;
        }
        txtRedPoint.text = kdpCount + "局";
    }

    /// <summary>
    /// Waits 20 s, then hides the price bubble if it is still showing.
    /// </summary>
    IEnumerator HideWatchHideTips()
    {
        yield return new WaitForSeconds(20);
        if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
        {
            _btnWatchHideTips.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After any delivery, the buy items are requested again. Scoreboard data is also requested,
    /// but only while the scoreboard button is visible.
    /// </summary>
    protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
    {
        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        if (_topScoreboard.GetScoreboardBtnShow())
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>("dizhu", "getScoreboardTablePluginInfo");
            (package.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
            QMsgService.Instance.SendMsg(package);
        }
    }

    /// <summary>
    /// Always switches both red points off; no case turns them on.
    /// </summary>
    public void Updateredpoint()
    {
        _boxMenu_redpoint.SetActive(false);
        _boxDecoration_redpoint.SetActive(false);
    }

    /// <summary>
    /// The first call that wants the icon starts an async load of the button prefab, with a
    /// different prefab for one channel, and sets the flag at once. The flag is never cleared in
    /// this code, so the load is requested at most once per component. Later calls only toggle the
    /// existing button.
    /// </summary>
    void ShowSharkChargeIcon()
    {
        bool isShowIcon = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
        QDebug.Log("[dyd charge] show icon " + isShowIcon);
        if (isShowIcon && _sharkChargeBtn == null && !_isCallSharkBtnInit)
        {
            string prefabPath = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
            if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
            {
                prefabPath = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
            }
            Transform sharkParent = transform.Find("TopRight");
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabPath, typeof(GameObject), obj =>
            {
                if (obj == null)
                {
                    return;
                }
                Button prefabBtn = ((GameObject)obj).GetComponent<Button>();
                if (prefabBtn == null || sharkParent == null)
                {
                    return;
                }
                // The clone becomes TopRight's first child, and its click listeners are replaced
                // with this class's handler. Of desc and desc2, the privilege flag decides which
                // one is shown.
                _sharkChargeBtn = Instantiate(prefabBtn, sharkParent);
                _sharkChargeBtn.transform.SetAsFirstSibling();
                _sharkChargeBtn.onClick.RemoveAllListeners();
                _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
            }, true, false);
            _isCallSharkBtnInit = true;
            return;
        }
        if (_sharkChargeBtn != null)
        {
            _sharkChargeBtn.gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
        }
    }

    void OpenMianshu()
    {
        // A privilege level of 0 or above opens the VIP view. A lower level opens the normal view
        // and records an analytics event.
        if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
        }
        else
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinPopMianShu");
        }
        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
    }

    void UpdateMianshuIcon()
    {
        var mianshuInfo = Singleton<MianshuMgr>.Instance.mianshuInfo;
        // The button is shown only when showIcon is 1 and the show timestamp is still ahead. For
        // example, timestamp 1000 at time 1005 gives -5, which hides it.
        if (mianshuInfo != null && mianshuInfo.showIcon == 1)
        {
            if (_MianshuBtn)
            {
                _MianshuBtn.gameObject.SetActive(true);
            }
            if (mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0 && _MianshuBtn)
            {
                _MianshuBtn.gameObject.SetActive(false);
            }
        }
        else if (_MianshuBtn)
        {
            _MianshuBtn.gameObject.SetActive(false);
        }
    }

    void SharkChargeBtnFunc()
    {
        MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
    }

    void Update()
    {
        // The countdown runs only while the timed button is visible, so a hidden button costs
        // nothing per frame.
        if (!_MianshuBtn || !_MianshuBtn.gameObject.activeSelf)
        {
            return;
        }
        int leftTime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
        _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(leftTime, true);
        // When the time runs out the button is hidden and the counter restarts, so the next
        // appearance starts with a full 300-frame cycle.
        if (leftTime <= 0)
        {
            _MianshuBtn.gameObject.SetActive(false);
            counter = 0;
        }
        counter++;
        // 每300帧在倒计时和描述之间切换
        if (counter % 300 == 0 && _MianshuTimeGo)
        {
            // Every 300th frame, the description and the timer swap, and exactly one of the two
            // stays active.
            bool showTime = !_MianshuTimeGo.activeSelf;
            _MianshuDesc.gameObject.SetActive(!showTime);
            _MianshuTimeGo.SetActive(showTime);
        }
    }

    public void SetDownCardCountAndPos()
    {
        // Slots from index 3 onward and the cap appear only in double-landlord mode. The reveal
        // animation is reset, and the reveal item is placed at (200, -155).
        bool isDoubleDizhu = MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1;
        for (int i = 3; i < _downCardsTrans.childCount; i++)
        {
            GameObjectEx.SetActiveEx(_downCardsTrans.GetChild(i).gameObject, isDoubleDizhu);
        }
        GameObjectEx.SetActiveEx(_downCardsCapTrans.gameObject, isDoubleDizhu);
        GameObjectEx.SetActiveEx(_tableBaseCardShow._kdpAniTrans.gameObject, true);
        _tableBaseCardShow._animation.Play("animReset");
        _tableBaseCardShow.item.GetComponent<RectTransform>().anchoredPosition = new Vector2(200, -155);

        RectTransform cardsRect = cardMakerCom.cardsTrans.GetComponent<RectTransform>();
        RectTransform cardsBgRect = cardMakerCom.cardsBg.GetComponent<RectTransform>();
        if (isDoubleDizhu)
        {
            // In double-landlord mode the group sits at zero when the cards are under the
            // recorder, and 60 units left otherwise. The type row moves to x 160 and the recorder
            // background widens to 830 for the extra slots.
            if (cardMakerCom.cardsTrans.parent == cardMakerCom._cardRecorder.transform)
            {
                downCardsParentTrans.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            else
            {
                downCardsParentTrans.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, 0);
            }
            _downCardsTypeTrans.GetComponent<RectTransform>().anchoredPosition = new Vector2(160, -92);
            cardsRect.anchoredPosition = new Vector2(360, 40);
            cardsBgRect.anchoredPosition = new Vector2(170, -2);
            cardsBgRect.sizeDelta = new Vector2(830, 81);
            return;
        }
        // Single-landlord layout: cards at (323, 40) and a background 632 wide. This matches the
        // three visible slots.
        downCardsParentTrans.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _downCardsTypeTrans.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -92);
        cardsRect.anchoredPosition = new Vector2(323, 40);
        cardsBgRect.anchoredPosition = new Vector2(68, -2);
        cardsBgRect.sizeDelta = new Vector2(632, 81);
    }

    /// <summary>
    /// Destroys only the clone this class last created and drops the reference, so a later
    /// double-landlord badge builds a fresh one.
    /// </summary>
    public void ClearDoubleLandlordCardType()
    {
        if (_downCardsTypeTrans2 != null)
        {
            Destroy(_downCardsTypeTrans2.gameObject);
            _downCardsTypeTrans2 = null;
        }
    }

}
}
