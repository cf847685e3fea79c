/*
 * Drives the top strip of the match table screen: the collapsible top-right menu, the return and
 * card-reveal buttons, the three base cards with their reveal and multiplier animations, and
 * several timed or store-driven icons. Awake finds every child by fixed path and attaches the
 * runtime components, so later calls assume that hierarchy. UpdateState is the main entry point:
 * it records the table state on MatchTableManager and switches button visibility, the card maker
 * and the base-card row to match. Base cards pass through SetBaseCardShow, DownCardShow,
 * BaseCardDown and ShowBaseCardMultiInfo in that order, and ChangeDownCardPos can cut that
 * sequence short. Store, refresh and timer messages come in through listeners that are added in
 * OnEnable and removed in OnDisable.
 */
using DG.Tweening;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace DDZ
{
	public class MatchJDTopComment : BaseTableTopComment
	{
		private GameObject _btnBoxGo;
		private GameObject _boxPartGo;
		private Button _boxMenuBtn;
		private GameObject _boxMenu_redpoint;
		private Button _boxMenuCloseBtn;
		private Button _boxReturnBtn;
		private Button _boxSettingBtn;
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
		private Transform _showBaseCardView;
		private UIBaseCardShow _tableBaseCardShow;
		private Button _btn_mask;
		// 左上角计分板
		public TopScoreboard _topScoreboard;
		private Button _MianshuBtn;
		private Text _MianshuTimeTxt;
		private Text _MianshuDesc;
		private GameObject _MianshuTimeGo;
        public UICardMakerCom cardMakerCom;

		private UITableBuyCardPanel _tableBuyItemPanel;
		public UIFakeTableBuyPanel fakeTableBuyPanel;

		private List<int> basecardList = new List<int>();

		private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
		/// <summary>
		/// Maps a multiplier to its badge image path. Only 2, 3 and 4 have entries, so
		/// ShowBaseCardMultiInfo skips the badge for any other multiplier above 1 but still shows
		/// the detail image.
		/// </summary>
		private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>(){
			{2, IMG_PATH+"2bei.png"},
			{3, IMG_PATH+"3bei.png"},
			{4, IMG_PATH+"4bei.png"},
		};
		/// <summary>
		/// Maps a base-card pattern descriptor to its detail image. A descriptor missing from this
		/// table makes ShowBaseCardMultiInfo hide the whole type row.
		/// </summary>
		private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>(){
			{"豹子", IMG_PATH+"baozi.png"},
			{"顺子", IMG_PATH+"shunzi.png"},
			{"大王", IMG_PATH+"dawang.png"},
			{"小王", IMG_PATH+"xiaowang.png"},
			{"双王", IMG_PATH+"shuangwang.png"},
			{"同花", IMG_PATH+"tonghua.png"},
			{"同花顺", IMG_PATH+"tonghuashun.png"},
		};
		/// <summary>
		/// Handle of the running UpdateBaseCardShowCard coroutine. The slide-down completion sets
		/// it back to null, so ChangeDownCardPos treats a non-null value as a reveal that is still
		/// in progress.
		/// </summary>
		private Coroutine baseCardShowCardCoroutine;
		/// <summary>
		/// Arguments of the latest reveal, kept so ChangeDownCardPos can jump straight to the
		/// finished layout when it interrupts the reveal.
		/// </summary>
		private List<int> _basecardShow = new List<int>();
		private string _bcdesc;
		private int _bcmulti;
		private bool _isRefrashing;

		/// <summary>
		/// Start scale of the multiplier badge. PlayAni_BaseCardMulti shrinks it from here to 1 so
		/// the badge appears to stamp down.
		/// </summary>
		private readonly Vector3 BASE_CARD_DESC_SCALE = new Vector3(2f, 2f, 2f);
		private Button _sharkChargeBtn;
		/// <summary>
		/// Set as soon as the async prefab load is requested, before the load finishes, so repeated
		/// ShowSharkChargeIcon calls during the load don't instantiate a second button.
		/// </summary>
		private bool _isCallSharkBtnInit;

		private void Awake()
		{
			base.Awake();
			// Every lookup below uses a fixed child path. A renamed or missing node makes Find
			// return null and the next call throw, so the prefab layout and these strings must
			// stay in step.
			Transform btnBox = this.transform.Find("TopRight");
			this._btnBoxGo = btnBox.Find("BtnBox").gameObject;
			this._boxPartGo = this._btnBoxGo.transform.Find("downPart").gameObject;
			this._boxMenuBtn = this._btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
			this._boxMenu_redpoint = this._btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
			this._boxMenuCloseBtn = this._btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
			this._boxReturnBtn = this._btnBoxGo.transform.Find("downPart/BtnRefrash").GetComponent<Button>();
			this._boxSettingBtn = this._btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
			this._boxDecorationBtn = this._btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
			this._boxDecoration_redpoint = this._btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
			this._imgMenubg = this._btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
			this._MianshuBtn = btnBox.transform.Find("btn_mianshu").GetComponent<Button>();
			this._MianshuBtn.onClick.AddListener(OpenMianshu);
			this._MianshuDesc = btnBox.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
			this._MianshuTimeGo = this._MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
			this._MianshuTimeTxt = btnBox.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();

			this._returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
			this._witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
			this._witchHideRed = topLeft.Find("BtnWatchHide/redPoint");
			this._btnWatchHideTips = topLeft.Find("BtnWatchHide/BtnWatchHideTips");

			UnityEngine.Transform tableBuyParent = topLeft.Find("LayoutGroup");
			// The buy panel is created before the card maker because the card maker is handed this
			// instance right after.
			this._tableBuyItemPanel = tableBuyParent.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
			this._tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

            cardMakerCom = tableBuyParent.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

			this.fakeTableBuyPanel = transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();

			this._topCenter = base.transform.Find("TopCenter");
			this.downCardsParentTrans = base.transform.Find("TopCenter/DownCards");
			this._downCardsTrans = base.transform.Find("TopCenter/DownCards/Cards");
			this._downCardsTypeTrans = this.downCardsParentTrans.Find("Type");
			this._imgBaseCardDesc = this.downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
			this._imgBaseCardDetail = this.downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();
			this._showBaseCardView = base.transform.Find("TopCenter/ShowBaseCardView");
			this._tableBaseCardShow = this._showBaseCardView.gameObject.AddComponent<UIBaseCardShow>();
			// The reveal view starts hidden and is only shown by ShowBaseCardShow or
			// UpdateBaseCardShowCard.
			this._showBaseCardView.gameObject.SetActive(false);

			// The scoreboard must be initialised before its button is hidden.
			// ProdDeliveryMsgRspHandler later reads that button's visibility to decide whether to
			// request scoreboard data.
			this._topScoreboard = transform.Find("TopScorebrad").gameObject.AddComponent<TopScoreboard>();
			this._topScoreboard.Init();
			this._topScoreboard.ShowScoreboardBtn(false);

			this._btn_mask = this._btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
			this._btn_mask.gameObject.SetActive(false);
			this.RegisterBtnsEventFunc();
			// The menu red points are cleared and the timed icon is evaluated once at startup,
			// because later updates only arrive through events.
			Updateredpoint();
			UpdateMianshuIcon();
		}

        private void OnEnable()
        {
            this.OnAddListener();
        }

        private void OnDisable()
        {
            this.OnRemoveListener();
        }

        /// <summary>
        /// Refreshes the reveal-button tips on item-count changes, refreshes buy data on either
        /// delivery message, and re-evaluates the timed icon on its update event. OnRemoveListener
        /// mirrors each registration.
        /// </summary>
        private void OnAddListener()
        {
			EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_ITEM_COUNT, new EventCenter.EventNoneHandler(UpdateWatchHideTips));
			QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
			QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
			EventCenter.Instance.Register(UIEventType.UI_MIANSHU_UPDATE, new EventCenter.EventNoneHandler(UpdateMianshuIcon));
		}
        
        private void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_ITEM_COUNT, new EventCenter.EventNoneHandler(UpdateWatchHideTips));
			QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
			EventCenter.Instance.Unregister(UIEventType.UI_MIANSHU_UPDATE, new EventCenter.EventNoneHandler(UpdateMianshuIcon));
        }

		private void RegisterBtnsEventFunc()
		{
			GameCommon.RegisterButtonClickEvent(this._boxSettingBtn, delegate (Button btn)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>(null, null);
				this.SwitchMenuPart(false);
			}, true, true);

			GameCommon.RegisterButtonClickEvent(this._boxMenuBtn, delegate (Button btn)
			{
				EventCenter.Instance.SendEvent(UIEventType.UI_AIHelpRedPoint, 3);
				this.SwitchMenuPart(true);
			}, true, true);

			GameCommon.RegisterButtonClickEvent(this._boxMenuCloseBtn, delegate (Button btn)
			{
				this.SwitchMenuPart(false);
			}, true, false);

			// The refresh button has two guards. A 5 second cooldown flag shows a tip on repeated
			// taps, and the refresh only works in the three game states. Pending actions are
			// dropped and the reconnect flag is set before the refresh request goes out with the
			// current room and table ids.
			GameCommon.RegisterButtonClickEvent(this._boxReturnBtn, delegate (Button btn)
			{
				if (_isRefrashing)
				{
					GameCommon.ShowTips("点击过于频繁...");
					return;
				}
				if (MonoSingleton<MatchTableManager>.Instance.curTopState != StateType.TABLE_GAME
                    && MonoSingleton<MatchTableManager>.Instance.curTopState != StateType.TABLE_JUST_START_GAME
                    && MonoSingleton<MatchTableManager>.Instance.curTopState != StateType.TABLE_GAMEING)
				{
					GameCommon.ShowTips("开始游戏才能刷新...");
					return;
				}
				this._isRefrashing = true;
				GameCommon.DelayExecute(5f, delegate (object[] obj)
				{
					this._isRefrashing = false;
				}, null);
				TableLogicCtrl.Instance.SetReconnectFlag(true);
				MonoSingleton<MatchTableManager>.Instance.actionList.Clear();
				TableMsgSender.Instance.SendMsg_RefrashTable(MonoSingleton<MatchTableManager>.Instance.tableInfo.roomId, MonoSingleton<MatchTableManager>.Instance.tableInfo.tableId);
				this.SwitchMenuPart(false);
			}, true, false);

			GameCommon.RegisterButtonClickEvent(this._returnBtn, delegate (Button btn)
			{
				this.ReturnBtnFunc();
			}, true, false);

			GameCommon.RegisterButtonClickEvent(this._boxDecorationBtn, delegate (Button btn)
			{
				this.DecorationBtnFunc();
				this.SwitchMenuPart(false);
			}, true, false);

			GameCommon.RegisterButtonClickEvent(this._witchHideBtn, new UnityAction<Button>(OnClick_BtnWitchHide), true, true);
			GameCommon.RegisterButtonClickEvent(this._btnWatchHideTips.Find("bg").GetComponent<Button>(), new UnityAction<Button>(OnClick_BtnWitchHide), true, true);


			// The full-screen mask is only active while the menu is open. Tapping it collapses the
			// menu, but only if the down part is actually showing.
			GameCommon.RegisterButtonClickEvent(this._btn_mask, delegate (Button btn)
			{
				if (this._boxPartGo != null && this._boxPartGo.activeSelf)
				{
					this.SwitchMenuPart(false);
				}
			}, true, true);
		}

		/// <summary>
		/// If the player already holds reveal uses (count above 0), opens the in-game store and,
		/// once the window exists, selects its item tab. Otherwise it buys the base-card product:
		/// when diamonds are short of the cost it asks the store for a payment method, else it buys
		/// directly. A count of -1 also takes the buy path.
		/// </summary>
		private void OnClick_BtnWitchHide(Button btn)
		{
			if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(delegate (UIBaseView view)
				{
					EventCenter.Instance.SendEvent(1100);
					EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "item");
				}, null);
				return;
			}

			fakeTableProduct baseCardProduct = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard.productInfo;

			if (UserData.Instance.diamond < baseCardProduct.cost.count)
			{
				string productInfoStr = StoreMgr.Instance.GetExchangeProductInfoStr(baseCardProduct.buy_type, baseCardProduct.id, baseCardProduct.name, baseCardProduct.price, baseCardProduct.pic, "", "1", "");
				StoreMgr.Instance.SendReqStoreQueryPayMethod(baseCardProduct.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
			}
			else
			{
				StoreMgr.Instance.BuyProduct(baseCardProduct.buy_type, baseCardProduct.id, baseCardProduct.cost.count.ToString(), baseCardProduct.name, "1", "", SKProductType.XYNormal);
			}
		}

		private void ReturnBtnFunc()
		{
			this.LeaveTable();
		}

		private void DecorationBtnFunc()
		{
			Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
			Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
		}
	
		private void CancelToStartGame()
		{
		}

		/// <summary>
		/// The flag is cleared before leaving, so the exit is not treated as a move from one table
		/// to another.
		/// </summary>
		private void LeaveTable()
		{
			Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
			TableMsgSender.Instance.SendMsg_RoomLeave();
		}

		/// <summary>
		/// true expands the menu and false collapses it. The mask toggles at once so nothing behind
		/// the menu can be tapped while it is open. On open, the menu button shrinks and fades over
		/// 0.1s, then it is hidden and the panel appears with its items pre-shrunk. The background
		/// and items fade in with staggered delays of 0.1, 0.13, 0.17 and 0.2s, and each overshoots
		/// to 1.05 before settling at 1. On close, the items shrink in reverse order, and the
		/// background fade, finishing at 0.21s, swaps the panel back for the menu button.
		/// </summary>
		private void SwitchMenuPart(bool switchDo)
		{
			this._btn_mask.gameObject.SetActive(switchDo);//maskBg 为了不interact

			if (switchDo)
			{
				this._boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.1f);
				this._boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).onComplete = delegate
				{
					this._boxMenuBtn.gameObject.SetActive(false);
					this._boxPartGo.SetActive(true);
					this._boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
					this._boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
					this._boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
					this._boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
				};

				this._imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.12f).SetDelay(0.1f);
				this._imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
				this._imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);
				this._boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.1f);
				this._boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.1f);
				this._boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.21f);
				this._boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.13f);
				this._boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.13f);
				this._boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.24f);
				this._boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.17f);
				this._boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.17f);
				this._boxDecorationBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.28f);
				this._boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.2f);
				this._boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.2f);
				// The idle Animators on the items are switched on only after the last entry tween
				// ends (0.2 + 0.11 delay stage, settling at 0.35s), so they don't fight the scale
				// tweens.
				this._boxReturnBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.31f).onComplete = delegate
				{
					this._boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
					this._boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
					this._boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
					this._boxReturnBtn.transform.GetComponent<Animator>().enabled = true;
				};
			}
			else
			{
				// The Animators are switched off first, because otherwise they would keep driving
				// the scale that the closing tweens animate.
				this._boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
				this._boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
				this._boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
				this._boxReturnBtn.transform.GetComponent<Animator>().enabled = false;

				this._imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.18f).SetDelay(0.03f).onComplete = delegate
				{
					this._boxPartGo.SetActive(false);
					this._boxMenuBtn.gameObject.SetActive(true);
				};
				this._imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);

				this._boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
				this._boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.01f);
				this._boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.07f).SetDelay(0.03f);
				this._boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.04f);
				this._boxSettingBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.07f);
				this._boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.08f);
				this._boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.09f);
				this._boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.1f);
				this._boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.06f).SetDelay(0.16f);
				this._boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
				this._boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.22f);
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
        /// Stores the state on MatchTableManager before anything else, because the refresh button
        /// and other readers check curTopState. After the per-state changes, the card maker is
        /// hidden whenever table info is missing or the table is invitational, and this overrides
        /// any ShowCardMaker call in the switch.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<MatchTableManager>.Instance.curTopState = stat;

            cardMakerCom.UpdateState(stat);

            switch (stat)
            {
                case StateType.TABLE_IDEL:
                case StateType.TABLE_INVITE_IDEL:
                    this._downCardsTypeTrans.SetTransActive(false);
                    // The menu is reset to its collapsed layout when the box is hidden or the down
                    // part and the menu button share the same active state. Both visible or both
                    // hidden is an inconsistent mix left by an interrupted animation.
                    if (!this._btnBoxGo.activeSelf || (this._boxPartGo.activeSelf == this._boxMenuBtn.gameObject.activeSelf))
                    {
                        this._btnBoxGo.SetActive(true);
                        this._boxPartGo.SetActive(false);
                        this._boxMenuBtn.gameObject.SetActive(true);
                        this.SwitchMenuPart(false);
                    }
                    this._returnBtn.gameObject.SetActive(this._btnBoxGo.activeSelf);
                    this._witchHideBtn.gameObject.SetActive(false);
                    // Plain idle hides the card maker. Invite idle requests table buy data and
                    // shows the card maker.
                    if (stat == StateType.TABLE_IDEL)
                    {
                        this.cardMakerCom.HideCardMaker();
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                        this.cardMakerCom.ShowCardMaker();
                    }
                    this.DownCardResetShow();
                    ShowSharkChargeIcon(); //敲鲨秘宝充值
                    break;
                case StateType.TABLE_GAME:
                case StateType.TABLE_JUST_START_GAME:
                case StateType.TABLE_GAMEING:
                    if (!this._btnBoxGo.activeSelf || (this._boxPartGo.activeSelf == this._boxMenuBtn.gameObject.activeSelf))
                    {
                        this._btnBoxGo.SetActive(true);
                        this._boxPartGo.SetActive(false);
                        this._boxMenuBtn.gameObject.SetActive(true);
                        this.SwitchMenuPart(false);
                    }
                    // On a reconnect the card maker is reset and the card recorder is set to show
                    // automatically, because its earlier state no longer matches the table.
                    if (TableLogicCtrl.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
                        this.cardMakerCom.ResetCardMaker();
                    }
                    this._returnBtn.gameObject.SetActive(this._btnBoxGo.activeSelf);
                    this._witchHideBtn.gameObject.SetActive(false);
                    this.cardMakerCom.ShowCardMaker();
                    this.DownCardResetShow();
                    ShowSharkChargeIcon();//敲鲨秘宝充值
                    this.fakeTableBuyPanel.ShowPanel(false);
                    SwitchDownCardShow(true);
                    break;
                // Offline: only the return button stays visible. The card maker and the fake buy
                // panel are cleared, and the charge button is hidden if it was ever created.
                case StateType.TABLE_OFFLINE_ING:
                    this._btnBoxGo.SetActive(false);
                    this._returnBtn.gameObject.SetActive(true);
                    this.UpdateWatchHideTips();
                    this._witchHideBtn.gameObject.SetActive(false);

                    this.cardMakerCom.ResetCardMaker();
                    this.fakeTableBuyPanel.ShowPanel(false);
                    if (this._sharkChargeBtn != null)//解散敲鲨秘宝充值
                    {
                        this.SetBtnActive(this._sharkChargeBtn.gameObject, false);
                    }
                    break;
            }
            if (MonoSingleton<MatchTableManager>.Instance.tableInfo == null || MonoSingleton<MatchTableManager>.Instance.tableInfo.isInvitational)
            {
                if (this.cardMakerCom != null)
                {
                    this.cardMakerCom.HideCardMaker();
                }
            }
        }

		/// <summary>
		/// Hides the top controls and the card maker while the result view is shown. UpdateState
		/// brings them back.
		/// </summary>
		public void ForShowJiesuan()
		{
			this._btnBoxGo.SetActive(false);
			this._returnBtn.gameObject.SetActive(false);
			this._witchHideBtn.gameObject.SetActive(false);
			if (this._sharkChargeBtn != null)//解散敲鲨秘宝充值
			{
				this.SetBtnActive(this._sharkChargeBtn.gameObject, false);
			}
			this.cardMakerCom.HideCardMaker();
		}

		public void SwitchDownCardShow(bool isShow)
		{
			downCardsParentTrans.gameObject.SetActive(isShow);
		}

		/// <summary>
		/// A first element of -1 means there are no real cards. The list is still cleared, so
		/// CardChangeGray finds nothing to gray. Cards are sorted first, and card i goes to child i
		/// of the row, so basecardList holds server numbers in the same order as the children. The
		/// row needs at least as many children as there are cards.
		/// </summary>
		public void DownCardShow(List<int> downcards, bool doRotate)
		{
			basecardList.Clear();

			if (downcards[0] == -1)
			{
				return;
			}

			List<CardInfo> cardInfoList = CardCommon.GetCardListSorted(downcards);
			for (int i = 0; i < cardInfoList.Count; i++)
			{
				var obj = _downCardsTrans.GetChild(i).gameObject;
				CardInfo card = cardInfoList[i];
				if (obj.GetComponent<JDCardEndComponent>() == null)
				{
					obj.AddComponent<JDCardEndComponent>().SetCardInfoByServerNum(card.ServerNum, doRotate);
				}
				else
				{
					obj.GetComponent<JDCardEndComponent>().SetCardInfoByServerNum(card.ServerNum, doRotate);
				}

				basecardList.Add(card.ServerNum);
			}

		}

		/// <summary>
		/// Hides the multiplier row and shows the reveal view for one base-card item, after
		/// BackBaseCardShow resets it.
		/// </summary>
		public void ShowBaseCardShow(int baseCardItem)
		{
			this._downCardsTypeTrans.SetTransActive(false);
			this._showBaseCardView.gameObject.SetActive(true);
			this._tableBaseCardShow.BackBaseCardShow();
			this._tableBaseCardShow.UpdateBaseCardShowItem(baseCardItem);
		}

		public void HideBaseCardShow()
		{
			this._tableBaseCardShow.BackBaseCardShow();
			this._showBaseCardView.gameObject.SetActive(false);
		}

		/// <summary>
		/// Stops a running reveal coroutine but leaves its tweens and views as they are.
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
			baseCardShowCardCoroutine = StartCoroutine(UpdateBaseCardShowCard(basecardShow, bcdesc, bcmulti));
		}

		/// <summary>
		/// Saves its arguments for ChangeDownCardPos, plays the reveal for 3 seconds, then puts the
		/// same cards face up in the row without the rotate flag and starts the slide-down.
		/// </summary>
		IEnumerator UpdateBaseCardShowCard(List<int> basecardShow, string bcdesc, int bcmulti)
		{
			this._basecardShow = basecardShow;
			this._bcdesc = bcdesc;
			this._bcmulti = bcmulti;

			this._showBaseCardView.gameObject.SetActive(true);
			this._tableBaseCardShow.UpdateBaseCardShowCard(basecardShow);
			this._tableBaseCardShow.RunAction();
			yield return new WaitForSeconds(3f);
			this.HideBaseCardShow();
			this.DownCardShow(basecardShow, false);
			BaseCardDown(bcdesc, bcmulti);
		}

		void BaseCardDown(string bcdesc, int bcmulti)
		{
			// The cards start 80 units above and slide to 0 over 0.5 seconds, and then the
			// coroutine handle is cleared. The multiplier info is shown only when both a
			// descriptor and a multiplier other than -1 were given.
			this._downCardsTrans.localPosition = new Vector2(0, 80);
			SwitchDownCardShow(true);
			this._downCardsTrans.DOLocalMoveY(0, 0.5f).onComplete = delegate
			{
				this._downCardsTrans.localPosition = new Vector2(0, 0);
				baseCardShowCardCoroutine = null;
				if (bcdesc != null && bcmulti != -1)
				{
					this.ShowBaseCardMultiInfo(bcdesc, bcmulti);
				}
			};
		}

		/// <summary>
		/// Turns every child of the row to its back and adds the card component where it is
		/// missing, so later DownCardShow and CardChangeGray calls find it.
		/// </summary>
		public void DownCardResetShow()
		{
			for (int i = 0; i < _downCardsTrans.childCount; i++)
			{
				var obj = _downCardsTrans.GetChild(i).gameObject;

				if (obj.GetComponent<JDCardEndComponent>() == null)
				{
					obj.AddComponent<JDCardEndComponent>().ShowBack();
				}
				else
				{
					obj.GetComponent<JDCardEndComponent>().ShowBack();
				}
			}
		}

		/// <summary>
		/// Same rule as the single-list overload, applied to each list of played cards in turn.
		/// </summary>
		public void CardChangeGray(List<List<int>> outcards)
		{
			foreach (var cardList in outcards)
			{
				foreach (var card in cardList)
				{
					for (int i = 0; i < 3; ++i)
					{
						if (basecardList.Count > i)
						{
							if (card == basecardList[i] && !_downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow())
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
		/// For each played card, grays the first of the three base-card slots whose value matches
		/// and is not already gray, then stops for that card. Duplicates therefore gray separate
		/// slots. Example: basecardList [5, 5, 9] and outcards [5] grays slot 0; a later [5] grays
		/// slot 1.
		/// </summary>
		public void CardChangeGray(List<int> outcards)
		{
			foreach (var card in outcards)
			{
				for (int i = 0; i < 3; ++i)
				{
					if (basecardList.Count > i)
					{
						if (card == basecardList[i] && !_downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().IsGrayShow())
						{
							_downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// If a reveal is still running, it is stopped, its slide tween is killed and the finished
		/// state is applied directly from the saved arguments. The row is then parented under
		/// either the card maker's cards node or the top center, and its scale and position are
		/// reset, because they change with the new parent.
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
				downCardsParentTrans.SetParent(this.cardMakerCom.cardsTrans);
				downCardsParentTrans.localScale = new Vector3(1, 1, 1);
				downCardsParentTrans.localPosition = Vector3.zero;
			}
			else
			{
				downCardsParentTrans.SetParent(this._topCenter);
				downCardsParentTrans.localScale = new Vector3(1, 1, 1);
				downCardsParentTrans.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// Multipliers of 1 or less return without touching the type row. Example: a known
		/// descriptor with multiplier 3 loads the 3bei badge and the descriptor's detail image, and
		/// the badge animation plays 1.5s later.
		/// </summary>
		public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
		{
			if (bcMulti <= 1)
			{
				return;
			}
			string bcDesImgName = "";
			if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out bcDesImgName))
			{
				if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
				{
					BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
				}
				BaseCardsDescMultiDetailLoad(bcDesImgName);
				StartCoroutine(CoPlayAni_BaseCardMulti());
			}
			else
			{
				this._downCardsTypeTrans.SetTransActive(false);
			}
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
		/// The badge starts transparent at scale 2 and fades in as it shrinks to 1 over 0.1s. The
		/// detail fade is chained on the scale tween's OnKill, which with DOTween's default
		/// auto-kill also runs on normal completion. Once the detail has faded in,
		/// CoBaseCardDetailFade fades it out 2 seconds later.
		/// </summary>
		void PlayAni_BaseCardMulti()
		{
			if (null == _imgBaseCardDesc)
			{
				return;
			}
			_imgBaseCardDesc.DOKill();
			_imgBaseCardDesc.transform.DOKill();
			this._downCardsTypeTrans.SetTransActive(true);
			this._imgBaseCardDesc.color = new Color(this._imgBaseCardDesc.color.r, this._imgBaseCardDesc.color.g, this._imgBaseCardDesc.color.b, 0f);
			_imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
			_imgBaseCardDesc.DOFade(1, 0.1f);
			_imgBaseCardDesc.transform.DOLocalMoveY(26f, 0.1f);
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
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
			// Any running fade on the detail image is killed first, so the fade-out doesn't
			// compete with it.
			_imgBaseCardDetail.DOKill();
			_imgBaseCardDetail.DOFade(0f, 0.2f);
		}

		// 更新明牌地主卡局数按钮文本
		public void UpdateWatchHideTips()
		{
			// A count of -1 means the count is not loaded yet. A request is sent and the method
			// returns; the item-count event calls it again when data arrives.
			int count = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
			if (-1 == count)
			{
				// 刷新明牌道具数量
				Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
				return;
			}

			var tableInfo = MonoSingleton<MatchTableManager>.Instance.tableInfo;
			if (null == tableInfo)
			{
				return;
			}
			// With no uses left, the price bubble is shown and sized to the text width plus 50.
			// Otherwise the red point shows the count.
			if (count <= 0)
			{
				int price = tableInfo.baseCardItemDiamondPrice;
				Text priceText = this._btnWatchHideTips.Find("bg/txt_tips").GetComponent<Text>();
				priceText.text = price.ToString();
				var sizeDelta = this._btnWatchHideTips.Find("bg").GetComponent<RectTransform>();
				sizeDelta.sizeDelta = new Vector2(priceText.preferredWidth + 50, sizeDelta.sizeDelta.y);
				this._btnWatchHideTips.gameObject.SetActive(true);
				this._witchHideRed.gameObject.SetActive(false);
			}
			else
			{
				Text countText = this._witchHideRed.Find("txt_redPoint").GetComponent<Text>();
				this._witchHideRed.gameObject.SetActive(true);
				this._btnWatchHideTips.gameObject.SetActive(false);
				// Counts above 999 show as 999 with a smaller unit suffix. Example: 1200 becomes
				// "999" followed by the suffix at size 18.
				if (count > 999)
				{
					count = 999;
					countText.supportRichText = true;
					countText.text = string.Format("{0}<size=18>局</size>", count);
				}
				else
				{
					countText.text = count.ToString() + "局";
				}
			}

		}


		/// <summary>
		/// After 20 seconds, hides the price bubble if it is still showing. The null check covers
		/// the object being destroyed during the wait.
		/// </summary>
		IEnumerator HideWatchHideTips()
		{
			yield return new WaitForSeconds(20);
			if (this._btnWatchHideTips && this._btnWatchHideTips.gameObject.activeSelf)
			{
				this._btnWatchHideTips.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// After a delivery, the table buy data is requested again. Scoreboard data is requested
		/// only if the scoreboard button is currently shown.
		/// </summary>
		protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
		{
			Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
			if (this._topScoreboard.GetScoreboardBtnShow())
			{
				BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<DizhuGetScoreboardTablePluginInfo>("dizhu", "getScoreboardTablePluginInfo");
				(baseSendPackage.@params as DizhuGetScoreboardTablePluginInfo).actId = "activity_scoreboard";
				QMsgService.Instance.SendMsg(baseSendPackage);
			}
		}

		/// <summary>
		/// Always hides both menu red points.
		/// </summary>
		public void Updateredpoint()
		{
			_boxMenu_redpoint.SetActive(false);
			_boxDecoration_redpoint.SetActive(false);
		}

		/// <summary>
		/// Shown only outside invitational matches and when the charge manager allows it. The
		/// prefab is loaded asynchronously once, from a channel-specific path for one channel,
		/// placed first under TopRight and wired to SharkChargeBtnFunc. Its two description labels
		/// switch on IsPrivilege. Later calls only toggle the existing button.
		/// </summary>
		private void ShowSharkChargeIcon()
		{
			bool showBtn = !MonoSingleton<MatchMgr>.Instance.isInvitational && SharkChargeMgr.Instance.ShowSharkChargeIcon;
			QDebug.Log("[dyd charge] show icon " + showBtn);

			if (showBtn && _sharkChargeBtn == null && !_isCallSharkBtnInit)
			{
				string prefabPath = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
				if (Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
				{
					prefabPath = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
				}
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabPath, typeof(GameObject),
					delegate (Object obj) {
						var prefab = (obj as GameObject).GetComponent<Button>();
						_sharkChargeBtn = GameObject.Instantiate(prefab, transform.Find("TopRight"));
						_sharkChargeBtn.transform.SetAsFirstSibling();
						_sharkChargeBtn.onClick.RemoveAllListeners();
						_sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
						_sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!SharkChargeMgr.Instance.IsPrivilege);
						_sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(SharkChargeMgr.Instance.IsPrivilege);
					}, true);
				_isCallSharkBtnInit = true;
			}
			else if (_sharkChargeBtn != null)
			{
				_sharkChargeBtn.gameObject.SetActive(SharkChargeMgr.Instance.ShowSharkChargeIcon);
			}
		}

		/// <summary>
		/// A privilege level of 0 or more opens the VIP view. Otherwise the plain view opens and an
		/// analytics event is tracked. The click sound plays in both cases.
		/// </summary>
		private void OpenMianshu()
		{
			if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>(null, null);
			}
			else
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>(null, null);
				MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinPopMianShu");
			}
			SoundMgr.Instance.PlayVoice("btn_click_positive");
		}
		
		/// <summary>
		/// The button shows only when info exists, showIcon is 1 and the show timestamp is not yet
		/// past the current universal time in seconds.
		/// </summary>
		private void UpdateMianshuIcon()
		{
			if (Singleton<MianshuMgr>.Instance.mianshuInfo != null
				&& Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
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

		private void SharkChargeBtnFunc()
		{
			SharkChargeMgr.Instance.OnClickShakeBtn(2);
		}

		int counter;
		/// <summary>
		/// Runs every frame while the timed button is visible. The countdown text is refreshed and
		/// the button hides once the time runs out. The counter flips between the description and
		/// the timer every 300 frames, which is every 5 seconds at 60 frames per second. It
		/// restarts from 0 when the button hides.
		/// </summary>
		private void Update()
		{
			if (_MianshuBtn.gameObject.activeSelf)
			{
				int lasttime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
				_MianshuTimeTxt.text = GameUtils.GetLastTimeStr(lasttime, true);
				if (lasttime <= 0)
				{
					_MianshuBtn.gameObject.SetActive(false);
					counter = 0;
                }

                counter += 1;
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
