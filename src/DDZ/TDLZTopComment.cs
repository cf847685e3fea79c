/*
 * Runs the top strip of a card-table screen: the top-right dropdown menu, the top-left return and
 * watch-hidden buttons, the card maker and quick-buy panels, the row of base cards, the two
 * wildcard cards, and timed promo icons. UpdateState is the main entry point, and each table state
 * decides which of these pieces are visible and resets the cards when a round starts. Base cards
 * come in through SetBaseCardShow, which runs a 3-second reveal coroutine, lays the cards down and
 * then shows a multiplier banner. ChangeDownCardPos can cut that reveal short and re-parent the
 * cards. CardChangeGray keeps per-seat wildcard counts in two 3-slot arrays and greys cards once a
 * kind's total reaches 4. Handlers registered in OnEnable and removed in OnDisable refresh the
 * tips, red points and store data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;
using DDZ.Table;
using System;
using EvmeTia;

namespace DDZ
{
    /// <summary>
    /// Extends BaseTableTopComment; Awake below calls the base Awake first and then uses the
    /// inherited topLeft transform.
    /// </summary>
    public class TDLZTopComment : BaseTableTopComment
    {
        /// <summary>
        /// Container for the whole top-right menu; UpdateState hides it only in the final state and
        /// when the result is shown.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// The expanded dropdown; SwitchMenuPart keeps it and _boxMenuBtn in opposite visibility
        /// once their tweens finish.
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
      
        public Transform downCardsParentTrans;
        private Transform _downCardsTrans;
        private Transform _downCardsTypeTrans;
        private Image _imgBaseCardDesc;
        private Image _imgBaseCardDetail;
        /// <summary>
        /// Shown only while a base card is being flipped; Awake hides it and HideBaseCardShow hides
        /// it again.
        /// </summary>
        private Transform _showBaseCardView;    //翻牌那张牌的父节点  用于动效
        private UIBaseCardShow _tableBaseCardShow;

        private Transform _TDLZCardsTrans;      //天地赖子牌的父节点

        private Button _MianshuBtn;
        private Text _MianshuDesc;
        private GameObject _MianshuTimeGo;
        private Text _MianshuTimeTxt;

        private Button _btn_mask;
        
        public TopScoreboard _topScoreboard;    //上方第二行左侧积分排行榜
        public UICardMakerCom cardMakerCom;

        private UITableBuyCardPanel _tableBuyItemPanel;
        public UIFakeTableBuyPanel fakeTableBuyPanel;

        /// <summary>
        /// Server numbers of the base cards in sorted display order; entry i matches child i of
        /// _downCardsTrans, and CardChangeGray reads indices 0 to 2.
        /// </summary>
        List<int> basecardList = new List<int>();
        /// <summary>
        /// Wildcard counts per seat, indexed by seatID - 1, so seat IDs must be 1 to 3;
        /// TDLZCountReset zeroes them at round start.
        /// </summary>
        int[] TianLZCount = new int[3];
        int[] DiLZCount = new int[3];

        const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Multiplier values 2 to 4 each have a banner image; for any other multiplier above 1,
        /// only the detail image is loaded.
        /// </summary>
        readonly Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>()
        {
            {2, IMG_PATH+"2bei.png" },
            {3, IMG_PATH+"3bei.png" },
            {4, IMG_PATH+"4bei.png" },
        };
        /// <summary>
        /// Keys are the base-card pattern descriptions passed in as bcdesc; a description missing
        /// from this map hides the type banner instead.
        /// </summary>
        readonly Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>()
        {
            {"豹子", IMG_PATH+"baozi.png" },
            {"顺子", IMG_PATH+"shunzi.png" },
            {"大王", IMG_PATH+"dawang.png" },
            {"小王", IMG_PATH+"xiaowang.png" },
            {"双王", IMG_PATH+"shuangwang.png" },
             {"同花", IMG_PATH+"tonghua.png" },
             {"同花顺", IMG_PATH+"tonghuashun.png" },
        };

        /// <summary>
        /// Handle of the running base-card reveal; it is non-null from SetBaseCardShow until the
        /// slide-down finishes or ChangeDownCardPos stops it.
        /// </summary>
        private Coroutine baseCardShowCardCoroutine;

        private void Awake()
        {
            // The base setup runs before the lookups below, which read topLeft from the base
            // class.
            base.Awake();

            Transform topRight = transform.Find("TopRight");

            //TopRight/BtnBox
            _btnBoxGo = topRight.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnReturn").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            // The task button may be missing from the prefab, so every later use of _taskBtn is
            // null-checked.
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();

            _MianshuBtn = topRight.transform.Find("btn_mianshu").GetComponent<Button>();
            // This click listener is added directly rather than through
            // GameCommon.RegisterButtonClickEvent like the menu buttons.
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = topRight.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = topRight.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();

            //TopLeft/BtnReturn
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();

            //TopLeft/BtnWatchHide
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            //TopLeft
            Transform topLeft_part = topLeft.Find("LayoutGroup");
            // The buy panel is attached at runtime to the layout's Content node and receives the
            // screen's BtnClose button.
            _tableBuyItemPanel = topLeft_part.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

            cardMakerCom = topLeft_part.gameObject.AddComponent<UICardMakerCom>();
            // The card maker and the top-left layout share this buy panel instance.
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;
            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter = transform.Find("TopCenter");
            downCardsParentTrans = transform.Find("TopCenter/DownCards");
            _downCardsTrans = transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();

            _TDLZCardsTrans = transform.Find("TopCenter/LZCards");

            _showBaseCardView = transform.Find("TopCenter/ShowBaseCardView");
            _tableBaseCardShow = _showBaseCardView.gameObject.AddComponent<UIBaseCardShow>();
            _showBaseCardView.gameObject.SetActive(false);
            // The scoreboard is created and initialised here with its button hidden;
            // ProdDeliveryMsgRspHandler later checks whether that button is showing.
            _topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
            _topScoreboard.Init();
            _topScoreboard.ShowScoreboardBtn(false);


            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The mask starts hidden; SwitchMenuPart shows it while the dropdown is open so a tap
            // outside closes the menu.
            _btn_mask.gameObject.SetActive(false);
            
            // Button handlers are wired only after all lookups above have run, because the lambdas
            // use those fields.
            RegisterBtnsEventFunc();

            Updateredpoint();
            UpdateMianshuIcon();

            // Outside fans-match mode the task button is shown and the menu background is resized
            // to 90x300 to fit the extra entry.
            if (!FansMatchManager310.Instance.isFansMatchMode && _taskBtn != null)
            {
                _taskBtn.gameObject.SetActiveEx(true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 300f);
            }

        }

        private void OnEnable()
        {
            // Listeners live only while the object is enabled; OnDisable removes the same set.
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }
        
        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventDefine.TableWatchHideChanged, UpdateWatchHideTips);
            EventCenter.Instance.Register(UIEventID.UpdateUIHomeRedpoint, Updateredpoint);

            // Both delivery message names are sent to one handler, which refreshes the buy-item
            // data.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Register(EventDefine.MianShuDesc, UpdateMianshuIcon);

        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.TableWatchHideChanged, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(UIEventID.UpdateUIHomeRedpoint, Updateredpoint);

            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
            EventCenter.Instance.Unregister(EventDefine.MianShuDesc, UpdateMianshuIcon);

        }

        private void RegisterBtnsEventFunc()
        {
            // Setting, return and decoration entries each close the dropdown after running their
            // action.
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
            });
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
            {
                SwitchMenuPart(false);
            }, false);
            GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) =>
            {
                ReturnBtnFunc();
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
            // The tip bubble's background works as a second trigger for the same purchase flow as
            // the watch-hide button.
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);

            //监听遮罩的点击事件
            GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
            {
                // The mask only collapses the menu when the dropdown is open, so the close
                // animation is not replayed on a collapsed menu.
                if (_boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });
        }
        
        /// <summary>
        /// If free watch-hidden uses remain, opens the in-game store instead of buying. Otherwise
        /// it buys the base-card viewing product with diamonds. Example: 30 diamonds against a cost
        /// of 50 takes the pay-method query path with both numbers; 80 diamonds buys directly.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            if (DiscountStoreMgr.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>(view =>
                {
                    EventCenter.Instance.SendEvent(EventDefine.SHOP_CLOSE);
                    EventCenter.Instance.SendEvent(EventID.LXBHomeViewGoudGroup, "item");
                });
                return;
            }

            // The product comes from the table buy-item data that DiscountStoreMgr fetches through
            // SendGetTableBuyItemsInfo.
            fakeTableProduct itemInfo = DiscountStoreMgr.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;

            if (UserData.Instance.diamond < itemInfo.cost.count)//钻石不足
            {
                string exchangeStr = StoreMgr.Instance.GetExchangeProductInfoStr(itemInfo.buy_type, itemInfo.id, itemInfo.name, itemInfo.price, itemInfo.pic);
                StoreMgr.Instance.SendReqStoreQueryPayMethod(itemInfo.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchangeStr);
            }
            else
            {
                StoreMgr.Instance.BuyProduct(itemInfo.buy_type, itemInfo.id, itemInfo.cost.count.ToString(), itemInfo.name);
            }
        }

        private void ReturnBtnFunc()
        {
            LeaveTable();
        }

        private void DecorationBtnFunc()
        {
            // The action flag is set before the table-type decoration list is requested.
            DecorationMgr.Instance.withAction = DDZ.DecorationGetListWithAction.WithOpenDescorationInGame;
            DecorationMgr.Instance.GetDecorationListByType((int)eDecorationType.DecorationTypeTable);
        }

        void CancelToStartGame()
        {
            if (TiandilaiziManager.Instance.inGame)
            {

            }

        }

        //离开房间
        private void LeaveTable()
        {
            // Two windows are opened before the room-leave message is sent.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();

            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        /// <summary>
        /// 右下角菜单状态切换
        /// </summary>
        /// <param name="switchDo"></param>
        void SwitchMenuPart(bool switchDo)
        {
            // The mask follows the requested state at once, while the dropdown itself only changes
            // when the tweens complete.
            _btn_mask.gameObject.SetActive(switchDo);

            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete = () =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    // The close, setting, decoration and return buttons are set small here, and
                    // the delayed scale tweens started below grow them back.
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                };
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                // The 0.22 s delay starts the settle-back to 1 just after the 0.12 s overshoot
                // that began at 0.1 s has ended.
                _imgMenubg.transform.DOScaleY(1, 0.05f).SetDelay(0.22f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.21f);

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
                    _taskBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.35f).onComplete = () =>
                    {
                        // The callback fires 0.39 s after opening, so it stops if the close button
                        // has been destroyed by then.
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
                // Button animators are switched off before the collapse tweens begin.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;
                }


                // The dropdown is deactivated and the menu button reactivated only when the
                // background fade ends, 0.21 s after the call.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).onComplete = () => 
                { 
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                if (_taskBtn != null)
                {
                    // The collapse runs bottom-up in the reverse of the opening order: task,
                    // return, decoration, setting, then the close button.
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);

                }
                _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);

                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);

                _boxSettingBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);

                _boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.1f);

                // The menu button fades back in at 0.16 s, overshoots to 1.1 and settles at 1 from
                // 0.22 s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1, 1, 1), 0.03f).SetDelay(0.22f);
            }
        }

        void SetBtnActive(GameObject obj, bool active)
        {
            // SetActive is called only when the state would actually change.
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }
        public void UpdateState(int stat)
        {
            // The state is stored on the manager and passed to the card maker before any
            // visibility in this view changes.
            TiandilaiziManager.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case TiandilaiziManager.TABLE_STATE_IDLE:
                case TiandilaiziManager.TABLE_STATE_WAITING_START://当前出牌玩家
                    _downCardsTypeTrans.SetTransActive(false);

                    // Resets the menu when the box is hidden, or when the dropdown and menu button
                    // show the same state (both on or both off). Example: box active, dropdown
                    // open and menu button hidden leaves an open menu as it is.
                    if (!_btnBoxGo.activeSelf || (_boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf))
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }

                    // _btnBoxGo is active here whichever branch ran above, so the return button is
                    // shown.
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);

                    //左上角改牌器
                    if (stat == TiandilaiziManager.TABLE_STATE_IDLE)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo();
                        cardMakerCom.ShowCardMaker();
                    }

                    // Round start: both card rows turn face down and the wildcard counts go back
                    // to zero.
                    DownCardResetShow();
                    TDLZCardResetShow();
                    TDLZCountReset();

                    ShowSharkChargeIcon();

                    break;
                case TiandilaiziManager.TABLE_STATE_USER_DIZHU:
                case TiandilaiziManager.TABLE_STATE_USER_JIABEI:
                case TiandilaiziManager.TABLE_STATE_PLAYING:
                    // The same menu-restore check as in the idle and waiting states.
                    if (!_btnBoxGo.activeSelf || (_boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf))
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
                    TDLZCardResetShow();
                    fakeTableBuyPanel.ShowPanel(false);

                    // Showing the base-card row also moves the wildcard cards to x = 119.
                    SwitchDownCardShow(true);

                    ShowSharkChargeIcon();

                    break;
                case TiandilaiziManager.TABLE_STATE_FINAL:
                    // In the final state the menu box is hidden, but the return button stays
                    // visible.
                    _btnBoxGo.SetActive(false);
                    _returnBtn.gameObject.SetActive(true);
                    UpdateWatchHideTips();
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ResetCardMaker();
                    fakeTableBuyPanel.ShowPanel(false);


                    //右上角清除鲨鱼按钮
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
        /// Hides every top control before the result display, including the return button that the
        /// final state keeps visible.
        /// </summary>
        public void ForShowJiesuan()
        {

            _btnBoxGo.SetActive(false);
            _returnBtn.gameObject.SetActive(false);
            _witchHideBtn.gameObject.SetActive(false);
            cardMakerCom.HideCardMaker();

            //右上角清除鲨鱼按钮
            if (_sharkChargeBtn != null)
            {
                SetBtnActive(_sharkChargeBtn.gameObject, false);
            }
        }
        /// <summary>
        /// 原始地主牌显示状态
        /// </summary>
        /// <param name="isShow"></param>
        public void SwitchDownCardShow(bool isShow)
        {
            downCardsParentTrans.gameObject.SetActive(isShow);
            // Wildcard cards sit at x = 119 beside visible base cards, or at x = 60 when the base
            // cards are hidden.
            Vector2 vec = isShow ? new Vector2(119f, 0f) : new Vector2(60f, 0f);
            _TDLZCardsTrans.localPosition = vec;
        }
        /// <summary>
        /// 改牌器设置地主牌
        /// </summary>
        /// <param name="downcards"></param>
        public void DownCardShow(List<int> downcards, bool doRotate)
        {
            // basecardList is cleared first, so a first entry of -1 leaves it empty and leaves the
            // cards as they are.
            basecardList.Clear();
            if (downcards[0] == -1)
                return;
            // Cards are sorted before display, and sorted card i goes to child i, so there must be
            // at least as many children as cards.
            List<CardInfo> list = CardCommon.GetCardListSorted(downcards);
            for (int i = 0; i < list.Count; i++)
            {
                var firstCard = _downCardsTrans.GetChild(i).gameObject;
                CardInfo _info = list[i];
                // The child is renamed to the card's server number.
                firstCard.name = _info.ServerNum.ToString();
                firstCard.GetOrAddComponent<TDLZCardEndComponent>().SetCardInfoByServerNum(_info.ServerNum, doRotate);
                basecardList.Add(_info.ServerNum);
            }
        }


        /// <summary>
        /// 翻底牌的那张牌 用于动效
        /// </summary>
        /// <param name="baseCardItem"></param>
        public void ShowBaseCardShow(int baseCardItem)
        {
            // The type banner is hidden while a single base card is shown flipping.
            _downCardsTypeTrans.SetTransActive(false);
            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.BackBaseCardShow();
            _tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
        }

        /// <summary>
        /// 隐藏翻底牌那张牌 
        /// </summary>
        public void HideBaseCardShow()
        {
            _tableBaseCardShow.BackBaseCardShow();
            _showBaseCardView.gameObject.SetActive(false);
        }

        /// <summary>
        /// 隐藏结果面板调用
        /// </summary>
        /// <param name="basecardShow"></param>
        /// <param name="bcdesc"></param>
        /// <param name="bcmulti"></param>
        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
            // The handle is kept so ChangeDownCardPos can stop the reveal before it completes.
            baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
        }

        /// <summary>
        /// Cached arguments of the current reveal, which ChangeDownCardPos uses to finish it at
        /// once.
        /// </summary>
        List<int> _basecardShow = new List<int>();
        string _bcdesc;
        int _bcmulti;
        /// <summary>
        /// 翻底牌
        /// </summary>
        private IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
        {
            _basecardShow = basecardShow;
            _bcdesc = bcdesc;
            _bcmulti = bcmulti;

            _showBaseCardView.gameObject.SetActive(true);
            _tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
            _tableBaseCardShow.RunAction();
            yield return new WaitForSeconds(3);
            HideBaseCardShow();
            DownCardShow(basecardShow, false);
            BaseCardDown(bcdesc, bcmulti);
        }
        /// <summary>
        /// The cards start 80 units up and slide to 0 over 0.5 s. The coroutine handle is cleared
        /// when they arrive, so a later ChangeDownCardPos does not replay the reveal end.
        /// </summary>
        private void BaseCardDown(string bcdesc, int bcmulti)
        {
            _downCardsTrans.localPosition = new Vector2(0, 80);
            SwitchDownCardShow(true);
            _downCardsTrans.DOLocalMoveY(0, 0.5f).onComplete = () =>
            {
                _downCardsTrans.localPosition = new Vector2(0, 0);
                baseCardShowCardCoroutine = null;
                // The banner appears only when both the description and the multiplier were
                // supplied; the defaults are null and -1.
                if (bcdesc != null && bcmulti != -1)
                {
                    ShowBaseCardMultiInfo(bcdesc, bcmulti);
                }
            };
        }

        public void DownCardResetShow()
        {
            // Every base-card child is turned face down, whatever was shown before.
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                _downCardsTrans.GetChild(i).gameObject.GetOrAddComponent<TDLZCardEndComponent>().ShowBack();
            }
        }

        /// <summary>
        /// 下方那两张牌
        /// </summary>
        /// <param name="isShow"></param>
        public void SwitchDownLZCardShow(bool isShow)
        {
            _TDLZCardsTrans.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 地主赖子牌重置
        /// </summary>
        public void TDLZCardResetShow()
        {
            // Every wildcard child is reset to its wildcard back face.
            for (int i = 0; i < _TDLZCardsTrans.childCount; i++)
            {
                _TDLZCardsTrans.GetChild(i).gameObject.GetOrAddComponent<TDLZCardEndComponent>().ShowBackLZ();
            }
        }

        public void TDLZCardShow(int laizi, int type)
        {
            // A value of -1 means no wildcard and leaves the card unchanged. type is the child
            // index, and CardChangeGray treats child 0 as the tian wildcard and child 1 as the di
            // wildcard.
            if (laizi == -1) return;

            GameObject card = _TDLZCardsTrans.GetChild(type).gameObject;
            card.GetComponent<TDLZCardEndComponent>().SetLZCard(laizi, type);
            card.name = laizi.ToString();
        }

        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            // If the reveal is still running, it is finished at once: the coroutine stops, the
            // slide tween is killed before its completion callback runs, the flip view is hidden,
            // and the cached cards and banner are shown. A cached multiplier of -1 makes
            // ShowBaseCardMultiInfo return without showing anything.
            if (baseCardShowCardCoroutine != null)
            {
                StopCoroutine(baseCardShowCardCoroutine);
                baseCardShowCardCoroutine = null;
                _downCardsTrans.DOKill();
                HideBaseCardShow();
                DownCardShow(_basecardShow, false);
                ShowBaseCardMultiInfo(_bcdesc, _bcmulti);
            }

            // The slide offset is cleared in case it was interrupted partway through.
            _downCardsTrans.localPosition = new Vector2(0f, 0f);
            SwitchDownCardShow(true);
            if (isCardMakerShow)
            {
                // With the card maker shown, the card row moves under the card maker's card area
                // at its origin; otherwise it goes back under the top centre at x = -51.
                downCardsParentTrans.SetParent(cardMakerCom.cardsTrans);
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
                downCardsParentTrans.localPosition = new Vector3(0f, 0f, 0f);
            }
            else
            {
                downCardsParentTrans.SetParent(_topCenter);
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
                downCardsParentTrans.localPosition = new Vector3(-51f, 0f, 0f);
            }
        }

        public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
        {
            // A multiplier of 1 or less leaves the banner untouched. Example: a known description
            // with multiplier 3 loads the 3x image and the detail image, then animates after 1.5
            // s; a multiplier of 5 loads only the detail image.
            if (bcMulti <= 1) return;
            if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out string imgName))
            {

                if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                    BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);

                BaseCardsDescMultiDetailLoad(imgName);
                StartCoroutine(CoPlayAni_BaseCardMulti());
            }
            else
            {
                _downCardsTypeTrans.SetTransActive(false);
            }
        }
        private IEnumerator CoPlayAni_BaseCardMulti()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            PlayAni_BaseCardMulti();
        }
        private void BaseCardsDescMultiLoad(string loadPath)
        {
            _imgBaseCardDesc.LoadImage(loadPath);
        }
        private void BaseCardsDescMultiDetailLoad(string loadPath)
        {
            _imgBaseCardDetail.LoadImage(loadPath);
        }
        readonly Vector3 BASE_CARD_DESC_SCALE = new Vector3(2, 2, 2);
        /// <summary>
        /// The description image starts transparent at double scale, then fades in and shrinks to 1
        /// over 0.1 s while moving to y = 26. The detail image fades in next and fades out 2 s
        /// later.
        /// </summary>
        private void PlayAni_BaseCardMulti()
        {
            if (null == _imgBaseCardDesc) return;
            // Tweens from an earlier banner are killed first, and that fires their OnKill chains
            // as well.
            _imgBaseCardDesc.DOKill();
            _imgBaseCardDesc.transform.DOKill();

            _downCardsTypeTrans.SetTransActive(true);

            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0);
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
            _imgBaseCardDesc.DOFade(1, 0.1f);
            _imgBaseCardDesc.transform.DOLocalMoveY(26f, 0.1f);
            // DOTween calls OnKill when a tween completes as well as when it is killed, so the
            // detail fade follows even if this tween is interrupted.
            _imgBaseCardDesc.transform.DOScale(Vector3.one, 0.1f).OnKill(() =>
            {
                _imgBaseCardDetail.DOFade(1, 0.2f).OnKill(() =>
                {
                    StartCoroutine(CoBaseCardDetailFade());
                });
            });
        }


        public void CardChangeGray(int seatID, List<List<int>> outcards)
        {
            // The seat's counts are rebuilt first, and the totals across all three seats are
            // checked after that.
            CardGraySeatID(seatID, outcards);

            // A total of 4 across seats greys the tian wildcard display card and every base card
            // that is a tian wildcard; the di check below works the same way. basecardList must
            // hold at least three entries.
            if (TianLZCount[0] + TianLZCount[1] + TianLZCount[2] == 4)//天赖子4张 变灰
            {
                _TDLZCardsTrans.GetChild(0).GetComponent<TDLZCardEndComponent>().SetGrayShow(true);//天赖子
                for (int i = 0; i < 3; i++)
                {
                    if (GameCommon.IsTianWildCard(basecardList[i]))
                    {
                        _downCardsTrans.GetChild(i).GetComponent<TDLZCardEndComponent>().SetGrayShow(true);//天赖子
                    }
                }
            }

            if (DiLZCount[0] + DiLZCount[1] + DiLZCount[2] == 4)//地赖子4张 变灰
            {
                _TDLZCardsTrans.GetChild(1).GetComponent<TDLZCardEndComponent>().SetGrayShow(true);//地赖子
                for (int i = 0; i < 3; i++)
                {
                    if (GameCommon.IsNormalWildCard(basecardList[i]))
                    {
                        _downCardsTrans.GetChild(i).GetComponent<TDLZCardEndComponent>().SetGrayShow(true);//地赖子
                    }
                }
            }
        }

        /// <summary>
        /// Recounts one seat from every group it has played, so outcards must be the seat's full
        /// history for the totals to be right. Example: seat 2 has played two di wildcards, so
        /// DiLZCount[1] becomes 2.
        /// </summary>
        private void CardGraySeatID(int seatID, List<List<int>> outcards)
        {
            TianLZCount[seatID - 1] = 0;
            DiLZCount[seatID - 1] = 0;

            foreach (var item in outcards)
            {
                foreach (var card in item)
                {
                    // Codes below 54 are treated as ordinary cards: any base card with the same
                    // number is greyed, and the card is not counted.
                    if (card < 54)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (card == basecardList[i])
                            {
                                _downCardsTrans.GetChild(i).GetComponent<TDLZCardEndComponent>().SetGrayShow(true);
                            }
                        }

                        continue;
                    }

                    //判断单张是天赖子还是地赖子
                    if (GameCommon.IsNormalWildCard(card))//地赖子
                    {
                        DiLZCount[seatID - 1]++;
                    }
                    else if (GameCommon.IsTianWildCard(card))//同理 天赖子
                    {
                        TianLZCount[seatID - 1]++;
                    }
                }
            }
        }

        public void TDLZCountReset()
        {
            for (int i = 0; i < 3; i++)
            {
                TianLZCount[i] = 0;
                DiLZCount[i] = 0;
            }
        }

        IEnumerator CoBaseCardDetailFade()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
            _imgBaseCardDetail.DOKill();
            _imgBaseCardDetail.DOFade(0, 0.2f);
        }

        #region 钻石解锁看底牌
        public void UpdateWatchHideTips()
        {
            // A count of -1 means the buy-item data is not loaded yet, so this call only requests
            // it and returns.
            int kdpCount = DiscountStoreMgr.Instance.GetTableKDPCount();

            if (kdpCount == -1) //需要获取新的数据渲染
            {
                DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo();   
                return;
            }

            TableInfo tableInfo = TiandilaiziManager.Instance.tableInfo;
            if (tableInfo == null) return;

            // With free uses left, the red point shows the count. Counts above 999 are shown as
            // 999 with a smaller-sized suffix; for example, 1200 is shown as 999.
            if ((kdpCount > 0))//可以显示看底牌次数
            {
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                Text txtUnlockCount = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();

                if (kdpCount > 999)
                {
                    kdpCount = 999;
                    txtUnlockCount.supportRichText = true;
                    txtUnlockCount.text = $"{kdpCount}<size=18>局</size>";
                }
                else
                {
                    txtUnlockCount.text = kdpCount + "局";
                }
            }
            else //使用钻石解锁看底牌
            {
                // With no free uses, the tip shows the table's diamond price and the background is
                // sized to the text width plus 50.
                int pirce = tableInfo.baseCardItemDiamondPrice;
                Text txt_unlockPrice = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                txt_unlockPrice.text = pirce.ToString();
                RectTransform bgRect = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                bgRect.sizeDelta = new Vector2(txt_unlockPrice.preferredWidth + 50, bgRect.sizeDelta.y);

                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
        }

        private IEnumerator HideWatchHideTips()
        {
            // After 20 seconds the tip is hidden if it still exists and is showing.
            yield return new WaitForSeconds(20f);
            if (!!_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }
        #endregion

        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // A delivered product refreshes the buy-item data. If the scoreboard button is
            // showing, the table scoreboard info is also requested for the fixed activity id.
            DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo();

            if (_topScoreboard.GetScoreboardBtnShow())
            {
                var package = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>("dizhu", "getScoreboardTablePluginInfo");
                (package.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
                QMsgService.Instance.SendMsg(package);
            }
        }

        public void Updateredpoint()
        {

            // Only the menu red point is null-checked; when it exists, both red points are hidden.
            if (_boxMenu_redpoint == null)
            {
                return;
            }

            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }

        /// <summary>
        /// 游戏内。鲨鱼召回按钮的显示
        /// </summary>
        void  ShowSharkChargeIcon() {

            // The button prefab is loaded once. The flag is set right after the async load starts,
            // so calls made before it finishes do not load a second copy. Later calls only toggle
            // the existing button.
            bool showIcon = SharkChargeMgr.Instance.ShowSharkChargeIcon;

            QDebug.Log("[dyd charge] show icon " + showIcon.ToString());
            if (showIcon && _sharkChargeBtn == null    && !_isCallSharkBtnInit)
            {
                string path = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";

                // One channel uses its own prefab path instead of the common one.
                if (AppInfoManager.Instance.isNeededChannel("DOUYINZB")) {
                    path = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), (obj) => {
                    Button resGo = ((GameObject)obj).GetComponent<Button>();
                    // The instance is placed first among TopRight's children, its listeners are
                    // replaced, and one of two descriptions is shown depending on IsPrivilege.
                    _sharkChargeBtn = GameObject.Instantiate(resGo, transform.Find("TopRight"));
                    _sharkChargeBtn.transform.SetAsFirstSibling();
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!SharkChargeMgr.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(SharkChargeMgr.Instance.IsPrivilege);
                });

                _isCallSharkBtnInit = true;
            }
            else
            {
                if (_sharkChargeBtn != null) {
                    _sharkChargeBtn.gameObject.SetActive(SharkChargeMgr.Instance.ShowSharkChargeIcon);
                }
            }
        }

        private bool _isCallSharkBtnInit = false;
        void SharkChargeBtnFunc()
        {
            SharkChargeMgr.Instance.OnClickShakeBtn(2);
        }

        Button _sharkChargeBtn;
        void OpenMianshu()
        {
            // A privilege level of 0 or more opens the VIP view; otherwise the regular view opens
            // and a tracking event is sent. The click sound plays in both cases.
            if (MianshuMgr.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
                DDZUIMgr.Instance.OpenWindow<UIMianshuVipView>();
            else
            {
                DDZUIMgr.Instance.OpenWindow<UIMianshuView>();

                GAManager.Instance.track("GameWinPopMianShu");
            }

            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        private void UpdateMianshuIcon()
        {
            // The icon shows only when showIcon is 1 and the end timestamp has not passed.
            // Example: showTimestamp 1000 with the current time 1005 gives -5, so it is hidden.
            if (MianshuMgr.Instance.mianshuInfo != null && MianshuMgr.Instance.mianshuInfo.showIcon == 1)
            {
                if(_MianshuBtn)
                _MianshuBtn.gameObject.SetActive(true);

                if (MianshuMgr.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
                {
                    if(_MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                if(_MianshuBtn)
                _MianshuBtn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Frames counted while the icon is visible, used to alternate its two labels.
        /// </summary>
        int counter;
        private void Update()
        {
            // While the icon is visible, the countdown text is recomputed every frame, and the
            // icon hides when it reaches zero.
            if (_MianshuBtn.gameObject.activeSelf)
            {
                int CoundTime = MianshuMgr.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(CoundTime);
                if (CoundTime <= 0)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                    counter = 0;
                }
                
                counter++;
                // Every 300 visible frames the icon swaps between its description and its
                // countdown label.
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
