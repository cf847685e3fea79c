/*
 * Drives the top strip of an ErDou card-table screen: the collapsible menu box, the return and
 * watch-hide buttons, the three base cards with their type and multiplier images, and the 免输
 * countdown button. Awake finds children by fixed paths, attaches helper components (buy panel,
 * card maker, quick-buy panel, base-card reveal, scoreboard) and wires the buttons. Outside
 * callers then drive it mainly through UpdateState, the base-card methods and ChangeDownCardPos. A
 * base-card reveal runs as a coroutine plus a slide tween, which ChangeDownCardPos can cut short.
 * Event and message listeners live only between OnEnable and OnDisable, and Update runs the 免输
 * countdown each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;
using EvmeTia;
using DDZ.Table;
using DG.Tweening;
using QFramework;
using DDZ.UI;

namespace DDZ
{
    public class ErDouTopComment : BaseTableTopComment
    {
        /// <summary>
        /// Root of the top-right menu box, holding both the collapsed menu button and the
        /// expandable downPart.
        /// </summary>
        GameObject _btnBoxGo;
        /// <summary>
        /// Expanded menu panel; SwitchMenuPart toggles it against _boxMenuBtn so only one of the
        /// two shows once an animation settles.
        /// </summary>
        GameObject _boxPartGo;
        Button _boxMenuBtn;
        GameObject _boxMenu_redpoint;
        Button _boxMenuCloseBtn;
        Button _boxReturnBtn;
        Button _boxSettingBtn;
        Button _taskBtn;//打开牌局任务
        Button _boxDecorationBtn;
        GameObject _boxDecoration_redpoint;
        Image _imgMenubg;
        Button _returnBtn;
        Button _witchHideBtn;
        Transform _witchHideRed;
        Transform _btnWatchHideTips;
        //中上的牌
        Transform _topCenter;
        /// <summary>
        /// Container of the base cards and their type images; ChangeDownCardPos reparents it
        /// between _topCenter and the card maker.
        /// </summary>
        public Transform downCardsParentTrans;
        /// <summary>
        /// Parent of the card slots; DownCardShow fills child i with the i-th sorted card, so it
        /// needs at least as many children as base cards.
        /// </summary>
        Transform _downCardsTrans;
        Transform _downCardsTypeTrans;//牌型容器
        Image _imgBaseCardDesc;//牌型文字
        Image _imgBaseCardDetail;//牌型倍数
        Transform _showBaseCardView;
        /// <summary>
        /// Reveal view attached to _showBaseCardView in Awake; it is hidden again when the reveal
        /// coroutine ends or is cut short.
        /// </summary>
        UIBaseCardShow _tableBaseCardShow;
        /// <summary>
        /// Full-area mask behind the open menu; it is shown only while the menu is being opened,
        /// and a tap on it closes the menu.
        /// </summary>
        Button _btn_mask;

        public TopScoreboard _topScoreboard;//记牌器

        public UICardMakerCom cardMakerCom;//配牌器
        UITableBuyCardPanel _tableBuyItemPanel;//购买牌器
        public UIFakeTableBuyPanel fakeTableBuyPanel;//快捷购买
        //免输
        Button _MianshuBtn;
        Text _MianshuDesc;
        GameObject _MianshuTimeGo;
        Text _MianshuTimeTxt;
        void Awake()
        {
            // Base setup runs before the child lookups below; topLeft, read further down, is a
            // base-class member.
            base.Awake();
            Transform TopRight = transform.Find("TopRight");
            _btnBoxGo = TopRight.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnReturn").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            // The task button is optional: ?. leaves _taskBtn null when the child is missing, and
            // every later use checks for null.
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            //免输
            _MianshuBtn = TopRight.transform.Find("btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = TopRight.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = TopRight.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");
            //购买牌器
            Transform LayoutGroup = this.topLeft.Find("LayoutGroup");
            // The buy panel is added at runtime and given the root-level BtnClose button as its
            // close control.
            _tableBuyItemPanel = LayoutGroup.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());
            //配牌器
            cardMakerCom = LayoutGroup.gameObject.AddComponent<UICardMakerCom>();
            // The card maker keeps a reference to this buy panel, so the panel must exist before
            // the card maker is used.
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();
            //中上牌
            _topCenter = transform.Find("TopCenter");
            downCardsParentTrans = transform.Find("TopCenter/DownCards");
            _downCardsTrans = transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();
            _showBaseCardView = transform.Find("TopCenter/ShowBaseCardView");
            _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIBaseCardShow>();
            // The reveal view starts hidden and is shown only by ShowBaseCardShow or the reveal
            // coroutine.
            _showBaseCardView.gameObject.SetActive(false);
            //记牌器
            _topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
            _topScoreboard.Init();
            _topScoreboard.ShowScoreboardBtn(false);

            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The mask starts hidden; only SwitchMenuPart shows or hides it.
            _btn_mask.gameObject.SetActive(false);

            RegisterBtnsEventFunc();
            Updateredpoint();
            UpdateMianshuIcon();
            // Outside fans-match mode, a present task button is shown and the menu background is
            // resized to 90 by 400.
            if (!FansMatchManager310.Instance.isFansMatchMode)
            {
                if(null != _taskBtn) {
                    _taskBtn.gameObject.SetActiveEx(true);
                    _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 400f);
                }
            }
        }

        /// <summary>
        /// Listeners are added on enable and removed on disable as matching pairs, so a hidden or
        /// destroyed strip gets no callbacks and is not registered twice.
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
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_ITEM_COUNT, this.UpdateWatchHideTips);
            // Both delivery message names lead to the same handler, which re-requests the table
            // buy-item info.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Register(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_ITEM_COUNT, this.UpdateWatchHideTips);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
        }

        void RegisterBtnsEventFunc()
        {
            // Every menu action except the task button also collapses the menu after running its
            // action.
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) =>
            {
                DDZUIMgr.Instance.OpenWindow<UISettingView>(null);
                SwitchMenuPart(false);
            });
            if (null != _taskBtn) {
                GameCommon.RegisterButtonClickEvent(_taskBtn, (btn) =>
                {
                    UITaskInTableMgr.Instance.SendBaseInfo();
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
            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (btn) => {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, true, false);
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(
                _btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);
            // A tap on the mask closes the menu only when the expanded part is active; otherwise
            // it does nothing.
            GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) => {
                if (_boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });
        }

        /// <summary>
        /// If GetTableKDPCount reports any remaining count, this opens the in-game store and, once
        /// it opens, sends CloseWindow and switches to the "item" tab. Otherwise it buys the
        /// showBaseCard product. Example: with cost 80 and 50 diamonds, it asks StoreMgr for a
        /// payment method with an exchange string; with 100 diamonds, it calls BuyProduct with "80"
        /// directly.
        /// </summary>
        void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>(view =>
                {
                    EventCenter.Instance.SendEvent(EventID.CloseWindow);
                    EventCenter.Instance.SendEvent(EventID.OnStoreTabChangeInGame, "item");
                });
                return;
            }
            
            var showBaseCardInfo = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard;
            var product = showBaseCardInfo.productInfo;
            if (UserData.Instance.diamond < product.cost.count)
            {
                string strExchange = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(product.buy_type, product.id, product.name, product.price, product.pic, "", "1");
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(product.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", strExchange);
            }
            else
            {
                MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type, product.id, product.cost.count.ToString(), product.name, "1", "", SKProductType.XYNormal);
            }
        }

        /// <summary>
        /// Both return buttons, on the top left and inside the menu, end here.
        /// </summary>
        void ReturnBtnFunc()
        {
            LeaveTable();
        }
        void DecorationBtnFunc()
        {
            // The follow-up action is set on the decoration manager before decoration list type 2
            // is requested.
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
        }
        /// <summary>
        /// Starts a game with StartGame(false) only when the manager is not already in a game.
        /// </summary>
        void CancelToStartGame()
        {
            if (MonoSingleton<ErDouManager>.Instance.inGame)
                return;
            MonoSingleton<ErDouManager>.Instance.StartGame(false);
        }
        /// <summary>
        /// Opens the two sniper-anchor views and clears isTableToTable before sending the
        /// room-leave message.
        /// </summary>
        void LeaveTable()
        {
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        /// <summary>
        /// Opens (true) or closes (false) the menu with DOTween animations; the mask follows
        /// switchDo at once, and a missing mask aborts the whole switch.
        /// </summary>
        void SwitchMenuPart(bool switchDo)
        {
            if (_btn_mask == null) {
                return;
            }
            _btn_mask.gameObject.SetActive(switchDo);

            // Opening: the menu button shrinks to 0.7 and fades out over 0.1 s, and only then is
            // it hidden and downPart shown. The child buttons are preset to scale 0.2 or 0.25 so
            // their pop-ins start small.
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).onComplete = () =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                };                


                // The background fades in from 0.1 s, stretches to 1.05 in Y and settles to 1 at
                // 0.22 s.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);

                // Each button fades in and scales to 1.05 over 0.11 s, then to 1 over 0.04 s, with
                // starts staggered at 0.10, 0.13, 0.17, 0.20 and 0.23 s. Example: the setting
                // button starts at 0.13 s, peaks at 0.24 s and settles by 0.28 s.
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.21f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.24f);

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
                    // Animators are turned back on only from this final tween's callback, so they
                    // stay off after opening when there is no task button.
                    _taskBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.35f).onComplete = () =>
                    {
                        // Guards the delayed callback against the close button having been
                        // destroyed before it fires.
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
                // Closing: the button animators are switched off first, and then the tweens shrink
                // and fade each element.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;
                }
                // The background fade ends at 0.03 + 0.18 = 0.21 s, and only then is downPart
                // hidden and the menu button reactivated. += adds to any callback already on the
                // tween.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.18f).SetDelay(0.03f).onComplete += () => {
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);


                // Buttons collapse in reverse order of opening: task at once, then return,
                // decoration from 0.03 s, setting from 0.07 s and close from 0.09 s.
                if (_taskBtn != null)
                {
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

                // The menu button fades back in from 0.16 s with a 1.1 overshoot, settling to 1 at
                // 0.22 s, just after it is reactivated at 0.21 s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.22f);
            }
        }

        /// <summary>
        /// Calls SetActive only when the active state actually changes.
        /// </summary>
        void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// 底牌折叠，右上按钮状态
        /// </summary>
        public void UpdateState(int stat)
        {
            // The state is stored on the manager and forwarded to the card maker before this strip
            // reacts to it. Values other than 10, 15, 18, 20, 99 and 199 stop here.
            MonoSingleton<ErDouManager>.Instance.curTopState = stat;

            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case 10:
                case 99:
                    //无牌，底牌开始
                    _downCardsTypeTrans.SetTransActive(false);
                    // The box is reset to its collapsed layout when it is hidden, or when downPart
                    // and the menu button share the same active state. That covers both shown or
                    // both hidden, as happens when an animation was interrupted.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    // The top-left return button is shown exactly when the menu box is shown.
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    // State 10 hides the card maker; state 99 requests buy-item info (argument 1)
                    // and shows it.
                    if (stat == 10)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                        cardMakerCom.ShowCardMaker();
                    }
                    // All card slots are turned face down before the state's icons are refreshed.
                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    break;
                case 15:
                case 18:
                case 20:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);

                    cardMakerCom.ShowCardMaker();
                    DownCardResetShow();
                    // States 15, 18 and 20 also hide the quick-buy panel and make the base-card
                    // area visible.
                    fakeTableBuyPanel.ShowPanel(false);
                    SwitchDownCardShow(true);
                    ShowSharkChargeIcon();
                    break;
                case 199:
                    // State 199 hides the menu box but keeps the return button. The watch-hide tip
                    // and red point are refreshed, while the watch-hide button itself is hidden.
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
        /// Hides the menu box, both top-left buttons, the card maker and any shark-charge button.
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
        /// Server numbers of the base cards shown, in sorted slot order; CardChangeGray matches
        /// played cards against it.
        /// </summary>
        List<int> basecardList = new List<int>();
        /// <summary>
        /// Precondition: downcards must have at least one element, since index 0 is read. The list
        /// is cleared first, so the -1 early return leaves nothing to gray.
        /// </summary>
        public void DownCardShow(List<int> downcards, bool doRotate)
        {
            basecardList.Clear();
            if (downcards[0] == -1)
            { //没有获得地主
                return;
            }

            // Cards are sorted by CardCommon before being placed; slot i gets the i-th sorted
            // card. The card component is added to a slot the first time it is used.
            List<CardInfo> cardlist = CardCommon.GetCardListSorted(downcards, false);
            for (int i = 0; i < cardlist.Count; i++)
            {
                GameObject eachcardobj = _downCardsTrans.GetChild(i).gameObject;
                CardInfo cardinfo = cardlist[i];
                if (eachcardobj.GetComponent<ErDouCardEndComponent>() == null)
                {
                    eachcardobj.AddComponent<ErDouCardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum, doRotate);
                }
                else
                {
                    eachcardobj.GetComponent<ErDouCardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum, doRotate);
                }
                basecardList.Add(cardinfo.ServerNum);
            }
        }
        /// <summary>
        /// The type images are hidden and the reveal view is reset with BackBaseCardShow before it
        /// displays the given item.
        /// </summary>
        public void ShowBaseCardShow(int baseCardItem)
        {
            _downCardsTypeTrans.SetTransActive(false);
            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.BackBaseCardShow();
            _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
        }
        public void HideBaseCardShow()
        {
            _tableBaseCardShow.BackBaseCardShow();
            _showBaseCardView.gameObject.SetActive(false);
        }
        /// <summary>
        /// Non-null from SetBaseCardShow until the slide-in tween completes; ChangeDownCardPos
        /// checks it to cut a reveal short.
        /// </summary>
        Coroutine baseCardShowCardCoroutine = null;
        /// <summary>
        /// The last reveal arguments, kept so ChangeDownCardPos can jump straight to the final
        /// state.
        /// </summary>
        List<int> _basecardShow = new List<int>();
        string _bcdesc;
        int _bcmulti;
        /// <summary>
        /// Passing bcdesc null or bcmulti -1 skips the multiplier display at the end of the reveal.
        /// </summary>
        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
            baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
        }
        /// <summary>
        /// Sequence: cache the arguments, show and animate the reveal view, wait 3 s, hide it, fill
        /// the slots without rotation, then slide the cards in.
        /// </summary>
        IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
        {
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
        void BaseCardDown(string bcdesc, int bcmulti)
        {
            // Cards start 80 units above their rest position and slide to 0 over 0.5 s.
            _downCardsTrans.localPosition = new Vector2(0f, 80f);
            SwitchDownCardShow(true);
            _downCardsTrans.DOLocalMoveY(0f, 0.5f).onComplete = () =>
            {
                _downCardsTrans.localPosition = new Vector2(0f, 0f);
                // The coroutine handle is cleared only here, so it stays set through the slide as
                // well as the 3 s wait.
                baseCardShowCardCoroutine = null;
                // The multiplier info is shown only when both a description and a multiplier other
                // than -1 were given.
                if (bcdesc != null && bcmulti != -1)
                {
                    ShowBaseCardMultiInfo(bcdesc, bcmulti);
                }
            };
        }

        /// <summary>
        /// Shows every slot face down, adding the card component to any slot that lacks it.
        /// </summary>
        public void DownCardResetShow()
        {
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                GameObject eachcardobj = _downCardsTrans.GetChild(i).gameObject;
                if (eachcardobj.GetComponent<ErDouCardEndComponent>() == null)
                {
                    eachcardobj.AddComponent<ErDouCardEndComponent>().ShowBack();
                }
                else
                {
                    eachcardobj.GetComponent<ErDouCardEndComponent>().ShowBack();
                }
            }
        }
        /// <summary>
        /// Each played card is compared with the first three slots, and a match grays that slot.
        /// Example: with basecardList [5, 17, 40] and a played group [17, 33], slot 1 is grayed.
        /// The Count check covers fewer than three base cards.
        /// </summary>
        public void CardChangeGray(List<List<int>> outcards)
        {
            foreach (List<int> cardlist in outcards)
            {
                foreach (int card in cardlist)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (basecardList.Count > i && card == basecardList[i])
                        {//是三张底牌
                            _downCardsTrans.GetChild(i).GetComponent<ErDouCardEndComponent>().SetGrayShow(true);
                        }
                    }
                }
            }
        }

        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            // A reveal in progress is finished at once. The coroutine is stopped and the slide
            // tween killed; DOKill does not run its onComplete, so the handle is cleared here. The
            // cached cards and multiplier are then shown directly.
            if (this.baseCardShowCardCoroutine != null)
            {
                StopCoroutine(this.baseCardShowCardCoroutine);
                this.baseCardShowCardCoroutine = null;

                _downCardsTrans.DOKill();
                HideBaseCardShow();
                DownCardShow(this._basecardShow, false);
                ShowBaseCardMultiInfo(this._bcdesc, this._bcmulti);
            }
            // The card row is snapped to rest and the whole base-card block is shown before
            // reparenting.
            _downCardsTrans.localPosition = new Vector2(0f, 0f);
            SwitchDownCardShow(true);
            // The block moves under the card maker's cards container or back under _topCenter,
            // with scale and position normalised to its new parent.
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
        /// <summary>
        /// Folder prefix shared by every image path in both tables below.
        /// </summary>
        const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";

        /// <summary>
        /// Maps a multiplier to its image; only 2, 3 and 4 have one.
        /// </summary>
        Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>
        {
            {2, IMG_PATH + "2bei.png"},
            {3, IMG_PATH + "3bei.png"},
            {4, IMG_PATH + "4bei.png"}
        };
        /// <summary>
        /// Maps a base-card type description, matched exactly against the server string, to its
        /// image.
        /// </summary>
        Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>
        {
            {"豹子", IMG_PATH + "baozi.png"},
            {"顺子", IMG_PATH + "shunzi.png"},
            {"大王", IMG_PATH + "dawang.png"},
            {"小王", IMG_PATH + "xiaowang.png"},
            {"双王", IMG_PATH + "shuangwang.png"},
            {"同花", IMG_PATH + "tonghua.png"},
            {"同花顺", IMG_PATH + "tonghuashun.png"}
        };

        public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
        {
            // A multiplier of 1 or less shows nothing and leaves the type container as it was; the
            // default -1 returns here before the lookup.
            if (bcMulti <= 1)
            {
                return;
            }

            string imgName;
            // Known type: the multiplier image goes into _imgBaseCardDesc and the type image into
            // _imgBaseCardDetail. Example: ("同花", 3) loads 3bei.png and tonghua.png, then animates
            // after 1.5 s. A known type with multiplier 5 loads only the type image.
            if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out imgName))
            {
                if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                {
                    BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
                }
                this.BaseCardsDescMultiDetailLoad(imgName);
                StartCoroutine(this.CoPlayAni_BaseCardMulti());
            }
            else
            {
                // An unknown type description hides the type container.
                _downCardsTypeTrans.SetTransActive(false);
            }
        }

        System.Collections.IEnumerator CoPlayAni_BaseCardMulti()
        {
            // Delay before the multiplier animation, using the shared wait object from
            // WaitForTimeMgr.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            PlayAni_BaseCardMulti();
        }
        void BaseCardsDescMultiLoad(string loadPath)
        {
            _imgBaseCardDesc.LoadImage(loadPath);
        }
        void BaseCardsDescMultiDetailLoad(string loadPath)
        {
            _imgBaseCardDetail.LoadImage(loadPath);
        }
        void PlayAni_BaseCardMulti()
        {
            // Stops if the image has already been destroyed by the time the delayed call runs.
            if (null == _imgBaseCardDesc) {
                return;
            }
            // Earlier tweens on the image are killed so a repeat run restarts from the same start
            // values.
            _imgBaseCardDesc.DOKill();
            _imgBaseCardDesc.transform.DOKill();
            _downCardsTypeTrans.SetTransActive(true);
            // The image starts fully transparent at scale 2, then fades in, moves to Y 26 and
            // shrinks to 1 over 0.1 s.
            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0);
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
            _imgBaseCardDesc.DOFade(1f, 0.1f);
            _imgBaseCardDesc.transform.DOLocalMoveY(26f, 0.1f);
            // The detail fade-in and the later fade-out chain on OnKill. That runs both when a
            // tween finishes and when it is killed early, so the chain continues either way.
            _imgBaseCardDesc.transform.DOScale(Vector3.one, 0.1f).OnKill(() => {
                _imgBaseCardDetail.DOFade(1, 0.2f).OnKill(() => {
                    StartCoroutine(CoBaseCardDetailFade());
                });
            });
        }

        System.Collections.IEnumerator CoBaseCardDetailFade()
        {
            // The detail image stays visible 2 s, then fades to transparent over 0.2 s.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
            _imgBaseCardDetail.DOKill();
            _imgBaseCardDetail.DOFade(0, 0.2f);
        }

        private readonly Vector3 BASE_CARD_DESC_SCALE = new Vector3(2, 2, 2);
        /// <summary>
        /// Refreshes the watch-hide tip or red point from the table buy-item count; this also runs
        /// on the UI_TABLE_UPDATE_ITEM_COUNT event.
        /// </summary>
        public void UpdateWatchHideTips()
        {
            int hideCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();

            // -1 means the count is not loaded yet, so the info is requested and nothing changes
            // until the next call.
            if (hideCount == -1)
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }

            TableInfo table = MonoSingleton<ErDouManager>.Instance.tableInfo;
            if (table == null)
                return;
            // With no count left, the tip shows the table's diamond price. The tip background is
            // the text's preferred width plus 50, so a 30-unit text gives 80.
            if (hideCount <= 0)
            {
                int price = table.baseCardItemDiamondPrice;
                Text tip = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                tip.text = price.ToString();
                RectTransform tipBg = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                tipBg.sizeDelta = new Vector2(tip.preferredWidth + 50, tipBg.sizeDelta.y);
                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                Text redpoint = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts above 999 are shown as 999 with a smaller "局" suffix set by rich text.
                if (hideCount > 999)
                {
                    hideCount = 999;
                    redpoint.supportRichText = true;
                    redpoint.text = string.Format("{0}<size=18>局</size>", hideCount);
                }
                else
                {
                    redpoint.text = hideCount.ToString() + "局";
                }
            }
        }
        IEnumerator HideWatchHideTips()
        {
            // After 20 s, hides the tip if it is still showing.
            yield return new WaitForSeconds(20f);

            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 处理发货消息返回
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // The message body is ignored; any delivery just re-requests the buy-item info
            // (argument 1).
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }
        public void Updateredpoint()
        {
            // Both menu red points are simply hidden.
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }

        private void ShowSharkChargeIcon()
        {
            bool enable = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + enable.ToString());
            // The first time the icon is enabled, the button prefab is loaded asynchronously, with
            // a different prefab for one channel. Later calls only sync its visibility.
            if (enable && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                string prefabPath = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                if (Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    prefabPath = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabPath, typeof(GameObject), obj => {
                    Button prefab = ((GameObject)obj).GetComponent<Button>();
                    // The button is placed as the first child of TopRight, and its listeners are
                    // reset before the click handler is wired.
                    _sharkChargeBtn = GameObject.Instantiate<Button>(prefab, transform.Find("TopRight"));
                    _sharkChargeBtn.transform.SetAsFirstSibling();

                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(this.SharkChargeBtnFunc);

                    // Shows desc or desc2 depending on whether the player has the privilege flag.
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                });
                // Set as soon as the load starts, so calls made before the async callback do not
                // start a second load.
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

        private Button _sharkChargeBtn;
        private bool _isCallSharkBtnInit = false;

        private void SharkChargeBtnFunc()
        {
            // Passes 2 to the manager's click handler.
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

        //免输
        void OpenMianshu()
        {
            // A privilege level of 0 or more opens the VIP view; otherwise the normal view opens
            // and a tracking event is sent. A click sound plays in both cases.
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
       
        void UpdateMianshuIcon()
        {
            // The button shows only when info exists, showIcon is 1 and the deadline has not
            // passed. Example: showTimestamp 1000 at time 1001 gives -1 and hides it; at time 1000
            // the difference is 0 and it stays, until Update hides it.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(true);
                }
                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - Int32.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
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
        private void Update()
        {
            // Runs every frame while the button is active: updates the remaining-time text and
            // hides the button once it reaches 0 or less.
            if (_MianshuBtn.gameObject.activeSelf)
            {
                int remainTime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - Int32.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(remainTime, true);
                if (remainTime <= 0)
                {
                    this._MianshuBtn.gameObject.SetActive(false);
                    counter = 0;
                }
                counter++;
                // Every 300 active frames (about 5 s at 60 fps) the button swaps between the
                // description and the timer.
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
        /// <summary>
        /// Frames counted while the button is active; it is set to 0 when the button hides, and the
        /// same frame's increment leaves it at 1.
        /// </summary>
        private int counter = 0;
    }
}
