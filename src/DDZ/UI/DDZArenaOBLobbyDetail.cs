/*
 * Shows the detail screen for one arena match: its name and logo image, the player's coin, diamond
 * and glory counts, and an enter button that signs the player up. The data comes from
 * DDZArenaOBMgr.arenaOBLobbyDetailInfo. RefreshUI reads it when initView runs and keeps it in a
 * public field, so OnClickSignIn sends the room id and match type that are on screen. initView
 * also closes the two sniper anchor windows before wiring the buttons. Diamond updates arrive
 * through MsgID.UpdateDiamond while the view is enabled.
 */
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZArenaOBLobbyDetail : UIBaseView
    {
        private Button btn_back;
        private RectTransform _panelTop;
        private RectTransform _panelCenter;

        private URLRawImage _logoURL;

        private Text _name;

        private Text _coinNum;
        private Text _diamondNum;
        private Text _itemNum;

        private Button _btn_coin;
        private Button _btn_diamond;
        private Button _btn_item;

        private Button _btn_enter;

        private RectTransform _mask;

        /// <summary>
        /// Snapshot of the manager's detail info taken at the last RefreshUI. Sign-in reads roomId
        /// and matchType from this snapshot, not from the manager.
        /// </summary>
        public DDZArenaOBLobbyyDetailInfo arenaOBLobbyDetailInfo;

        public override void initView()
        {
            base.initView();
            this._panelCenter = this.transform.Find("PanelCenter").GetComponent<RectTransform>();

            _logoURL = this.transform.Find("PanelCenter/logo").GetComponent<URLRawImage>();
            _name = this.transform.Find("PanelTop/name").GetComponent<Text>();
            _coinNum = this.transform.Find("PanelTop/btn_coin/txtCoin").GetComponent<Text>();
            _diamondNum = this.transform.Find("PanelTop/btn_diamond/txtDiamond").GetComponent<Text>();
            _itemNum = this.transform.Find("PanelTop/btn_item/txtItem").GetComponent<Text>();
            _btn_coin = this.transform.Find("PanelTop/btn_coin").GetComponent<Button>();
            _btn_diamond = this.transform.Find("PanelTop/btn_diamond").GetComponent<Button>();
            _btn_item = this.transform.Find("PanelTop/btn_item").GetComponent<Button>();
            _btn_enter = this.transform.Find("Btn_Enter").GetComponent<Button>();
            _mask = this.transform.Find("mask").GetComponent<RectTransform>();
            // Both UISniperAnchor windows are closed as soon as this view initializes.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
            RegisterButtonsEvent();
            // Starts with the mask hidden and the enter button shown. InitView hides the mask
            // again before refreshing.
            SetMaskShow(false);
            InitView();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(MsgID.UpdateDiamond, UpDataDiamond);
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(MsgID.UpdateDiamond, UpDataDiamond);
        }

        private void RegisterButtonsEvent()
        {
            this.btn_back = UITools.GetChild("btn_back", this.transform).GetComponent<Button>();
            this.btn_back.onClick.AddListener(this.CloseWindow);
            _btn_coin.onClick.AddListener(this.OnClickCoinAdd);
            _btn_diamond.onClick.AddListener(this.OnClickDiamondAdd);
            _btn_item.onClick.AddListener(this.OnClickItemAdd);
            _btn_enter.onClick.AddListener(this.OnClickSignIn);
        }

        public void InitView()
        {
            _mask.gameObject.SetActive(false);
            RefreshUI();
        }

        /// <summary>
        /// Reads the current detail info from the manager on every call, so calling it again picks
        /// up a newer value. If the manager holds null, reading name throws.
        /// </summary>
        public void RefreshUI()
        {
            arenaOBLobbyDetailInfo = MonoSingleton<DDZArenaOBMgr>.Instance.arenaOBLobbyDetailInfo;

            _coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            _itemNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
            _name.text = arenaOBLobbyDetailInfo.name;
            // Assigning ImgUrl hands the picture address to the URLRawImage, which is left to load
            // it.
            _logoURL.ImgUrl = arenaOBLobbyDetailInfo.pic;
        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaOBLobbyDetail>();
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

        private void OnClickCoinAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Unlike the lobby, the store here is told to return to ArenaOBLobbyDetail.
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.ArenaOBLobbyDetail);

            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopCoinButtonFromHall");
        }

        private void OnClickDiamondAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");//diamond
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.ArenaOBLobbyDetail);
        }

        private void OnClickItemAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            DecorationMgr.Instance.OpenStoreDecorationView();
        }

        private void OnClickSignIn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Uses the stored snapshot. What follows is left to DDZArenaOBMgr; this view changes
            // nothing here.
            MonoSingleton<DDZArenaOBMgr>.Instance.SendSignInMsg(arenaOBLobbyDetailInfo.roomId, arenaOBLobbyDetailInfo.matchType);
        }

        /// <summary>
        /// Refreshes only coin and diamond; glory keeps the value set by RefreshUI.
        /// </summary>
        public void UpDataDiamond()
        {
            this._coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            this._diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// Mask and enter button are toggled opposite each other, so the enter button is hidden
        /// whenever the mask is shown.
        /// </summary>
        public void SetMaskShow(bool isShow)
        {
            _mask.gameObject.SetActive(isShow);
            _btn_enter.gameObject.SetActive(!isShow);
        }
    }
}
