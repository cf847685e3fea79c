/*
 * Main privilege window, made of three parts. A left column holds 16 level tabs, a top strip shows
 * the current and next level icons with progress, and a UIPrivilegeMain panel shows the selected
 * level. initView binds everything, asks PrivilegeMgr for info and draws whatever is already
 * cached. Later info replies arrive through PRIVILEGE_INFO_UPDATE and redraw the window via
 * RefreshUI. Update runs a countdown while Info.extraLevel is non-zero.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIPrivilege : UIBaseView
    {
        private List<UIPrivilegeTab> _tabList = new List<UIPrivilegeTab>();
        private UIPrivilegeMain _vipMain;
        private UIPrivilegeTab _lastClickTab;
        private Button _closeBtn;
        private Button _helpBtn;

        private Image _mainIcon;
        private Image _nextIcon;
        private Image _maxIcon;
        private Text _nextText;
        private Image _progressImage;
        private Text _progressText;
        private GameObject _promoteObj;
        private GameObject _maxObj;

        private int _curSelectIndex;
        private bool _isSetScrollPosition;
        private ScrollRect _leftRect;

        private GameObject userBackRoot;
        private Text userBackCountDown;

        public override void initView()
        {
            var contentTrans = transform.Find("ContentRoot");
            // Tabs privilegeTab0 to privilegeTab15 must exist under the scroll content. A tab's
            // position in _tabList is the level index passed back to OnClickTab.
            for (var i = 0; i < 16; i++)
            {
                var tab = contentTrans.Find($"left/Scroll View/Viewport/Content/privilegeTab{i}").gameObject
                    .AddComponent<UIPrivilegeTab>();
                _tabList.Add(tab);
                tab.Init(i, OnClickTab);
            }

            _mainIcon = contentTrans.Find("top/icon").GetComponent<Image>();
            _promoteObj = contentTrans.Find("top/des/promove").gameObject;
            _maxObj = contentTrans.Find("top/des/max").gameObject;
            _maxIcon = contentTrans.Find("top/des/max/icon").GetComponent<Image>();
            _nextIcon = contentTrans.Find("top/des/promove/icon").GetComponent<Image>();
            _nextText = contentTrans.Find("top/des/promove/Text").GetComponent<Text>();
            _progressImage = contentTrans.Find("top/progress/progress").GetComponent<Image>();
            _progressText = contentTrans.Find("top/progress/Text").GetComponent<Text>();
            _vipMain = contentTrans.Find("main").gameObject.AddComponent<UIPrivilegeMain>();
            _closeBtn = contentTrans.Find("close_btn").GetComponent<Button>();
            _helpBtn = contentTrans.Find("help_btn").GetComponent<Button>();
            _leftRect = contentTrans.Find("left/Scroll View").GetComponent<ScrollRect>();

            userBackRoot = contentTrans.Find("top/userBackTip").gameObject;
            userBackCountDown = contentTrans.Find("top/userBackTip/userBackVipCountDown").GetComponent<Text>();

            _helpBtn.onClick.AddListener(OnClickHelpBtn);

            _closeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // Clearing the pending claim keeps the next opening from taking the claim-only
                // refresh path.
                MonoSingleton<PrivilegeMgr>.Instance.CurClaimIndex = -1;
                GAHelper.Instance.GAVipClick("close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPrivilege>();
            });
            _vipMain.Init();
            MonoSingleton<PrivilegeMgr>.Instance.SendReqInfo();
            // Draws from any info cached earlier; RefreshUI returns at once if none exists yet.
            RefreshUI();
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventID.PRIVILEGE_INFO_UPDATE, RefreshUI);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventID.PRIVILEGE_INFO_UPDATE, RefreshUI);
        }

        private void Update()
        {
            if (MonoSingleton<PrivilegeMgr>.Instance.Info == null ||
                MonoSingleton<PrivilegeMgr>.Instance.Info.extraLevel == 0 || userBackCountDown == null)
            {
                return;
            }

            // Seconds left until extraLevelTs in UTC seconds. It is recomputed every frame so the
            // text ticks down.
            var second = MonoSingleton<PrivilegeMgr>.Instance.Info.extraLevelTs -
                         int.Parse(GameUtils.GetUniversalTimeSec().ToString());
            userBackCountDown.text = GameUtils.GetLastTimeStrHMS(second,true);
        }
        
        private void RefreshUI()
        {
            if (MonoSingleton<PrivilegeMgr>.Instance.Info == null) return;
            Debug.Log(MonoSingleton<PrivilegeMgr>.Instance.Info.extraLevel);
            GameObjectEx.SetActiveEx(userBackRoot, MonoSingleton<PrivilegeMgr>.Instance.Info.extraLevel > 0);

            // A pending claim means this update answers a claim made from the panel. Only that
            // tab's red dot is redrawn, plus the panel if that level is shown, so the user's
            // current tab is kept instead of jumping to the target tab.
            if (MonoSingleton<PrivilegeMgr>.Instance.CurClaimIndex != -1)
            {
                var index = MonoSingleton<PrivilegeMgr>.Instance.CurClaimIndex;
                RefreshRedDot(index);
                if (_curSelectIndex == index)
                {
                    RefreshMain(index);
                }

                MonoSingleton<PrivilegeMgr>.Instance.CurClaimIndex = -1;
                return;
            }

            var targetIndex = MonoSingleton<PrivilegeMgr>.Instance.GetTargetShowIndex();
            // The scroll jump happens only on the first full refresh, so later updates don't move
            // the list.
            if (!_isSetScrollPosition)
            {
                _isSetScrollPosition = true;
                StartCoroutine(SetScrollPosition(targetIndex));
            }

            _tabList[targetIndex].Select(false);
            var isMax = MonoSingleton<PrivilegeMgr>.Instance.IsMax();
            _promoteObj.SetActive(!isMax);
            _maxObj.SetActive(isMax);

            // Red dots are refreshed for every tab because a claim or level change can alter any
            // of them.
            for (var i = 0; i < _tabList.Count; i++)
            {
                RefreshRedDot(i);
            }

            // At the last level both icons show the top level and the bar is full; the next-level
            // part is skipped.
            if (isMax)
            {
                MonoSingleton<PrivilegeMgr>.Instance.LoadVipSprite(MonoSingleton<PrivilegeMgr>.Instance.MaxLevel - 1,
                    _maxIcon);
                MonoSingleton<PrivilegeMgr>.Instance.LoadVipSprite(MonoSingleton<PrivilegeMgr>.Instance.MaxLevel - 1,
                    _mainIcon);
                //top
                _progressImage.fillAmount = 1;
                _progressText.text = "已满级";
                return;
            }

            var curLevel = MonoSingleton<PrivilegeMgr>.Instance.Info.currentLevel;
            var curExp = MonoSingleton<PrivilegeMgr>.Instance.Info.exp;
            var nextExp = MonoSingleton<PrivilegeMgr>.Instance.Info.nextLevelExp;
            // Example: exp 300 and nextLevelExp 1000 fill 0.3 of the bar and show "300/1000".
            _progressImage.fillAmount = (curExp * 1f) / nextExp;
            _progressText.text = curExp + "/" + nextExp;

            // The amount shown is the remaining exp divided by 100 and rounded up: 700 left gives
            // 7, 750 gives 8.
            _nextText.text =
                string.Format("<I>再充值<color=#FDE128>{0}元</color>可升级为</I>", System.Math.Ceiling((nextExp - curExp) / 100f));
            // The promote line's width changes with the new text, so its layout is rebuilt a frame
            // later.
            StartCoroutine(SetRect());
            MonoSingleton<PrivilegeMgr>.Instance.LoadVipSprite(curLevel, _mainIcon);
            MonoSingleton<PrivilegeMgr>.Instance.LoadVipSprite(curLevel + 1, _nextIcon);
        }

        private IEnumerator SetRect()
        {
            yield return 0;
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.Find("ContentRoot/top/des/promove") as RectTransform);
        }

        /// <summary>
        /// Waits one frame so the scroll content is laid out first. Level 0 maps to 1, the top;
        /// with 16 levels, index 5 gives 1 - 5/15 ≈ 0.67.
        /// </summary>
        private IEnumerator SetScrollPosition(int index)
        {
            yield return 0;
            var total = MonoSingleton<PrivilegeMgr>.Instance.MaxLevel;
            _leftRect.verticalNormalizedPosition = 1 - ((float) index / (total - 1));
        }

        /// <summary>
        /// Out-of-range indexes, such as a claim index beyond the 16 tabs, are ignored.
        /// </summary>
        private void RefreshRedDot(int index)
        {
            if (index >= _tabList.Count || index < 0) return;
            _tabList[index].SetRed();
        }

        /// <summary>
        /// Cancels the previously clicked tab so only the new one stays marked by this handler.
        /// _curSelectIndex lets RefreshUI decide whether a claim reply concerns the visible panel.
        /// </summary>
        private void OnClickTab(int index, UIPrivilegeTab tab)
        {
            RefreshMain(index);
            _vipMain.ResetScrollPosition();
            _curSelectIndex = index;
            if (_lastClickTab != null)
            {
                _lastClickTab.CancelSelect();
            }

            _lastClickTab = tab;
        }

        private void RefreshMain(int index)
        {
            _vipMain.RefreshUI(index);
        }

        /// <summary>
        /// Shows the server-sent help text in the shared rule window.
        /// </summary>
        private void OnClickHelpBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICarnivalRuleView>(
                obj => { (obj as UICarnivalRuleView).SetShow(MonoSingleton<PrivilegeMgr>.Instance.Info.helpText); });
        }
    }
}
