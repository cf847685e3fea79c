/*
 * Drives the top bar of the super guan-egg table: a collapsible right-hand menu with setting,
 * task, decoration, rule and tuoguan buttons, and return and watch-hide buttons on the left. It
 * also hosts a card maker and two buy panels, all attached at runtime. Awake finds the child
 * objects by path, adds those components and wires every click handler once. OnEnable and
 * OnDisable pair the event and network message registrations, so those handlers run only while the
 * bar is active. UpdateState takes a table state and decides which buttons show. SwitchMenuPart
 * animates the menu open or closed with DOTween and keeps a full-screen mask button in step with
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    public class DDZSuperGuanEggTopComment : BaseTableTopComment
    {
        /// <summary>
        /// _btnBoxGo is the root of the right-hand menu and _boxPartGo is its expanded part. At
        /// rest, exactly one of _boxPartGo and _boxMenuBtn is expected to be active, and
        /// UpdateState checks that pairing.
        /// </summary>
        private GameObject _btnBoxGo;
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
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
        /// <summary>
        /// _witchHideRed shows the remaining round count as a badge, and _btnWatchHideTips shows
        /// the diamond price when no rounds remain; UpdateWatchHideTips switches between the two.
        /// </summary>
        private Button _witchHideBtn;
        private Transform _witchHideRed;
        private Transform _btnWatchHideTips;

        private Transform _topCenter;
        private Image _imgBaseCardDesc;
        private Image _imgBaseCardDetail;
        private Transform _showBaseCardView;
        private UIBaseCardShow _tableBaseCardShow;
        private GameObject discardDetail;
        private Button _btn_mask;
        /// <summary>
        /// Both components are added in Awake rather than placed in the scene, so they are null
        /// until Awake has run.
        /// </summary>
        public UICardMakerCom cardMakerCom;
        UITableBuyCardPanel _tableBuyItemPanel;
        public UIFakeTableBuyPanel fakeTableBuyPanel;

        List<int> basecardList = new List<int>();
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

        private Coroutine baseCardShowCardCoroutine = null;
        private List<int> _basecardShow = new List<int>();
        private string _bcdesc;
        private int _bcmulti;

        void Awake()
        {
            // Runs the base Awake first; topLeft, used below, is not assigned anywhere in this
            // class.
            base.Awake();
            Transform rightTrans = transform.Find("TopRight");
            _btnBoxGo = rightTrans.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxRuleBtn = _btnBoxGo.transform.Find("downPart/BtnRule").GetComponent<Button>();
            _tuoguanBtn = _btnBoxGo.transform.Find("downPart/BtnTuoguan").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
			// The task button is optional: if the child is absent, Find returns null, _taskBtn
			// stays null, and every later use checks for that.
			_taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
			_boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
			_imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();

            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");
            Transform layoutGroup = topLeft.Find("LayoutGroup");
            // The buy panel is added to the layout's Content child and bound to the bar's BtnClose
            // button. The card maker is then given that same panel instance, so the panel must be
            // created first.
            _tableBuyItemPanel = layoutGroup.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
			_tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());
            cardMakerCom = layoutGroup.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter = transform.Find("TopCenter");
			// The mask starts hidden and is shown only while the menu is open; clicking it closes
			// the menu.
			_btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
			_btn_mask.gameObject.SetActive(false);

			// Click handlers are registered here once, not in OnEnable, so they are not registered
			// again each time the object is re-enabled.
			RegisterBtnsEventFunc();
			Updateredpoint();
			// Outside fans match mode, the task button is shown and the menu background is resized
			// to 90 by 500 to make room for it.
			if(!FansMatchManager310.Instance.isFansMatchMode && _taskBtn != null)
			{
				_taskBtn.gameObject.SetActiveEx(true);
				_imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 500);
			}
		}

        void OnEnable()
        {
            // Every registration here is undone in OnDisable, so the singletons stop calling this
            // bar while it is disabled.
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EEventType.OpenWatchHide, UpdateWatchHideTips);
            EventCenter.Instance.Register(EEventType.TASKINGAME_REDPOINT_UPDATE, Updateredpoint);
            EventCenter.Instance.Register(EEventType.BankruptToLobby, BankruptToLobby);
            // Both delivery message names share one handler.
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5",  ProdDeliveryMsgRspHandler);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EEventType.OpenWatchHide, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(EEventType.TASKINGAME_REDPOINT_UPDATE, Updateredpoint);
            EventCenter.Instance.Unregister(EEventType.BankruptToLobby, BankruptToLobby);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5",  ProdDeliveryMsgRspHandler);
        }

        void AddDiscardDetail()
        {

        }

        private void RegisterBtnsEventFunc()
        {

            // Each menu action closes the menu after it runs, except the task button, which leaves
            // the menu open.
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (Button btn) =>
			{
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            }, true, true);
            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, (Button btn) =>
                {
                    UITaskInTableMgr.Instance.SendBaseInfo(false);
                }, true, true);
            }
            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (Button btn) =>
			{
                SwitchMenuPart(true);
			}, true, true);
            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (Button btn) =>
			{
                SwitchMenuPart(false);
			}, true, false);
            GameCommon.RegisterButtonClickEvent(_boxRuleBtn, (Button btn) =>
			{
                DDZUIMgr.Instance.OpenWindow<UIGameRuleV4View>();
                SwitchMenuPart(false);
            }, true, false);
            GameCommon.RegisterButtonClickEvent(_tuoguanBtn, (Button btn) =>
	        {
                // Takes the room, table and own seat from DDZSuperGuanEggManager, so its tableInfo
                // must already be set when this button is pressed.
                TableMsgSender.Instance.SendMsg_CancelRobot(DDZSuperGuanEggManager.Instance.tableInfo.roomId, DDZSuperGuanEggManager.Instance.tableInfo.tableId, DDZSuperGuanEggManager.Instance.mySeatId);
                SwitchMenuPart(false);
            }, true, false);
			GameCommon.RegisterButtonClickEvent(_returnBtn, (Button btn) =>
			{
                ReturnBtnFunc();
			}, true, false);
            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (Button btn) =>
			{
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, true, false);
            GameCommon.RegisterButtonClickEvent(_witchHideBtn,  OnClick_BtnWitchHide, true, true);
            // The tips bubble's bg acts as a second watch-hide button with the same handler.
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide, true, true);
            GameCommon.RegisterButtonClickEvent(_btn_mask, delegate(Button btn)
            {
                // Closes only once the expanded part is active. A click on the mask during the
                // 0.1s opening fade, before the part is activated, does nothing.
                if(_boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            }, true, true);
        }

        /// <summary>
        /// With a positive item count, opens the in-game store and, once it is open, sends
        /// ClickWatchHide and jumps to the item page. With zero or less, including -1 for data not
        /// yet loaded, it uses the showBaseCard product instead. If diamonds are below its cost, it
        /// asks the store for a pay method; otherwise it buys the product for diamonds. For
        /// example, a cost of 30 with 20 diamonds leads to the pay method query.
        /// </summary>
        void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>(delegate (UIBaseView view)
                {
                    EventCenter.Instance.SendEvent(EEventType.ClickWatchHide);
                    EventCenter.Instance.SendEvent(EEventType.OpenStorePanelInGameWithPage, "item");
                });
            }
            else
            {
                fakeTableProduct fakeTableProduct = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;
                if (UserData.Instance.diamond < fakeTableProduct.cost.count)
                {
                    string productInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(fakeTableProduct.buy_type, fakeTableProduct.id, fakeTableProduct.name, fakeTableProduct.price, fakeTableProduct.pic, "", "1", "");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(fakeTableProduct.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
                }
                else
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(fakeTableProduct.buy_type, fakeTableProduct.id, fakeTableProduct.cost.count.ToString(), fakeTableProduct.name, "1", "", SKProductType.XYNormal);
                }
            }
        }

        private void ReturnBtnFunc()
        {
            LeaveTable();
        }

        private void DecorationBtnFunc()
        {
            // The action flag is set before list type 2 is requested, so the flag is already in
            // place when the list is handled.
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
			Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
        }

        private void CancelToStartGame()
        {
            if (DDZSuperGuanEggManager.Instance.inGame)
                return;
            DDZSuperGuanEggManager.Instance.StartGame(false);
        }

        /// <summary>
        /// In the guide, this leaves without a server message: it opens the secondary hall and
        /// sends the guide exit and hall tip events. Otherwise it opens the two sniper anchor
        /// views, clears isTableToTable, and asks the server to leave the room.
        /// </summary>
        private void LeaveTable()
        {
            // 如果是掼蛋新手引导界面
            if (DDZUIMgr.Instance.GetWindowActive<GuideUITableSuperGuanEgg>())
            {
                SecondaryHallMgr.Instance.OpenSecondaryHall("super_guandan");
                EventCenter.Instance.SendEvent(EEventType.EXIT_SUPER_GDGUIDE, false);
                EventCenter.Instance.SendEvent(EEventType.UPDATE_HALLTIPS, false);
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
                DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                TableMsgSender.Instance.SendMsg_RoomLeave();
            }
        }

        /// <summary>
        /// Follows the same path as LeaveTable's normal branch, but first flags TableManager that
        /// the exit is caused by bankruptcy.
        /// </summary>
        private void BankruptToLobby()
        {
            TableManager.Instance.isBankruptToLobby = true;
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        /// <summary>
        /// true opens the menu and false closes it. On opening, the menu button shrinks to 0.7 and
        /// fades out over 0.1s; on completion it is hidden and the expanded part is activated.
        /// Meanwhile the background and each button fade in, overshoot to 1.05 and settle at 1.
        /// Their start delays step from 0.1s to 0.23s, so they appear one after another. Closing
        /// runs in the reverse order.
        /// </summary>
        private void SwitchMenuPart(bool switchDo)
        {
            // Without the mask, nothing is switched or animated.
            if (_btn_mask == null)
			{
                return;
            }
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete = delegate ()
                {
                    // The fade completes later, and Unity's null check also catches a destroyed
                    // button, so nothing is touched if the bar was destroyed in the meantime.
                    if (_boxMenuBtn == null)
                    {
                        return;
                    }
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    // Presets small scales on the now-active buttons so they pop in from a reduced
                    // size.
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxRuleBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _tuoguanBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
				};

                // The background fades in over 0.12s after a 0.1s delay and stretches to 1.05 in
                // Y. The tween at 0.22s (0.1 + 0.12) brings it back to 1.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1, 0.05f).SetDelay(0.22f);

				_boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
				_boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
				// The settle delay 0.21 equals the 0.1 start plus the 0.11 grow, so each settle
				// follows its grow. The same timing pattern repeats for the buttons below, offset
				// by each button's start delay.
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

				_tuoguanBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.2f);
				_tuoguanBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.2f);
				_tuoguanBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.31f);

				if (_taskBtn != null)
				{
					_taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.23f);
					_taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
					// The button Animators are re-enabled only after the last task tween ends at
					// 0.39s (0.35 + 0.04). Without a task button, this callback is never set.
					_taskBtn.transform.DOScale(new Vector3(1, 1, 1), 0.04f).SetDelay(0.35f).onComplete = delegate ()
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
				// The Animators are stopped before the closing tweens start.
				_boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
				_boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
				_boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
				_boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
				_tuoguanBtn.transform.GetComponent<Animator>().enabled = false;
				if (_taskBtn != null)
				{
					_taskBtn.transform.GetComponent<Animator>().enabled = false;
				}
                // The part is hidden and the menu button restored only when the background fade
                // ends at 0.21s (0.03 + 0.18). The null check covers the bar being destroyed
                // before then.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).onComplete = delegate()
                {
                    if(_boxPartGo == null)
                    {
                        return;
                    }
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
				_imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);

                if (_taskBtn != null)
                {
					// Buttons shrink and fade in the reverse of their opening order: task, rule
					// and tuoguan at once, decoration at 0.03s, setting at 0.07s and close at
					// 0.09s.
					_taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
					_taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
				}
				_boxRuleBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
				_boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);
				_tuoguanBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
				_tuoguanBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);
				_boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
				_boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);
				_boxSettingBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.07f);
				_boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);
				_boxMenuCloseBtn.transform.DOScale(new Vector3(0, 0, 1), 0.07f).SetDelay(0.09f);
				_boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.1f);
				// The menu button fades back in at 0.16s, pops to 1.1 and settles to 1 at 0.22s.
				// Its object is re-enabled by the background callback at 0.21s.
				_boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
				_boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
				_boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.22f);
			}
        }

        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// Stores the state on the manager and passes it to the card maker before adjusting the
        /// bar. States other than idle, waiting start, playing and final change only those two.
        /// </summary>
        public void UpdateState(int stat)
        {
            DDZSuperGuanEggManager.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            switch (stat)
            {
                case DDZSuperGuanEggManager.TABLE_STATE_IDLE:
                case DDZSuperGuanEggManager.TABLE_STATE_WAITING_START:
                    {
                        // Rebuilds the menu when the box is hidden, or when the part and the menu
                        // button are both on or both off. A consistent open or closed menu is left
                        // as it is.
                        if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                        {
                            _btnBoxGo.SetActive(true);
                            _boxPartGo.SetActive(false);
                            _boxMenuBtn.gameObject.SetActive(true);
                            SwitchMenuPart(false);
                        }
                        // Return follows the box's visibility, and the box is always active after
                        // the block above, so return shows in both of these states.
                        _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                        _witchHideBtn.gameObject.SetActive(false);
                        // Idle hides the card maker. Waiting for start requests fresh buy item
                        // info (argument 1) and shows the card maker.
                        if (stat == DDZSuperGuanEggManager.TABLE_STATE_IDLE)
                        {
                            cardMakerCom.HideCardMaker();
                        }
                        else
                        {
                            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                            cardMakerCom.ShowCardMaker();
                        }
                    }
                    break;
                case DDZSuperGuanEggManager.TABLE_STATE_PLAYING:
                    {
                        if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                        {
                            // While playing, the menu box is hidden if the card recorder is
                            // showing.
                            _btnBoxGo.SetActive(!cardMakerCom.GetCardRecorderShow());
                            _boxPartGo.SetActive(false);
                            _boxMenuBtn.gameObject.SetActive(true);
                            SwitchMenuPart(false);
                        }
                        // Return ends up hidden during play.
                        _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                        _returnBtn.gameObject.SetActive(false);
                        _witchHideBtn.gameObject.SetActive(false);
                        cardMakerCom.ShowCardMaker();
                        // On reconnect, the card maker is reset after being shown.
                        if (TableLogicCtrl.Instance.IsReconnect())
                        {
                            cardMakerCom.ResetCardMaker();
                        }
                        fakeTableBuyPanel.ShowPanel(false);
                    }
                    break;
                case DDZSuperGuanEggManager.TABLE_STATE_FINAL:
                    {
                        _btnBoxGo.SetActive(false);
                        _returnBtn.gameObject.SetActive(true);
                        // Refreshes the price or count display, but the watch-hide button itself
                        // stays hidden in the final state.
                        UpdateWatchHideTips();
                        _witchHideBtn.gameObject.SetActive(false);
                        cardMakerCom.ResetCardMaker();
                        fakeTableBuyPanel.ShowPanel(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Hides the bar's buttons and the card maker without touching curTopState, so the next
        /// UpdateState call decides visibility again.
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
        /// A count of -1 means the data is not loaded yet, so the method requests it and returns;
        /// nothing is shown until the method runs again. A count of 0 or less shows the price
        /// bubble from tableInfo.baseCardItemDiamondPrice. A count above 0 shows the badge with the
        /// count.
        /// </summary>
        public void UpdateWatchHideTips()
        {
            int count = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            if (count == -1)  
            {
                // -1 代表数据未拉取到
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                return;
            }
            TableInfo tableInfo = DDZSuperGuanEggManager.Instance.tableInfo;
            if (tableInfo == null) return;
            if (count <= 0)
            {
                int cost = tableInfo.baseCardItemDiamondPrice;
                Text txtTips = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
                txtTips.text = cost.ToString();
                RectTransform rtTips = _btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
                // The bubble width is the text's preferred width plus 50, and its height is kept.
                // For example, text 30 wide gives a bubble 80 wide.
                rtTips.sizeDelta = new Vector2(txtTips.preferredWidth + 50, rtTips.sizeDelta.y);

                _btnWatchHideTips.gameObject.SetActive(true);
                _witchHideRed.gameObject.SetActive(false);
            }
            else
            {
                Text txtRedCount = _witchHideRed.Find("txt_redPoint").GetComponent<Text>();
                _witchHideRed.gameObject.SetActive(true);
                _btnWatchHideTips.gameObject.SetActive(false);
                // Counts over 999 are clamped to 999, with the unit character drawn at size 18
                // through rich text. For example, 1500 shows as 999 with a small unit, while 12
                // shows as 12 followed by the unit at normal size.
                if (count > 999)
                {
                    count = 999;
                    txtRedCount.supportRichText = true;
                    txtRedCount.text = string.Format("{0}<size=18>局</size>", count);
                }
                else
                {
                    txtRedCount.text = count.ToString() + "局";
                }
            }
        }

        IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
                _btnWatchHideTips.gameObject.SetActive(false);
        }

        /// <summary>
        /// Ignores the message body and requests the buy item info again, so counts update after a
        /// delivery.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            //刷新明牌数量
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }

        /// <summary>
        /// Both red points are turned off on every call, including calls from the
        /// TASKINGAME_REDPOINT_UPDATE event.
        /// </summary>
        public void Updateredpoint()
        {
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }
    }
}
