/*
 * Runs the main store screen. On init it finds four tab buttons and four right-hand panels by
 * hierarchy path, maps each under the keys "diamond", "coin", "subscribe" and "gem", and hides
 * every panel. Tab switching goes through the event center: a button click sends
 * StoreNav_Change_Tab with its key, and OnClickLeftBtn, registered in OnAddListener, receives it,
 * sets the selected/unselected children and shows only the matching panel. OnEnable sends that
 * same event with StoreMgr's willShowTab, so the screen opens on the requested tab. The back
 * handler uses StoreMgr's returnView to pick the screen to reopen.
 */
using DG.Tweening;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIStoreView : UIAniSceneBaseView
    {
        /// <summary>
        /// Set by initView and cleared by OnDisable. While it is false, OnEnable also runs
        /// initOnEnable (tracking, scene load, config request).
        /// </summary>
        bool isInit = false;

        /// <summary>
        /// Only slot 0 is filled, with the GuideClick object, in initView.
        /// </summary>
        private GameObject[] HandEffects;


        public Button toggle_type_diamond;
        public Button toggle_type_coin;
        public Button toggle_type_subscribe;
        public Button toggle_type_gem;


        public Transform panel_diamond;
        public Transform panel_coin;
        public Transform panel_subscribe;
        public Transform panel_gem;
        /// <summary>
        /// Keys match the strings sent with StoreNav_Change_Tab. OnDisable sets this to null, and
        /// OnClickLeftBtn then skips button highlighting until initLeftButtons builds it again.
        /// </summary>
        public Dictionary<string, Button> _toggleDic = new Dictionary<string, Button>();
        /// <summary>
        /// Same keys as _toggleDic. OnClickLeftBtn skips entries whose component was not found.
        /// </summary>
        public Dictionary<string, UIBaseStoreComponent> _panelDic = new Dictionary<string, UIBaseStoreComponent>();

        public void Start() {
            ResolutionFit();
        }

        /// <summary>
        /// Scales RawImage uniformly so it covers its parent on both axes and overflows on one
        /// axis, keeping the image's aspect ratio.
        /// </summary>
        private void ResolutionFit() {
            var imgRect = transform.Find("RawImage").GetComponent<RectTransform>().rect;
            var imgRatio = imgRect.width / imgRect.height;

            var conPanelRect = transform.Find("RawImage").transform.parent.GetComponent<RectTransform>().rect;
            var conRatio = conPanelRect.width / conPanelRect.height;

            float scale = 1;
            // Image 1920x1080 (1.78) in parent 1440x1080 (1.33): the image is wider, so scale =
            // 1080/1080 = 1 and the width of 1920 overflows 1440. In parent 2400x1080 (2.22) the
            // else branch gives 2400/1920 = 1.25, so the height becomes 1350 and covers 1080.
            if (imgRatio > conRatio)
            {
                scale= conPanelRect.height / imgRect.height;
            }
            else { 
                scale= conPanelRect.width / imgRect.width ;
            }
            transform.Find("RawImage").transform.localScale = new Vector3(scale, scale, 1);
        }

        /// <summary>
        /// Buttons and panels must exist before Refresh_StoreBtnGuide is sent, so listeners of that
        /// event can find the tab buttons. On pad screens the tab viewport is inset 150 from the
        /// top and 160 from the bottom, and its left edge comes from this view's own offsetMin.x.
        /// </summary>
        public override void initView()
        {
            HandEffects = new GameObject[2];
            HandEffects[0] = transform.Find("ContentRoot/Left/GuideClick").gameObject;
            initLeftButtons();
            initRightPanels();
            isInit = true;
            EventCenter.Instance.SendEvent(EventDefine.Refresh_StoreBtnGuide);

            if (GameCommon.IsPadScreen())
            {
                var tab = transform.Find("ContentRoot/Left/LeftTab/Viewport").GetComponent<RectTransform>();
                tab.offsetMax = new Vector2(20, -150);
                tab.offsetMin = new Vector2(GetComponent<RectTransform>().offsetMin.x, 160);
            }
        }

        void initLeftButtons()
        {
            toggle_type_diamond = transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_diamond").GetComponent<Button>();
            toggle_type_coin = transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_coin").GetComponent<Button>();
            toggle_type_subscribe = transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_subscribe").GetComponent<Button>();
            toggle_type_gem = transform.Find("ContentRoot/Left/LeftTab/Viewport/LeftBg/toggle_type_gem").GetComponent<Button>();

            _toggleDic = new Dictionary<string, Button>
        {
            {"diamond",toggle_type_diamond },
            {"coin",toggle_type_coin },
            {"subscribe",toggle_type_subscribe },
            { "gem",toggle_type_gem }
        };

            GameCommon.RegisterButtonClickEvent(this.toggle_type_diamond, () =>
            {
                EventCenter.Instance.SendEvent(EventDefine.StoreNav_Change_Tab, "diamond");
            });
            GameCommon.RegisterButtonClickEvent(this.toggle_type_coin, () =>
            {
                EventCenter.Instance.SendEvent(EventDefine.StoreNav_Change_Tab, "coin");
            });
            GameCommon.RegisterButtonClickEvent(this.toggle_type_subscribe, () =>
            {
                EventCenter.Instance.SendEvent(EventDefine.StoreNav_Change_Tab, "subscribe");
            });
            GameCommon.RegisterButtonClickEvent(this.toggle_type_gem, () =>
            {
                EventCenter.Instance.SendEvent(EventDefine.StoreNav_Change_Tab, "gem");
            });

            // The subscribe tab is always hidden here, but its panel and click handler stay in the
            // dictionaries. A StoreNav_Change_Tab event with "subscribe" would still show that
            // panel.
            toggle_type_subscribe.gameObject.SetActiveEx(false);

            // The gem tab shows only when the "gem2diamond" store tab exists and has at least one
            // item. If the key is missing, TryGetValue leaves tabGem null and the tab is hidden.
            StoreMgr.Instance.storeNormalData.TabsDictionary.TryGetValue("gem2diamond", out var tabGem);
            if (tabGem != null && tabGem.items.Count > 0)
            {
                toggle_type_gem.gameObject.SetActiveEx(true);
            }
            else { toggle_type_gem.gameObject.SetActiveEx(false); }
        }
        void initRightPanels()
        {
            panel_diamond = transform.Find("ContentRoot/Right/node_right/pre_UIStoreDiamond");
            panel_coin = transform.Find("ContentRoot/Right/node_right/pre_UIStoreCoin");
            panel_subscribe = transform.Find("ContentRoot/Right/node_right/pre_UIStoreSubscribe");
            panel_gem = transform.Find("ContentRoot/Right/node_right/pre_UIStoreGem");

            _panelDic = new Dictionary<string, UIBaseStoreComponent>
        {
            { "diamond",panel_diamond.GetComponent<UIStoreDiamond>()},
            { "coin",panel_coin.GetComponent<UIStoreCoin>() },
            { "subscribe",panel_subscribe.GetComponent<UIStoreSubscribe>() },
            { "gem",panel_gem.GetComponent<UIStoreGem>() }
        };

            // Every panel starts hidden. OnClickLeftBtn activates exactly one matching panel.
            panel_diamond.gameObject.SetActiveEx(false);
            panel_coin.gameObject.SetActiveEx(false);
            panel_subscribe.gameObject.SetActiveEx(false);
            panel_gem.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// For each tab key, the "selected" child is active only when the key equals type, and
        /// "unselected" gets the inverse. An unknown type leaves every button unselected and every
        /// panel hidden.
        /// </summary>
        void OnClickLeftBtn(string type)
        {

            if (_toggleDic != null) foreach (var item in _toggleDic)
            {
                var btn = item.Value;
                if (btn!=null)
                {
                    // Each tab button must have children named "selected" and "unselected".
                    var obj = btn.transform.Find("unselected");
                    GameObjectEx.SetActiveEx(btn.transform.Find("selected").gameObject, item.Key == type);
                    GameObjectEx.SetActiveEx(obj.gameObject, item.Key != type);
                }
            }
            foreach (var item in _panelDic)
            {
                var t = item.Value;
                if (t != null)
                {
                    if (item.Key == type)
                    {
                        // The matching panel shows through its own Show rather than plain
                        // activation. Other panels are only deactivated.
                        t.Show();
                    }
                    else {
                        t.gameObject.SetActiveEx(false);
                    }
                }
               
            }
        }


        protected override void OnEnable()
        {
            base.OnEnable();
            if (!isInit)
            {
                initOnEnable();
            }
            // Sent on every enable, not just the first, so reopening the view switches to whatever
            // tab StoreMgr currently asks for.
            EventCenter.Instance.SendEvent(EventDefine.StoreNav_Change_Tab, StoreMgr.Instance.willShowTab);
        }
        /// <summary>
        /// One-time work for an open: flags the exchange store for update, loads the login scene
        /// and blurs it once loaded, requests a store config refresh, and writes 0 to the
        /// is_new_player pref.
        /// </summary>
        private void initOnEnable()
        {
            GAManager.Instance.track("UIStoreViewOpen");

            ExchangeStoreMgr.Instance.toUpdateExchangeStore = true;
            ScenesMgr.Instance.LoadSceneByID(
            DecorationMgr.Instance.GetLoginCurrScene(),
            () => { ScenesMgr.Instance.openBlur(); });
            StoreMgr.Instance.SendReqStoreConfigUpdate();
            PlayerPrefs.SetInt("is_new_player", 0);
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clears the requested sub-tab so the next store open does not inherit it.
            StoreMgr.Instance.willShowSubTab = "";
        }

        /// <summary>
        /// Resets isInit, so the next enable repeats initOnEnable. It also drops the toggle map,
        /// asks StoreMgr to request its data again, and announces that the store closed.
        /// </summary>
        protected override void OnDisable()
        {
            GAManager.Instance.track("UIStoreViewOpenClose");
            base.OnDisable();
            StopAllCoroutines();

            isInit = false;
            _toggleDic = null;
            StoreMgr.Instance.ReqAllNeedDatas();
            EventCenter.Instance.SendEvent(EventDefine.UISTORE_VIEW_CLOSE);
        }

        public override void OnAddListener()
        {
            // Paired with OnRemoveListener. The same method instance must be passed to both so
            // unregistering matches.
            EventCenter.Instance.Register(EventDefine.StoreNav_Change_Tab, OnClickLeftBtn);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.StoreNav_Change_Tab, OnClickLeftBtn);
        }

        /// <summary>
        /// The return target comes from StoreMgr.returnView. Match rooms, PDK and GoFast open their
        /// screen before the store closes; lobby and secondary hall open after it. Character only
        /// closes the store. An unlisted value falls back to the lobby. Every branch is followed by
        /// Refresh_StoreBtnGuide.
        /// </summary>
        protected override void RegisteWrongTipButtonOnClicked()
        {
            switch (StoreMgr.Instance.returnView)
            {
                case StoreReturnView.Character:
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    break;
                case StoreReturnView.Lobby:
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    LobbyMgr.Instance.OpenLobbyView();
                    break;
                case StoreReturnView.SecondLobby:
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    SecondaryHallMgr.Instance.OpenSecondaryHall("");
                    break;
                case StoreReturnView.MatchRoom:
                    MatchMgr.Instance.ToShowMatchRoomView();
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    break;
                case StoreReturnView.MatchSignRoom:
                    MatchMgr.Instance.ToShowMatchSignRoomView();
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    break;
                case StoreReturnView.PDKRoom:
                    DDZUIMgr.Instance.OpenWindow<UIPDKRoom>();
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    break;
                case StoreReturnView.GoFast:
                    DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    break;
                default:
                    DDZUIMgr.Instance.CloseWindow<UIStoreView>(true);
                    LobbyMgr.Instance.OpenLobbyView();
                    break;
            }
            EventCenter.Instance.SendEvent(EventDefine.Refresh_StoreBtnGuide);
        }
    }
}
