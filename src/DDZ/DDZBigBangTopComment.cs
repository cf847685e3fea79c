/*
 * Drives the top overlay of the table screen for this game mode: the fold-out menu, the return and
 * watch-hide buttons, the discard button with its detail panel, and the landlord card slot. Awake
 * resolves child nodes by path, attaches helper components (buy panel, card maker, quick-buy
 * panel, end-card component) and wires button handlers. The table code then calls UpdateState with
 * TableState values to decide what is visible in each phase. Event and message listeners exist
 * only while the object is enabled. The discard button is hidden by parking it far off-screen
 * rather than deactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DDZ.Table;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// The topLeft transform used in Awake is inherited from the base class and is read only after
    /// base.Awake has run.
    /// </summary>
    public class DDZBigBangTopComment : BaseTableTopComment
    {
        /// <summary>
        /// _btnBoxGo is the menu root, _boxPartGo the expanded part and _boxMenuBtn the collapsed
        /// toggle. In a settled state exactly one of the last two is active, and UpdateState treats
        /// "both equal" as a state to reset.
        /// </summary>
        GameObject _btnBoxGo = null;
        GameObject _boxPartGo = null;
        Button _boxMenuBtn = null;
        GameObject _boxMenu_redpoint = null;
        Button _boxMenuCloseBtn = null;
        Button _boxSettingBtn = null;
        /// <summary>
        /// Stays null when the node "downPart/BtnTask" is missing, so every use of it is
        /// null-checked.
        /// </summary>
        Button _taskBtn = null;
        Button _boxDecorationBtn = null;
        Button _boxRuleBtn = null;
        GameObject _boxDecoration_redpoint = null;
        Image _imgMenubg = null;

        Button _returnBtn = null;

        // 观战&隐藏
        Button _witchHideBtn = null;
        /// <summary>
        /// _witchHideRed shows the remaining prepaid round count and _btnWatchHideTips shows the
        /// diamond price; UpdateWatchHideTips shows one and hides the other.
        /// </summary>
        Transform _witchHideRed = null;
        Transform _btnWatchHideTips = null;

        // 顶部提示信息
        Transform _topCenter = null;

        // 底牌倍数显示
        Image _imgBaseCardDesc = null;
        Image _imgBaseCardDetail = null;
        Transform _showBaseCardView = null;
        UIBaseCardShow _tableBaseCardShow = null;

        // 弃牌
        Transform _discardCard = null;
        /// <summary>
        /// Never deactivated here; SetDiscardBtnState shows it by moving it onto _flyPos and hides
        /// it by moving it to x = 100001.
        /// </summary>
        public Button _discardBtn = null;
        /// <summary>
        /// Parent of the discard detail instance created in initDiscardDetail; the discard button
        /// toggles it on and off.
        /// </summary>
        Transform _discardLayer = null;
        GameObject discardDetail;

        // 地主牌(斗地主大作战的地主牌终局改成正常的独立主牌，只是离地主家的牌只有一张)
        Transform _dizhuCard = null;
        DDZBigBangCardEndComponent _dizhuCardComp = null;

        // 伏牌飞行FlyPool的位置
        public Transform _flyPos = null;

        // 设置弹窗的背景遮罩按钮
        Button _btn_mask;

        // 制牌器
        public UICardMakerCom cardMakerCom;
        /// <summary>
        /// The same instance is handed to cardMakerCom in Awake, so both components act on one buy
        /// panel.
        /// </summary>
        UITableBuyCardPanel _tableBuyItemPanel;
        // 快速购买栏
        public UIFakeTableBuyPanel fakeTableBuyPanel;
        
        /// <summary>
        /// Shared folder prefix for the image paths in both dictionaries below.
        /// </summary>
        const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        readonly Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>{
            {2, IMG_PATH + "2bei.png"},
            {3, IMG_PATH + "3bei.png"},
            {4, IMG_PATH + "4bei.png"}
        };
        private readonly Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>{
            {"豹子", IMG_PATH + "baozi.png"},
            {"顺子", IMG_PATH + "shunzi.png"},
            {"大王", IMG_PATH + "dawang.png"},
            {"小王", IMG_PATH + "xiaowang.png"},
            {"双王", IMG_PATH + "shuangwang.png"},
            {"同花", IMG_PATH + "tonghua.png"},
            {"同花顺", IMG_PATH + "tonghuashun.png"}
        };

        // 公共底牌
        List<int> basecardList = new List<int>();
        GameObject _discardPrefab_M;

        /// <summary>
        /// Null until initDiscardDetail runs. The discard button handler, DiscardNodeAni and
        /// UpdateState(PreGame) all dereference it, so initDiscardDetail must be called before any
        /// of them.
        /// </summary>
        public UIBigBangDiscard bigBangDiscard;

        /// <summary>
        /// Every Find here except BtnTask is followed directly by GetComponent or .gameObject, so a
        /// missing node throws. RegisterBtnsEventFunc runs after all lookups because it calls
        /// Find("bg") on _btnWatchHideTips at registration time.
        /// </summary>
        protected void Awake()
        {
            // Runs first so that inherited fields such as topLeft are available to the lookups
            // below.
            base.Awake();
            Transform topRight = this.transform.Find("TopRight");
            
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
            
            _returnBtn = this.topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = this.topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _witchHideRed = this.topLeft.Find("BtnWatchHide/redPoint");
            _btnWatchHideTips = this.topLeft.Find("BtnWatchHide/BtnWatchHideTips");


            _discardCard = topRight.Find("DiscardCards");
            _discardBtn = _discardCard.Find("ButtonDiscard").GetComponent<Button>();
            _flyPos = _discardCard.Find("flyPos").transform;
            _discardLayer = _discardCard.Find("ButtonDiscard/discardLayer").GetComponent<Transform>();
            _dizhuCard = _discardCard.Find("BigBangCardOutPrefab");
            // The end-card component is added at runtime, so each Awake attaches a fresh one to
            // the BigBangCardOutPrefab node.
            _dizhuCardComp = _dizhuCard.gameObject.AddComponent<DDZBigBangCardEndComponent>();

            // 制牌器&底牌购买
            Transform l = this.topLeft.Find("LayoutGroup");
            _tableBuyItemPanel = l.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            // The buy panel is bound to this root's BtnClose button, not to a button inside the
            // panel itself.
            _tableBuyItemPanel.InitUI(this.transform.Find("BtnClose").GetComponent<Button>());
            cardMakerCom = l.gameObject.AddComponent<UICardMakerCom>();
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            // 快速购买栏
            fakeTableBuyPanel = this.transform.Find("TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            // 顶部提示信息
            _topCenter = this.transform.Find("TopCenter");

            // 遮罩按钮
            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // Starts hidden; SwitchMenuPart shows it together with the expanded menu so a tap
            // outside the menu can close it.
            _btn_mask.gameObject.SetActive(false);

            RegisterBtnsEventFunc();
            //募集红点显示
            Updateredpoint();
            //任务按钮状态
            if (!FansMatchManager310.Instance.isFansMatchMode && _taskBtn != null)
            {
               
                // The task button appears only outside fans-match mode and only when its node
                // exists. The menu background is enlarged to 90 x 400 to make room for the extra
                // entry.
                _taskBtn.gameObject.SetActiveEx(true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 400f);
            }
        }

        /// <summary>
        /// Instantiates the detail prefab under _discardLayer and attaches UIBigBangDiscard to it.
        /// Calling it again creates another instance and repoints bigBangDiscard at the newest one.
        /// </summary>
        public void initDiscardDetail(GameObject _discardDetailPrefab)
        {
            discardDetail = Instantiate(_discardDetailPrefab, _discardLayer);   // 弃牌按钮预制体
            discardDetail.transform.LocalNormalize();
            bigBangDiscard = discardDetail.gameObject.AddComponent<UIBigBangDiscard>();
        }

        /// <summary>
        /// Listeners are added on enable and removed on disable, so handlers fire only while the
        /// overlay is active.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        /// <summary>
        /// Passes the same delegates used in OnAddListener, which is what lets each registration be
        /// removed.
        /// </summary>
        private void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            // RefreshWatchHide refreshes the watch-hide badge, TaskStatusChanged refreshes red
            // points, and EventLogin leaves the table through the bankrupt path.
            EventCenter.Instance.Register(EventIDTop.RefreshWatchHide, UpdateWatchHideTips);
            EventCenter.Instance.Register(EventIDTask.TaskStatusChanged, Updateredpoint);
            EventCenter.Instance.Register(EventIDTable.EventLogin, BankruptToLobby);
            // 快速购买10局续费
            QMsgService.Instance.RegisterMsg(EventMethod.ProdDelivery, ProdDeliveryMsgRspHandler);
            // Both delivery message types share one handler, which re-requests the table buy-item
            // info.
            QMsgService.Instance.RegisterMsg(EventMethod.ProdDelivery5, ProdDeliveryMsgRspHandler);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventIDTop.RefreshWatchHide, UpdateWatchHideTips);
            EventCenter.Instance.Unregister(EventIDTask.TaskStatusChanged, Updateredpoint);
            EventCenter.Instance.Unregister(EventIDTable.EventLogin, BankruptToLobby);
            QMsgService.Instance.UnregisterMsg(EventMethod.ProdDelivery, ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg(EventMethod.ProdDelivery5, ProdDeliveryMsgRspHandler);
        }

        void AddDiscardDetail()
        {
           
        }

        /// <summary>
        /// Every button gets its handler through GameCommon.RegisterButtonClickEvent; the menu
        /// entries that open a window also collapse the menu afterwards.
        /// </summary>
        void RegisterBtnsEventFunc()
        {
            GameCommon.RegisterButtonClickEvent(_discardBtn, btn =>
            {
                // 如果弃牌按钮点击了，弹出弃牌详情
                // 这一段设计奇怪 意思是之前按钮隐藏的时候是放到远方 所以弃牌按钮第一次点击的时候 按钮还在远方 直接弹出弃牌面板
                // 如果不是第一次点击 就是显示或者隐藏按钮
                if (bigBangDiscard.gameObj.localPosition.x > 10000f)
                {
                    // When the discard panel is parked beyond x = 10000, the click only calls
                    // SetSelfState(true) and leaves _discardLayer as it is.
                    bigBangDiscard.SetSelfState(true);
                    return;
                }

                // Otherwise the click toggles the layer, and reopening it also calls
                // SetSelfState(true) again.
                if (_discardLayer.gameObject.activeSelf)
                {
                    _discardLayer.gameObject.SetActive(false);
                }
                else
                {
                    _discardLayer.gameObject.SetActive(true);
                    bigBangDiscard.SetSelfState(true);
                }
            }, true, true);

            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, btn =>
            {
                // Opens the settings window first, then collapses the menu behind it.
                DDZUIMgr.Instance.OpenWindow<UISettingView>();

                SwitchMenuPart(false);
            }, true, true);

            // Registered only when the task node exists.
            if(_taskBtn!=null)
                GameCommon.RegisterButtonClickEvent(_taskBtn, btn =>
                {
                    UITaskInTableMgr.Instance.SendBaseInfo(false);
                }, true, true);

            // Expanding the menu is the only action of the collapsed toggle.
            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, btn =>
            {
                SwitchMenuPart(true);
            }, true, true);

            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, btn =>
            {
                SwitchMenuPart(false);
            }, true, false);

            GameCommon.RegisterButtonClickEvent(_boxRuleBtn, btn =>
            {

                DDZUIMgr.Instance.OpenWindow<UIGameRuleView>();

                SwitchMenuPart(false);

            }, true, false);


            GameCommon.RegisterButtonClickEvent(_returnBtn, btn =>
            {
                ReturnBtnFunc();
            }, true, false);

            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, btn =>
            {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, true, false);

            // The watch-hide button and the bg of its price bubble share one handler, so tapping
            // either starts the same purchase flow.
            GameCommon.RegisterButtonClickEvent(_witchHideBtn, OnClick_BtnWitchHide, true, true);
            GameCommon.RegisterButtonClickEvent(_btnWatchHideTips.Find("bg").GetComponent<Button>(), OnClick_BtnWitchHide, true, true);

            GameCommon.RegisterButtonClickEvent(_btn_mask, btn =>
            {
                // Collapses only when the expanded part is active, so a stray mask tap while
                // collapsed does not replay the close animation.
                if (_boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            }, true, true);
        }

        /// <summary>
        /// With prepaid rounds (count &gt; 0), this opens the in-game store, and its open callback
        /// sends OnCloseStore and then OpenTableBuyPanel with "item". Otherwise it buys the
        /// showBaseCard product, either directly or through a pay-method query when diamonds are
        /// short.
        /// </summary>
        private void OnClick_BtnWitchHide(Button btn)
        {
            if (Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount() > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>(opencallback:(UIBaseView view)=> {
                    EventCenter.Instance.SendEvent(EventIDTop.OnCloseStore);
                    EventCenter.Instance.SendEvent(EventIDStore.OpenTableBuyPanel, "item");
                });
            }
            else
            {
                var showBaseCard = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo().showBaseCard;
                var product = showBaseCard.productInfo;
                // For example, with a cost count of 30 and 20 diamonds, a product info string is
                // built and the pay-method query is sent. With 30 or more diamonds, BuyProduct is
                // called directly.
                if (UserData.Instance.diamond < product.cost.count)
                {
                    var productStr = StoreMgr.Instance.GetExchangeProductInfoStr(product.buy_type, product.id, product.name
                        , product.price, product.pic, "", "1", "");
                    StoreMgr.Instance.SendReqStoreQueryPayMethod(product.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productStr);
                }
                else
                {
                    StoreMgr.Instance.BuyProduct(product.buy_type, product.id, product.cost.count.ToString(), product.name, "1", "", SKProductType.XYNormal);
                }
            }
        }

        private void ReturnBtnFunc()
        {
            // The return button has no extra logic; it goes through the same leave path as
            // LeaveTable.
            LeaveTable();
        }

        /// <summary>
        /// Shows the discard layer, shrinks it to a tenth of its current scale and grows it back to
        /// an absolute scale of 1 over 0.75 s with OutQuart. The sequence's 2 s interval then hides
        /// the layer, so it is fully grown for about 1.25 s.
        /// </summary>
        public void DiscardNodeAni()
        {
            _discardLayer.gameObject.SetActive(true);
            bigBangDiscard.SetSelfState(true);

            // The shrink multiplies the current scale, but DOScale(1f) targets an absolute value.
            // A call made mid-grow, at scale 0.5, starts from 0.05 and still ends at 1.
            _discardLayer.localScale *= 0.1f;
            Sequence mySequence = DOTween.Sequence(); //Sequence也是tweener
            mySequence.AppendCallback(() =>
            {
                // The scale tween is started from inside the callback, so it runs independently of
                // the sequence; only the hide is tied to the sequence's completion.
                _discardLayer.DOScale(1f, 0.75f).SetEase(Ease.OutQuart);
            });
            mySequence.AppendInterval(2f).onComplete = () =>
            {
                _discardLayer.gameObject.SetActive(false);
            }; 
        }

        /// <summary>
        /// 装饰按钮
        /// </summary>
        private void DecorationBtnFunc()
        {
            // The action flag is set before the list request so it is already in place when the
            // type-2 decoration list is requested.
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
        }

        /// <summary>
        /// 取消发牌
        /// </summary>
        private void CancelToStartGame()
        {
            if (MonoSingleton<DDZBigBangManager>.Instance.inGame)
                return;

            MonoSingleton<DDZBigBangManager>.Instance.StartGame(false);
        }

        /// <summary>
        /// 离开房间
        /// </summary>
        void LeaveTable()
        {
            // Opens the two sniper-anchor views and clears isTableToTable before sending the
            // room-leave message.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }
        /// <summary>
        /// 破产引导直接返回大厅
        /// </summary>
        void BankruptToLobby()
        {
            // Same leave path as LeaveTable, except isBankruptToLobby is set first so the flag is
            // in place before the leave message goes out.
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        /// <summary>
        /// 切换菜单栏
        /// </summary>
        /// <param name="switchDo"></param>
        void SwitchMenuPart(bool switchDo)
        {

            // Without a mask nothing happens, so the menu keeps its current layout.
            if (_btn_mask == null)
                return;

            // The mask follows the requested state immediately, while the panels switch only when
            // their tweens complete.
            _btn_mask.gameObject.SetActive(switchDo);

            if (switchDo)
            {
                // Opening timeline: the toggle shrinks to 0.7 and fades out over 0.1 s. The
                // background and entries then fade in staggered at 0.1, 0.13, 0.17, 0.2 and 0.23
                // s. Each entry overshoots to 1.05 over 0.11 s and then settles to 1 over 0.04 s;
                // the settings entry, for example, settles at 0.13 + 0.11 + 0.04 = 0.28 s.
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.1f);
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).onComplete = () =>
                {
                    // Unity's == null is also true for destroyed objects, so this guards against
                    // the overlay being torn down before the fade ends.
                    if (_boxMenuBtn == null)
                        return;

                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);

                    // These small scales are the starting points the delayed grow tweens expand
                    // from once the expanded part is active.
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxRuleBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                };
                // The background fades in and stretches to 1.05 in Y over 0.12 s, then settles to
                // 1 over 0.05 s, ending at 0.27 s.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.1f + 0.12f);

                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.10f + 0.11f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.13f + 0.11f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.17f + 0.11f);

                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.2f);
                _boxRuleBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.2f);
                _boxRuleBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.2f + 0.11f);

                // 任务按钮动画
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.23f);
                    // This tween ends at 0.39 s, after every other grow tween (the rule entry, the
                    // last before it, ends at 0.35 s). Its completion switches the entries'
                    // Animators back on.
                    _taskBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.35f).onComplete =
                   () =>
                   {
                       if (_boxMenuCloseBtn == null)
                           return;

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
                // Animators are disabled first; an enabled Animator driving these transforms would
                // overwrite the tweened scale and alpha each frame.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;

                // The background fades out from 0.03 s to 0.21 s. Only when that fade completes is
                // the expanded part hidden and the toggle reactivated.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.18f).SetDelay(0.03f).onComplete = () =>
                {
                    if (_boxPartGo == null)
                        return;

                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);

                if (_taskBtn != null)
                {
                    // Entries shrink in reverse order: task, rule, decoration, settings and close,
                    // starting 0 to 0.09 s apart, each over 0.07 s.
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f);
                }


                _boxRuleBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.01f);


                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.04f);

                _boxSettingBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.08f);


                _boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.06f).SetDelay(0.10f);

                // The toggle fades back in from 0.16 s, pops to 1.1 and settles to 1 at 0.25 s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay(0.16f + 0.06f);
            }
        }

        /// <summary>
        /// 控制bar是否显示
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="active"></param>
        void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// Records the phase on DDZBigBangManager and forwards it to the card maker before the
        /// switch. State values not listed below change nothing else.
        /// </summary>
        public void UpdateState(int stat)
        {
            MonoSingleton<DDZBigBangManager>.Instance.curTopState = stat;
            cardMakerCom.UpdateState(stat);
            //制牌器与fake互斥
            switch (stat)
            {
                case TableState.Inited:
                case TableState.PreGame:
                    // The box is reset when it is hidden, or when the expanded part and the toggle
                    // are both on or both off. The reset forces the collapsed layout and replays
                    // the collapse tweens so the alpha and scale values match.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _witchHideBtn.gameObject.SetActive(false);
                    // Inited hides the card maker. PreGame requests buy-item info with the READY
                    // source and shows the card maker.
                    if (stat == TableState.Inited)
                    {
                        cardMakerCom.HideCardMaker();    
                    }
                    else
                    {
                        Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(REQ_SOURCE_TYPE.READY);
                        cardMakerCom.ShowCardMaker();
                    }
                    // Before a game, the discard button is parked, the landlord card is hidden,
                    // and the discard layer is left active.
                    SetDiscardBtnState(false);
                    SetDiZhuCardState(false);
                    _discardLayer.gameObject.SetActive(true);

                    if (stat == TableState.PreGame)
                    {
                        // Only PreGame resets the discard panel position; Inited leaves it as it
                        // was.
                        bigBangDiscard.resetPos();
                    }
                    break;

                case TableState.NoShuffle:
                case TableState.Shuffling:
                case TableState.Shuffled:
                case TableState.DealCards://插播结束之后发牌可强制开始所有相当于PlayingPerTurn
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        // During dealing phases the menu box shows only while the card recorder is
                        // not showing.
                        _btnBoxGo.SetActive(!cardMakerCom.GetCardRecorderShow());
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                        SwitchMenuPart(false);
                    }

                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    _returnBtn.gameObject.SetActive(false);
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ShowCardMaker();
                    // On reconnect the card maker is reset after being shown.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()) cardMakerCom.ResetCardMaker();
                    fakeTableBuyPanel.ShowPanel(false);

                    // The discard button is placed only in DealCards, and the landlord card is
                    // visible in every phase of this group except NoShuffle.
                    SetDiscardBtnState(stat == TableState.DealCards);
                    SetDiZhuCardState(stat != TableState.NoShuffle);
                    break;
                case TableState.Jiesuan:
                    // Settlement hides the cards and the menu box, shows the return button,
                    // refreshes the watch-hide badge and hides the watch-hide button.
                    SetDiZhuCardState(false);
                    SetDiscardBtnState(false);

                    _btnBoxGo.SetActive(false);
                    _returnBtn.gameObject.SetActive(true);
                    UpdateWatchHideTips();
                    _witchHideBtn.gameObject.SetActive(false);
                    cardMakerCom.ResetCardMaker();
                    fakeTableBuyPanel.ShowPanel(false);
                    break;
            }
        }

        public void SetDiscardBtnState(bool state)
        {
            if (state == true)
            {
                // _flyPos and the button are both children of DiscardCards, so copying the local
                // position puts the button exactly on the fly point.
                _discardBtn.transform.localPosition = _flyPos.localPosition;
            }
            else
            {
                // The button stays active and is moved to x = 100001, well outside the view.
                _discardBtn.transform.localPosition = new Vector3(100001, 0f, 0f);
            }
        }

        public void SetDiZhuCardState(bool state)
        {
            _dizhuCard.transform.gameObject.SetActive(state);
        }

        /// <summary>
        /// Shows the card, sets its face from the server card number, hides the landlord mark and
        /// turns on the AnDizhu mark.
        /// </summary>
        public void SetDiZhuCardNum(int serverNum)
        {
            SetDiZhuCardState(true);
            _dizhuCardComp.SetCardInfoByServerNum(serverNum, false);
            _dizhuCardComp.SetDizhuShow(false);
            _dizhuCardComp.SetAnDizhuShow(true);
        }

        /// <summary>
        /// Unlike UpdateState(Jiesuan), this also hides the return button and the card maker,
        /// clearing the top bar entirely.
        /// </summary>
        public void ForShowJiesuan()
        {
            _btnBoxGo.SetActive(false);
            _returnBtn.gameObject.SetActive(false);
            _witchHideBtn.gameObject.SetActive(false);
            cardMakerCom.HideCardMaker();
        }

        #region 顶部的提示语
        public void HideBaseCardShow()
        {
        }

        public void SetBaseCardShow(List<int> basecardShow, string bcdesc = null, int bcmulti = -1)
        {
        }

        List<int> _basecardShow = new List<int>();
        string _bcdesc = null;
        int _bcmulti = -1;

        private Coroutine baseCardShowCardCoroutine;
        #endregion

        /// <summary>
        /// 显示观战不默认出牌按钮和超时默认操作
        /// </summary>
        public void UpdateWatchHideTips()
        {
            // A count of -1 means the buy info is not loaded yet. A request is sent with the
            // OPEN_VIEW source, and nothing is shown until this method runs again.
            int kdpCount = Singleton<DiscountStoreMgr>.Instance.GetTableKDPCount();
            if (kdpCount == -1)
            {
                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(REQ_SOURCE_TYPE.OPEN_VIEW);
                return;
            }

            // Nothing changes when there is no table info.
            TableInfo tableInfo = MonoSingleton<DDZBigBangManager>.Instance.tableInfo;
            if (tableInfo == null)
            {
                return;
            }
            // With no prepaid rounds, the bubble shows the diamond price, and its width is the
            // text's preferred width plus 50. A text 40 wide gives a bubble 90 wide.
            if (kdpCount <= 0)
            {
                int value = tableInfo.baseCardItemDiamondPrice;
                UnityEngine.UI.Text component = _btnWatchHideTips.Find("bg/txt_tips").GetComponent<UnityEngine.UI.Text>();
                component.text = value.ToString();
                UnityEngine.RectTransform component2 = _btnWatchHideTips.Find("bg").GetComponent<UnityEngine.RectTransform>();
                component2.sizeDelta = new Vector2(component.preferredWidth + 50f, component2.sizeDelta.y);
                _btnWatchHideTips.gameObject.SetActive(value: true);
                _witchHideRed.gameObject.SetActive(value: false);
            }
            else
            {
                // With prepaid rounds, the red badge shows the count followed by 局.
                UnityEngine.UI.Text component3 = _witchHideRed.Find("txt_redPoint").GetComponent<UnityEngine.UI.Text>();
                _witchHideRed.gameObject.SetActive(value: true);
                _btnWatchHideTips.gameObject.SetActive(value: false);
                // Counts above 999 are capped and the unit is shrunk with rich text. For example,
                // 1500 shows as "999<size=18>局</size>".
                if (kdpCount > 999)
                {
                    kdpCount = 999;
                    component3.supportRichText = true;
                    component3.text = string.Format("{0}<size=18>局</size>", kdpCount);
                }
                else
                {
                    component3.text = kdpCount + "局";
                }
            }
        }

        IEnumerator HideWatchHideTips()
        {
            yield return new WaitForSeconds(20f);
            if (_btnWatchHideTips && _btnWatchHideTips.gameObject.activeSelf)
            {
                _btnWatchHideTips.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A delivered product changes what the one-tap purchase can offer, so the table buy-item
        /// info is requested again.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // 重新刷新下cardMaker一键购买

            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo();
        }

        /// <summary>
        /// Turns off both the menu and decoration red points whenever it runs, from Awake or from a
        /// task status change.
        /// </summary>
        public void Updateredpoint()
        {
            _boxMenu_redpoint.SetActiveEx(false);
            _boxDecoration_redpoint.SetActive(false);
        }
    }
}
