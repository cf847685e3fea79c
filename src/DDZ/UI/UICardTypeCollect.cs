/*
 * Shows the card-type collection screen for the current play mode: a row of theme tabs on top and
 * a horizontal strip of collection cells for the selected theme, all built from asynchronously
 * loaded prefabs. Enabling the view asks the collection manager for data, and the update event
 * drives RefreshUI, which rebuilds tabs and cells from the manager's lists. Once all cells load,
 * entries in willOpenInfos are played one by one: the strip scrolls to each entry and events tell
 * the matching cell to animate, while a mask and canClickTab block input.
 */
namespace DDZ.UI
{
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class UICardTypeCollect : UIBaseView
    {
        private string tabPath = "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectTab.prefab";
        private string cellPath = "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectCell.prefab";
        private string bigCellPath = "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectCellBig.prefab";

        private UISoundButton btn_close;
        private UISoundButton btn_help;
        private Transform ui_btn_mask;

        /// <summary>
        /// Holds the same transform as tabContent; both are found by the same path in initView.
        /// </summary>
        private Transform tabScrollContent;
        /// <summary>
        /// The content that cells are placed in and that JumpTo scrolls; initView points it at the
        /// normal or the big strip according to play mode.
        /// </summary>
        private Transform curScrollConent;
        private Transform ui_scrollview;
        private Transform ui_scrollview_big;
        private Transform ui_scroll_content;
        private Transform ui_scroll_content_big;

        private Transform tabScrollView;
        private Transform tabContent;
        /// <summary>
        /// Position in willOpenInfos of the entry JumpTo is animating.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Starts true for each animation chain and is cleared when any entry plays the lug step;
        /// the tip at the end of the chain shows only if it is still true.
        /// </summary>
        private bool isShowTips;

        /// <summary>
        /// False while an animation chain runs; OnClickTab and OnBtnHelp ignore input until the
        /// chain's last callback sets it back.
        /// </summary>
        private bool canClickTab = true;

        private List<int> toOpenCardType = null;
        
        private List<UICardTypeCollectTab> _topTabs; //LeftTab

        /// <summary>
        /// Starts at 0 so that a click on the first tab is ignored as already selected.
        /// </summary>
        private int _curSelectTab = 0;


        public override void initView()
        {
            _topTabs = new List<UICardTypeCollectTab>();

            tabScrollContent = transform.Find("ContentRoot/tabScrollView/Viewport/tabContent");

            // Both scroll views start hidden below; only the refresh method for the play mode
            // activates its own view.
            ui_scrollview = transform.Find("ContentRoot/ui_scrollview");
            ui_scrollview_big = transform.Find("ContentRoot/ui_scrollview_big");

            ui_scroll_content = transform.Find("ContentRoot/ui_scrollview/Viewport/ui_scroll_content");
            ui_scroll_content_big = transform.Find("ContentRoot/ui_scrollview_big/Viewport/ui_scroll_content");

            tabScrollView = transform.Find("ContentRoot/tabScrollView");
            tabContent = transform.Find("ContentRoot/tabScrollView/Viewport/tabContent");

            btn_close = transform.Find("BgRoot/btn_close").GetComponent<UISoundButton>();
            btn_help = transform.Find("BgRoot/txt_title/btn_help").GetComponent<UISoundButton>();

            ui_btn_mask = transform.Find("ContentRoot/ui_btn_mask");

            btn_close.AddListener(OnBtnClose, "btn_click_negative");
            btn_help.AddListener(OnBtnHelp, true);

            btn_help.gameObject.SetActiveEx(false);

            ui_scrollview.gameObject.SetActiveEx(false);
            ui_scrollview_big.gameObject.SetActiveEx(false);
            // Blood-flow rooms use the normal two-row grid, the two combo bomb modes use big
            // cells, and any other mode logs and falls back to the normal content; RefreshUI and
            // OnClickTab refresh neither view for that last case.
            if (MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(MonoSingleton<UICardTypeCollectMgr>.Instance.playMode))
            {
                curScrollConent = ui_scroll_content;
            }
            else if (MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb"
                || MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb_laizi")
            {
                curScrollConent = ui_scroll_content_big;
            }
            else
            {
                GameCommon.ColorDebug("fenrovia say 数据错误不应该显示");
                curScrollConent = ui_scroll_content;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Cleared here so that a chain cut short by disabling the view does not leave tabs and
            // help locked when it is shown again.
            this.canClickTab = true;
            MonoSingleton<UICardTypeCollectMgr>.Instance.SendMsgGetCollectInfo();

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Only when the secondary hall window is still open is it asked to refresh its top
            // area and request hall info again.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>())
            {
                MonoSingleton<SecondaryHallMgr>.Instance.refreshTop = true;
                MonoSingleton<SecondaryHallMgr>.Instance.SendSecondHallInfo();
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // RefreshUI rebuilds the view whenever the manager raises the update event;
            // PlayZhenDong shakes the window on its own event.
            EventCenter.Instance.Register(UIEventType.UI_CARDTYPECOLLECT_UPDATE_UI, this.RefreshUI);
            EventCenter.Instance.Register(UIEventType.UI_CARDTYPECOLLECT_ZHENDONG, this.PlayZhenDong);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CARDTYPECOLLECT_UPDATE_UI, this.RefreshUI);
            EventCenter.Instance.Unregister(UIEventType.UI_CARDTYPECOLLECT_ZHENDONG, this.PlayZhenDong);
        }

        private void UpdateTopTab(int index = 0)
        {
            //LeftTab实际上是顶部

            List<CardTypeCollectThemeInfo> fanInfos = MonoSingleton<UICardTypeCollectMgr>.Instance.fanInfos;

            // With no theme data the old tabs are left as they are; with one theme or none the tab
            // bar is hidden, since there is nothing to switch between.
            if (fanInfos == null)
            {
                return;
            }

            if (fanInfos.Count <= 1)
            {
                this.tabScrollView.gameObject.SetActiveEx(false);
                return;
            }

            this.tabScrollView.gameObject.SetActiveEx(true);
            // The tabs of an earlier refresh are removed before this one's load.
            GameCommon.DestroyAllChild(this.tabScrollContent);
            _topTabs.Clear();

            for (int i = 0; i < fanInfos.Count; i++)
            {
                // Copied per iteration so each load callback binds the theme at its own position
                // rather than the loop's final value.
                int curLoadIndex = i;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.tabPath, typeof(GameObject), (obj) =>
                {
                    if (obj == null)
                        return;

                    // If the view was destroyed before the load finished, the loaded object is
                    // destroyed instead of being placed.
                    if (this.tabScrollContent == null)
                    {
                        Object.DestroyImmediate(obj);
                        return;
                    }

                    UICardTypeCollectTab tab = Instantiate(obj as GameObject, this.tabScrollContent).TryAddComponent<UICardTypeCollectTab>();

                    tab.Init(fanInfos[curLoadIndex].theme);

                    tab.SetOnClickCallback(OnClickTab, curLoadIndex);
                    // _topTabs is filled in the order the loads complete.
                    _topTabs.Add(tab);

                    // Runs whenever the just-loaded tab's index equals the number of tabs so far
                    // minus one; with loads finishing in order that holds after each load, so the
                    // selection passed in is reapplied as tabs appear.
                    if (curLoadIndex == this._topTabs.Count - 1)
                    {
                        SetLeftTabsState(index);
                    }
                }, false);
            }
        }

        private void OnClickTab(int index)
        {
            if (!canClickTab)
            {
                return;
            }
            GameCommon.ColorDebug("fenrovia say index:" + index);

            if (index == _curSelectTab)
                return;

            // Recorded before the range check, so an out-of-range index still becomes the current
            // selection.
            _curSelectTab = index;

            List<CardTypeCollectThemeInfo> fanInfos = MonoSingleton<UICardTypeCollectMgr>.Instance.fanInfos;

            if (index < 0 || index >= fanInfos.Count)
            {
                GameCommon.ColorDebug("fenrovia say index error");
                return;
            }

            string theme = fanInfos[index].theme;
            MonoSingleton<UICardTypeCollectMgr>.Instance.currentTheme = theme;
            // The manager is switched to the new theme and recomputes its collected and pending
            // lists before the strip is rebuilt, so the refresh and any entrance animation use
            // that theme's data.
            MonoSingleton<UICardTypeCollectMgr>.Instance.UpdateCollectedAndWillOpenInfo();
            this.SetLeftTabsState(index);
            if (MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(MonoSingleton<UICardTypeCollectMgr>.Instance.playMode))
            {
                this.RefreshScrollView();
            }
            else if (MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb"
                || MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb_laizi")
            {
                this.RefreshScrollViewBig();
            }
        }

        private void SetLeftTabsState(int selectIndex)
        {
            List<CardTypeCollectThemeInfo> fanInfos = MonoSingleton<UICardTypeCollectMgr>.Instance.fanInfos;

            if (fanInfos == null)
            {
                return;
            }
            // Tabs still loading are skipped; only tabs already in _topTabs get a selected or
            // unselected state.
            for (int i = 0; i < fanInfos.Count; i++)
            {
                if (i < _topTabs.Count)
                {
                    _topTabs[i].SetSelectState(i == selectIndex);
                }
            }
        }

        private void OnBtnClose()
        {
            // Manager data is cleared before the window closes so a later opening starts from
            // fresh server data.
            MonoSingleton<UICardTypeCollectMgr>.Instance.ClearData();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICardTypeCollect>();

        }

        private void OnBtnHelp()
        {
            if (!canClickTab)
            {
                return;
            }
            GameCommon.ColorDebug("fenrovia say btnHelp");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICardTypeCollectRule>();

        }

        private void RefreshUI()
        {
            if (this.transform == null)
                return;

            this.UpdateTopTab();

            // The help button shows only when the manager has a rule description.
            bool showHelp = !string.IsNullOrEmpty(MonoSingleton<UICardTypeCollectMgr>.Instance.ruleDesc);

            btn_help.gameObject.SetActiveEx(showHelp);
            if (MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(MonoSingleton<UICardTypeCollectMgr>.Instance.playMode))
            {
                RefreshScrollView();
            }
            else if (MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb"
                || MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb_laizi")
            {
                RefreshScrollViewBig();
            }
        }

        /// <summary>
        /// Rebuilds the normal grid every time: old cells are destroyed and one cell is loaded per
        /// item of the current theme.
        /// </summary>
        private void RefreshScrollView()
        {
            this.ui_scrollview.gameObject.SetActiveEx(true);

            // Shared by all load callbacks of this refresh; the entrance animation starts when it
            // reaches the item count, so a failed load or an empty list means it never starts.
            int loadedCount = 0;
            List<CardTypeCollectItem> tempList1 = MonoSingleton<UICardTypeCollectMgr>.Instance.FindThemeFanInfos();
            int cacheFanInfoCount = tempList1.Count;
            //sizeDeltawidth => 220 * 总列数 + 45
            int width = Mathf.Max(1180, 220 * Mathf.CeilToInt(cacheFanInfoCount / 2f) + 45);
            float heigth = curScrollConent.GetComponent<RectTransform>().sizeDelta.y;
            curScrollConent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, heigth);
            // The cells of an earlier refresh are removed before this one's are instantiated.
            GameCommon.DestroyAllChild(curScrollConent);

            for (int i = 0; i < cacheFanInfoCount; i++)
            {
                int index = i;

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.cellPath, typeof(GameObject), (obj) =>
                {
                    if (obj == null)
                        return;

                    if (curScrollConent == null)
                    {
                        Object.DestroyImmediate(obj);
                        return;
                    }

                    // Instantiate keeps world position here, so local position and scale are reset
                    // afterwards for the layout to place the cell.
                    loadedCount++; GameObject go = Instantiate(obj as GameObject, curScrollConent, true);
                    UICardTypeCollectCell cell = go.TryAddComponent<UICardTypeCollectCell>();

                    cell.InitCellData(tempList1[index]);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    if (loadedCount == cacheFanInfoCount)
                    {
                        this.playEnterAni();
                    }
                }, false);
            }
        }

        /// <summary>
        /// Big cells form one row; if the child count already equals the item count the existing
        /// cells are rebound to new data without reloading, otherwise all are destroyed and
        /// reloaded.
        /// </summary>
        private void RefreshScrollViewBig()
        {
            this.ui_scrollview_big.gameObject.SetActiveEx(true);
            int loadedCount = 0;
            List<CardTypeCollectItem> tempList1 = MonoSingleton<UICardTypeCollectMgr>.Instance.FindThemeFanInfos();
            int cacheFanInfoCount = tempList1.Count;
            //sizeDeltawidth => 352 * 总列数 + (总列数-1) * 20 + 45
            int width = Mathf.Max(1080, 352 * cacheFanInfoCount + 45 + (cacheFanInfoCount - 1) * 20);
            float heigth = curScrollConent.GetComponent<RectTransform>().sizeDelta.y;
            curScrollConent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, heigth);

            if (curScrollConent.childCount == cacheFanInfoCount)
            {
                for (int i = 0; i < cacheFanInfoCount; i++)
                {
                    // Reused children already carry UICardTypeCollectCell, added by
                    // TryAddComponent when they were first built.
                    curScrollConent.GetChild(i).gameObject.GetComponent<UICardTypeCollectCell>().InitCellData(tempList1[i]);
                }
                this.playEnterAni();
            }
            else
            {
                GameCommon.DestroyAllChild(curScrollConent);
                for (int i = 0; i < cacheFanInfoCount; i++)
                {
                    int index = i;

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.bigCellPath, typeof(GameObject), (obj) =>
                    {
                        if (obj == null)
                            return;

                        if (curScrollConent == null)
                        {
                            Object.DestroyImmediate(obj);
                            return;
                        }

                        loadedCount++;

                        GameObject go = Instantiate(obj as GameObject, curScrollConent, true);
                        UICardTypeCollectCell cell = go.TryAddComponent<UICardTypeCollectCell>();

                        cell.InitCellData(tempList1[index]);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        if (loadedCount == cacheFanInfoCount)
                        {
                            this.playEnterAni();
                        }
                    }, false);
                }
            }
        }

        /// <summary>
        /// Does nothing when no entries wait to be revealed; otherwise shows the input mask, locks
        /// clicks and starts the chain at the first entry.
        /// </summary>
        private void playEnterAni()
        {
            if (MonoSingleton<UICardTypeCollectMgr>.Instance.willOpenInfos.Count == 0)
                return;

            this.ui_btn_mask.gameObject.SetActiveEx(true);
            currentIndex = 0;
            this.isShowTips = true;
            this.canClickTab = false;
            this.JumpTo(MonoSingleton<UICardTypeCollectMgr>.Instance.willOpenInfos[currentIndex]);

        }

        /// <summary>
        /// Builds one DOTween sequence for an entry: scroll or wait 0.2s, then each step whose flag
        /// is 1 fires its event and waits (fragments 0.5s, light up 2.5s, gold 2.1s), and a final
        /// callback moves on to the next entry or ends the chain.
        /// </summary>
        private void JumpTo(CardTypeCollectItem itemInfo)
        {
            int toOpenIndex = MonoSingleton<UICardTypeCollectMgr>.Instance.GetEffectIndex(itemInfo.fan);
            CardTypeCollectItem fanInfo = MonoSingleton<UICardTypeCollectMgr>.Instance.GetOneFanInfo(itemInfo.fan);
            int posx = GetPositionX(toOpenIndex);

            Sequence seq = DOTween.Sequence();
            if (posx < 0)
            {
                Vector3 vector3 = new Vector3(posx, 0, 0);
                seq.Append(this.curScrollConent.DOLocalMove(vector3, 0.2f).SetEase(Ease.OutSine));
            }
            else
            {
                seq.AppendInterval(0.2f);
            }
            if (itemInfo.vi == 1)
            {
                seq.AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CARDTYPECOLLECT_DIANLIANG_SUIPIAN, itemInfo.fan);
                });
                seq.AppendInterval(0.5f);
                // The manager's record is marked done at build time, before the event fires, so a
                // rebuild during the chain does not queue the step again.
                fanInfo.vi = 2;
            }
            if (itemInfo.lu == 1)
            {
                seq.AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CARDTYPECOLLECT_DIANLIANG, itemInfo.fan);
                });
                seq.AppendInterval(2.5f);
                fanInfo.lu = 2;
            }
            if (itemInfo.lug == 1)
            {
                isShowTips = false;
                seq.AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CARDTYPECOLLECT_BIANJIN, itemInfo.fan);
                });
                seq.AppendInterval(2.1f);
                fanInfo.lug = 2;
            }
            // Recursing from the sequence's last callback keeps entries strictly one after
            // another; the last one removes the mask, unlocks clicks and may show the tip.
            seq.AppendCallback(() =>
            {
                this.currentIndex++;
                if (MonoSingleton<UICardTypeCollectMgr>.Instance.willOpenInfos.Count > this.currentIndex)
                {
                    this.JumpTo(MonoSingleton<UICardTypeCollectMgr>.Instance.willOpenInfos[this.currentIndex]);
                }
                else
                {
                    this.ui_btn_mask.gameObject.SetActiveEx(false);
                    this.canClickTab = true;
                    if (isShowTips)
                    {
                        // The tip count is kept per play mode in PlayerPrefs and the tip shows
                        // only while it is below 3, so counts 0, 1 and 2 give three showings in
                        // all.
                        string key = "CARFTYPECOLLECTTIPCOUNT_" + MonoSingleton<UICardTypeCollectMgr>.Instance.playMode;
                        int count = PlayerPrefs.GetInt(key, 0);
                        if (count < 3)
                        {
                            GameCommon.ShowTips(MonoSingleton<UICardTypeCollectMgr>.Instance.tips);
                            PlayerPrefs.SetInt(key, count + 1);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Play modes that are not blood-flow rooms use the big layout here, including modes
        /// outside the two combo bomb ones.
        /// </summary>
        private int GetPositionX(int index)
        {
            if (MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(MonoSingleton<UICardTypeCollectMgr>.Instance.playMode))
            {
                return GetPositionXNormal(index);
            }
            else
            {
                return GetPositionXBig(index);
            }
        }

        /// <summary>
        /// Returns the negative x offset that brings a cell into view, or 0 when no scroll is
        /// needed: with 10 items or fewer it is always 0.
        /// </summary>
        private int GetPositionXNormal(int index)
        {
            int fanCount = MonoSingleton<UICardTypeCollectMgr>.Instance.FindThemeFanInfos().Count;
            if (fanCount <= 10)
            {
                return 0;
            }
            // With 13 items, index 11 is past 13 - 4, giving 1180 - 220 * 7 - 45 = -405, the far
            // end; index 9 gives 880 - 220 * 5 = -220; index 8 or less stays 0.
            if (index > fanCount - 4)
            {
                return Mathf.Min(0, 1180 - 220 * Mathf.CeilToInt(fanCount / 2f) - 45);
            }
            else if (index > 8)
            {
                return Mathf.Min(0, 880 - 220 * Mathf.CeilToInt(index / 2f));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same role for the single-row big layout, where 2 items or fewer always fit.
        /// </summary>
        private int GetPositionXBig(int index)
        {
            int fanCount = MonoSingleton<UICardTypeCollectMgr>.Instance.FindThemeFanInfos().Count;
            if (fanCount <= 2)
            {
                return 0;
            }
            // With 4 items, index 3 gives 1080 - 1408 - 45 - 60 = -433, the far end; index 2 gives
            // 653 - 704 - 20 = -71; indexes 0 and 1 give 0.
            if (index > fanCount - 2)
            {
                return Mathf.Min(0, 1080 - 352 * fanCount - 45 - (fanCount - 1) * 20);
            }
            else if (index > 1)
            {
                return Mathf.Min(0, 653 - 352 * index - (index - 1) * 20);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A 0.18s scale pulse on the whole window: 1.1, then a squash to 1.0 in x, then 1.07, then
        /// back to 1.
        /// </summary>
        private void PlayZhenDong()
        {
            Sequence seq = DOTween.Sequence();
            Tweener tweener1 = this.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.04f);
            Tweener tweener2 = this.transform.DOScale(new Vector3(1.0f, 1.07f, 1.07f), 0.04f);
            Tweener tweener3 = this.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.05f);
            Tweener tweener4 = this.transform.DOScale(new Vector3(1f, 1f, 1f), 0.05f);

            seq.Append(tweener1);
            seq.Append(tweener2);
            seq.Append(tweener3);
            seq.Append(tweener4);

            seq.AppendCallback(() =>
            {
                // Scale is set exactly to 1 at the end so the window is left unscaled after the
                // pulse.
                this.transform.localScale = new Vector3(1f, 1f, 1f);
            });
        }
    }
}
