/*
 * Shows the arena lobby: a scrolling list of match cards, the player's coin, diamond and glory
 * counts, and buttons into the store, the decoration store and back to the main lobby. initView
 * looks up each child by a fixed path, hides the card template and the mask, wires the buttons and
 * asks DDZCanjuMatchMgr for the match list. The reply comes back as the MsgID_CANJUMATCH_LIST_S2C
 * event. RefreshUI draws it by cloning the hidden template once per match into the scroll content.
 * Handlers are registered in OnEnable and removed in OnDisable, so list and currency updates reach
 * the view only while it is enabled.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using QFramework;
using Spine;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZArenaOBLobby : UIBaseView
    {
        private Button btn_back;
        private RectTransform _layoutRect;
        private RectTransform _viewpointRect;

        private RectTransform _contentRect;

        private Text _coinNum;
        private Text _diamondNum;
        private Text _itemNum;

        private Button _btn_coin;
        private Button _btn_diamond;
        private Button _btn_item;

        private RectTransform _mask;

        /// <summary>
        /// Template card found under layout/prefab. It stays inactive and serves only as the source
        /// for Instantiate; each clone is activated after it is filled.
        /// </summary>
        private DDZArenaOBLobbyNode _prefabNode;
        /// <summary>
        /// Cards currently on screen. RefreshUI destroys and rebuilds this list on each call.
        /// </summary>
        private List<DDZArenaOBLobbyNode> _nodes = new List<DDZArenaOBLobbyNode>();

        /// <summary>
        /// curShowIndex starts at 1 in initView. totalShowCount is set by RefreshUI to the number
        /// of groups of three matches.
        /// </summary>
        private int curShowIndex;
        private int totalShowCount;

        private List<DDZEgmRoomMatchInfo> matchList = new List<DDZEgmRoomMatchInfo>();

        public override void initView()
        {
            base.initView();
            _nodes = new List<DDZArenaOBLobbyNode>();
            this._layoutRect = this.transform.Find("layout").GetComponent<RectTransform>();
            this._mask = this.transform.Find("mask").GetComponent<RectTransform>();
            this._viewpointRect = this.transform.Find("layout/Scroll View/Viewport").GetComponent<RectTransform>();
            this._contentRect = this.transform.Find("layout/Scroll View/Viewport/Content").GetComponent<RectTransform>();
            this._prefabNode = this._layoutRect.Find("prefab").GetComponent<DDZArenaOBLobbyNode>();
            _coinNum = this.transform.Find("PanelTop/btn_coin/txtCoin").GetComponent<Text>();
            _diamondNum = this.transform.Find("PanelTop/btn_diamond/txtDiamond").GetComponent<Text>();
            _itemNum = this.transform.Find("PanelTop/btn_item/txtItem").GetComponent<Text>();
            _btn_coin = this.transform.Find("PanelTop/btn_coin").GetComponent<Button>();
            _btn_diamond = this.transform.Find("PanelTop/btn_diamond").GetComponent<Button>();
            _btn_item = this.transform.Find("PanelTop/btn_item").GetComponent<Button>();
            this._prefabNode.gameObject.SetActive(false);
            this._mask.gameObject.SetActive(false);
            this.RegisterButtonsEvent();
            curShowIndex = 1;
            // Only the request is sent here. The list is drawn later by RefreshUI when the reply
            // event fires, provided the handler is registered at that moment.
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForMatchList();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        public void SetMaskShow(bool isShow)
        {
            this._mask.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Handler for the match list reply. A null argument leaves the screen unchanged. Any other
        /// object must be a DDZEgmRoomListInfo, or the explicit cast throws.
        /// </summary>
        public void RefreshUI(object obj)
        {
            var ret = (DDZEgmRoomListInfo) obj;
            if (ret == null)
            {
                return;
            }
            matchList = ret.matchList;
            // Existing cards are removed here, so every call shows one card per match in the
            // received list.
            for (int i = 0; i < _nodes.Count; i++)
            {
                UnityEngine.Object.Destroy(_nodes[i].gameObject);
            }
            _nodes.Clear();
            for (int i = 0; i < matchList.Count; i++)
            {
                DDZArenaOBLobbyNode node = UnityEngine.Object.Instantiate(this._prefabNode, this._contentRect);
                node.SetShow(matchList[i]);
                node.gameObject.SetActive(true);
                _nodes.Add(node);
            }
            // Currency texts are also refreshed on each list reply, using the shared
            // number-to-display formatter.
            _coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            _itemNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
            // Ceiling of matchList.Count / 3. Seven matches give 7 / 3 = 2, plus 1 for the
            // remainder, so 3; six give exactly 2; an empty list gives 0.
            totalShowCount = matchList.Count % 3 == 0 ? matchList.Count / 3 : matchList.Count / 3 + 1;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void RegisterButtonsEvent()
        {
            this.btn_back = UITools.GetChild("btn_back", this.transform).GetComponent<Button>();
            // Back closes this window and reopens the main lobby view.
            this.btn_back.onClick.AddListener(this.CloseWindow);

            _btn_coin.onClick.AddListener(this.OnClickCoinAdd);
            _btn_diamond.onClick.AddListener(this.OnClickDiamondAdd);
            _btn_item.onClick.AddListener(this.OnClickItemAdd);
        }

        void RegisterEventHandler()
        {
            // Paired with UnRegisterEventHandler in OnDisable, so each enable adds both handlers
            // once and each disable removes them.
            EventCenter.Instance.Register(DDZMsgID.MsgID_CANJUMATCH_LIST_S2C, RefreshUI);
            EventCenter.Instance.Register(MsgID.UpdateDiamond, UpDataDiamond);
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(DDZMsgID.MsgID_CANJUMATCH_LIST_S2C, RefreshUI);
            EventCenter.Instance.Unregister(MsgID.UpdateDiamond, UpDataDiamond);
        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaOBLobby>();
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

        private enum Arrow
        {
            Left,
            Right,
        }

        private void OnClickCoinAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // StoreReturnView.Match is passed as the view the store returns to.
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Match);

            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopCoinButtonFromHall");
        }

        private void OnClickDiamondAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");//diamond
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "diamond", "");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Match);
        }

        private void OnClickItemAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            DecorationMgr.Instance.OpenStoreDecorationView();
        }

        /// <summary>
        /// Handler for MsgID.UpdateDiamond. It refreshes coin and diamond but leaves the glory
        /// count set by RefreshUI unchanged.
        /// </summary>
        public void UpDataDiamond()
        {
            this._coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            this._diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
