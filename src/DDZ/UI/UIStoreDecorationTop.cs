/*
 * Top bar of the decoration store: it shows the coin, diamond and fuka balances and routes the
 * bar's buttons. Awake finds the texts and buttons by fixed hierarchy paths and wires them. Every
 * button except dui goes through OnBtnClick, which dispatches on the clicked GameObject's name.
 * Balances refresh on enable and on each UpdateUserAssets event, and the subscription is dropped
 * on disable.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIStoreDecorationTop : MonoBehaviour
    {
        Text txtCoin;// 账户余额的金币
        Text txtDiamond;// 账户余额的钻石
        Text txtFuka;// 账户余额的福卡
        public Button btn_dui,btn_coin, btn_diamond, btn_fuka, btn_setting;
        Button btn_close;//返回按钮
        /// <summary>
        /// PlayerPrefs key for the exchange first-visit flag, which reads as 1 until it is first
        /// cleared.
        /// </summary>
        public const string firtEnterExchange = "first_enter_exchange";
        private void Awake()
        {
            // The paths are hierarchy names and must match the prefab exactly. If a child is
            // missing, Find returns null and the GetComponent call throws.
            txtCoin = transform.Find("topCoins/ui.UIStore.STATE.type!=exchange/btn_coin/txtCoin")
                .GetComponent<Text>();
            txtDiamond = transform.Find("topCoins/ui.UIStore.STATE.type!=exchange/btn_diamond/txtDiamond")
                .GetComponent<Text>();
            txtFuka = transform.Find("topCoins/ui.UIStore.STATE.type!=exchange/btn_fuka/txtFuka")
                .GetComponent<Text>();
            transform.Find("topCoins");
            btn_dui = transform.Find("topCoins/ui.UIStore.STATE.type!=exchange/btn_fuka/dui").GetComponent<Button>();
            // dui has its own listener, which asks StoreMgr for the tools rule instead of going
            // through OnBtnClick.
            btn_dui.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                StoreMgr.Instance.SendToolsRuleMsg();
            }));

            btn_close = transform.Find("btn_close").GetComponent<Button>();
            // Each lambda passes the button's GameObject name, so renaming a button in the
            // hierarchy changes which OnBtnClick branch runs.
            btn_close.onClick.AddListener((() => { OnBtnClick(btn_close.name); }));
            btn_coin = transform.Find("topCoins/ui.UIStore.STATE.type!=exchange/btn_coin")
                .GetComponent<Button>();
            btn_coin.onClick.AddListener((() => { OnBtnClick(btn_coin.name); }));
            btn_diamond = transform.Find("topCoins/ui.UIStore.STATE.type!=exchange/btn_diamond")
                .GetComponent<Button>();
            btn_diamond.onClick.AddListener((() => { OnBtnClick(btn_diamond.name); }));
            btn_fuka = transform.Find("topCoins/ui.UIStore.STATE.type!=exchange/btn_fuka").GetComponent<Button>();
            btn_fuka.onClick.AddListener((() => { OnBtnClick(btn_fuka.name); }));
            btn_setting = transform.Find("topCoins/btn_setting").GetComponent<Button>();
            btn_setting.onClick.AddListener((() => { OnBtnClick(btn_setting.name); }));
        }


        public void Start()
        {
        }

        /// <summary>
        /// These let the owning code run the enable and disable logic on demand.
        /// </summary>
        public void CallOnEnable()
        {
            OnEnable();
        }

        public void CallOnDisable()
        {
            OnDisable();
        }
        void OnEnable()
        {
            // Registers first and then refreshes at once, so the text is correct even if no asset
            // event arrives while the bar is shown.
            EventCenter.Instance.Register(EventCenter.EventEnum.UpdateUserAssets, UpdateUserTopAssets);
            UpdateUserTopAssets();
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventCenter.EventEnum.UpdateUserAssets, UpdateUserTopAssets);
        }

        void UpdateUserTopAssets()
        {
            txtCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            txtDiamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            txtFuka.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }

        void OnBtnClick(string btnName_)
        {
            // Each branch also accepts a name ending in "Tools".
            if (btnName_ == "btn_coin" || btnName_ == "btn_coinTools")
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                // If the store window is already open, only the shared DataCenter state key is
                // switched to this tab and nothing new opens.
                if (DDZUIMgr.Instance.GetWindowActive<UIStoreView>() == true)
                {
                    DataCenter.setValue("ui.UIStore.STATE.type", "coin"); return;
                }
                StoreMgr.Instance.ShowStoreView("coin");
            }
            else if (btnName_ == "btn_diamond" || btnName_ == "btn_diamondTools")
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                if (DDZUIMgr.Instance.GetWindowActive<UIStoreView>() == true)
                {
                    DataCenter.setValue("ui.UIStore.STATE.type", "diamond"); return;
                }
                StoreMgr.Instance.ShowStoreView("diamond");
            }
            else if (btnName_ == "btn_fuka" || btnName_ == "btn_fukaTools")
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                // Opens the decoration store only when it is not already active, so repeated
                // clicks do nothing.
                if (!DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>())
                {
                    Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
                }
            } else if (btnName_ == "btn_dui")
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                ExchangeStoreMgr.Instance.SendReqToGetExshopRecord();
                // GetInt defaults to 1, so the first visit stores 0 and later visits leave the key
                // unchanged.
                if (PlayerPrefs.GetInt(firtEnterExchange, 1) == 1)
                {
                    PlayerPrefs.SetInt(firtEnterExchange, 0);
                }
                GAManager.Instance.track("ClickExchangeRecordButton");
            }
            else if (btnName_ == "btn_setting")
            {
                SoundMgr.Instance.PlayVoice(SoundName.btn_click_positive);
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
            }
            else if (btnName_ == "btn_close")
            {
                onClickBack();
            }
        }

        private void onClickBack()
        {
            SoundMgr.Instance.PlayVoice(SoundName.effect_btn_close);
            // Closes the decoration window first. If the welfare lobby is also open, closing it
            // ends the back action; otherwise the main lobby opens.
            if (DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>() == true)
            {
                DDZUIMgr.Instance.CloseWindow<UIStoreDecoration>();
            }
            if (DDZUIMgr.Instance.GetWindowActive<WelfareLobby>() == true)
            {
                DDZUIMgr.Instance.CloseWindow<WelfareLobby>();
                return;
            }
            LobbyMgr.Instance.OpenLobbyView();
        }
    }
}
