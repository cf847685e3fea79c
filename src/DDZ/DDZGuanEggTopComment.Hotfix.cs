/*
 * Builds and drives the top bar of a DDZGuanEgg table: a collapsible right-hand menu box, a return
 * button, a "witch hide" button with its price bubble or count badge, and the card-maker and buy
 * panels. Awake finds child nodes by fixed paths, attaches the buy-panel components, wires button
 * clicks and sets the first red-point state. OnEnable and OnDisable add and remove the event and
 * network-message handlers as a pair. Table state changes come in through UpdateState, which
 * stores the state on the manager, forwards it to the card maker and shows or hides widgets.
 * SwitchMenuPart runs staggered DOTween animations to open or close the menu, with a mask button
 * that catches outside clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;
// ============================================================
// Handles Awake, event registration, button click events,
// top bar show/hide animation, state update, etc.
//
namespace DDZ
{
    /// <summary>
    /// Reads topLeft, which this class does not declare, so it comes from BaseTableTopComment.
    /// Awake calls base.Awake before any lookups.
    /// </summary>
    public class DDZGuanEggTopComment : BaseTableTopComment
    {
        #region Private Member
        /// <summary>
        /// Root of the right-hand menu box. The FINAL state and ForShowJiesuan hide it, and
        /// UpdateState reads its activeSelf to decide whether the return button shows.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// The expanded part of the menu. It is normally active only while _boxMenuBtn is inactive,
        /// and the reverse; UpdateState checks this pair for consistency.
        /// </summary>
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
        /// <summary>
        /// Updateredpoint always hides this marker, and so does the decoration one.
        /// </summary>
        private GameObject _boxMenu_redpoint;
        private Button _boxMenuCloseBtn;
        private Button _boxSettingBtn;
        private Button _taskBtn;
        private Button _boxDecorationBtn;
        private Button _boxRuleBtn;
        private Button _tuoguanBtn;
        private GameObject _boxDecoration_redpoint;
        private Image _imgMenubg;
        private Button _returnBtn;
        private Button _witchHideBtn;              //透视按钮
        private Transform _witchHideRed;           //透视红点
        private Transform _btnWatchHideTips;
        private Transform _topCenter;              //气泡 
        private Image _imgBaseCardDesc;            //底牌描述 前图片
        private Image _imgBaseCardDetail;          //底牌描述 后图片
        private Transform _showBaseCardView;       //底牌展示父节点
        private UIBaseCardShow _tableBaseCardShow;         //底牌展示组件 

        private GameObject discardDetail;
        private Button _btn_mask;                  //遮罩
        /// <summary>
        /// Created in Awake. UpdateState and ForShowJiesuan dereference it, so neither may run
        /// before Awake.
        /// </summary>
        public UICardMakerCom cardMakerCom;
        private UITableBuyCardPanel _tableBuyItemPanel;  //出牌组件栏
        public UIFakeTableBuyPanel fakeTableBuyPanel;  //假出牌组件栏
        #endregion

        #region 底牌飘字
        // 飘字的图片名称
        private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Maps a multiplier to its floating-text image path, for example 3 to IMG_PATH +
        /// "3bei.png". Only 2, 3 and 4 have entries.
        /// </summary>
        Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>() {
            {2, IMG_PATH + "2bei.png"},
            {3, IMG_PATH + "3bei.png"},
            {4, IMG_PATH + "4bei.png"},
        };
        /// <summary>
        /// Maps a base-card description string to its image path under the same IMG_PATH folder.
        /// </summary>
        Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>() {
            {"豹子", IMG_PATH + "baozi.png"},
            {"顺子", IMG_PATH + "shunzi.png"},
            {"大王", IMG_PATH + "dawang.png"},
            {"小王", IMG_PATH + "xiaowang.png"},
            {"双王", IMG_PATH + "shuangwang.png"},
            {"同花", IMG_PATH + "tonghua.png"},
            {"同花顺", IMG_PATH + "tonghuashun.png"},
        };
        #endregion

        #region 新增数据
        //底牌展示协程
        private Coroutine baseCardShowCardCoroutine;
        private List<int> _basecardShow = new List<int>();

        private string _bcdesc;
        private int _bcmulti;
        private List<int> basecardList = new List<int>();
        #endregion

        #region Unity_Function
        // Unity Function
        void Awake()
        {
            base.Awake();
            //btnbox
            Transform topBoxT = transform.Find("TopRight");
            // Transform.Find returns null for a missing path, and the chained .gameObject or
            // GetComponent then throws. Every node here except BtnTask must therefore exist in the
            // prefab.
            _btnBoxGo = topBoxT.Find("BtnBox").gameObject;
            _boxPartGo = (_btnBoxGo.transform.Find("downPart")).gameObject;
            _boxMenuBtn = (_btnBoxGo.transform.Find("BtnMenu")).GetComponent<Button> ();
            _boxMenu_redpoint = (_btnBoxGo.transform.Find("BtnMenu/redpoint")).gameObject;
            _boxMenuCloseBtn = (_btnBoxGo.transform.Find("downPart/BtnMenuClose")).GetComponent<Button> ();
            _boxRuleBtn = (_btnBoxGo.transform.Find("downPart/BtnRule")).GetComponent<Button> ();
            _tuoguanBtn = (_btnBoxGo.transform.Find("downPart/BtnTuoguan")).GetComponent<Button> ();
            _boxSettingBtn = (_btnBoxGo.transform.Find("downPart/BtnSetting")).GetComponent<Button> ();
            // BtnTask is optional: the null-conditional leaves _taskBtn null when the node is
            // absent, and every later use checks for that.
            _taskBtn = (_btnBoxGo.transform.Find("downPart/BtnTask"))?.GetComponent<Button>();
            _boxDecorationBtn = (_btnBoxGo.transform.Find("downPart/BtnDecoration")).GetComponent<Button> ();
            _boxDecoration_redpoint = (_btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint")).gameObject;
            _imgMenubg = (_btnBoxGo.transform.Find("downPart/img_menubg")).GetComponent<Image> ();

            //退出
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            //透视
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

            //出牌和假出牌
            Transform layoutGroup = topLeft.Find("LayoutGroup");
             // The buy panel is added as a component at runtime and given the BtnClose button
             // through InitUI.
             _tableBuyItemPanel = layoutGroup.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            Button _btnClose = transform.Find("BtnClose").GetComponent<Button>();
             _tableBuyItemPanel.InitUI(_btnClose);
             // The card maker shares the same LayoutGroup and holds a reference to the buy panel
             // created just above, so that panel must exist first.
             cardMakerCom = layoutGroup.gameObject.AddComponent<UICardMakerCom>();
             cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();
            
            //底牌展示
            _topCenter = this.transform.Find("TopCenter");

            //遮罩 打开菜单栏时打开该碰撞体
            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button> ();
            // The mask starts hidden. SwitchMenuPart turns it on and off together with the menu.
            _btn_mask.gameObject.SetActive (false);


            // Click handlers are wired once here, not in OnEnable, so re-enabling the object does
            // not stack them.
            RegisterBtnsEventFunc();
            Updateredpoint();

            // The task button is shown only outside fans-match mode and only when the node exists.
            // In that case the menu background is resized to 90 by 500.
            if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && _taskBtn != null)
            {
                _taskBtn.gameObject.SetActiveEx(true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 500f);
            }
        }

        void OnEnable()
        {
            // OnEnable runs after Awake on the first activation, so the fields that the handlers
            // use are already assigned.
            OnAddListener();
        }

        void OnDisable()
        {
            // Mirrors OnEnable. Each Register and RegisterMsg call in OnAddListener has a matching
            // removal in OnRemoveListener with the same method.
            OnRemoveListener();
        }
        #endregion

        #region private Function
        // Private Member Method
        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventConst.UpdateWitchHideTips, UpdateWatchHideTips); //底牌彩蛋提示事件 
            EventCenter.Instance.Register(EventConst.UpdateRedpoint_Sign, Updateredpoint); // 解锁表情
            EventCenter.Instance.Register(EventConst.ExitTableToLobbyForBankrupt, BankruptToLobby);

            // Both delivery messages route to one handler, which ignores the message body and asks
            // for the table buy-item info again.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);  //购买简洁版底牌道具返回消息
            QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);  //购买简洁版底牌道具返回消息
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventConst.UpdateWitchHideTips, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(EventConst.UpdateRedpoint_Sign, Updateredpoint);
            EventCenter.Instance.Unregister(EventConst.ExitTableToLobbyForBankrupt, BankruptToLobby);

            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
        }

        private void AddDiscardDetail()
        {
        }


        private void RegisterBtnsEventFunc()
        {
            //设置
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, delegate (Button btn)
            {
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            });

            //对局任务
            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, delegate (Button btn)
                {
                    // Unlike the other menu entries, this does not call SwitchMenuPart, so the
                    // menu stays open.
                    MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
                });
            }
            
            //打开菜单栏按钮
            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, delegate(Button btn) {
                SwitchMenuPart(true);
            });

            //关闭菜单栏
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, delegate (Button btn)
            {
                SwitchMenuPart(false);
            }, true, false);

            //打开规则界面
            GameCommon.RegisterButtonClickEvent(_boxRuleBtn, delegate(Button btn) {
                DDZUIMgr.Instance.OpenWindow<UIGameRuleV4View>();
                SwitchMenuPart(false);
            }, true, false);

            // 托管
            GameCommon.RegisterButtonClickEvent(_tuoguanBtn, delegate(Button btn)
            {
                // Sends the cancel-robot message using the room id, table id and seat id held by
                // DDZGuanEggManager.
                TableMsgSender.Instance.SendMsg_CancelRobot(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.roomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId);
                SwitchMenuPart(false);
            }, true, false);

            //退出
            GameCommon.RegisterButtonClickEvent(_returnBtn, delegate(Button btn) {
                ReturnBtnFunc();
            }, true, false);

            //装饰
            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, delegate(Button btn) {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, true, false);

            // 透视按钮
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide);
            // The tips bubble background shares the same handler as the button itself, so tapping
            // either one opens the store or starts the purchase.
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide);

            //遮罩按钮
            GameCommon.RegisterButtonClickEvent(_btn_mask, delegate(Button btn) {
                // The mask only collapses the menu when the expanded part is showing. Otherwise
                // the click does nothing.
                if (_boxPartGo.activeSelf) {
                    SwitchMenuPart(false);
                }
            });
        }

        /// <summary>
        /// With a positive count from GetTableKDPCount, opens the in-game store and, in its
        /// callback, sends the back-button and "item" tab events. With zero or less, it buys the
        /// showBaseCard product. For example, with a cost of 30 and 20 diamonds, it asks for a
        /// payment method and returns; with 50 diamonds, it calls BuyProduct with the cost passed
        /// as the string "30".
        /// </summary>
        private void OnClick_BtnWitchHide(UnityEngine.UI.Button btn)
        {
             if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
             {
                 DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                 {
                     EventCenter.Instance.SendEvent(EventConst.UI_StoreBackButtonDown);
                     EventCenter.Instance.SendEvent(EventConst.SwitchStoreTab, "item");
                 });
             }
             else
             {
                 var item = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
                 if (UserData.Instance.diamond < item.cost.count)
                 {
                     // 强制弹出支付
                     string extParams = StoreMgr.Instance.GetExchangeProductInfoStr(item.buy_type, item.id, item.name, item.price, item.pic, "", "1", "");
                     StoreMgr.Instance.SendReqStoreQueryPayMethod(item.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", extParams);
                     return;
                 }
                 else
                 {
                     StoreMgr.Instance.BuyProduct(item.buy_type, item.id, $"{item.cost.count}", item.name, "1", "", SKProductType.XYNormal);
                 }
             }
        }

        private void ReturnBtnFunc()
        {
            LeaveTable();
        }

        private void DecorationBtnFunc()
        {
            // withAction is set before the decoration list request of type 2 is sent.
            DecorationMgr.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            DecorationMgr.Instance.GetDecorationListByType(2);
        }
       

        // 未在游戏中时开始游戏
        private void CancelToStartGame()
        {
            // Does nothing while a game is in progress. Otherwise it starts a game with false.
            if (MonoSingleton<DDZGuanEggManager>.Instance.inGame) return;
            MonoSingleton<DDZGuanEggManager>.Instance.StartGame(false);
        }

        // 离开牌桌
        private void LeaveTable()
        {

            // Same sequence as BankruptToLobby, except that BankruptToLobby first sets the
            // TableManager bankruptcy flag.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }
        // 离开牌桌(破产进大厅)
        private void BankruptToLobby()
        {
            // The flag is set before the leave message is sent.
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }


        /// <summary>
        /// True opens the menu and false closes it. Opening shrinks and fades _boxMenuBtn over 0.1
        /// s, then each entry fades in and overshoots to 1.05 before settling to 1, with start
        /// times staggered from 0.1 s to 0.23 s. For the close button, the first scale tween runs
        /// from 0.1 s to 0.21 s, and the second settles it from 0.21 s to 0.25 s. The Animators are
        /// enabled again only in the task button's completion callback, so that happens only when
        /// _taskBtn exists.
        /// </summary>
        private void SwitchMenuPart(bool switchDo)
        {
            // With no mask, nothing is switched or animated.
            if (_btn_mask == null)
            {
                return;
            }
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete += () => {
                    // Unity's == null is true for a destroyed object, so the callback stops if the
                    // button was destroyed before the fade ended.
                    if (_boxMenuBtn == null)
                    {
                        return;
                    }
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    // Resets the entries to a small scale once the menu part is shown, so that the
                    // delayed overshoot tweens grow them from small. _taskBtn is not reset here.
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxRuleBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                    _tuoguanBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                };

                // The background fades in from 0.1 s to 0.22 s while stretching to 1.05 in Y, then
                // settles to 1 by 0.27 s.
                _imgMenubg.transform.GetComponent<CanvasGroup> ().DOFade (1, 0.12f).SetDelay (0.1f);
                _imgMenubg.transform.DOScaleY (1.05f, 0.12f).SetDelay (0.1f);
                _imgMenubg.transform.DOScaleY (1, 0.05f).SetDelay (0.22f);

                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup> ().DOFade (1, 0.11f).SetDelay (0.1f);
                _boxMenuCloseBtn.transform.DOScale (new Vector3 (1.05f, 1.05f, 1f), 0.11f).SetDelay (0.1f);
                _boxMenuCloseBtn.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.04f).SetDelay (0.21f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup> ().DOFade (1, 0.11f).SetDelay (0.13f);
                _boxSettingBtn.transform.DOScale (new Vector3 (1.05f, 1.05f, 1f), 0.11f).SetDelay (0.13f);
                _boxSettingBtn.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.04f).SetDelay (0.24f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup> ().DOFade (1, 0.11f).SetDelay (0.17f);
                _boxDecorationBtn.transform.DOScale (new Vector3 (1.05f, 1.05f, 1f), 0.11f).SetDelay (0.17f);
                _boxDecorationBtn.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.04f).SetDelay (0.28f);

                _boxRuleBtn.transform.GetComponent<CanvasGroup> ().DOFade (1, 0.11f).SetDelay (0.2f);
                _boxRuleBtn.transform.DOScale (new Vector3 (1.05f, 1.05f, 1f), 0.11f).SetDelay (0.2f);
                _boxRuleBtn.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.04f).SetDelay (0.31f);

                _tuoguanBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.2f);
                _tuoguanBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.2f);
                _tuoguanBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.31f);

                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.35f).onComplete += () =>
                    {
                        if (_boxMenuCloseBtn == null)
                        {
                            return;
                         }
                         _boxMenuCloseBtn.transform.GetComponent<Animator> ().enabled = true;
                         _boxSettingBtn.transform.GetComponent<Animator> ().enabled = true;
                         _boxDecorationBtn.transform.GetComponent<Animator> ().enabled = true;
                         _boxRuleBtn.transform.GetComponent<Animator> ().enabled = true;
                         _taskBtn.transform.GetComponent<Animator>().enabled = true;
                     };
                 }
            }
            else
            {
                // Every Animator, including the task button's when present, is turned off before
                // the closing tweens are started.
                _boxMenuCloseBtn.transform.GetComponent<Animator> ().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator> ().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator> ().enabled = false;
                _boxRuleBtn.transform.GetComponent<Animator> ().enabled = false;
                _tuoguanBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;
                }
               // The background fade ends at 0.21 s. Only then is the expanded part hidden and the
               // menu button reactivated. The menu button's own fade-in starts at 0.16 s, so it
               // reappears almost fully faded in.
               _imgMenubg.transform.GetComponent<CanvasGroup> ().DOFade (0, 0.18f).SetDelay (0.03f).onComplete += () => {
                    if (_boxPartGo == null)
                    {
                        return;
                    }
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY (0.25f, 0.16f).SetDelay (0.03f);

                if (_taskBtn != null)
                {
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
                 }
                 // The entries collapse in reverse order: rule and tuoguan start at 0 s,
                 // decoration at 0.03 s, setting at 0.07 s and the close button at 0.09 s.
                 _boxRuleBtn.transform.DOScale (new Vector3 (0.2f, 0.2f, 1f), 0.07f);
                 _boxRuleBtn.transform.GetComponent<CanvasGroup> ().DOFade (0, 0.06f).SetDelay (0.01f);

                 _tuoguanBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                 _tuoguanBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);

                 _boxDecorationBtn.transform.DOScale (new Vector3 (0.25f, 0.25f, 1f), 0.07f).SetDelay (0.03f);
                 _boxDecorationBtn.transform.GetComponent<CanvasGroup> ().DOFade (0, 0.06f).SetDelay (0.04f);

                 _boxSettingBtn.transform.DOScale (new Vector3 (0f, 0f, 1f), 0.07f).SetDelay (0.07f);
                 _boxSettingBtn.transform.GetComponent<CanvasGroup> ().DOFade (0, 0.06f).SetDelay (0.08f);


                 _boxMenuCloseBtn.transform.DOScale (new Vector3 (0f, 0f, 1f), 0.07f).SetDelay (0.09f);
                 _boxMenuCloseBtn.transform.GetComponent<CanvasGroup> ().DOFade (0, 0.06f).SetDelay (0.1f);

                 // The menu button pops to 1.1 from 0.16 s to 0.22 s, then back to 1 by 0.25 s.
                 _boxMenuBtn.transform.GetComponent<CanvasGroup> ().DOFade (1, 0.06f).SetDelay (0.16f);
                 _boxMenuBtn.transform.DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 0.06f).SetDelay (0.16f);
                 _boxMenuBtn.transform.DOScale (new Vector3 (1, 1, 1), 0.03f).SetDelay (0.22f);
             }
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
        /// The state is stored on DDZGuanEggManager and forwarded to the card maker before any
        /// widget changes. Values other than the four handled cases change only those two.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<DDZGuanEggManager>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);

            switch (stat)
            {
                case DDZGuanEggManager.TABLE_STATE_IDLE:
                case DDZGuanEggManager.TABLE_STATE_WAITING_START:
                    // Resets the menu when the box is hidden, or when the expanded part and the
                    // menu button are both active or both inactive. Neither pair can happen while
                    // the menu is fully open or fully collapsed.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf) // 新增对当前菜单栏折叠状态的判断修复 (红中麻将平结算不显示“返回大厅”键bug)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }

                // In team mode the return button is hidden. Otherwise it follows the menu box's
                // visibility.
                if (MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode()) // 新增对比赛场模式下的限制判断
                {
                    _returnBtn.gameObject.SetActive(false);
                }
                else
                {
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                }

                       _witchHideBtn.gameObject.SetActive(false);

                    //显示出牌器
                    if (stat == DDZGuanEggManager.TABLE_STATE_IDLE)
                    {
                        cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);

                    if (!MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode()) // 新增对比赛场模式下的限制判断
                    {
                        cardMakerCom.ShowCardMaker();
                    }
                }
                    break;
                case DDZGuanEggManager.TABLE_STATE_PLAYING:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf) // 新增对当前菜单栏折叠状态的判断修复 (红中麻将平结算不显示“返回大厅”键bug)
                    {
                        // While playing, the menu box is shown only when the card recorder is not
                        // showing.
                        _btnBoxGo.SetActive(!cardMakerCom.GetCardRecorderShow());
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    
                    _returnBtn.gameObject.SetActive(false);
                    _witchHideBtn.gameObject.SetActive(false);

                    //显示出牌器
                    cardMakerCom.ShowCardMaker();

                // After a reconnect the card maker is reset once it has been shown.
                if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                {
                    cardMakerCom.ResetCardMaker();
                }
                fakeTableBuyPanel.ShowPanel(false);
                    break;
                case DDZGuanEggManager.TABLE_STATE_FINAL:
                    // FINAL hides the menu box without running SwitchMenuPart. In team mode it
                    // also hides the return button and the card maker; otherwise it shows the
                    // return button and resets the card maker.
                    _btnBoxGo.SetActive(false);
                    
                    if (MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode()) // 新增对比赛场模式下的限制判断
                {
                    _returnBtn.gameObject.SetActive(false);
                    cardMakerCom.HideCardMaker();
                }
                else
                {
                    _returnBtn.gameObject.SetActive(true);
                    cardMakerCom.ResetCardMaker();
                }
                 // The tips and badge are refreshed here, but the button that holds them is hidden
                 // on the next line.
                 UpdateWatchHideTips();
                 _witchHideBtn.gameObject.SetActive(false);
                    
                    fakeTableBuyPanel.ShowPanel(false);
                    break;
            }
        }

        /// <summary>
        /// Hides the menu box, the return button, the witch hide button and the card maker,
        /// whatever the current state.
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

        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
        }

        /// <summary>
        /// 更新透视按钮中的tips
        /// </summary>
        public void UpdateWatchHideTips() 
        {
            // A count of -1 triggers a new buy-item info request and returns without changing the
            // UI.
            int kdpCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();

            if (kdpCount == -1)
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }
            TableInfo tableInfo = MonoSingleton<DDZGuanEggManager>.Instance.tableInfo;
            if (tableInfo == null)
                return;
            // With zero or fewer, shows the diamond price bubble and hides the count badge. The
            // bubble width is the text's preferred width plus 50, so a 40-unit price text gives a
            // width of 90.
            if (kdpCount <= 0)
            {
                var price = tableInfo.baseCardItemDiamondPrice;
                var priceDesc = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                priceDesc.text = price.ToString();
                var rect = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(priceDesc.preferredWidth + 50f, rect.sizeDelta.y);

                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else 
            {
                var numText = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts above 999 are capped. For example, 1500 shows as 999 followed by a
                // size-18 "局" through rich text, while 12 shows as "12局".
                if (kdpCount > 999) {
                    kdpCount = 999;
                    numText.supportRichText = true;
                    numText.text = $"{kdpCount}<size=18>局</size>";
                }
                else
                {
                    numText.text = kdpCount.ToString() + "局";
                }
            }
        }

        /// <summary>
        /// Waits 20 seconds, then hides the tips bubble only if it still exists and is still
        /// active.
        /// </summary>
        private IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The response body is not read. Any delivery message just requests the table buy-item
        /// info again.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }

        public void Updateredpoint()
        {
            // Both red points are always hidden, whatever the event that triggered this call.
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }
        #endregion


    }
}
