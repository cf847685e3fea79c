/*
 * Builds the top strip of the card table and keeps it in step with the table state. Awake finds
 * every widget under fixed child paths, adds the runtime components (buy panels, card maker, long
 * base-card view, scoreboard) and wires the buttons. UpdateState is the main entry point: it
 * stores the state code on LWDManager.curTopState, which the refresh button checks later, and it
 * shows or hides widgets for each code. Base cards go through SetBaseCardShow, whose coroutine
 * plays the long show and then fills the card row through DownCardShow. DownCardShow caches the
 * server numbers in basecardList, which CardChangeGray later compares with played cards. Event and
 * message handlers are added in OnEnable and removed in OnDisable, so they only fire while the
 * object is active.
 */
using System;
using DDZ.UI;
using DDZ.Table;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Top-bar view for this table type. Awake calls base.Awake before anything else, because it
    /// then reads the inherited topLeft transform to find the return and base-card buttons.
    /// </summary>
    public class LWDTopComment : BaseTableTopComment
    {
   


        /// <summary>
        /// Root of the collapsible menu (TopRightMenu/BtnBox). UpdateState hides it for state 199,
        /// and ForShowJiesuan hides it as well; the other handled states bring it back collapsed.
        /// </summary>
        GameObject _btnBoxGo;
        /// <summary>
        /// 游戏底部盒子显示或者隐藏的part
        /// </summary>
        GameObject _boxPartGo;
        /// <summary>
        /// 底部盒子menu按钮
        /// </summary>
        Button _boxMenuBtn;
        /// <summary>
        /// Red point on the menu button. Updateredpoint is the only code that touches it, and it
        /// only hides it.
        /// </summary>
        GameObject _boxMenu_redpoint;
        /// <summary>
        /// 底部盒子关闭按钮
        /// </summary>
        Button _boxMenuCloseBtn;
        /// <summary>
        /// 底部盒子
        /// </summary>
        Button _boxReturnBtn;
        /// <summary>
        /// 底部盒子
        /// </summary>
        Button _boxSettingBtn;
        /// <summary>
        /// Task button found with a null-conditional, so it may be absent from the prefab; every
        /// later use checks it for null first.
        /// </summary>
        Button _taskBtn;

        /// <summary>
        /// 底部盒子
        /// </summary>
        Button _boxRuleBtn;
        GameObject _boxDecoration_redpoint;

        /// <summary>
        /// Background of the expanded menu. It is resized to height 500 when the task button is
        /// shown, and it is scaled in Y by the open and close tweens.
        /// </summary>
        Image _imgMenubg;
        /// <summary>
        /// Leaves the room through LeaveTable. UpdateState keeps its visibility equal to the menu
        /// box's, except in state 199, where it stays visible on its own.
        /// </summary>
        Button _returnBtn;
        /// <summary>
        /// 不回棋牌大厅的按钮
        /// </summary>
        Button _witchHideBtn;
        /// <summary>
        /// Red point that shows the remaining base-card uses as "N局". UpdateWatchHideTips shows it
        /// only when that count is above zero.
        /// </summary>
        Transform _witchHideRed;
        /// <summary>
        /// Price bubble for the base-card item, shown when no uses remain. Its "bg" child is
        /// clickable and goes to the same handler as the button.
        /// </summary>
        Transform _btnWatchHideTips;
        /// <summary>
        /// 挡板容器
        /// </summary>
        Transform _topCenter;
        /// <summary>
        /// 展示出来的底牌
        /// </summary>
        public Transform downCardsParentTrans;
        /// <summary>
        /// Row whose children are the base-card slots. Child i pairs with basecardList[i], which
        /// CardChangeGray relies on.
        /// </summary>
        Transform _downCardsTrans;
        /// <summary>
        /// Holder of the multiplier desc and detail images. It is hidden on reset and on the long
        /// show, and made visible only by PlayAni_BaseCardMulti.
        /// </summary>
        Transform _downCardsTypeTrans;
        Image _imgBaseCardDesc;
        Image _imgBaseCardDetail;
        Transform _showBaseCardView;
        /// <summary>
        /// Component added in Awake on ShowBaseCardView; it runs the long base-card show.
        /// </summary>
        public UIBaseCardLongShow _tableBaseCardShow;
        /// <summary>
        /// 遮罩层
        /// </summary>
        Button _btn_mask;

        /// <summary>
        /// 计分器
        /// </summary>
        public TopScoreboard _topScoreboard; 
        /// <summary>
        /// 免输按钮
        /// </summary>
        Button _MianshuBtn;
        /// <summary>
        /// The time text and the desc text share one button face, and Update swaps between them
        /// every 300 frames.
        /// </summary>
        Text _MianshuTimeTxt;
        Text _MianshuDesc;
        GameObject _MianshuTimeGo;

        /// <summary>
        /// Card maker added at runtime on LayoutGroup. It receives every state code through
        /// UpdateState, and its cardsTrans can become the parent of the base-card row in
        /// ChangeDownCardPos.
        /// </summary>
        public UICardMakerCom cardMakerCom;
        /// <summary>
        /// 桌面商店
        /// </summary>
        private UITableBuyCardPanel _tableBuyItemPanel;
        /// <summary>
        /// Second buy panel, on TableQuickBuyItemPanel. States 15, 18, 20 and 199 hide it.
        /// </summary>
        public UIFakeTableBuyPanel fakeTableBuyPanel;
         
        //缓存底牌list
        private List<int> basecardList = new List<int>();
        /// <summary>
        /// Throttle for the refresh button: set on a successful click and cleared by a delayed
        /// callback with delay 5, so clicks in between only show a tip.
        /// </summary>
        bool _isRefrashing;
        /// <summary>
        /// Lookup order matters here: _downCardsTrans must be found before UpdateCardBack runs, and
        /// every button must be found before RegisterBtnsEventFunc. Components are added rather
        /// than fetched, so this must run only once per object.
        /// </summary>
        void Awake()
        {
            base.Awake();
            // Found locally because only the Mianshu button lookups need it; ShowSharkChargeIcon
            // looks TopRight up again by itself.
            Transform optTopRight = transform.Find("TopRight");
            _btnBoxGo = transform.Find("TopRightMenu/BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnRefrash").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            // Null-conditional Find, so a prefab without BtnTask leaves _taskBtn null instead of
            // throwing.
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            
            _boxRuleBtn = _btnBoxGo.transform.Find("downPart/BtnRule").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnRule/redpoint").gameObject;
            
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            _MianshuBtn = optTopRight.transform.Find("btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = optTopRight.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = optTopRight.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            var groupNode = topLeft.Find("LayoutGroup");
            // The buy panel is created first and handed to the card maker, so the card maker can
            // reach it from its own code.
            _tableBuyItemPanel = groupNode.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());
            cardMakerCom = groupNode.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;
            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter = transform.Find("TopCenter");
            downCardsParentTrans = transform.Find("TopCenter/DownCards");
            _downCardsTrans = transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();

            // Applies the current card back to every base-card slot as soon as the row is known.
            UpdateCardBack();
            _showBaseCardView = transform.Find("TopCenter/ShowBaseCardView");
            _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIBaseCardLongShow>();
            // The long show starts hidden; only ShowBaseCardShow and the SetBaseCardShow coroutine
            // turn it on.
            _showBaseCardView.gameObject.SetActive(false);

            _topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
            _topScoreboard.Init();
            // The scoreboard button stays hidden until SwitchScoreboardBtnShow(true) finds plugin
            // info.
            _topScoreboard.ShowScoreboardBtn(false);

            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The mask only covers the screen while the menu is open; SwitchMenuPart toggles it.
            _btn_mask.gameObject.SetActive(false);
            RegisterBtnsEventFunc();
            Updateredpoint();


            UpdateMianshuIcon();
    
            // The task button is shown only outside fans match mode, and the background is
            // lengthened to 500 to make room for it.
            if (!FansMatchManager310.Instance.isFansMatchMode && _taskBtn != null)
            {
                GameObjectEx.SetActiveEx(_taskBtn.gameObject, true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 500);
            }

            // Registers the card-maker group and the long show view with AnonyMityManager, each
            // under its own AnonyMityType.
            AnonyMityManager.Instance.SetAddAnoyMityState(groupNode, AnonyMityType.JiPaiQi);
            AnonyMityManager.Instance.SetAddAnoyMityState(_showBaseCardView, AnonyMityType.KanDiPai);
        }

        /// <summary>
        /// 当主题修改每个牌对应的角落需要更新
        /// </summary>
        void UpdateMyDecoration()
        {
            // Theme decoration changes are treated like a card-back change: the base-card backs
            // are redrawn.
            UpdateCardBack();
        }

        /// <summary>
        /// 切换切换牌背
        /// </summary>
        public void UpdateCardBack()
        {
            // Visits every slot and takes the Image on its Panel/Back node; the null check skips a
            // Back node that has no Image.
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                var cardImg = _downCardsTrans.GetChild(i).Find("Panel/Back").GetComponent<Image>();
                if (cardImg != null)
                {
                    MonoSingleton<TableManager>.Instance.ChangeCardBg(cardImg);
                }
            }
        }

        /// <summary>
        /// Handlers are tied to the active state: added on enable and removed on disable.
        /// </summary>
        void OnEnable()
        {
            OnAddListener();
        }
        void OnDisable()
        {
            OnRemoveListener();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        void OnAddListener()
        {
            // Each registration here must keep an identical Unregister in OnRemoveListener, with
            // the same event and the same handler; otherwise the handler keeps firing after the
            // object is disabled.
            EventCenter.Instance.Register(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, SwitchNewbieBtnShow);
            EventCenter.Instance.Register(UIEventType.UI_NEWBIE_PHONE_SWITCH_FLY, SwitchNewbieFly);
            EventCenter.Instance.Register(UIEventType.UI_NEWBIE_PHONE_BILL_INFO_REFRESH, RefreshNewbiePhoneIconShow);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_ITEM_COUNT, UpdateWatchHideTips);
            EventCenter.Instance.Register(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack); 
            EventCenter.Instance.Register(UIEventType.UI_BANKRUPT_TO_LOBBY, BankruptToLobby);
            // Event registered by raw id; it also ends in UpdateCardBack, through
            // UpdateMyDecoration.
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
            // Both delivery message names go to one handler, which refreshes the item counts.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }
        /// <summary>
        /// 移除监听
        /// </summary>
        void OnRemoveListener()
        {
            // Mirror of OnAddListener, entry for entry.
            EventCenter.Instance.Unregister(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, SwitchNewbieBtnShow);
            EventCenter.Instance.Unregister(UIEventType.UI_NEWBIE_PHONE_SWITCH_FLY, SwitchNewbieFly);
            EventCenter.Instance.Unregister(UIEventType.UI_NEWBIE_PHONE_BILL_INFO_REFRESH, RefreshNewbiePhoneIconShow);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_ITEM_COUNT, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Unregister(UIEventType.UI_BANKRUPT_TO_LOBBY, BankruptToLobby);
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        void RegisterBtnsEventFunc()
        {
            //设置
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) =>
            {
                // Opening settings also collapses the menu.
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            });
            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, (btn) =>
                {
                    // The task button only sends the request to UITaskInTableMgr; the menu stays
                    // open.
                    MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo();
                });
            }
            
            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (btn) =>
            {
                // Sends UI_AIHelpRedPoint with argument 3 before playing the open animation.
                EventCenter.Instance.SendEvent(UIEventType.UI_AIHelpRedPoint, 3);
                SwitchMenuPart(true);
            });
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
            {
                SwitchMenuPart(false);
            }, false);
            GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) =>//刷新桌面
            {
                // Rejects clicks while the throttle flag from an earlier refresh is still set.
                if (_isRefrashing)
                {
                    GameCommon.ShowTips("点击过于频繁...");
                    return;
                }

                // Refresh is allowed only when curTopState is 15, 18 or 20, the same codes
                // UpdateState handles as one group; for example, state 10 shows the tip and sends
                // nothing.
                if (MonoSingleton<LWDManager>.Instance.curTopState != 20 && MonoSingleton<LWDManager>.Instance.curTopState != 15 && MonoSingleton<LWDManager>.Instance.curTopState != 18)
                {
                    GameCommon.ShowTips("开始游戏才能刷新...");
                    return;
                }
                // The flag is set before the request goes out and is cleared only by the delayed
                // callback, however the request turns out.
                _isRefrashing = true;
                GameCommon.DelayExecute(5, obj =>
                {
                    _isRefrashing = false;
                });
                // Sets the reconnect flag on TableLogicCtrl, whose IsReconnect is what UpdateState
                // checks for states 15, 18 and 20 before resetting the card maker. Queued actions
                // are cleared before the refresh is requested.
                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(true);
                MonoSingleton<LWDManager>.Instance.actionList.Clear();
                TableMsgSender.Instance.SendMsg_RefrashTable(MonoSingleton<LWDManager>.Instance.tableInfo.roomId, MonoSingleton<LWDManager>.Instance.tableInfo.tableId);
                SwitchMenuPart(false);
            }, false);

            //退出房间
            GameCommon.RegisterButtonClickEvent(_returnBtn, (btn) =>
            {
                ReturnBtnFunc();
            }, false);

            GameCommon.RegisterButtonClickEvent(_boxRuleBtn, (btn) =>
            {
                RuleBtnFunc();
                SwitchMenuPart(false);
            }, false);

            //看底牌 
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);

            //底部菜单弹出时候的背景遮罩（点击关闭菜单按钮）TopRightMenu/BtnBox/BtnTopMaskBg
            GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
            {
                // The mask click only collapses the menu when downPart is actually open, so a
                // stray click on a closed menu plays no close animation.
                if (_boxPartGo != null && _boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });
        }

        /// <summary>
        /// When base-card uses remain, opens the in-game store on its item tab. Otherwise it reads
        /// the showBaseCard product, asks for a payment method if diamonds fall short, and buys
        /// directly if they suffice. A count of -1 also takes the buy branch.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                {
                    EventCenter.Instance.SendEvent(1100);
                    EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "item");
                });
            }
            else 
            {
                var item = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
                // Example: cost.count 20 with 15 diamonds sends a pay-method query with 20 and 15;
                // with 25 diamonds, BuyProduct is sent with "20".
                if (UserData.Instance.diamond < item.cost.count)//钻石余额不足
                {
                    string extend = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(item.buy_type, item.id, item.name, item.price, item.pic, "", "1");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(item.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", extend);
                }
                else
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buy_type, item.id, item.cost.count.ToString(), item.name, "1", "");
                }
            }
        }

        /// <summary>
        /// 退出桌子
        /// </summary>
        void ReturnBtnFunc()
        {
            // Leaving by the return button follows the same path as LeaveTable, without the
            // bankrupt flag.
            LeaveTable();
        }

        void RuleBtnFunc()
        {
            DDZUIMgr.Instance.OpenWindow<UIGameRuleView>();
        }

        /// <summary>
        /// 开始或拒绝倍率加倍，通知大厅拖管人状态
        /// </summary>
        void CancelToStartGame()
        {
            //租赁游戏开始后，玩家点击拒绝加倍按钮时，为了通知大厅玩家弹出拖管提示框，所以增加点击这个按钮的事件发送给服务器，通知大厅拖管人状态
            if (MonoSingleton<LWDManager>.Instance.inGame)
            {
                return;
            }
            MonoSingleton<LWDManager>.Instance.StartGame();
        }

        /// <summary>
        /// 离开房间
        /// </summary>
        void LeaveTable()
        {
            // The two views are opened and the leave request is sent first; then the three cached
            // match results on SniperAnchorMgr are cleared.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }
        /// <summary>
        /// 破产退出
        /// </summary>
        void BankruptToLobby()
        {
            // Same sequence as LeaveTable, but TableManager.isBankruptToLobby is set before the
            // leave request is sent.
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }
         
        /// <summary>
        /// Opening shows the mask and fades and shrinks the menu button over 0.1s. Its onComplete
        /// swaps in downPart and presets small scales, while each button fades and grows with
        /// staggered delays, overshoots to 1.05, then settles to 1. Example: settings fades and
        /// grows from 0.13s to 0.24s, then settles from 0.24s to 0.28s. Closing plays the reverse
        /// and restores the menu button at the end.
        /// </summary>
        void SwitchMenuPart(bool switchDo)
        {
            // Without the mask, nothing is animated at all.
            if(_btn_mask == null)
            {
                return;
            }
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete = () =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    // The scales are preset in the callback so that the later delayed scale-up
                    // tweens grow from small sizes.
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxRuleBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                };

                // The background fades in from 0.1s to 0.22s, stretches to 1.05 in Y, then settles
                // to 1 from 0.22s to 0.27s.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);
                 
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(Vector3.one, 0.04f).SetDelay(0.21f);
                
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(Vector3.one, 0.04f).SetDelay(0.24f);
                
                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.17f);
                _boxRuleBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.17f);
                _boxRuleBtn.transform.DOScale(Vector3.one, 0.04f).SetDelay(0.28f);
                
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(Vector3.one, 0.04f).SetDelay(0.31f);

                // The Animators are re-enabled in the task button's final tween callback, which
                // exists only when _taskBtn is present.
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(Vector3.one, 0.04f).SetDelay(0.35f).onComplete = () =>
                    {
                        if (_boxMenuCloseBtn == null)
                        {
                            return;
                        }
                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxRuleBtn.transform.GetComponent<Animator>().enabled = true;
                        _taskBtn.transform.GetComponent<Animator>().enabled = true;
                    };
                }
            }
            else
            {
                // Animators are turned off before the close tweens start, because an enabled
                // Animator can overwrite the transform values the tweens set.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;
                }
                
                // The background fades from 0.03s to 0.21s, and its completion hides downPart and
                // shows the menu button again. The buttons shrink in reverse order: task first,
                // close button last.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).onComplete = () => 
                {
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
                }
                _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);
                
                _boxRuleBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);
                
                _boxSettingBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);
                
                _boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.1f);
                
                // The menu button's CanvasGroup was faded to 0 on open, so it fades back in from
                // 0.16s, overshoots to 1.1 and settles to 1 from 0.22s to 0.25s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(Vector3.one, 0.03f).SetDelay(0.22f);
            }
        }

        /// <summary>
        /// Calls SetActive only when the state differs, so repeated calls cost nothing.
        /// </summary>
        void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active) obj.SetActive(active);
        }
        /// <summary>
        /// The code is stored on LWDManager and passed to the card maker before the switch, so both
        /// see every value. Only 10, 99, 15, 18, 20 and 199 change widgets here; any other code is
        /// just stored.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<LWDManager>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case 10:
                case 99:
                    UnityExtension.SetTransActive(_downCardsTypeTrans, false);
                    // Repairs the menu when the box is hidden, or when the menu button and
                    // downPart are both shown or both hidden, by forcing the collapsed layout.
                    // Example: after state 199 hid the box, state 10 brings it back collapsed.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    // The return button follows the menu box, which is visible at this point.
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    // State 10 hides the card maker. State 99 requests the table buy items and
                    // shows the card maker, unless tableInfo carries defenceInfo.
                    if (stat == 10)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                        cardMakerCom.ShowCardMaker();
                        //判断比赛服挡板显示（当玩家到了indefence阶段时候，出牌工具需要隐藏）,拖管出牌的时候需要隐藏，服务器发来挡板的时候会刷新这个过程，这样的时机比较好
                        if (MonoSingleton<LWDManager>.Instance.tableInfo != null && MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            cardMakerCom.HideCardMaker();
                        }

                    }
                    // Both 10 and 99 turn every base-card slot face down and re-check the shark
                    // charge icon.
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

                    //重连--做进入游戏后的--是否需要防刷
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        cardMakerCom.ResetCardMaker();
                    }

                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ShowCardMaker();
                    //判断比赛服挡板显示（当玩家到了indefence阶段时候，出牌工具需要隐藏）,拖管出牌的时候需要隐藏，服务器发来挡板的时候会刷新这个过程，这样的时机比较好
                    if (MonoSingleton<LWDManager>.Instance.tableInfo != null && MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    
                    DownCardResetShow();
                    ShowSharkChargeIcon();
                    fakeTableBuyPanel.ShowPanel(false);
                    // Unlike 10 and 99, this group also hides the quick-buy panel and makes the
                    // base-card row visible.
                    SwitchDownCardShow(true);
                    break;
                // State 199 hides the menu box but keeps the return button. The price bubble and
                // red point are children of BtnWatchHide, so they are hidden along with it even
                // after UpdateWatchHideTips sets them.
                case 199:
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
        /// Hides every top control for the result screen, without touching curTopState; the next
        /// UpdateState restores the controls.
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

        /// <summary>
        /// 开关展示的底牌
        /// </summary>
        /// <param name="isShow"></param>
        public void SwitchDownCardShow(bool isShow)
        {
            // Toggles the whole base-card block, row and type tag together.
            downCardsParentTrans.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 显示底牌
        /// </summary>
        /// <param name="downcards"></param>
        public void DownCardShow(List<int> downcards, bool doRotate)
        {
            //更新缓存底牌list
            basecardList.Clear();
            if (null == downcards || downcards.Count == 0 || downcards[0] == -1)
            {
                return;
            }
            //全部翻转
            List<CardInfo> cardList = CardCommon.GetCardListSortedLong(downcards, false);
            for (int i = 0; i < cardList.Count; ++i)
            {
                var cardInfo = cardList[i];
                //显示出来
                var downCard = _downCardsTrans.GetChild(i).gameObject;
                // TryAddComponent keeps one LWDCardEndComponent per slot across calls.
                var endCardCom = downCard.TryAddComponent<LWDCardEndComponent>();
                endCardCom.SetCardInfoByServerNum(cardInfo.ServerNum, doRotate, true);
                //更新缓存底牌list
                basecardList.Add(cardInfo.ServerNum);
            }
        }


        /// <summary>
        /// 显示超长牌展示模块
        /// </summary>
        /// <param name="baseCardItem"></param>
        public void ShowBaseCardShow(int baseCardItem)
        {
            // The type tag is hidden first, so no multiplier image shows over the long view;
            // BackBaseCardShow runs before the new item is set.
            UnityExtension.SetTransActive(_downCardsTypeTrans, false);
            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.BackBaseCardShow();
            _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
        }
        /// <summary>
        /// 隐藏超长牌展示模块
        /// </summary>
        public void HideBaseCardShow()
        {
            // Resets the long view before hiding it, so the next show starts from the same state.
            _tableBaseCardShow.BackBaseCardShow();
            _showBaseCardView.gameObject.SetActive(false);
        }


        /// <summary>
        /// 底牌表演动作中断
        /// </summary>
        public void StopAction()
        {
            // Stops the show coroutine without showing the cards; ChangeDownCardPos, by contrast,
            // finishes the show at once.
            if (baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
            }
        }
        /// <summary>
        /// 底牌表演动作
        /// </summary>
        /// <param name="basecardShow"></param>
        /// <param name="bcdesc"></param>
        /// <param name="bcmulti"></param>
        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
            // Only the latest coroutine is tracked in this field. With the default arguments,
            // bcmulti -1 leads ShowBaseCardMultiInfo to load the empty image.
            baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
        }

        /// <summary>
        /// The arguments are cached so that ChangeDownCardPos can jump to the end state if it
        /// interrupts the show.
        /// </summary>
        Coroutine baseCardShowCardCoroutine;
        List<int> _basecardShow = new List<int>();
        string _bcdesc;
        int _bcmulti;
        /// <summary>
        /// 更新底牌翻倍表演
        /// </summary>
        /// <param name="basecardShow"></param>
        /// <param name="bcdesc"></param>
        /// <param name="bcmulti"></param>
        /// <returns></returns>
        IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
        {
            _basecardShow = basecardShow;
            _bcdesc = bcdesc;
            _bcmulti = bcmulti;
            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
            //动作
            _tableBaseCardShow.RunAction();
            // The long show gets 3.5 seconds before the view is swapped for the card row.
            yield return new WaitForSeconds(3.5f);
            //显示下面的牌
            HideBaseCardShow();
            // The cards are placed without rotation, because the long show has already revealed
            // them.
            DownCardShow(basecardShow, false);
            //翻倍效果
            BaseCardDown(bcdesc, bcmulti);
        }
        /// <summary>
        /// 确定倍率
        /// </summary>
        void BaseCardDown(string bcdesc, int bcmulti)
        {
            //到位后
            // The show has finished, so ChangeDownCardPos must not replay it.
            baseCardShowCardCoroutine = null;
            // Makes the row visible and starts the multiplier display from the finished state.
            SwitchDownCardShow(true);
            ShowBaseCardMultiInfo(bcdesc, bcmulti);
        }

        /// <summary>
        /// 刷新底牌
        /// </summary>
        public void DownCardResetShow()
        {
            // Every slot gets an LWDCardEndComponent if it lacks one and is turned to its back.
            // basecardList is left as it is.
            for (int i = 0; i < _downCardsTrans.childCount; ++i)
            {
                var downCard = _downCardsTrans.GetChild(i).gameObject;
                if (downCard.GetComponent<LWDCardEndComponent>() == null)
                {
                    downCard.AddComponent<LWDCardEndComponent>().ShowBack();
                }
                else
                {
                    downCard.GetComponent<LWDCardEndComponent>().ShowBack(); ;
                }
            }
        }

        /// <summary>
        /// 只有地主出牌才会变灰
        /// </summary>
        public void CardChangeGray(List<List<int>> outcards, bool isDizhuOutCard)
        {
            // Acts only on the landlord's plays. For each played card, it scans up to four cached
            // base cards and grays the first matching slot that is not yet gray, then stops. So
            // duplicates gray one slot each: with base [7,7,12], two played 7s gray slots 0 and 1.
            if(!isDizhuOutCard)
            {
                return;
            }
            foreach (var single in outcards)
            {
                foreach (var item in single)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        //保证i不越界,规避battleTable.doMovePlayerOutCard()函数中，存在强行赋值the basecardList，这里规避索引越界
                        if (basecardList.Count > i)
                        {
                            // Slots that are already gray are skipped, so one base card is never
                            // matched twice.
                            var bcLook = _downCardsTrans.GetChild(i).GetComponent<LWDCardEndComponent>().IsGrayShow();
                            //将牌背图片不进入下面的分析
                            bool isLaiziEqule = item == basecardList[i] && !bcLook;
                            //如果开启癞子模式
                            if (MonoSingleton<LWDManager>.Instance.isGoLaiziPlayMode)
                            {
                                //根据是不是同种牌型来进行灰度处理
                                isLaiziEqule = GameCommon.IsSameCardGo(item, basecardList[i]) && !bcLook;
                            }
                            if (isLaiziEqule)
                            {
                                _downCardsTrans.GetChild(i).GetComponent<LWDCardEndComponent>().SetGrayShow(true);
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same matching as the overload above, without the landlord check.
        /// </summary>
        public void CardChangeGray(List<int> outcards)
        {
            foreach (var item in outcards)
            {
                for (int i = 0; i < 4; i++)
                {
                    //保证i不越界,规避battleTable.doMovePlayerOutCard()函数中，存在强行赋值the basecardList，这里规避索引越界
                    if (basecardList.Count > i)
                    {
                        var bcLook = _downCardsTrans.GetChild(i).GetComponent<LWDCardEndComponent>().IsGrayShow();
                        //将牌背图片不进入下面的分析
                        bool isLaiziEqule = item == basecardList[i] && !bcLook;
                        //如果开启癞子模式
                        if (MonoSingleton<LWDManager>.Instance.isGoLaiziPlayMode)
                        {
                            //根据是不是同种牌型来进行灰度处理
                            isLaiziEqule = GameCommon.IsSameCardGo(item, basecardList[i]) && !bcLook;
                        }
                        if (isLaiziEqule)
                        {
                            _downCardsTrans.GetChild(i).GetComponent<LWDCardEndComponent>().SetGrayShow(true);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 底牌变化
        /// </summary>
        /// <param name="isCardMakerShow"></param>
        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            // If the show coroutine is still running, it is stopped, tweens on the row are killed
            // and the long view is hidden. The cached cards and multiplier are then shown at once,
            // which skips the rest of the 3.5s wait.
            if (baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
                _downCardsTrans.DOKill();
                HideBaseCardShow();
                DownCardShow(_basecardShow, false);
                ShowBaseCardMultiInfo(_bcdesc, _bcmulti);
            }

            // The row is re-centred and the whole block is moved under the card maker's cardsTrans
            // or back under _topCenter, with unit scale and zero offset in both cases.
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
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
                downCardsParentTrans.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Maps a multiplier to its image; values other than 2, 3 and 4 have no entry.
        /// </summary>
        readonly Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>()
        {
            {2, "UI/Atlas/table_base/effects/BasecardMulti/2bei.png"},
            {3, "UI/Atlas/table_base/effects/BasecardMulti/3bei.png"},
            {4, "UI/Atlas/table_base/effects/BasecardMulti/4bei.png"}
        };

        /// <summary>
        /// Maps the description text to its detail image. A description that is not listed makes
        /// ShowBaseCardMultiInfo hide the type tag.
        /// </summary>
        readonly Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>()
        {
            {"豹子", "UI/Atlas/table_base/effects/BasecardMulti/baozi.png"},
            {"顺子", "UI/Atlas/table_base/effects/BasecardMulti/shunzi.png"},
            {"大王", "UI/Atlas/table_base/effects/BasecardMulti/dawang.png"},
            {"小王", "UI/Atlas/table_base/effects/BasecardMulti/xiaowang.png"},
            {"双王", "UI/Atlas/table_base/effects/BasecardMulti/shuangwang.png"},
            {"同花", "UI/Atlas/table_base/effects/BasecardMulti/tonghua.png"},
            {"同花顺", "UI/Atlas/table_base/effects/BasecardMulti/tonghuashun.png"},
        };
        const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Loaded into the desc image when the multiplier is 1 or lower.
        /// </summary>
        const string EMPTY_PATH = "UI/Atlas/comment/other/80x80.png";
        /// <summary>
        /// The desc image starts at twice its size and shrinks to 1 in PlayAni_BaseCardMulti.
        /// </summary>
        Vector3 BASE_CARD_DESC_SCALE = new Vector3(2f, 2f, 2f);
        /// <summary>
        /// 显示牌倍率信息
        /// </summary>
        /// <param name="bcMulti"></param>
        public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
        {
            // A multiplier of 1 or lower, including the default -1, loads EMPTY_PATH and returns
            // before bcDes is read. Above 1, bcDes must not be null, since Dictionary.TryGetValue
            // throws on a null key.
            if (bcMulti <= 1)
            {
                BaseCardsDescMultiLoad(EMPTY_PATH);
                return;
            }
            string loadPath = null;
            if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out loadPath))
            {
                // For a listed description with a multiplier of 5, no multiplier image is loaded,
                // so the desc image keeps its previous sprite.
                if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                {
                    BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
                }

                BaseCardsDescMultiDetailLoad(loadPath);
                // The animation starts 1.5s later, through CoPlayAni_BaseCardMulti.
                StartCoroutine(CoPlayAni_BaseCardMulti());
            }
            else
            {
                UnityExtension.SetTransActive(_downCardsTypeTrans, false);
            }
        }


        private IEnumerator CoPlayAni_BaseCardMulti()
        {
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

        /// <summary>
        /// Kills old tweens, shows the tag, and starts the desc image invisible at scale 2. It then
        /// fades it in, moves it to y 26 and shrinks it to 1 over 0.1s. OnKill chains the detail
        /// fade-in (0.2s) and then a 2s wait before the fade-out.
        /// </summary>
        private void PlayAni_BaseCardMulti()
        {
            if (null == _imgBaseCardDesc) return;
            //清掉(后面重新创建)
            _imgBaseCardDesc.DOKill();
            _imgBaseCardDesc.transform.DOKill();

            UnityExtension.SetTransActive(_downCardsTypeTrans, true);

            //图片先透明
            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0.0f);
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
            _imgBaseCardDesc.DOFade(1, 0.1f);
            _imgBaseCardDesc.transform.DOLocalMoveY(26, 0.1f);
            // OnKill, unlike OnComplete, also fires when a later call's DOKill cuts this tween
            // short, so the detail chain runs in that case too.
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
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2);
            // Tweens on the detail image are killed before it fades out, so the fade-out starts
            // from the current alpha.
            _imgBaseCardDetail.DOKill();
            _imgBaseCardDetail.DOFade(0, 0.2f);
        }

        /// <summary>
        /// 继续显示问号
        /// </summary>
        void RefreshNewbiePhoneIconShow()
        {

        }

        /// <summary>
        /// 新手数据数据到了就显示小手机
        /// </summary>
        void SwitchNewbieBtnShow(int show)
        {

        }

        /// <summary>
        /// 计分器按钮（开关）
        /// </summary>
        public void SwitchScoreboardBtnShow(bool show)
        {
            // With show false, only the button is hidden. Otherwise the button appears only when
            // plugin info exists.
            if (show == false)
            {
                //图标显示关闭
                _topScoreboard.ShowScoreboardBtn(false);
                return;
            }

            var scoreboardTablePluginInfo = MonoSingleton<LWDManager>.Instance.tableGetScoreboardTablePluginInfo;
            bool btnShow = scoreboardTablePluginInfo != null && scoreboardTablePluginInfo.tablePluginInfo != null;
            _topScoreboard.ShowScoreboardBtn(btnShow);

            // When scoreUp is present, the animator plays, given whether info exists. Without
            // scoreUp, existing info is refreshed without animation.
            var hasScoreChanged = scoreboardTablePluginInfo != null && scoreboardTablePluginInfo.scoreUp != null;
            var scoreboardInfoExist = scoreboardTablePluginInfo != null && scoreboardTablePluginInfo.tablePluginInfo != null;
            if (hasScoreChanged)
            {
                _topScoreboard.ShowScoreboardAnimator(scoreboardInfoExist);
            }
            if (!hasScoreChanged && scoreboardInfoExist)
            {
                _topScoreboard.UpdateScoreboardInfo(false);
            }
        }
        /// <summary>
        /// 没有操作关闭裸牌教学
        /// </summary>
        void SwitchNewbieFly()
        {
        }


        /// <summary>
        /// 看底牌按钮显示问题
        /// </summary>
        public void UpdateWatchHideTips()
        {
            // A count of -1 means the data has not been fetched: it is requested and nothing is
            // changed until a later call.
            int count = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            if (count == -1)//未获得
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }

            var tableInfo = MonoSingleton<LWDManager>.Instance.tableInfo;
            if (tableInfo == null)
            {
                return;
            }
            
            // With no uses left, the price bubble is shown and is sized to the price text's
            // preferred width plus 50.
            if (count <= 0)
            {
                int price = tableInfo.baseCardItemDiamondPrice;
                var bgTipsTxt = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                bgTipsTxt.text = price.ToString();
                var bgImg = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                bgImg.sizeDelta = new Vector2(bgTipsTxt.preferredWidth + 50, bgImg.sizeDelta.y);
                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                var redTxt = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts above 999 are clamped and shown with a smaller suffix. Example: 1200
                // becomes "999<size=18>局</size>"; 12 becomes "12局".
                if (count > 999)
                {
                    count = 999;
                    redTxt.supportRichText = true;
                    redTxt.text = string.Format("{0}<size=18>局</size>", count);
                }
                else
                {
                    redTxt.text = count.ToString() + "局";
                }
            }
            
        }


        /// <summary>
        /// Waits 20 seconds, then hides the price bubble if it is still showing.
        /// </summary>
        IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20f);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // After any delivery message, the buy items are requested again so that the base-card
            // count refreshes.
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
            if (_topScoreboard.GetScoreboardBtnShow())
            {
                // The scoreboard plugin info is requested again with actId "activity_scoreboard",
                // but only while the scoreboard button is visible.
                var sendPackage = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>("dizhu", "getScoreboardTablePluginInfo");
                (sendPackage.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
                QMsgService.Instance.SendMsg(sendPackage);
            }
        }

        public void Updateredpoint()
        {
            GameObjectEx.SetActiveEx(_boxMenu_redpoint, false);
        }
        private void ShowSharkChargeIcon()
        {
            // The first call with the icon enabled loads the button prefab asynchronously; a
            // channel check can swap in a different prefab. Later calls only toggle the existing
            // button.
            bool showSharkCharge = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + showSharkCharge);
            // !_sharkChargeBtn uses Unity's object truth test, so a destroyed button also counts
            // as missing.
            if (showSharkCharge && !_sharkChargeBtn && !_isCallSharkBtnInit)
            {
                var pathPrefabSys = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                //针对性修改按钮皮肤
                if (AppInfoManager.Instance.isNeededChannel("DOUYINZB"))
                {
                    pathPrefabSys = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }
                Transform parent = transform.Find("TopRight");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathPrefabSys, typeof(GameObject), (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    Button go = ((GameObject)obj).GetComponent<Button>();
                    if (go == null || parent == null)
                    {
                        return;
                    }
                    // The button is placed as TopRight's first child and gets a single click
                    // listener; desc or desc2 is shown depending on IsPrivilege.
                    _sharkChargeBtn = GameObject.Instantiate(go, parent);
                    _sharkChargeBtn.transform.SetAsFirstSibling();
                    
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);

                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                }, true);
                // The flag is set as soon as the load is requested, so repeated calls before the
                // callback issue no second load. If the load returns null, the flag stays set and
                // the load is not tried again.
                _isCallSharkBtnInit = true;
            }
            else
            {
                if (_sharkChargeBtn != null)
                    _sharkChargeBtn.gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
            }
        }
        Button _sharkChargeBtn;
        /// <summary>
        /// Public so other code can see or reset whether the button load was started.
        /// </summary>
        public bool _isCallSharkBtnInit = false;

        //打开免输界面
        private void OpenMianshu()
        {
            // A privilegeLevel of 0 or more opens the VIP view; a negative level opens the normal
            // view and sends a tracking event. mianshuInfo must be non-null here.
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
        //更新显示
        private void UpdateMianshuIcon()
        {

            // The button is shown only when showIcon is 1 and showTimestamp has not passed.
            // Example: showTimestamp 1000 at time 1010 gives -10, so it is hidden; at exactly 0 it
            // stays shown here, and the next Update hides it.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {

                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(true);
                }
                if ((Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString())) < 0)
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
        //鲨鱼肥肉点击按钮
        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }
        /// <summary>
        /// Frame counter for the time/desc swap. It is reset when the button hides, so the first
        /// swap after showing again is always 300 frames away.
        /// </summary>
        int counter = 0;
        /// <summary>
        /// Runs every frame while the button is visible. It recomputes the seconds left, updates
        /// the text and hides the button at 0 or below; every 300th frame it swaps the time and
        /// desc views.
        /// </summary>
        private void Update()
        {
            if (_MianshuBtn && _MianshuBtn.gameObject.activeSelf)
            {
                int leftTime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(leftTime, true);
                if (leftTime <= 0)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                    counter = 0;
                }

                counter++;
                // Example: at the 300th, 600th and further multiples of 300, if the time view is
                // showing, it gives way to desc, and the other way round.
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
