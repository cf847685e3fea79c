/*
 * Builds and drives the top bar of a card table: Awake finds the top-right menu box and the
 * top-left return and watch-hide buttons, attaches the buy-card panel, card maker and quick-buy
 * panel components at runtime, and wires their click handlers. UpdateState receives a table state
 * number, stores it on the TALVARIOManager singleton and shows or hides the menu box, return
 * button and card maker for that phase. The menu box opens and closes through SwitchMenuPart,
 * which runs staggered DOTween scale and fade tweens and flips active flags in their completion
 * callbacks. While the object is enabled it listens for watch-hide and bankruptcy events and for
 * two product-delivery messages, and UpdateWatchHideTips shows either the remaining count or a
 * price on the watch-hide button. Leaving the table, by button outside the guide or by bankruptcy,
 * opens two sniper anchor windows, clears game flags and sends a room-leave message.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using DG.Tweening;
namespace DDZ
{
    /// <summary>
    /// Derives from BaseTableTopComment; topLeft, used in Awake, is not declared here and comes
    /// from that base class.
    /// </summary>
    public class TALVARIOTopComment : BaseTableTopComment
    {
        #region UI component 
        //相关的GameObject
        private GameObject _btnBoxGo;       //按钮盒子
        /// <summary>
        /// Expanded half of the menu box ("downPart"). At rest it and _boxMenuBtn have opposite
        /// active states: SwitchMenuPart flips both in the same tween callback, and UpdateState
        /// treats them being equal as a state to reset.
        /// </summary>
        private GameObject _boxPartGo;      //按钮盒子
        private Button _boxMenuBtn;      //盒子菜单按钮
        /// <summary>
        /// Both red points are only ever switched off, by Updateredpoint, in the shown code.
        /// </summary>
        private GameObject _boxMenu_redpoint;      //盒子菜单按钮红点
        private Button _boxMenuCloseBtn; //盒子关闭按钮
        private Button _boxSettingBtn;  //打开设置按钮
        /// <summary>
        /// May be null: Awake looks it up with ?. so a missing BtnTask child leaves this null, and
        /// every later use is guarded by a null check.
        /// </summary>
        private Button _taskBtn;  //打开任务按钮
        private Button _boxDecorationBtn;  //打开装扮界面按钮 
        private Button _boxRuleBtn;     //打开规则界面按钮
        private GameObject _boxDecoration_redpoint;     //装扮红点
        private Image _imgMenubg;       //背景图

        private Button _returnBtn;      //返回按钮
        private Button _witchHideBtn;   //查看地主牌按钮
        private Transform _witchHideRed;//查看地主牌红点
        /// <summary>
        /// Price bubble shown instead of the red point when no watch-hide uses are left; its bg
        /// child is itself a button bound to the same click handler as _witchHideBtn.
        /// </summary>
        private Transform _btnWatchHideTips; //小费用了

        private Transform _topCenter;   //顶部中间节点

        private Image _imgBaseCardDesc;     // 底牌 desc
        private Image _imgBaseCardDetail;   // 底牌 detail
        private Transform _showBaseCardView;//底牌显示节点
        private UIBaseCardShow _tableBaseCardShow;

        private Button _btn_mask;           //mask

        /// <summary>
        /// Added to the LayoutGroup node in Awake rather than found, and handed the buy panel so
        /// both share one instance.
        /// </summary>
        public UICardMakerCom cardMakerCom;
        private UITableBuyCardPanel _tableBuyItemPanel;     //游戏中购买道具界面
        /// <summary>
        /// Added to TableQuickBuyItemPanel in Awake; UpdateState hides it in the 12/13/14/20 states
        /// and the final state.
        /// </summary>
        public UIFakeTableBuyPanel fakeTableBuyPanel;        //跳转购物
        #endregion

        #region data
        private List<int> basecardList = new List<int>();
        private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>
        {
            {2, IMG_PATH + "2bei.png"},
            {3, IMG_PATH + "3bei.png"},
            {4, IMG_PATH + "4bei.png"},
        };

        private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>
        {
            {"豹子", IMG_PATH + "baozi.png"},
            {"顺子", IMG_PATH + "shunzi.png"},
            {"大王", IMG_PATH + "dawang.png"},
            {"小王", IMG_PATH + "xiaowang.png"},
            {"双王", IMG_PATH + "shuangwang.png"},
            {"同花", IMG_PATH + "tonghua.png"},
            {"同花顺", IMG_PATH + "tonghuashun.png"},
        };

        private Coroutine baseCardShowCardCoroutine = null;     //底牌展示协程
        private List<int> _basecardShow = new List<int>();
        private string _bcdesc;
        private int _bcmulti;
        #endregion

        #region life cycle
        void Awake()
        {
            // Runs the base setup before any lookups, since topLeft belongs to the base class.
            base.Awake();
            Transform TopRight = transform.Find("TopRight");
            _btnBoxGo = TopRight.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxRuleBtn = _btnBoxGo.transform.Find("downPart/BtnRule").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            // The null-conditional means a prefab without BtnTask yields a null _taskBtn instead
            // of throwing here.
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();

            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            Transform LayoutGroup = topLeft.Find("LayoutGroup");
            // The buy panel is created on the Content child and initialised with the BtnClose
            // button found directly under this object.
            _tableBuyItemPanel = LayoutGroup.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

            // cardMakerCom receives the same UITableBuyCardPanel instance created just above, so
            // it must be created after that panel.
            cardMakerCom = LayoutGroup.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;
            
            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();
            
            _topCenter = transform.Find("TopCenter");
            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The mask starts hidden; SwitchMenuPart shows it only while the menu is open, so a
            // tap on it closes the menu.
            _btn_mask.gameObject.SetActive(false);
            RegisterBtnsEventFunc();
            Updateredpoint();
            // The task button is only revealed outside fans match mode and only if it was found;
            // the menu background is resized to 90 by 400 at the same time.
            if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && _taskBtn != null)
            {
                GameObjectEx.SetActiveEx(_taskBtn.gameObject, true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 400);
            }
        }
        void OnEnable()
        {
            // Listeners live only while the object is enabled; OnDisable removes exactly the same
            // four registrations so each enable/disable pair stays balanced.
            OnAddListener();
        }
        void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.WATCH_HIDE_CARD, UpdateWatchHideTips);
            EventCenter.Instance.Register(EventType.BANKRUPT_TO_LOBBY, BankruptToLobby);
            // Both delivery message names route to the same handler, which re-requests table buy
            // info.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.WATCH_HIDE_CARD, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(EventType.BANKRUPT_TO_LOBBY, BankruptToLobby);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }
        #endregion

        #region 按钮注册
        private void RegisterBtnsEventFunc()
        {
            //打开设置按钮注册自定义点击事件
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                // Settings, rule and decoration collapse the menu after opening their window; the
                // task button leaves the menu open.
                SwitchMenuPart(false);
            });
            //游戏内任务按钮
            if (_taskBtn!=null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, (Button btn) =>
                {
                    MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);//向服务器发送信息
                });
            }
            //打开盒子按钮注册自定义点击事件
            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (Button btn) =>
            {
                SwitchMenuPart(true);
            });
            //关闭盒子按钮注册自定义点击事件
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (Button btn) =>
            {
                SwitchMenuPart(false);
            },true,false);
            //打开规则按钮注册自定义点击事件
            GameCommon.RegisterButtonClickEvent(_boxRuleBtn, (Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleV4View>();
                SwitchMenuPart(false);
            },true,false);

            //返回按钮注册自定义点击事件
            GameCommon.RegisterButtonClickEvent(_returnBtn, (Button btn) =>
            {
                ReturnBtnFunc();
            },true,false);

            //打开装扮界面按钮
            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (Button btn) =>
            {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            },true,false);
            //查看当前地主牌
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);
            GameCommon.RegisterButtonClickEvent(_btn_mask, (Button btn) =>
            {
                // The mask only collapses the menu when the expanded part is active, so a stray
                // tap while already closed does not replay the close tweens.
                if (_boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });
        }

        /// <summary>
        /// 查看当前地主牌
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            // A positive remaining count (for example 3) opens the in-game store and switches it
            // to the item tab through two events sent once the window opens, then returns without
            // buying. A count of 0 or -1 falls through to the purchase path below.
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)   //倒计时
            {
                //弹出购买界面
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(
                    (UIBaseView view) =>
                    {
                        EventCenter.Instance.SendEvent(EventType.OPEN_POP_SHOP);
                        EventCenter.Instance.SendEvent(EventType.SHOP_TABLE_OPEN_TAB, "item");
                    });
                return;
            }

            // Price and identity of the watch-hide product come from the showBaseCard entry of the
            // cached table buy info.
            fakeTableProduct productInfo = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;

            // If the player's diamonds are below the product cost, a payment-method query is sent
            // with the cost, current diamonds and an exchange tip string; otherwise the product is
            // bought directly with quantity "1".
            if (UserData.Instance.diamond < productInfo.cost.count)    //钻石不够
            {
                string tipsStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buy_type, productInfo.id, productInfo.name, productInfo.price, productInfo.pic, "", "1");
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(productInfo.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", tipsStr);
            }
            //钻石足够
            else
            {
                MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id, productInfo.cost.count.ToString(), productInfo.name, "1", "");
            }
        }
        /// <summary>
        /// 返回按钮按下
        /// </summary>
        private void ReturnBtnFunc()
        {
            // Clears the bankrupt-new-round flag before leaving, so only a manual return resets
            // it; BankruptToLobby does not.
            MonoSingleton<TALVARIOManager>.Instance.isBankruptNewRound = false;
            LeaveTable();
        }

        /// <summary>
        /// 打开装扮界面按钮
        /// </summary>
        private void DecorationBtnFunc()
        {
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType((int)eDecorationType.DecorationTypeTable);
        }

        /// <summary>
        /// 手动开始游戏
        /// </summary>
        private void CancelToStartGame()
        {
            if (MonoSingleton<TALVARIOManager>.Instance.inGame)
            {
                return;
            }
            MonoSingleton<TALVARIOManager>.Instance.StartGame();
        }

        /// <summary>
        /// 申请离开牌桌
        /// </summary>
        private void LeaveTable()
        {
            // While the guide table window is active, leaving opens the secondary hall and sends
            // two guide events with false, then returns, skipping the room-leave message and flag
            // resets below.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableTALVARIO>())
            {
                MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("qiwangwuersan");
                EventCenter.Instance.SendEvent(EventType.GUIDE_LEAVE_TABLE_TO_VIDEO, false);
                EventCenter.Instance.SendEvent(EventType.GUIDE_VIDEO_PLAY_FINISHED, false);
                return;
            }
            // Normal leave: opens the two sniper anchor windows, marks the game as not running,
            // clears the sniper result and sends the room-leave request to the server.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            MonoSingleton<TALVARIOManager>.Instance.inGame = false;
            MonoSingleton<TALVARIOManager>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            //离开牌桌 默认拉起的前端大厅界面
            HallInfo.Instance.roomList.selectModeInit = 19;
        }

        /// <summary>
        /// Same leave sequence as LeaveTable's normal branch, but it first flags the leave as
        /// bankrupt on TableManager and never checks for the guide window.
        /// </summary>
        private void BankruptToLobby()
        {
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            MonoSingleton<TALVARIOManager>.Instance.inGame = false;
            MonoSingleton<TALVARIOManager>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            //离开牌桌 默认拉起的前端大厅界面
            HallInfo.Instance.roomList.selectModeInit = 19;
        }

        /// <summary>
        /// Opens (true) or closes (false) the menu box with tweens. The mask is shown exactly while
        /// the menu is open. Opening shrinks the menu button to 0.7 and fades it out in 0.1 s; its
        /// completion hides it, activates the panel and sets each child's small starting scale.
        /// </summary>
        void SwitchMenuPart(bool switchDo)
        {
            // Returns early if the object has been destroyed or the mask was never found; Unity's
            // overloaded == reports destroyed objects as null.
            if (_btn_mask == null)
            {
                return;
            }
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete = () =>
                {
                    // Tween callbacks can fire after the object is destroyed, so the button is
                    // rechecked before touching it.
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

                // Background fades in and overshoots to 1.05 on Y during 0.1 to 0.22 s, then
                // settles to 1 by 0.27 s.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);

                // Each child fades in, overshoots to 1.05 and settles to 1, with start delays
                // staggered top to bottom: close 0.1, setting 0.13, decoration 0.17, rule 0.2,
                // task 0.23 s. For the close button: 0.1 + 0.11 = 0.21 s at 1.05, then 0.04 s to
                // reach 1 at 0.25 s.
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.21f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.24f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.28f);

                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.20f);
                _boxRuleBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.20f);
                _boxRuleBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.31f);

                if (_taskBtn!=null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
                    // The idle Animators on the buttons are switched on in this completion
                    // callback, at 0.35 + 0.04 = 0.39 s, after every scale tween has finished.
                    _taskBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.35f).onComplete = () =>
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
                
            }
            else
            {
                // Animators are switched off first, since an enabled Animator can keep writing the
                // transforms the close tweens animate.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;
                }

                // The panel is deactivated and the menu button reactivated only when the
                // background fade ends, at 0.03 + 0.18 = 0.21 s, which keeps the two active states
                // opposite.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).onComplete = () =>
                {
                    if (_boxPartGo == null)
                    {
                        return;
                    }
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
                }
                
                // Children collapse in reverse order of opening: task at 0, rule 0 to 0.01,
                // decoration 0.03 to 0.04, setting 0.07 to 0.08, close 0.09 to 0.10 s.
                _boxRuleBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);

                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);

                _boxSettingBtn.transform.DOScale(new Vector3(0f, 0f, 1), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);

                _boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0f, 1), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.10f);

                // The menu button's fade and 1.1 overshoot start at 0.16 s and settle to 1 at 0.25
                // s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.22f);
            }
        }
        //激活或关闭Gameobject
        void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }
        #endregion

        #region 处理牌桌状态的相关功能
        /// <summary>
        /// 根据牌桌状态改变按钮
        /// </summary>
        /// <param name="stat"></param>
        public void UpdateState(int stat)
        {
            // The state is stored on the manager before the card maker sees it, so anything
            // reading curTopState during cardMakerCom.UpdateState already gets the new value.
            MonoSingleton<TALVARIOManager>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case 10:
                case 11:
                    //判断是否需要重置盒子栏 
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        //进入游戏要显示盒子栏
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    //盒子栏显示返回按钮
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    // State 10 hides the card maker; state 11 first requests fresh table buy info
                    // and then shows it.
                    if (stat == 10)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(SceneType.Table);
                        cardMakerCom.ShowCardMaker();
                    }
                    SetDiZhuCardState(false);
                    break;
                case 12: //买底牌
                case 13: //乱抢
                case 14: //顺抢地主
                case 20: //with
                         //判断是否需要重置盒子栏 
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        //进入游戏要显示盒子栏
                        _btnBoxGo.SetActive(!cardMakerCom.GetCardRecorderShow());
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    //盒子栏显示返回按钮
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _returnBtn.gameObject.SetActive(false);
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ShowCardMaker();
                    // After a reconnect the card maker is reset so it does not keep data from
                    // before the reconnection.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        cardMakerCom.ResetCardMaker();
                    }
                    fakeTableBuyPanel.ShowPanel(false);
                    SetDiZhuCardState(stat!=12);
                    break;
                // Final state: the box is hidden and the return button shown, the watch-hide tips
                // are refreshed while the watch-hide button is hidden, and the card maker is
                // reset.
                case TALVARIOManager.TABLE_STATE_FINAL:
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
        /// 进入结算阶段 需要提前显示地主牌效果
        /// </summary>
        public void ForShowJiesuan()
        {
            // Hides every top control and the card maker ahead of the settlement display.
            _btnBoxGo.SetActive(false);
            _returnBtn.gameObject.SetActive(false);
            _witchHideBtn.gameObject.SetActive(false);
            cardMakerCom.HideCardMaker();
        }

        public void HideBaseCardShow()
        {

        }

        public void SetBaseCardShow(List<int> basecardShow, string bcdesc=null, int bcmulti=-1)
        {
        }

        public void UpdateWatchHideTips()
        {
            // The count drives three cases: -1, meaning buy data not yet requested, sends a
            // request and stops; 0 or any other negative shows the price bubble; a positive count
            // shows the red point.
            int kdpLeftNun = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            
            if (kdpLeftNun==-1)
            {
                //-1 未请求购买数据
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(SceneType.Table);
                return;
            }
            //向牌桌对象获取倍率信息
            TableInfo tableinfo = MonoSingleton<TALVARIOManager>.Instance.tableInfo;
            // Without table info there is no price to show, so nothing is updated.
            if (tableinfo==null)
            {
                return;
            }

            if (kdpLeftNun <= 0)
            {
                int baseCardPrice = tableinfo.baseCardItemDiamondPrice;
                Text txt_tips = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                txt_tips.text = baseCardPrice.ToString();
                RectTransform rt = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                // The bubble width tracks the price text: a text preferring 30 px gives a 30 + 50
                // = 80 px background, keeping its height.
                rt.sizeDelta = new Vector2(txt_tips.preferredWidth + 50, rt.sizeDelta.y);
                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                Text txt_redpoint = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts above 999 are clamped and shown with a smaller size-18 unit through rich
                // text, for example 1500 becomes "999<size=18>局</size>"; 12 becomes "12局".
                if (kdpLeftNun > 999)
                {
                    kdpLeftNun = 999;
                    txt_redpoint.supportRichText = true;
                    txt_redpoint.text = string.Format("{0}<size=18>局</size>", kdpLeftNun);
                }
                else
                {
                    txt_redpoint.text = kdpLeftNun.ToString() + "局";
                }
            }
        }
        IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 收到发货后刷新牌桌购买信息
        /// </summary>
        /// <param name="netpackage"></param>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // Any product delivery may change remaining watch-hide uses or prices, so the table
            // buy info is requested again.
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(SceneType.Table);
        }

        /// <summary>
        /// 更新红点显示
        /// </summary>
        public void Updateredpoint()
        {
            // Both red points are forced off whenever this runs, including once from Awake.
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }

        #endregion
        /// <summary>
        /// 设置返回按钮是否激活
        /// </summary>
        /// <param name="active"></param>
        public void SetReturnBtnActive(bool active)
        {
            // Lets other table code show or hide the return button outside UpdateState; a later
            // UpdateState call can overwrite it.
            _returnBtn.gameObject.SetActive(active);
        }
    }
}
