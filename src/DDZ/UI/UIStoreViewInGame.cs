/*
 * Runs an in-game store popup with two tabs, "coin" and "diamond". initView finds a product cell
 * template, each tab's panel, its selected highlight and its cell parent, stores them in
 * dictionaries keyed by tab name, and wires the close and tab buttons. Showing a tab hides all
 * panels and highlights. ShowTabContent then activates the chosen tab and either builds cells from
 * StoreMgr's tab data the first time or refreshes existing cells, as recorded in dicHasCreate.
 * Nothing is built until store data has tabs. OnEnable requests a config update and registers
 * CreateOrShowAfterDataReady, which shows the current tab once data is ready. The top coin and
 * diamond texts follow UserData through handlers registered in OnEnable and removed in OnDisable.
 */
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIStoreViewInGame : UIAniBaseView
    {
        public GameObject pre_UIStoreDiamond;
        public GameObject pre_UIStoreCoin;
        public GameObject pre_UIStoreItem;

        /// <summary>
        /// Inactive template cell. Each product becomes a clone of it under the tab's cell parent.
        /// </summary>
        private UIStoreCell _prefab;

        public Button toggle_type_diamond;
        public Button toggle_type_coin;

        private Dictionary<string, GameObject> dicComponents = new Dictionary<string, GameObject>();
        private Dictionary<string, GameObject> dicBtnLight = new Dictionary<string, GameObject>();
        private Dictionary<string, Transform> dicCellParent = new Dictionary<string, Transform>();
        /// <summary>
        /// True once a tab's cells were created. ShowTabContent uses it to choose between
        /// CreateTabContent and UpdateTabContent.
        /// </summary>
        private Dictionary<string, bool> dicHasCreate = new Dictionary<string, bool>();

        private MButton _btnClose;
        private Text _coinText;
        private Text _diamondText;

        private Transform _topTipTrans;
        private Text _topTipInfoText;

        /// <summary>
        /// Empty until a tab is first shown. OnTabChange and FirstShowTab skip hiding and
        /// rebuilding when the requested name equals it.
        /// </summary>
        private string _curTabName = "";

        public override void initView()
        {
            _prefab = transform.Find("ContentRoot/Right/PanelProduct").GetComponent<UIStoreCell>();
            _prefab.gameObject.SetActiveEx(false);
            pre_UIStoreDiamond = transform.Find("ContentRoot/Right/node_right/pre_UIStoreDiamond").gameObject;
            pre_UIStoreCoin = transform.Find("ContentRoot/Right/node_right/pre_UIStoreCoin").gameObject;
            pre_UIStoreItem = transform.Find("ContentRoot/Right/node_right/pre_UIStoreItem").gameObject;

            toggle_type_diamond = transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_diamond").GetComponent<Button>();
            toggle_type_coin = transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_coin").GetComponent<Button>();

            _btnClose = transform.Find("ContentRoot/UIWindowMiddleBgNew/bg/btn_close").GetComponent<MButton>();

            // The dictionaries are rebuilt here, so a second initView call does not make Add throw
            // on keys that already exist.
            dicHasCreate = new Dictionary<string, bool>();
            dicComponents = new Dictionary<string, GameObject>();

            dicComponents.Add("coin", pre_UIStoreCoin.gameObject);
            dicComponents.Add("diamond", pre_UIStoreDiamond.gameObject);
            

            dicBtnLight = new Dictionary<string, GameObject>();
            dicBtnLight.Add("coin", transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_coin/selected").gameObject);
            dicBtnLight.Add("diamond", transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_diamond/selected").gameObject);

            dicCellParent = new Dictionary<string, Transform>();
            dicCellParent.Add("coin", pre_UIStoreCoin.transform.Find("node_scrollviewProduct/Viewport/node_content"));
            dicCellParent.Add("diamond", pre_UIStoreDiamond.transform.Find("node_scrollviewProduct/Viewport/node_content"));

            _coinText = transform.Find("ContentRoot/Top/btn_coin/txtCoin").GetComponent<Text>();
            _diamondText = transform.Find("ContentRoot/Top/btn_diamond/txtDiamond").GetComponent<Text>();
            _topTipTrans = transform.Find("ContentRoot/Top/tips_bg");
            _topTipInfoText = _topTipTrans.Find("txt_item_desc").GetComponent<Text>();
            RegisterBtnListener();
        }

        private void RegisterBtnListener()
        {
            GameCommon.RegisterButtonClickEvent(this._btnClose, OnClickCloseBtn, true, false);

            GameCommon.RegisterButtonClickEvent(this.toggle_type_diamond, OnClickLeftTab,"diamond");
            GameCommon.RegisterButtonClickEvent(this.toggle_type_coin, OnClickLeftTab, "coin");
        }

        private void OnTabChange(string tabName_)
        {
            // Rebuilds only on an actual change. The tracking below still fires on every click,
            // including repeat clicks on the current tab.
            if(_curTabName != tabName_)
            {
                HideAllComponent();
                ShowTabContent(tabName_);
                _curTabName = tabName_;
            }

            // The diamond tab records a pay-show event and the coin tab an exchange-show event.
            // Other names record nothing.
            switch (tabName_)
            {
                case "diamond":
                    GAHelper.Instance.TrackPayShow("malldiam");
                    break;
                case "coin":
                    GAHelper.Instance.TrackExchangeShow("mallcoin");
                    break;
            }
        }

        public void FirstShowTab(string tabName_)
        {
            // Any name other than coin or diamond falls back to coin; for example "gem" opens
            // coin. Unlike OnTabChange, this sends no tracking.
            if (tabName_ != "coin" && tabName_ != "diamond"  )
            {
                tabName_ = "coin";
            }

            if (_curTabName != tabName_)
            {
                HideAllComponent();
                ShowTabContent(tabName_);
                _curTabName = tabName_;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            EventCenter.Instance.Register(EventDefine.UIStoreViewInGame_CreateOrShowAfterDataReady, CreateOrShowAfterDataReady);
            EventCenter.Instance.Register(EventDefine.Update_Top_Assets, UpdateUserTopAssets);
            EventCenter.Instance.Register(DDZ_Message.RESPONSE_UPDATE_CHIP, UpdateUserCoinTextInTable);
            EventCenter.Instance.Register(EventDefine.STORE_First_ShowTab, FirstShowTab);

            // The first fill uses chip alone. UpdateUserTopAssets later shows chip plus tableChip.
            _diamondText.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            _coinText.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);

            StoreMgr.Instance.SendReqStoreConfigUpdate();

            GAManager.Instance.track("UIStoreViewOpen");

            // roomErJiNoCoin is raised only while roomErJiActive is set, and OnDisable lowers it
            // again.
            if (GAHelper.Instance.roomErJiActive)
            {
                GAHelper.Instance.roomErJiNoCoin = true;
            }
        }

        protected override void OnDestroy()
        {
        }

        protected override void OnDisable()
        {
            // Unregisters exactly the four handlers that OnEnable registered, with the same method
            // instances.
            EventCenter.Instance.Unregister(EventDefine.UIStoreViewInGame_CreateOrShowAfterDataReady, CreateOrShowAfterDataReady);
            EventCenter.Instance.Unregister(EventDefine.Update_Top_Assets, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(DDZ_Message.RESPONSE_UPDATE_CHIP, UpdateUserCoinTextInTable);
            EventCenter.Instance.Unregister(EventDefine.STORE_First_ShowTab, FirstShowTab);
            GAManager.Instance.track("UIStoreViewOpenClose");

            GAHelper.Instance.roomErJiNoCoin = false;

            EventCenter.Instance.SendEvent(EventDefine.UISTORE_VIEW_CLOSE);
        }

        private void UpdateUserTopAssets()
        {
            // Shows chip plus tableChip. For example, 5000 + 1200 shows the display string for
            // 6200. The top tip is hidden on every asset update.
            _coinText.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip+UserData.Instance.tableChip);
            _diamondText.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            _topTipTrans.gameObject.SetActiveEx(false);
        }
        /// <summary>
        /// The payload must be a boxed long for the cast. Null leaves the text unchanged.
        /// </summary>
        private void UpdateUserCoinTextInTable(object coin)
        {
            if (coin != null)
                _coinText.text = GameCommon.ConvertLongNum2DisplayStr((long)coin);
        }
        public void SetDefaultCoinText(string coinTxt)
        {
            _coinText.text = coinTxt;
        }
        public void SetPlayerCoinAndDiamondText()
        {
            _coinText.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondText.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// Called once store data is ready. If no tab was chosen yet, coin is used. This path does
        /// not hide the other tab first.
        /// </summary>
        private void CreateOrShowAfterDataReady()
        {
            if (string.IsNullOrEmpty(_curTabName))
            {
                _curTabName = "coin";
            }
            ShowTabContent(_curTabName);
        }

        private void ShowTabContent(string tabName)  //点击切换上边tab时,第一次和后点击
        {
            // With no tab data yet, this returns without marking the tab created.
            // CreateOrShowAfterDataReady calls it again when data arrives.
            if (string.IsNullOrEmpty(tabName)) return;
            //未拉下数据
            if (StoreMgr.Instance.storeNormalData.TabsDictionary.Count == 0) return;

            if (dicComponents.ContainsKey(tabName))
            {
                dicComponents[tabName].gameObject.SetActiveEx(true);
            }

            if (dicBtnLight.ContainsKey(tabName))
            {
                dicBtnLight[tabName].gameObject.SetActiveEx(true);
            }

            // The first show of a tab creates its cells. Later shows call UpdateTabContent, which
            // refreshes every tab already built, not only this one.
            if (!dicHasCreate.ContainsKey(tabName) || !dicHasCreate[tabName])
            {
                dicHasCreate[tabName] = true;
                CreateTabContent(tabName);
            }
            else
            {
                UpdateTabContent();
            }
        }

        /// <summary>
        /// 关闭所有UI和按钮选中效果
        /// </summary>
        private void HideAllComponent()
        {
            foreach (var item in dicComponents)
            {
                // Calls SetActive directly, unlike the SetActiveEx used elsewhere.
                item.Value.gameObject.SetActive(false);
            }
            foreach (var item in dicBtnLight)
            {
                item.Value.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The coin tab reads the "diamond2coin" store tab and the diamond tab reads "diamond".
        /// Each item gets one clone of _prefab under that tab's cell parent. If the store tab is
        /// missing, no cells are made, but ShowTabContent has already marked the tab created, so
        /// later shows go through UpdateTabContent, which adds cells as needed.
        /// </summary>
        void CreateTabContent(string tabName)
        {
            QDebug.Log("创建页面内容：" + tabName);
            switch (tabName)
            {
                case "coin":
                    StoreMgr.Instance.storeNormalData.TabsDictionary.TryGetValue("diamond2coin", out var tab);
                    if (tab != null)
                    {
                        for (int i = 0; i < tab.items.Count; i++)
                        {
                            // Instantiate on a component returns the clone's UIStoreCell, so
                            // SetShow can be called on it directly.
                            var go = GameObject.Instantiate(_prefab,dicCellParent[tabName]);
                            go.gameObject.SetActiveEx(true);
                            go.SetShow(tab.items[i], "coin", 0.8f);
                        }
                    }
                    break;
                case "diamond":
                    StoreMgr.Instance.storeNormalData.TabsDictionary.TryGetValue("diamond", out var tabDiamond);
                    if (tabDiamond != null)
                    {
                        for (int i = 0; i < tabDiamond.items.Count; i++)
                        {
                            var go = GameObject.Instantiate(_prefab, dicCellParent[tabName]);
                            go.gameObject.SetActiveEx(true);
                            go.SetShow(tabDiamond.items[i], "diamond", 0.8f);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 部分更新，切换界面的时候就不用创建所有页面，只更新共用的商品信息
        /// </summary>
        void UpdateTabContent()
        {
            QDebug.Log("更新页面内容");
            // Cells are reused by index. If a coin or diamond tab now has more items than when it
            // was built, new cells are added; if it has fewer, the extra cells keep their old data.
            string tabName = "coin";
            if (dicHasCreate.ContainsKey(tabName) && dicHasCreate[tabName])
            {
                StoreMgr.Instance.storeNormalData.TabsDictionary.TryGetValue("diamond2coin", out var tab);
                if(tab!=null)
                {
                    var parent = dicCellParent[tabName];
                    for (int i = 0; i < tab.items.Count; i++)
                    {
                        // If there are fewer children than items, a new clone is appended, so
                        // index i lines up with child i on later updates.
                        var item = i < parent.childCount ? parent.GetChild(i).GetComponent<UIStoreCell>() : GameObject.Instantiate(_prefab, parent);
                        item.gameObject.SetActiveEx(true);
                        item.SetShow(tab.items[i], tabName,0.8f);
                    }
                }
            }

            tabName = "diamond";
            if (dicHasCreate.ContainsKey(tabName) && dicHasCreate[tabName])
            {
                StoreMgr.Instance.storeNormalData.TabsDictionary.TryGetValue(tabName, out var tab);
                if (tab != null)
                {
                    var parent = dicCellParent[tabName];
                    for (int i = 0; i < tab.items.Count; i++)
                    {
                        var item = i < parent.childCount ? parent.GetChild(i).GetComponent<UIStoreCell>() : GameObject.Instantiate(_prefab, parent);
                        item.gameObject.SetActiveEx(true);
                        item.SetShow(tab.items[i], tabName, 0.8f);
                    }
                }
            }

            // Runs only if ShowTabContent has been given this name. Unlike the blocks above, it
            // neither creates nor activates cells, so it expects at least as many existing
            // children as items.
            tabName = "diamond2cardMarker";
            if (dicHasCreate.ContainsKey(tabName) && dicHasCreate[tabName])
            {
                StoreMgr.Instance.storeNormalData.TabsDictionary.TryGetValue(tabName, out var tab);
                if (tab!=null)
                {
                    var parent = dicCellParent[tabName];
                    for (int i = 0; i < tab.items.Count; i++)
                    {
                        var item = parent.GetChild(i).GetComponent<UIStoreCell>();
                        item.SetShow(tab.items[i], tabName, 0.8f);
                    }
                }
            }
        }

        private void OnClickLeftTab(string tabName)
        {
            // Tab clicks go through OnTabChange, so every click is tracked even when the tab does
            // not change.
            OnTabChange(tabName);
        }

        private void OnClickCloseBtn()
        {
            // Closes this window through the UI manager; OnDisable then removes the event
            // handlers.
            DDZUIMgr.Instance.CloseWindow<UIStoreViewInGame>(true);
        }
    }
}
