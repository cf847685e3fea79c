/*
 * Drives the store's top bar: the page title, four currency balances, and buttons for switching
 * currency pages, opening decoration, settings, tool rules and the gem shop, and closing the
 * store. Awake caches the children and registers clicks once; OnEnable subscribes to the asset and
 * title events and refreshes all balances, and OnDisable unsubscribes, so the bar updates only
 * while enabled. Clicking coin or diamond broadcasts the title event, which this same component
 * receives and turns into a title. Closing reads StoreMgr.returnView to decide which screen
 * replaces the store.
 */
#pragma warning disable 618
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using UnityEngine.Events;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIStoreTop : MonoBehaviour
    {
        // 视图
        // 标题
        public Text txtTitle = null;

        // 宝石
        public Text txtGem = null;

        public Text txtCoin = null;

        public Text txtDiamond = null;

        public Text txtXingdou = null;

        public Button btn_gem = null;

        public Button btn_coin = null;

        public Button btn_diamond = null;

        public Button btn_xingdou = null;

        public Button btn_setting = null;

        public Button btn_close = null;

        public Button btn_dui = null;

        /// <summary>
        /// The fields are public but overwritten here from the hierarchy, so any values assigned in
        /// the inspector are replaced.
        /// </summary>
        public void Awake()
        {
            initView();
        }

        public void initView()
        {
            // 标题
            txtTitle = transform.Find("titlePic").GetComponent<Text>();

            // 顶栏
            this.txtGem = transform.Find("topCoins/btns/btn_gem/txtGem").GetComponent<Text>();
            this.txtCoin = transform.Find("topCoins/btns/btn_coin/txtCoin").GetComponent<Text>();
            this.txtDiamond = transform.Find("topCoins/btns/btn_diamond/txtDiamond").GetComponent<Text>();
            this.txtXingdou = transform.Find("topCoins/btns/btn_xingdou/txtXingdou").GetComponent<Text>();

            this.btn_gem = transform.Find("topCoins/btns/btn_gem").GetComponent<Button>();
            this.btn_coin = transform.Find("topCoins/btns/btn_coin").GetComponent<Button>();
            this.btn_diamond = transform.Find("topCoins/btns/btn_diamond").GetComponent<Button>();
            this.btn_xingdou = transform.Find("topCoins/btns/btn_xingdou").GetComponent<Button>();

            this.btn_setting = transform.Find("topCoins/btn_setting").GetComponent<Button>();
            this.btn_close = transform.Find("btn_close").GetComponent<Button>();
            // btn_dui sits inside the xingdou button's hierarchy but has its own handler, which
            // requests the tools rules from StoreMgr.
            this.btn_dui = transform.Find("topCoins/btns/btn_xingdou/dui").GetComponent<Button>();

            GameCommon.RegisterButtonClickEvent(btn_gem, OnClickBtn, "gem");
            GameCommon.RegisterButtonClickEvent(btn_coin, OnClickBtn, "coin");
            GameCommon.RegisterButtonClickEvent(btn_diamond, OnClickBtn, "diamond");
            GameCommon.RegisterButtonClickEvent(btn_xingdou, OnClickBtn, "xingdou");
            GameCommon.RegisterButtonClickEvent(btn_setting, OnClickBtn, "btn_setting");
            GameCommon.RegisterButtonClickEvent(btn_close, OnClickBtn, "btn_close" ,false);
            GameCommon.RegisterButtonClickEvent(btn_dui, OnClickBtn, "btn_dui");
        }

        /// <summary>
        /// Refreshing on enable covers balance changes made while the bar was hidden, since the
        /// asset event is only listened to while enabled.
        /// </summary>
        protected void OnEnable()
        {
            OnAddListener();
            // 打开界面时无论什么类型 刷新 全部的资源
            UpdateUserTopAssets();
        }

        protected void OnDisable()
        {   
            OnRemoveListener();
        }

        /// <summary>
        /// Must stay paired with OnRemoveListener; OnEnable and OnDisable each call one of them, so
        /// the handlers are registered only while the component is enabled.
        /// </summary>
        public void OnAddListener()
        {
            EventCenter.Instance.Register(Event.EVENT_USER_TOP_ASSETS, UpdateUserTopAssets);
            EventCenter.Instance.Register(Event.EVENT_STORE_SET_TITLE, UpdateTopTitle);
        }

        public void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(Event.EVENT_USER_TOP_ASSETS, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(Event.EVENT_STORE_SET_TITLE, UpdateTopTitle);
        }

        /// <summary>
        /// 更新标题
        /// </summary>
        /// <param name="title"></param>
        private void UpdateTopTitle(string title)
        {
            btn_gem?.gameObject?.SetActiveEx(false);
            string str = "";
            if (title == "coin")
            {
                str = "金 币";
            }
            else if (title == "diamond")
            {
                str = "钻 石";
            }
            else if (title == "subscribe")
            {
                str = "订 阅";
            }
            else if (title == "gem")
            {
                str = "珠宝市场";
                btn_gem?.gameObject?.SetActiveEx(true);
            }
            txtTitle.text = str;
        }

        /// <summary>
        /// 更新UI上面Gem钻石，以及以及一些资源
        /// </summary>
        private void UpdateUserTopAssets()
        {
            txtGem.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.gem);
            txtCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            txtDiamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            txtXingdou.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }

        /// <summary>
        /// Dispatches on the name given at registration; unknown names do nothing. Coin and diamond
        /// only send the title event, so the title changes through UpdateTopTitle while this bar is
        /// enabled; the xingdou, gem and btn_dui branches hand off to their managers without
        /// changing this view.
        /// </summary>
        private void OnClickBtn(string btnName_)
        {
          
            if (btnName_ == "coin" || btnName_ == "diamond")
            {
                EventCenter.Instance.SendEvent(Event.EVENT_STORE_SET_TITLE, btnName_);     
            }
            else if (btnName_ == "xingdou")
            {
                Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
            }
            else if (btnName_ == "btn_setting")
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
            }
            else if (btnName_ == "btn_close")
            {
                onClickBack();
            }
            else if (btnName_ == "btn_dui")
            {
                MonoSingleton<StoreMgr>.Instance.SendToolsRuleMsg();
            }
            else if (btnName_ == "gem")
            {
                MonoSingleton<UIGemShopMgr>.Instance.SendBaseInfo();
            }
        }

        /// <summary>
        /// Closes the store and restores the screen recorded in StoreMgr.returnView; any value not
        /// listed falls back to closing the store and opening the lobby, the same as Lobby.
        /// </summary>
        private void onClickBack()
        {
            switch (MonoSingleton<StoreMgr>.Instance.returnView)
            {
                // Character only closes the store and opens nothing.
                case StoreReturnView.Character:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    break;
                case StoreReturnView.Lobby:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
                    break;
                case StoreReturnView.Mode:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                    break;
                case StoreReturnView.SecondLobby:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    // The secondary hall is opened with an empty play mode string.
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("");
                    break;
                case StoreReturnView.MatchRoom:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<MatchMgr>.Instance.ToShowMatchRoomView();
                    break;
                case StoreReturnView.MatchSignRoom:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<MatchMgr>.Instance.ToShowMatchSignRoomView();
                    break;
                // For PDKRoom, CanjuSel, CanjuMatchDetail, GoFast and MyBag the target window is
                // opened before the store is closed; the other cases close the store first.
                case StoreReturnView.PDKRoom:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPDKRoom>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    break;
                case StoreReturnView.CanjuSel:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuLevelSelView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    break;
                case StoreReturnView.CanjuMatchDetail:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchLobbyDetail>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    break;
                case StoreReturnView.QingMing:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonActivityView>();
                    break;
                case StoreReturnView.ArenaLobby:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Lobby);
                    break;
                case StoreReturnView.ArenaLobbyDetail:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyDetailView();
                    break;
                case StoreReturnView.Match:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZMatchLobby>();
                    break;
                case StoreReturnView.ArenaOBLobby:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZArenaOBMgr>.Instance.OpenOBLobbyView();
                    break;
                case StoreReturnView.ArenaOBLobbyDetail:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZArenaOBMgr>.Instance.OpenOBLobbyDetailView();
                    break;
                // The lobby is reopened first and the recharge view opened after it, so the
                // recharge view is the last one opened.
                case StoreReturnView.TotalRecharge:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITotalRechargeView>();
                    break;
                // After its window opens, the challenge info is requested with true.
                case StoreReturnView.CoinGoReady:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<CoinGoReady>();
                    MonoSingleton<CoinGoMgr>.Instance.SendMsgChallengeInfo(true);
                    break;
                case StoreReturnView.GoFast:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    break;
                case StoreReturnView.MyBag:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagMain>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    break;
                default:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreView>();
                    MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
                    break;
            }
        }
    }
}
