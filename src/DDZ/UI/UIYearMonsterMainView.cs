/*
 * Hosts the activity's main window: three left tabs and a right area. The right area holds the
 * challenge, ranking and firecracker pages, and each page's prefab is loaded the first time its
 * tab is chosen. initView resets the manager's per-page init flags, builds the top bar and the
 * tabs, loads the first page, and switches to a rank-only layout if the activity has expired.
 * While listeners are registered, manager events refresh the title, the gift button and the third
 * tab's red point, and can switch tabs. Product delivery messages add to the manager's firecracker
 * count. A tab click is ignored while the current page has not reported its init as finished, so
 * pages change one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIYearMonsterMainView : UIBaseView
    {
        /// <summary>
        /// Prefab paths indexed by tab: 0 is loaded by LoadAttackView, 1 by LoadRankView and 2 by
        /// LoadBaozhuView.
        /// </summary>
        private const string Tab1Pref = "UI/Prefabs/View/YearMonster/UIYearMonsterAttack.prefab"; //挑战
        private const string Tab2Pref = "UI/Prefabs/View/YearMonster/UIYearMonsterRank.prefab"; //排行榜
        private const string Tab3Pref = "UI/Prefabs/View/YearMonster/UIYearMonsterBaozhu.prefab"; //爆竹福利

        private List<UIYearMonsterLeftTab> _leftTabs;
        private GameObject _leftTabLine;
        /// <summary>
        /// Index of the highlighted tab (0 to 2). SetLeftTabsState writes it, and the click guards
        /// and the attack page's load callback read it.
        /// </summary>
        private int _selectTabIndex;

        private Transform _rightRoot;
        private UIYearMonsterAttackView _attackView;
        private UIYearMonsterRankView _rankView;
        private UIYearMonsterBaozhuView _baozhuView;

        private Button _leftBtnGift;
        private Transform _imgGift;
        private Transform _imgGiftGray;

        private Text _titleText;
        private RectTransform _titleBg;

        public override void initView()
        {
            // Runs before any page is loaded, because the tab click guards read the manager's
            // IsView...InitOver flags.
            MonoSingleton<YearMonsterMgr>.Instance.ResetViewInitOverData();
            InitTop();
            InitLeft();
            InitRight();
            // Must follow InitLeft and InitRight, because it repositions the tabs they created and
            // may switch the page to index 1.
            HandleExpireTime();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // Task info is requested again every time the window becomes enabled, not only on
            // first open.
            MonoSingleton<YearMonsterMgr>.Instance.RequestTaskInfo(); 
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        public override void OnAddListener()
        {
            // Each registration here has an unregister in OnRemoveListener that uses the same
            // method, so removal matches what was added.
            EventCenter.Instance.Register(EventEnum.YearMasterViewChange, ChangeTab);
            EventCenter.Instance.Register(EventEnum.YearMasterBtnGift, UpdateDailyGift);
            EventCenter.Instance.Register(EventEnum.YearMasterRedpoint, UpdateRedPoint);
            EventCenter.Instance.Register(EventEnum.YearMasterUpdateInfo, UpdateInfo);
            QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventEnum.YearMasterViewChange, ChangeTab);
            EventCenter.Instance.Unregister(EventEnum.YearMasterBtnGift, UpdateDailyGift);
            EventCenter.Instance.Unregister(EventEnum.YearMasterRedpoint, UpdateRedPoint);
            EventCenter.Instance.Unregister(EventEnum.YearMasterUpdateInfo, UpdateInfo);
            QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
        }

        private void InitTop()
        {
            Transform top = transform.Find("Top");
            Button backBtn = top.Find("backbg/btn_back").GetComponent<Button>();
            // Clearing listeners first keeps repeated InitTop calls from stacking close handlers.
            backBtn.onClick.RemoveAllListeners();
            backBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIYearMonsterMainView>();
            });

            Button infoBnt = top.Find("Title/btn_info").GetComponent<Button>();
            infoBnt.onClick.RemoveAllListeners();
            infoBnt.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIYearMonsterTipView>();
            });

            // The title background and text are kept so UpdateInfo can set the text and then
            // resize the background to fit it.
            _titleBg = top.Find("time").GetComponent<RectTransform>();
            _titleText = top.Find("time/text").GetComponent<Text>();
        }
        
        /// <summary>
        /// Creates tab components for tab1 to tab3 in order and gives each the click action at the
        /// same position. This makes _leftTabs[i] the tab for page index i. initView uses the
        /// default index 0.
        /// </summary>
        private void InitLeft(int index = 0)
        {
            _leftTabs = new List<UIYearMonsterLeftTab>();

            List<UnityEngine.Events.UnityAction> clickActions = new List<UnityEngine.Events.UnityAction>();
            clickActions.Add(LeftTab1Click);
            clickActions.Add(LeftTab2Click);
            clickActions.Add(LeftTab3Click);

            var leftTab = transform.Find("LeftTab");
            _leftTabLine = leftTab.Find("line").gameObject;
            // The count of 3 must match clickActions and the tab1 to tab3 children.
            // SetLeftTabsState and HandleExpireTime also index 0 to 2.
            for (int i = 0; i < 3; i++)
            {
                var tabItem = leftTab.Find($"tab{i + 1}").gameObject.TryAddComponent<UIYearMonsterLeftTab>();
                tabItem.Init();
                tabItem.SetOnClickCallback(clickActions[i]);
                _leftTabs.Add(tabItem);
            }
            SetLeftTabsState(index);
            _leftBtnGift = leftTab.Find("btn_gift").GetComponent<Button>();
            _imgGift = leftTab.Find("btn_gift/img");
            _imgGiftGray = leftTab.Find("btn_gift/img_gray");
            _leftBtnGift.onClick.RemoveAllListeners();
            _leftBtnGift.onClick.AddListener(OnClickBtnGift);
        }
        /// <summary>
        /// Handles the manager's update event. While the activity is enabled, it refreshes the
        /// title, the gift button and the expiry layout. Otherwise it starts HandleIsOver, which
        /// closes the window.
        /// </summary>
        private void UpdateInfo()
        {
            if (MonoSingleton<YearMonsterMgr>.Instance.IsEnable() == true)
            {
                _titleText.text = MonoSingleton<YearMonsterMgr>.Instance.GetInfoTitle();
                // The background width follows the text plus 26. A preferred width of 200 gives a
                // 226 by 29 background.
                _titleBg.sizeDelta = new Vector2(_titleText.preferredWidth + 26, 29);
                UpdateDailyGift();
                // Because this runs on every update, an activity that expires while the window is
                // open switches to the rank-only layout.
                HandleExpireTime();
            }
            else
            {
                StartCoroutine(HandleIsOver());
            }
        }
        /// <summary>
        /// 活动失效/点击回顾 走此逻辑
        /// </summary>
        /// <returns></returns>
        private IEnumerator HandleIsOver()
        {
            // Shows the "activity closed" tip and waits 2 seconds so it can be read. It then
            // closes this window and asks the lobby to refresh all activity icons.
            GameCommon.ShowTips("活动已关闭");
            yield return new WaitForSeconds(2f);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIYearMonsterMainView>();
            MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("all");
        }
        /// <summary>
        /// After expiry only the second tab stays visible, moved to the first tab's position. The
        /// divider line is hidden, and tab index 1 and the rank page are selected.
        /// </summary>
        private void HandleExpireTime()
        {
            if (MonoSingleton<YearMonsterMgr>.Instance.IsExpire())
            {
                var first = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    // Index 0 is read before index 1 uses it, so the loop order matters. The
                    // second check is a separate if, so index 0 also falls into the else branch
                    // and is hidden along with index 2.
                    if (i == 0)
                    {
                        first = _leftTabs[i].GetLocalPos();
                    }
                    if (i == 1)
                    {
                        _leftTabs[i].SetVisible(true);
                        _leftTabs[i].SetLocalPos(first);
                    }
                    else
                    {
                        _leftTabs[i].SetVisible(false);
                    }
                }
                _leftTabLine.SetActiveEx(false);
                SetLeftTabsState(1);
                InitRight(1);
            }
        }
        /// <summary>
        /// Once expired, the button is disabled and both icons are hidden. Before that, the
        /// coloured icon shows when a daily gift is available and the grey one when it is not.
        /// </summary>
        private void UpdateDailyGift()
        {
            _leftBtnGift.interactable = !MonoSingleton<YearMonsterMgr>.Instance.IsExpire();
            _imgGift.gameObject.SetActiveEx(!MonoSingleton<YearMonsterMgr>.Instance.IsExpire() && MonoSingleton<YearMonsterMgr>.Instance.IsHasDailyGift());
            _imgGiftGray.gameObject.SetActiveEx(!MonoSingleton<YearMonsterMgr>.Instance.IsExpire() && !MonoSingleton<YearMonsterMgr>.Instance.IsHasDailyGift());
        }
        private void UpdateRedPoint()
        {
            // The tab is found by path on each event. If it is missing, the red point update is
            // skipped.
            Transform leftTab3 = transform.Find("LeftTab/tab3");
            if (leftTab3 == null)
            {
                return;
            }
            bool hasRedPoint = MonoSingleton<YearMonsterMgr>.Instance.CanShowTaskRedPoint();
            leftTab3.Find("redPoint").gameObject.SetActiveEx(hasRedPoint);
        }
        /// <summary>
        /// Requests the gift and logs the click only when the manager reports one is available.
        /// Otherwise it shows a tip saying today's gift was already claimed.
        /// </summary>
        private void OnClickBtnGift()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (MonoSingleton<YearMonsterMgr>.Instance.IsHasDailyGift())
            {
                MonoSingleton<YearMonsterMgr>.Instance.RequestDailyGift();
                MonoSingleton<GAHelper>.Instance.GAYearMonsterDailyGiftClick();
            }
            else
            {
                GameCommon.ShowTips("今日已领取");
            }
        }
        /// <summary>
        /// A page's load is started only while its field is still null. ShowRight runs at once,
        /// before any load started here can finish, so it only affects pages that already exist.
        /// </summary>
        private void InitRight(int index = 0)
        {
            if (_rightRoot == null)
            {
                _rightRoot = transform.Find("RightContent");
            }
            if (index == 0 && _attackView == null)
            {
                StartCoroutine(LoadAttackView());
            }
            else if (index == 1 && _rankView == null)
            {
                StartCoroutine(LoadRankView());
            }
            else if (index == 2 && _baozhuView == null)
            {
                StartCoroutine(LoadBaozhuView());
            }
            ShowRight(index);
        }
        /// <summary>
        /// Among the loaded pages, shows only the one whose index matches and hides the others.
        /// Pages not yet loaded are skipped.
        /// </summary>
        private void ShowRight(int index)
        {
            if (_attackView != null)
            {
                _attackView.SetVisibile(index == 0);
            }
            if(_rankView!=null)
            {
                _rankView.SetVisibile(index == 1);
            }
            if (_baozhuView != null)
            {
                _baozhuView.SetVisibile(index == 2);
            }
        }

        #region left 
        /// <summary>
        /// Stores the selection for the click guards and highlights only the tab at selectIndex.
        /// </summary>
        private void SetLeftTabsState(int selectIndex)
        {
            _selectTabIndex = selectIndex;
            for (int i = 0; i < 3; i++)
            {
                var tabItem = _leftTabs[i];
                tabItem.SetSelectState(i == selectIndex);
            }
        }
        /// <summary>
        /// Ignored if tab 1 is already selected or the current page's init flag is not yet set.
        /// Otherwise it selects index 0 and shows the challenge page.
        /// </summary>
        private void LeftTab1Click()
        {
            if (_selectTabIndex == 0
                || (_selectTabIndex == 1 && !MonoSingleton<YearMonsterMgr>.Instance.IsViewRankInitOver)
                || (_selectTabIndex == 2 && !MonoSingleton<YearMonsterMgr>.Instance.IsViewBaozhuInitOver)
                ) return;

            SetLeftTabsState(0);
            InitRight(0);
        }

        private void LeftTab2Click()
        {
            if (_selectTabIndex == 1
                || (_selectTabIndex == 0 && !MonoSingleton<YearMonsterMgr>.Instance.IsViewAttackInitOver)
                || (_selectTabIndex == 2 && !MonoSingleton<YearMonsterMgr>.Instance.IsViewBaozhuInitOver)
            )
                return;
            SetLeftTabsState(1);
            InitRight(1);
            // Switching to the rank tab sends a tracking event with these two fixed items.
            string[] itemArray = new string[2] { "card1", "list" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ns_btn", itemArray);
        }

        private void LeftTab3Click()
        {
            if (_selectTabIndex == 2
            || (_selectTabIndex == 0 && !MonoSingleton<YearMonsterMgr>.Instance.IsViewAttackInitOver)
            || (_selectTabIndex == 1 && !MonoSingleton<YearMonsterMgr>.Instance.IsViewRankInitOver)
            )
                return;
             // The click is logged only after the guard passes, just before switching to index 2.
             MonoSingleton<GAHelper>.Instance.GAYearMonsterTaskClick();
            SetLeftTabsState(2);
            InitRight(2);
        }
        /// <summary>
        /// The page is instantiated under the right root. Its visibility is decided from
        /// _selectTabIndex when the load finishes, so if another tab was chosen meanwhile it stays
        /// hidden. After that, canvas order is reset and server info is requested.
        /// </summary>
        private IEnumerator LoadAttackView()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Tab1Pref, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                var go = Instantiate(pref as GameObject, _rightRoot);
                _attackView = go.TryAddComponent<UIYearMonsterAttackView>();
                _attackView.Init();
                _attackView.SetVisibile(_selectTabIndex == 0);
                ResetOrder();
                MonoSingleton<YearMonsterMgr>.Instance.RequestServerInfo();
            });
        }
        #endregion

        /// <summary>
        /// Asks this object's UICanvas to recompute ordering after a page is added. Only the attack
        /// page's load calls it.
        /// </summary>
        private void ResetOrder()
        {
            GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
        }

        private IEnumerator LoadRankView()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Tab2Pref, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                // Unlike the attack page, this callback sets no visibility and requests nothing
                // from the server.
                var go = Instantiate(pref as GameObject, _rightRoot);
                _rankView = go.TryAddComponent<UIYearMonsterRankView>();
                _rankView.Init();
            });
        }
        private IEnumerator LoadBaozhuView()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Tab3Pref, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                var go = Instantiate(pref as GameObject, _rightRoot);
                _baozhuView = go.TryAddComponent<UIYearMonsterBaozhuView>();
                _baozhuView.Init();
            });
        }
        /// <summary>
        /// Only tag 2 is handled. It goes through LeftTab3Click, so the same guards apply, and any
        /// other tag does nothing.
        /// </summary>
        private void ChangeTab(int tabTag)
        {
            switch (tabTag)
            {
                case 2:
                LeftTab3Click();
                break;
            }
        }

        /// <summary>
        /// For each delivered reward whose item id equals the given id, adds its count to the
        /// manager's BaozhuCount. Two matching rewards of 5 and 3 add 8.
        /// </summary>
        private void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            ProdDeliveryVo vo = (netpackage.registerObj as ProdDeliveryPackage).result;
            // A null result, a null item list or an empty list skips both the count update and the
            // charge report.
            if (vo != null && vo.items != null && vo.items.Count > 0)
            {
                List<CommonReward> items = vo.items;
                for (int i = 0; i < items.Count; i++)
                {
                    CommonReward obj = items[i];
                    if (obj.itemId == "item:14264")
                    {
                        MonoSingleton<YearMonsterMgr>.Instance.BaozhuCount += obj.count;
                    }
                }
                // Reported once per delivery message, not once per item.
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("ns_btn", vo.prodId, "", new List<string>{"param01", "task_product"});
            }
        }
    }
}
