/*
 * The carnival activity window, with five tab buttons, each tied to a type string and a content
 * panel; only the clicked tab's panel is active. initView attaches UICarnivalTab and panel
 * components, stores the tabs by type in _tabDict, and requests red-dot info. It then orders the
 * tabs by CarnivalMgr.Info.showActs, requesting Info first if it is missing. Events drive the view
 * from there: red-dot data picks the tab that opens first, sign-in events refresh the named panel,
 * tab red-dot events re-sort the tabs, and a purchase re-requests data for the current tab.
 * Closing goes to the bulletin window or the lobby depending on GaEnterType.
 */
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 狂欢活动界面
    /// </summary>
    public class UICommonActivityView : UIBaseView
    {
        private Button _closeBtn;
        private UICarnivalSignIn _carnivalSignIn;
        private UICarnivalGift _carnivalGift;
        private UICarnivalChallenge _carnivalChallenge;
        private UICarnivalDailyBox _carnivalDailyBox;
        private UICarnivalExchange _carnivalExchange;
        private GameObject _giftBg;
        private GameObject _signinBg;
        private GameObject _challengeBg;
        /// <summary>
        /// Keyed by the type strings given to each tab's Init. RefreshTab and RefreshRed index it
        /// with CarnivalMgr's strings, so a showActs entry outside these five keys throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, UICarnivalTab> _tabDict = new Dictionary<string, UICarnivalTab>();
        /// <summary>
        /// The tab last reported through OnClickTab. It is deselected on the next click, so only
        /// one tab looks selected.
        /// </summary>
        private UICarnivalTab _lastTab;
        // 当前点击的是哪个tab
        private string _curClickType;
        /// <summary>
        /// True from initView until the first RefreshRed that has red-dot data. That one call
        /// auto-selects a tab; later calls only update the dots.
        /// </summary>
        private bool initTab;
        public UICarnivalTab signinTab;
        public UICarnivalTab challengeTab;
        public UICarnivalTab giftTab;
        public UICarnivalTab dailyBoxTab;
        public UICarnivalTab exchangeTab;

        public override void initView()
        {
            Transform bgRoot = transform.Find("BgRoot");
            Transform contentRoot = transform.Find("ContentRoot");
            _closeBtn = contentRoot.Find("close_btn").GetComponent<Button>();
            signinTab = contentRoot.Find("tabs/signin_btn").gameObject.AddComponent<UICarnivalTab>();
            // Each tab's Init reads CarnivalMgr.Info for its label, so tabs created before Info
            // loads keep their prefab labels.
            signinTab.Init("signin", OnClickTab);
            _tabDict["signin"] = signinTab;
            challengeTab = contentRoot.Find("tabs/challenge_btn").gameObject.AddComponent<UICarnivalTab>();
            challengeTab.Init("challenge_gift", OnClickTab);
            _tabDict["challenge_gift"] = challengeTab;
            giftTab = contentRoot.Find("tabs/gift_btn").gameObject.AddComponent<UICarnivalTab>();
            giftTab.Init("special_package", OnClickTab);
            _tabDict["special_package"] = giftTab;
            dailyBoxTab = contentRoot.Find("tabs/dailyBox_btn").gameObject.AddComponent<UICarnivalTab>();
            dailyBoxTab.Init("daily_treasure", OnClickTab);
            _tabDict["daily_treasure"] = dailyBoxTab;
            exchangeTab = contentRoot.Find("tabs/exchange_btn").gameObject.AddComponent<UICarnivalTab>();
            exchangeTab.Init("exchange", OnClickTab);
            _tabDict["exchange"] = exchangeTab;

            _carnivalSignIn = contentRoot.Find("contents/signin").gameObject.AddComponent<UICarnivalSignIn>();
            _carnivalGift = contentRoot.Find("contents/gift").gameObject.AddComponent<UICarnivalGift>();
            _carnivalChallenge = contentRoot.Find("contents/challenge").gameObject.AddComponent<UICarnivalChallenge>();
            _carnivalDailyBox = contentRoot.Find("contents/dailyBox").gameObject.AddComponent<UICarnivalDailyBox>();
            _carnivalExchange = contentRoot.Find("contents/exchange").gameObject.AddComponent<UICarnivalExchange>();
            // Only these three panels get Init here; the daily box and exchange panels are not
            // initialised in this view.
            _carnivalSignIn.Init();
            _carnivalGift.Init();
            _carnivalChallenge.Init();
            _signinBg = bgRoot.Find("sign").gameObject;
            _challengeBg = bgRoot.Find("challenge").gameObject;
            _giftBg = bgRoot.Find("gift").gameObject;

            // Set before the red-dot request below, so the first red-dot data can choose the
            // opening tab.
            initTab = true;
            
            _closeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICommonActivityView>();
                // Entry from the bulletin (GaEnterType "activity_qingming") returns to the
                // bulletin window. Any other source, such as "hall_pop_qingming" from the hall
                // pop-up, returns to the lobby.
                if (MonoSingleton<CarnivalMgr>.Instance.GaEnterType == "activity_qingming")
                {
                    Singleton<UIBulletinActivityMgr>.Instance.OpenWindow();
                }
                else
                {
                    // 关闭界面打开主板
                    MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
                }
            });
            // 发送红点请求
            MonoSingleton<CarnivalMgr>.Instance.SendTabRedInfoReq();
            // 先打开调用各个界面对应接口
            RefreshTab();
        }

        /// <summary>
        /// Scales imageBg uniformly so it covers its parent. It matches the parent along the axis
        /// where the image is relatively shorter and overflows on the other axis.
        /// </summary>
        private void SetRectScale(Transform imageBg)
        {
            //imageBg和它父节点的比例
            Rect b = imageBg.GetComponent<RectTransform>().rect;
            float fImageScale = b.width / b.height;

            Rect c = imageBg.transform.parent.GetComponent<RectTransform>().rect;
            float fParentScale = c.width / c.height;

            float fScale = 1f;
            // Example: a 200x100 image (ratio 2) in a 300x300 parent (ratio 1) takes the height
            // branch. The scale is 300/100 = 3, giving 600x300, which covers the parent.
            if (fImageScale > fParentScale)
            {
                fScale = c.height / b.height;
            }
            else
            {
                fScale = c.width / b.width;
            }

            imageBg.transform.localScale = new Vector3(fScale, fScale, 1);
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            // Each registration here is undone in OnRemoveListener with the same handler.
            EventCenter.Instance.Register(EventType.CarnivalRequestSignIn, RefreshMain);
            EventCenter.Instance.Register(EventType.CarnivalRequestRed, RefreshRed);
            EventCenter.Instance.Register(EventType.Event_BuySuccess, BuySuccess);
            EventCenter.Instance.Register(EventType.CarnivalRequestTabRed, RefreshTab);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventType.CarnivalRequestSignIn, RefreshMain);
            EventCenter.Instance.Unregister(EventType.CarnivalRequestRed, RefreshRed);
            EventCenter.Instance.Unregister(EventType.Event_BuySuccess, BuySuccess);
            EventCenter.Instance.Unregister(EventType.CarnivalRequestTabRed, RefreshTab);
        }

        /// <summary>
        /// 刷新按钮排序
        /// </summary>
        private void RefreshTab()
        {
            // Without Info, it only requests it. The tabs keep their prefab order until RefreshTab
            // runs again with data.
            if (MonoSingleton<CarnivalMgr>.Instance.Info == null)
            {
                MonoSingleton<CarnivalMgr>.Instance.SendInfoReq();
                return;
            }
            List<string> tabs = MonoSingleton<CarnivalMgr>.Instance.Info.showActs;
            for (int i = 0; i < tabs.Count; i++)
            {
                // Sending each listed tab to the end in showActs order leaves those tabs last, in
                // that order, with unlisted tabs before them. For example, [exchange, signin] puts
                // the other three first, then exchange, then signin.
                _tabDict[tabs[i]].transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// 点击tab
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="tab">tab引用</param>
        public void OnClickTab(string type, UICarnivalTab tab)
        {
            if (_lastTab != null)
            {
                _lastTab.CancelClick();
            }

            _curClickType = type;
            _lastTab = tab;
            // Exactly one panel is active for the five known types; any other type hides them all.
            _carnivalSignIn.gameObject.SetActive(type == "signin");
            _carnivalChallenge.gameObject.SetActive(type == "challenge_gift");
            _carnivalGift.gameObject.SetActive(type == "special_package");
            _carnivalDailyBox.gameObject.SetActive(type == "daily_treasure");
            _carnivalExchange.gameObject.SetActive(type == "exchange");
            
            // The first three panels redraw from data already held; daily treasure and exchange
            // only send requests to CarnivalMgr.
            RefreshMain(type);
            
            MonoSingleton<GAHelper>.Instance.GACarnivalTabClick(type);
        }

        /// <summary>
        /// 刷新主体数据
        /// </summary>
        /// <param name="type">类型</param>
        private void RefreshMain(string type)
        {
            // Also reached from CarnivalRequestSignIn with the event's string, which refreshes
            // that panel even when it is not the active tab. Unknown strings do nothing.
            switch (type)
            {
                case "signin":
                    _carnivalSignIn.RefreshUI();
                    break;
                case "challenge_gift":
                    _carnivalChallenge.RefreshUI();
                    break;
                case "special_package":
                    _carnivalGift.RefreshUI();
                    break;
                case "daily_treasure":
                    MonoSingleton<CarnivalMgr>.Instance.SendDailyBoxInfoReq();
                    break;
                case "exchange":
                    MonoSingleton<CarnivalMgr>.Instance.SendExchangeReq();
                    break;
            }
        }

        /// <summary>
        /// 红点刷新
        /// </summary>
        private void RefreshRed()
        {
            // Red-dot data is needed; without it, the handler only requests the data and returns.
            if (MonoSingleton<CarnivalMgr>.Instance.RedInfo == null)
            {
                MonoSingleton<CarnivalMgr>.Instance.SendTabRedInfoReq();
                return;
            }
            
            // The opening tab is the first red tab in _tabDict's enumeration order, or
            // special_package when no tab is red.
            string tab = "special_package";
            foreach (var item in _tabDict)
            {
                if (MonoSingleton<CarnivalMgr>.Instance.IsTabRed(item.Key))
                {
                    tab = item.Key;
                    break;
                }
            }
            foreach (var item in _tabDict)
            {
                item.Value.RefreshRed(MonoSingleton<CarnivalMgr>.Instance.IsTabRed(item.Key));
            }
            // Runs once: OnClick(false) selects the tab silently and calls back into OnClickTab,
            // which shows the panel and logs the tab click.
            if (initTab)
            {
                _tabDict[tab].OnClick(false);
                initTab = false;
            }
        }

        /// <summary>
        /// 购买成功回调
        /// </summary>
        /// <param name="productId">商品id</param>
        private void BuySuccess(string productId)
        {
            // 签到界面购买成功
            if (_curClickType == "signin")
            {
                // 刷新签到
                MonoSingleton<CarnivalMgr>.Instance.SendSignInInfoReq();
                // 发送红点请求
                MonoSingleton<CarnivalMgr>.Instance.SendTabRedInfoReq();
                // ga埋点 狂欢签到至尊购买成功
                MonoSingleton<GAHelper>.Instance.GACarnivalSupremeBuySuccess();
                // GA 活动礼包购买成功
                CarnivalProduct productInfo = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.productInfo;
                // The product id and price come from SignInInfo.productInfo, not from the
                // productId argument.
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("carnival_signin", productInfo.id, productInfo.price,null);
            }
            // 特惠礼包界面购买成功
            if (_curClickType == "special_package")
            {
                // 刷新特惠礼包
                MonoSingleton<CarnivalMgr>.Instance.SendGiftInfoReq();
                // 发送红点请求
                MonoSingleton<CarnivalMgr>.Instance.SendTabRedInfoReq();
                // ga埋点 狂欢特惠礼包购买成功
                if (!string.IsNullOrEmpty(MonoSingleton<CarnivalMgr>.Instance.GaGiftId))
                {
                    // Logged only when CarnivalMgr holds a non-empty GaGiftId, using the price
                    // stored alongside it.
                    MonoSingleton<GAHelper>.Instance.GACarnivalGiftSuccess(MonoSingleton<CarnivalMgr>.Instance.GaGiftId, MonoSingleton<CarnivalMgr>.Instance.GaGiftPrice);
                    // GA 活动礼包购买成功
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("carnival", MonoSingleton<CarnivalMgr>.Instance.GaGiftId, MonoSingleton<CarnivalMgr>.Instance.GaGiftPrice,null);
                }
            }
        }
    }
}
