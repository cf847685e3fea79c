/*
 * Window that lists the player's decorations by type. Awake filters the type list, builds one tab
 * button per remaining type from a template, prepares the list view and selects the first tab.
 * OnEnable and OnDisable attach and remove the button listeners and event handlers. Selecting a
 * tab asks DecorationMgr to fetch that type's items behind its isRefreshing flag and sets
 * isChangeTab. When DecorationRefreshListView or refreshPackRed arrives, the items are regrouped
 * into rows of four in DecorationMgr.showItemInfo, and the scroller is fully reloaded after a tab
 * change or only has its visible cells refreshed otherwise.
 */
using System.Collections.Generic;
using DDZ.UI;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDecorationInGameView : UIBaseView
    {
        /// <summary>
        /// Tab transforms and buttons keyed by defaultChildTabId; when two types share an id, only
        /// the first one's transform and button are stored.
        /// </summary>
        public Dictionary<int, Transform> tabDict = new Dictionary<int, Transform>();
        public Dictionary<int, Button> btnDict = new Dictionary<int, Button>();
        public Transform toggleTypeParent;
        public Transform toggleTypePRE;
        public List<BagOrDecorationTabResult> decorationTypeList;

        public Transform unDecorationTrans;
        public UIDecorationInGameData decorationDataView;
        public Button btn_close;
        public int curSelectTab;

        /// <summary>
        /// Set by TopItemOnClick and cleared by InitListView, so the first list refresh after a tab
        /// switch reloads the scroller instead of only refreshing its visible cells.
        /// </summary>
        public bool isChangeTab = false;

        protected override void Awake()
        {
            base.Awake();

            toggleTypeParent = UITools.GetChild("ContentRoot/LeftTab/Viewport/tabitemPanel", transform);
            toggleTypePRE = UITools.GetChild("ContentRoot/LeftTab/Viewport/toggle_type_pre", transform);
            decorationTypeList = DealDecorationTypeList(Singleton<DecorationMgr>.Instance.decorationTypeList);

            unDecorationTrans = UITools.GetChild("ContentRoot/RightView/decorationView/emptyDecoration", transform);
            decorationDataView = UITools.GetChild("ContentRoot/RightView/decorationView/haveDecoration", transform).GetComponent<UIDecorationInGameData>();
            // Must run before InitTabView, because the first TopItemOnClick shows or hides
            // decorationDataView and the later list refresh uses its scroller.
            decorationDataView.InitView();
            btn_close = UITools.GetChild("ContentRoot/UIWindowBigBg/bg/btn_close", transform).GetComponent<Button>();

            InitTabView();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<GAManager>.Instance.track("UIMyDecorationViewOpen");
            RegisterBtnClickEvent();
            RegisterEvent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<GAManager>.Instance.track("UIMyDecorationViewOpenClose");
            UnregisterEvent();
            RemoveBtnClickEvent();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(Events.Game.DecorationRefreshListView, RefreshListView);
            EventCenter.Instance.Register(Events.RedPoint.refreshPackRed, RefreshRedPoint);
        }
        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(Events.Game.DecorationRefreshListView, RefreshListView);
            EventCenter.Instance.Unregister(Events.RedPoint.refreshPackRed, RefreshRedPoint);
        }

        /// <summary>
        /// Listeners are added on each enable and all removed on disable, so enabling the window
        /// again does not stack duplicate handlers; each foreach iteration captures its own pair,
        /// so every button passes its own tab id.
        /// </summary>
        private void RegisterBtnClickEvent()
        {
            foreach (KeyValuePair<int, Button> keyValuePair in btnDict)
            {
                keyValuePair.Value.onClick.AddListener(delegate()
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    TopItemOnClick(keyValuePair.Key);
                });
            }
            btn_close.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDecorationInGameView>();
            });
            
        }
        private void RemoveBtnClickEvent()
        {
            foreach (var item in btnDict)
            {
                item.Value.onClick.RemoveAllListeners();
            }
            btn_close.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Returns a new list without null entries and without the six tab types skipped below; a
        /// null input gives an empty list.
        /// </summary>
        private List<BagOrDecorationTabResult> DealDecorationTypeList(List<BagOrDecorationTabResult> decorationList)
        {
            List<BagOrDecorationTabResult> currList = new List<BagOrDecorationTabResult>();
            if (decorationList == null)
            {
                return currList;
            }
            for (int i = 0; i < decorationList.Count; i++)
            {
                BagOrDecorationTabResult _item = decorationList[i];
                if (_item == null)
                {
                    continue;
                }
                if (_item.defaultChildTabId == (int)BagOrDecorationTabType.Title)
                {
                    continue;
                }
                if (_item.defaultChildTabId == (int)BagOrDecorationTabType.friendShip)
                {
                    continue;
                }
                if (_item.defaultChildTabId == (int)BagOrDecorationTabType.challenge)
                {
                    continue;
                }
                if (_item.defaultChildTabId == (int)BagOrDecorationTabType.disconnectVideo)
                {
                    continue;
                }
                if (_item.defaultChildTabId == (int)BagOrDecorationTabType.disconnectAvatar)
                {
                    continue;
                }
                if (_item.defaultChildTabId == (int)BagOrDecorationTabType.disconnectHeadFrame)
                {
                    continue;
                }
                currList.Add(_item);
            }
            return currList;
        }
        /// <summary>
        /// Clones the template once per filtered type and shows both text variants with the type's
        /// description; at least one type must remain after filtering, because element 0 is
        /// selected at the end.
        /// </summary>
        private void InitTabView()
        {
            for (int i = 0; i < decorationTypeList.Count; i++)
            {
                var _item = decorationTypeList[i];
                var trans = GameObject.Instantiate(toggleTypePRE, toggleTypeParent);
                trans.Find("unselected/Text").GetComponent<Text>().text = decorationTypeList[i].tabDesc;
                trans.Find("selected/Text").GetComponent<Text>().text = decorationTypeList[i].tabDesc;
                trans.gameObject.SetActiveEx(true);
                if (!tabDict.ContainsKey(_item.defaultChildTabId))
                {
                    tabDict.Add(_item.defaultChildTabId, trans);
                }
                if (!btnDict.ContainsKey(_item.defaultChildTabId))
                {
                    btnDict.Add(_item.defaultChildTabId, trans.GetComponent<Button>());
                }
            }
            TopItemOnClick(decorationTypeList[0].defaultChildTabId);
            RefreshRedPoint();
        }
        /// <summary>
        /// The tab key is cast to DecorationType to fetch that tab's red-point info, and a dot
        /// shows only when it lists at least one kindId; the list for curSelectTab is then
        /// refreshed as well.
        /// </summary>
        public void RefreshRedPoint()
        {
            foreach (KeyValuePair<int, Transform> tab in tabDict)
            {
                var _DecorationRedInfo = MonoSingleton<RedPointMgr>.Instance.GetDecorationRedInfo((DecorationType)tab.Key);
                bool isShow = _DecorationRedInfo != null && _DecorationRedInfo.kindIds.Length > 0;
                tab.Value.Find("redpoint").gameObject.SetActiveEx(isShow);
            }

            RefreshListView(curSelectTab);
        }
        /// <summary>
        /// Returns while DecorationMgr.isRefreshing is set, so a click during a pending fetch
        /// changes neither the tab highlight nor curSelectTab.
        /// </summary>
        public void TopItemOnClick(int tabId)
        {
            if (Singleton<DecorationMgr>.Instance.isRefreshing)
            {
                return;
            }
            Singleton<DecorationMgr>.Instance.isRefreshing = true;
            isChangeTab = true;
            Singleton<DecorationMgr>.Instance.GetDecorationItemsByType(tabId);

            foreach (var _tab in btnDict)
            {
                _tab.Value.transform.Find("selected").gameObject.SetActiveEx(_tab.Key == tabId);
                _tab.Value.transform.Find("unselected").gameObject.SetActiveEx(_tab.Key != tabId);
            }
            var _itemList = Singleton<DecorationMgr>.Instance.decorationList[tabId];
            // The empty view appears only when the entry exists and its items list is non-null and
            // empty; with null items the comparison is false, so the list view stays visible.
            if (_itemList != null && _itemList.items?.Count <= 0)
            {
                decorationDataView.gameObject.SetActive(false);
                unDecorationTrans.gameObject.SetActive(true);
            }
            else
            {
                decorationDataView.gameObject.SetActive(true);
                unDecorationTrans.gameObject.SetActive(false);
            }
            curSelectTab = tabId;

        }
        /// <summary>
        /// A tab change calls ClearAll and ReloadData because the row count can differ; otherwise
        /// only the visible cells are redrawn with the regrouped data.
        /// </summary>
        public void InitListView(int tabId)
        {
            SetCommonShowData(tabId);

            if (isChangeTab)
            {
                decorationDataView.scroller.ClearAll();
                decorationDataView.scroller.ReloadData();
                isChangeTab = false;
                return;
            }

            decorationDataView.scroller.RefreshActiveCellViews();
        }
        public void RefreshListView(int tabId)
        {
            InitListView(tabId);
        }


        /// <summary>
        /// Groups the tab's items into rows of four: 10 items give rows of 4, 4 and 2, and no items
        /// give no rows. Each item's isSelected is set from isWore == 1 on the shared item objects,
        /// and the returned list is DecorationMgr.showItemInfo itself.
        /// </summary>
        public List<List<DecorationItem>> SetCommonShowData(int tabId)
        {
            // The tab entry and its items list are used without a null check here.
            List<DecorationItem> decorationItem = Singleton<DecorationMgr>.Instance.decorationList[tabId].items;
            var _itemList = new List<DecorationItem>();

            Singleton<DecorationMgr>.Instance.showItemInfo.Clear();
            for (int i = 0; i < decorationItem.Count; i++)
            {
                DecorationItem _item = decorationItem[i];
                _itemList.Add(_item);
            }

            int cellCount = 4;//左右切换默认单行4个
            List<DecorationItem> dList = new List<DecorationItem>();
            for (int i = 0; i < _itemList.Count; i++)
            {
                dList.Add(_itemList[i]);
                // A row is closed when it reaches four items or when the last item has been added,
                // which takes care of a final short row.
                if (i == _itemList.Count - 1 || dList.Count == cellCount)
                {
                    List<DecorationItem> _aitemList = new List<DecorationItem>();
                    foreach (var _item in dList)
                    {
                        _item.isSelected = (_item.isWore == 1);
                        _aitemList.Add(_item);
                    }

                    Singleton<DecorationMgr>.Instance.showItemInfo.Add(_aitemList);
                    dList.Clear();
                }
            }

            // Only the local copy is cleared; the items stay in the rows added to showItemInfo.
            _itemList.Clear();
            return Singleton<DecorationMgr>.Instance.showItemInfo;
        }


    }
}
