/*
 * Drives the top strip of a four-player card table: the top-right fold-out menu, the return and
 * watch-hide buttons, the row of down cards, and two timed promotional buttons. Awake finds every
 * child control by path, adds runtime components such as the buy-card panel and card maker, and
 * wires the buttons. Event and message listeners live only while the component is enabled. Callers
 * steer it through UpdateState with a numeric table state, and through DownCardShow,
 * DownCardResetShow and CardChangeGray for the down cards. Update runs a per-frame countdown on
 * one of the buttons.
 */
using DDZ;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using System;
using UnityEngine.Events;

namespace DDZ
{
public class Normal4TopComment : BaseTableTopComment
{
    /// <summary>
    /// Container of the top-right menu. Whether it is active also decides whether _returnBtn is
    /// shown in UpdateState.
    /// </summary>
    private GameObject _btnBoxGo;
    /// <summary>
    /// Expanded menu panel. It should be active exactly when _boxMenuBtn is inactive, and
    /// UpdateState treats equal states of the two as a broken layout to reset.
    /// </summary>
    private GameObject _boxPartGo;
    private Button _boxMenuBtn;
    private GameObject _boxMenu_redpoint;
    private Button _boxMenuCloseBtn;
    private Button _boxReturnBtn;
    private Button _boxSettingBtn;
    private Button _taskBtn;
    private Button _boxDecorationBtn;
    private GameObject _boxDecoration_redpoint;
    private Image _imgMenubg;
    private Button _returnBtn;
    private Button _witchHideBtn;
    private Transform _witchHideRed;
    private Transform _btnWatchHideTips;
    private Transform _topCenter;

    /// <summary>
    /// Public, but Awake overwrites it with the "DownCards" child, so any value set in the
    /// inspector is replaced.
    /// </summary>
    public Transform downCardsParentTrans;
    /// <summary>
    /// Its children are card slots filled by index: the i-th sorted down card goes to child i, so
    /// there must be at least as many children as cards passed to DownCardShow.
    /// </summary>
    private Transform _downCardsTrans;
    private Transform _downCardsTypeTrans;

    private Image _imgBaseCardDesc;
    private Image _imgBaseCardDetail;
    private Transform _showBaseCardView; 
    private UIBaseCardShow _tableBaseCardShow;
    private Button _btn_mask;

    private Button _MianshuBtn;
    private Text _MianshuDesc;
    private GameObject _MianshuTimeGo;
    private Text _MianshuTimeTxt;

    /// <summary>
    /// base card
    /// </summary>
    private List<int> basecardList = new List<int>();
    /// <summary>
    /// Shared folder prefix for the multiplier and card-type images in the two dictionaries below.
    /// </summary>
    private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
    /// <summary>
    /// Maps a multiplier value to its image path; a value with no key here has no image.
    /// </summary>
    private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>()
    {
        {2, IMG_PATH + "2bei.png"},
        {3, IMG_PATH + "3bei.png"},
        {4, IMG_PATH + "4bei.png"},
    };
    /// <summary>
    /// Maps a card-type description string to its image path; lookups must match these keys
    /// exactly.
    /// </summary>
    private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>()
    {
        {"豹子", IMG_PATH + "baozi.png"},
        {"顺子", IMG_PATH + "shunzi.png"},
        {"大王", IMG_PATH + "dawang.png"},
        {"小王", IMG_PATH + "xiaowang.png"},
        {"双王", IMG_PATH + "shuangwang.png"},
        {"同花", IMG_PATH + "tonghua.png"},
        {"同花顺", IMG_PATH + "tonghuashun.png"},
    };

    public UICardMakerCom cardMakerCom;
    private UITableBuyCardPanel _tableBuyItemPanel;
    public UIFakeTableBuyPanel fakeTableBuyPanel;

    Coroutine baseCardShowCardCoroutine = null;
    private List<int> _basecardShow = new List<int>();
    private string _bcdesc;
    private int _bcmulti;
    private Vector3 BASE_CARD_DESC_SCALE = new Vector3(2f, 2f, 2f);

    private Button _sharkChargeBtn;
    /// <summary>
    /// Set as soon as the async prefab load is requested. _sharkChargeBtn stays null until the load
    /// callback runs, so without this flag a second UpdateState call could start a second load.
    /// </summary>
    private bool _isCallSharkBtnInit;

    private void Awake()
    {
        // Runs the base class setup before the lookups below.
        base.Awake();

        // Every Find path below must exist in the prefab, otherwise the chained GetComponent or
        // gameObject call throws. The task button is the only lookup written to tolerate a missing
        // child.
        var topRightTrans = transform.Find("TopRight");
        _btnBoxGo = topRightTrans.Find("BtnBox").gameObject;
        _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
        _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
        _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
        _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
        _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnReturn").GetComponent<Button>();
        _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
        // The null-conditional lets the task button be absent; every later use of _taskBtn checks
        // for null.
        _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
        _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
        _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
        _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();

        _MianshuBtn = topRightTrans.transform.Find ("btn_mianshu").GetComponent<Button>();
        _MianshuBtn.onClick.AddListener(OpenMianshu);
        _MianshuDesc = topRightTrans.Find ("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
        _MianshuTimeGo = _MianshuBtn.transform.Find ("btn_MianshuCommon/time").gameObject;
        _MianshuTimeTxt = topRightTrans.transform.Find ("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text> ();

        _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
        _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
        _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
        _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

        var layoutGroupTrans = topLeft.Find("LayoutGroup");
        // The panel and card maker are added at runtime rather than placed in the prefab; the card
        // maker receives the panel reference right after, before any UpdateState call reaches it.
        _tableBuyItemPanel = layoutGroupTrans.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
        _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

        cardMakerCom = layoutGroupTrans.gameObject.AddComponent<UICardMakerCom>();
        cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

        fakeTableBuyPanel = transform.Find ("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel> ();
        fakeTableBuyPanel.InitUI();

        _topCenter = transform.Find("TopCenter");
        downCardsParentTrans = transform.Find("DownCards");
        _downCardsTrans = transform.Find("DownCards/Cards");
        _downCardsTypeTrans = downCardsParentTrans.Find("Type");

        _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
        _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();

        _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
        // The mask starts hidden and is shown only while the menu is open (see SwitchMenuPart).
        _btn_mask.gameObject.SetActive(false);

        // Buttons are wired only after all lookups above, and the red dots and Mianshu icon get
        // their first state immediately instead of waiting for an event.
        RegisterBtnsEventFunc();
        Updateredpoint();
        UpdateMianshuIcon ();


        // The task entry appears only outside fans-match mode, and the menu background is enlarged
        // to 90x400 to fit it.
        if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && _taskBtn != null)
        {
            GameObjectEx.SetActiveEx(_taskBtn.gameObject, true);
            _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 400f);
        }
    }


    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable means a hidden top bar ignores these
        // events. Each Register is paired with an Unregister using the same delegate.
        OnAddListener();
    }


    void OnDisable()
    {
        OnRemoveListener();
    }


    private void OnAddListener()
    {
        EventCenter.Instance.Register(EventEnum.E_UpdateWatchHideTipsNumber, UpdateWatchHideTips);
        EventCenter.Instance.Register(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
        // Both product-delivery message names go to one handler, which re-requests the table
        // buy-item info.
        QMsgService.Instance.RegisterMsg("prod_delivery", this.ProdDeliveryMsgRspHandler);
        QMsgService.Instance.RegisterMsg("prod_delivery5", this.ProdDeliveryMsgRspHandler);
        EventCenter.Instance.Register(EventEnum.E_UpdateMianshuIcon, UpdateMianshuIcon);
    }


    private void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(EventEnum.E_UpdateWatchHideTipsNumber, UpdateWatchHideTips);
        EventCenter.Instance.Unregister(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
        QMsgService.Instance.UnregisterMsg("prod_delivery", this.ProdDeliveryMsgRspHandler);
        QMsgService.Instance.UnregisterMsg("prod_delivery5", this.ProdDeliveryMsgRspHandler);
        EventCenter.Instance.Unregister(EventEnum.E_UpdateMianshuIcon, UpdateMianshuIcon);
    }


    private void RegisterBtnsEventFunc()
    {
        // Most menu entries also call SwitchMenuPart(false), so choosing an item collapses the
        // menu.
        GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) =>
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
            SwitchMenuPart(false);
        });

        if (_taskBtn != null)
        {
            GameCommon.RegisterButtonClickEvent(_taskBtn, (btn) =>
            {
                // Unlike the other entries, the task entry leaves the menu open.
                MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
            });
        }

        GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (btn) =>
        {
            SwitchMenuPart(true);
        });

        GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
        {
            SwitchMenuPart(false);
        }, true, false);

        GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) =>
        {
            ReturnBtnFunc();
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

        GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
        // The tip bubble's background behaves exactly like the watch-hide button itself.
        GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);
        // Tapping the mask outside the menu collapses it, but only when the panel is actually
        // open.
        GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
        {
            if (_boxPartGo.activeSelf)
            {
                SwitchMenuPart(false);
            }
        });
    }

    /// <summary>
    /// If table KDP count is above zero, this opens the in-game store and, once the window exists,
    /// switches it to the "item" tab. Otherwise it buys the showBaseCard product. If the diamond
    /// balance is below its cost, it first asks the store for a payment method (for example 50
    /// diamonds against a cost of 80). Otherwise it buys one unit directly.
    /// </summary>
    private void OnClick_BtnWitchHide(Button btn)
    {
        if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
            {
                EventCenter.Instance.SendEvent(EventEnum.EnterStoreViewList);
                EventCenter.Instance.SendEvent(EventEnum.E_StoreSwitchTabPage, "item");
            });
        }
        else
        {
            var info = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
            if (UserData.Instance.diamond < info.cost.count)
            {
                var exchangeProductInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(info.buy_type, info.id, info.name, info.price, info.pic);
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(info.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchangeProductInfo);
            }
            else
            {
                MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.cost.count.ToString(),  info.name, "1", "");
            }
        }
    }


    private void ReturnBtnFunc()
    {
        LeaveTable();
    }

    /// <summary>
    /// withAction is set before the list request, so the manager already holds it when it handles
    /// the table-decoration list.
    /// </summary>
    private void DecorationBtnFunc()
    {
        Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
        Singleton<DecorationMgr>.Instance.GetDecorationListByType((int)eDecorationType.DecorationTypeTable);
    }

    /// <summary>
    /// Starts a game only when Normal4Manager is not already in one, so repeated calls cannot
    /// restart a running game.
    /// </summary>
    private void CancelToStartGame()
    {
        if (MonoSingleton<Normal4Manager>.Instance.inGame)
            return;

        MonoSingleton<Normal4Manager>.Instance.StartGame();
    }

    void LeaveTable()
    {
        // Opens the two windows and clears isTableToTable before the room-leave message is sent.
        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
        TableMsgSender.Instance.SendMsg_RoomLeave();
    }

    /// <summary>
    /// When opening, this shows the mask and shrinks and fades the menu button over 0.1s. Each item
    /// then fades in and overshoots to 1.05 before settling at 1, staggered by delay. For example,
    /// the setting button fades and grows from 0.13s to 0.24s, then settles by 0.28s. Closing plays
    /// the reverse with shorter steps.
    /// </summary>
    private void SwitchMenuPart(bool switchDo)
    {
        _btn_mask.gameObject.SetActive(switchDo);

        if (switchDo)
        {
            _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
            // The panel becomes active only in this fade's callback. The item tweens below start
            // at 0.1s or later, which lines them up with the end of this 0.1s fade.
            _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete = () =>
            {
                _boxMenuBtn.gameObject.SetActive(false);
                _boxPartGo.SetActive(true);
                // Items are reset to a small scale here so the grow tweens below start from small
                // each time the menu opens.
                _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            };

            _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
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

            _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.2f);
            _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.2f);
            _boxReturnBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.31f);

            if (_taskBtn != null)
            {
                _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.23f);
                _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
                // Animators on close, setting, decoration and task buttons are enabled only when
                // the last task-button tween finishes, and only if a task button exists.
                _taskBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.35f).onComplete = () =>
                {
                    // The callback can fire after the objects are gone; Unity's null check on the
                    // destroyed button stops it from touching them.
                    if (_boxMenuCloseBtn == null)
                        return;

                    _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                    _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                    _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                    _taskBtn.transform.GetComponent<Animator>().enabled = true;
                };
            }
        }
        else
        {
            // All item animators are turned off before the reverse tweens run.
            _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
            _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
            _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
            _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
            if (_taskBtn != null)
            {
                _taskBtn.transform.GetComponent<Animator>().enabled = false;
            }
            
            // The panel is hidden and the menu button reactivated only when the background fade
            // ends, about 0.21s in (0.03s delay plus 0.18s). The menu button's own fade-in starts
            // at 0.16s.
            _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.18f).SetDelay(0.03f).onComplete = () =>
            {
                _boxPartGo.SetActive(false);
                _boxMenuBtn.gameObject.SetActive(true);
            };
            _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);

            if (_taskBtn != null)
            {
                _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f);
            }
            _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
            _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.01f);
            _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
            _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.04f);
            // Setting and close shrink all the way to 0, while the other items stop at 0.2 or
            // 0.25, the sizes the open animation starts from.
            _boxSettingBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.07f);
            _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.08f);
            _boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.09f);
            _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.1f);
            _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
            _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
            _boxMenuBtn.transform.DOScale(new Vector3(1, 1, 1), 0.03f).SetDelay(0.22f);
        }
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes.
    /// </summary>
    void SetBtnActive(GameObject obj, bool active)
    {
        if (obj.activeSelf != active)
            obj.SetActive(active);
    }

    /// <summary>
    /// Records stat on Normal4Manager and forwards it to the card maker before switching. States 10
    /// and 99, 15/18/20, and 199 change the UI. Any other value is only recorded and forwarded.
    /// </summary>
    public void UpdateState(int stat)
    {
        MonoSingleton<Normal4Manager>.Instance.curTopState = stat;  // 记录button状态
        cardMakerCom.UpdateState(stat);  // 刷新购牌器状态
        switch (stat)
        {
            case 10:
            case 99:
                // Resets to a collapsed menu when the box is hidden, or when panel and menu button
                // are both active or both inactive. A menu the user left open stays open.
                if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                {
                    _btnBoxGo.SetActive(true);
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                    SwitchMenuPart(false);
                }
                // The return button mirrors the box, so both appear or hide together.
                _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                _witchHideBtn.gameObject.SetActive(false);
                // State 10 hides the card maker. State 99 first requests the buy-item info and
                // then shows it.
                if (stat == 10)
                {
                    cardMakerCom.HideCardMaker();
                }
                else
                {
                    Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo();
                    cardMakerCom.ShowCardMaker();
                }

                DownCardResetShow();
                ShowSharkChargeIcon();
                break;
            case 15:
            case 18:
            case 20:
                if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                {
                    // The box stays hidden while the card recorder is shown.
                    _btnBoxGo.SetActive(!cardMakerCom.GetCardRecorderShow());
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                    SwitchMenuPart(false);
                }
                _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                _witchHideBtn.gameObject.SetActive(false);

                //游戏中开启购牌器、隐藏明牌功能
                cardMakerCom.ShowCardMaker();
                DownCardResetShow();
                fakeTableBuyPanel.ShowPanel(false);
                SwitchDownCardShow(true);
                ShowSharkChargeIcon();
                break;
            case 199:  //回放  
                // The box is hidden but the return button stays, and the watch-hide tips are
                // refreshed even though the watch-hide button itself is hidden.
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
    /// Hides every top control, including the shark-charge button once it has been created.
    /// </summary>
    public void ForShowJiesuan()
    {
        _btnBoxGo.SetActive(false);
        _returnBtn.gameObject.SetActive(false);
        _witchHideBtn.gameObject.SetActive(false);
        cardMakerCom.HideCardMaker();
        if (_sharkChargeBtn != null)
        {
            SetBtnActive(_sharkChargeBtn.gameObject, false);
        }
    }

    public void SwitchDownCardShow(bool isShow)
    {
        downCardsParentTrans.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Clears basecardList first, so a first value of -1 leaves it empty and the slots untouched.
    /// Otherwise the cards are sorted by CardCommon and written to slot i in sorted order, adding
    /// JDCardEndComponent on first use. Their server numbers are stored in the same order, so
    /// basecardList[i] always describes child i, which CardChangeGray relies on.
    /// </summary>
    public void DownCardShow(List<int> downcards, bool doRotate)
    {
        basecardList.Clear();
        if (downcards[0] == -1)
            return;
        List<CardInfo> downcardInfos = CardCommon.GetCardListSorted(downcards);
        for (int i = 0; i < downcardInfos.Count; i++)
        {
            var cradEndObj = _downCardsTrans.GetChild(i).gameObject;
            var cardInfo = downcardInfos[i];
            if (cradEndObj.GetComponent<JDCardEndComponent>() == null)
            {
                cradEndObj.AddComponent<JDCardEndComponent>().SetCardInfoByServerNum(cardInfo.ServerNum, doRotate);
            }
            else
            {
                cradEndObj.GetComponent<JDCardEndComponent>().SetCardInfoByServerNum(cardInfo.ServerNum, doRotate);
            }
            
            basecardList.Add(cardInfo.ServerNum);
        }
    }

    public void ShowBaseCardShow(int baseCardItem)
    {
    }

    public void HideBaseCardShow()
    {
    }

    public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
    {
    }

    /// <summary>
    /// 余牌卡牌添加
    /// </summary>
    /// <param name="baseCardShow"></param>
    /// <param name="bcdesc"></param>
    /// <param name="bcmulti"></param>
    /// <returns></returns>
    private IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
    {
        // Caches the arguments, shows the base-card view and starts its action. After 3 seconds it
        // hides the view, lays the same cards into the slots without rotation, and hands the
        // description and multiplier to BaseCardDown.
        _basecardShow = basecardShow;
        _bcdesc = bcdesc;
        _bcmulti = bcmulti;

        _showBaseCardView.gameObject.SetActive(true);
        _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
        _tableBaseCardShow.RunAction();
        
        yield return new WaitForSeconds(3f);

        HideBaseCardShow();
        DownCardShow(basecardShow, false);
        BaseCardDown(bcdesc, bcmulti);
    }


    private void BaseCardDown(string bcdesc, int bcmulti)
    {
    }


    /// <summary>
    /// Turns every slot face-down, adding JDCardEndComponent where a slot does not have one yet.
    /// </summary>
    public void DownCardResetShow()
    {
        for (int i = 0; i < _downCardsTrans.childCount; i++)
        {
            var cradEndObj = _downCardsTrans.GetChild(i).gameObject;
            if (cradEndObj.GetComponent<JDCardEndComponent>() == null)
            {
                cradEndObj.AddComponent<JDCardEndComponent>().ShowBack();
            }
            else
            {
                cradEndObj.GetComponent<JDCardEndComponent>().ShowBack();
            }
        }
    }

    /// <summary>
    /// For each played card, grays the first slot whose stored number matches and is not gray yet.
    /// The break limits each occurrence to one slot. With basecardList [5, 5, 12], a played 5 grays
    /// slot 0 and a later 5 grays slot 1. At most 8 slots are checked, and the Count check keeps
    /// the index inside the recorded cards.
    /// </summary>
    public void CardChangeGray(List<List<int>> outcards)
    {
        foreach (var subOutCards in outcards)
        {
            foreach (var item in subOutCards)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (basecardList.Count > i)
                    {
                        if (item == basecardList[i] && !_downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow())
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
    /// Same matching as the nested overload, for a single flat list of played cards.
    /// </summary>
    public void CardChangeGray(List<int> outcards)
    {
        foreach (var item in outcards)
        {
            for (int i = 0; i < 8; i++)
            {
                if (basecardList.Count > i)
                {
                    if (item == basecardList[i] && !_downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow())
                    {
                        _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 是否显示返回按钮
    /// </summary>
    public void ChangeBaseHideCardShow(bool isCardMakerShow)
    {
        // The box is hidden while the card maker is shown and shown again when it is hidden.
        _btnBoxGo.SetActive(!isCardMakerShow);
    }


    public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
    {
    }

    /// <summary>
    /// 余牌多倍动画播放（协程）
    /// </summary>
    /// <returns></returns>
    private IEnumerator CoPlayAni_BaseCardMulti()
    {
        // Waits 1.5 seconds through the shared WaitForTimeMgr cache before starting the multiplier
        // animation.
        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);

        PlayAni_BaseCardMulti();
    }

    private void BaseCardsDescMultiLoad(string loadPath)
    {
    }

    private void BaseCardsDescMultiDetailLoad(string loadPath)
    {
    }

    private void PlayAni_BaseCardMulti()
    {
    }

    /// <summary>
    /// After 2 seconds, kills any running tweens on the detail image, so an earlier fade cannot
    /// fight this one, and fades it out over 0.2s.
    /// </summary>
    private IEnumerator CoBaseCardDetailFade()
    {
        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);

        _imgBaseCardDetail.DOKill();
        _imgBaseCardDetail.DOFade(0, 0.2f);
    }


    /// <summary>
    /// A count of -1 means the buy info is not loaded yet, so it is requested and the method
    /// returns. At zero or below, a price bubble shows the table's diamond price. Above zero, a red
    /// dot shows the count.
    /// </summary>
    public void UpdateWatchHideTips()
    {
        int watchHideCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
        if (watchHideCount == -1)
        {
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo();
            return;
        }

        var tableInfo = MonoSingleton<Normal4Manager>.Instance.tableInfo;
        if (tableInfo == null)
            return;

        if (watchHideCount <= 0)
        {
            var needCount = tableInfo.baseCardItemDiamondPrice;
            var bgText = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
            bgText.text = needCount.ToString();
            var rectTran = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
            // The bubble grows with its text: a label 40 px wide gives a background 90 px wide,
            // with the height unchanged.
            rectTran.sizeDelta = new Vector2(bgText.preferredWidth + 50, rectTran.sizeDelta.y);
            _btnWatchHideTips.gameObject.SetActive(true);
            _witchHideRed.gameObject.SetActive(false);
        }
        else
        {
            var showText = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
            _witchHideRed.gameObject.SetActive(true);
            _btnWatchHideTips.gameObject.SetActive(false);
            // Counts above 999 are shown as 999 with a smaller-size suffix via rich text; 1500
            // displays as 999.
            if (watchHideCount > 999)
            {
                watchHideCount = 999;
                showText.supportRichText = true;
                showText.text = $"{watchHideCount}<size=18>局</size>";
            }
            else
            {
                showText.text = watchHideCount + "局";
            }
        }
    }

    /// <summary>
    /// Hides the tips bubble after 20 seconds if it still exists and is showing.
    /// </summary>
    IEnumerator HideWatchHideTips()
    {
        yield return new WaitForSeconds(20f);
        if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
        {
            _btnWatchHideTips.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The message body is not read; any delivery just triggers a fresh buy-info request.
    /// </summary>
    protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
    {
        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo();
    }

    /// <summary>
    /// Both red dots are switched off whenever the bag red-point event fires.
    /// </summary>
    public void Updateredpoint()
    {
        _boxMenu_redpoint.SetActive(false);
        _boxDecoration_redpoint.SetActive(false);
    }

    /// <summary>
    /// On the first call where the icon should show, this loads a channel-specific prefab
    /// asynchronously. The copy is placed under TopRight, its click is wired, and it shows desc or
    /// desc2 according to IsPrivilege. Later calls only toggle visibility, and while the load is
    /// pending _sharkChargeBtn is null, so they do nothing.
    /// </summary>
    private void ShowSharkChargeIcon()
    {
        var show = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
        QDebug.Log("[dyd charge] show icon " + show);
        if (show && _sharkChargeBtn == null && !_isCallSharkBtnInit)
        {
            string prefabpath = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
            // The DOUYINZB channel gets its own prefab path; all other channels use the common
            // one.
            if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
            {
                prefabpath = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
            }
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                prefabpath, 
                typeof(GameObject), 
                (obj) =>
                {
                    Button sharkChargeBtn = ((GameObject)obj).GetComponent<Button>();
                    // Instantiates a copy of the prefab's Button and moves it to the first
                    // position among TopRight's children.
                    _sharkChargeBtn = Instantiate(sharkChargeBtn, transform.Find("TopRight"));
                    _sharkChargeBtn.transform.SetAsFirstSibling();
                    // 设置按钮事件
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                });
            _isCallSharkBtnInit = true;
        }
        else
        {
            if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
            }
        }
    }

    private void SharkChargeBtnFunc()
    {
        MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
    }

    /// <summary>
    /// A privilegeLevel of 0 or more opens the VIP view. Otherwise the normal view opens and an
    /// analytics event is tracked. The click sound plays in both cases.
    /// </summary>
    private void OpenMianshu ()
    {
        if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView> ();
        }
        else
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView> ();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinPopMianShu");
        }
        SoundMgr.Instance.PlayVoice("btn_click_positive");
    }

    /// <summary>
    /// Shows the button only when showIcon is 1, then hides it again if showTimestamp is already
    /// past. With showTimestamp 1000 and current seconds 1010, the difference is -10 and the button
    /// hides.
    /// </summary>
    private void UpdateMianshuIcon()
    {
        if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
        {
            if (_MianshuBtn)
            {
                _MianshuBtn.gameObject.SetActive(true);
            }
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
            {
                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                }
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


    /// <summary>
    /// Counts frames while the Mianshu button is active; it drives the label swap in Update.
    /// </summary>
    private int counter = 0;
    private void Update()
    {
        // Each frame while the button is active, this recomputes the remaining seconds and shows
        // them as text, hiding the button once they reach zero. Every 300 frames (about 5 seconds
        // at 60 fps) it swaps between the description and the countdown child.
        if (_MianshuBtn.gameObject.activeSelf)
        {
            int timestampTime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
            _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(timestampTime, true);

            if (timestampTime <= 0)
            {
                _MianshuBtn.gameObject.SetActive(false);
                // After the reset to 0, the increment below makes it 1, so the next swap again
                // needs a full 300 frames.
                counter = 0;
            }
            counter++;

            if (counter % 300 == 0)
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
