/*
 * Runs the arena lobby screen: a left column of category tabs, a scroll list of room cards for the
 * chosen category, and a top bar of currency balances with shortcuts to the stores. initView
 * caches children by path and maps each tab button to its child index. It then wires the buttons
 * and calls InitView, which hides the template card and the mask and resets the selection to 0
 * before RefreshUI fills everything from DDZArenaMgr.arenaLobbyInfo. While enabled, the view
 * listens for event 1100 to refresh its coin and diamond text. The back button sends the player to
 * whichever screen DDZArenaMgr.returnView names.
 */
using DG.Tweening;
using EvmeTia;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Event;
using UnityEngine.Events;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class DDZArenaLobby : UIBaseView
    {
        private Button btn_back;
        private RectTransform _layoutRect;
        private RectTransform _contentRect;

        private RectTransform _selectNode;

        private Text _coinNum;
        private Text _diamondNum;
        private Text _itemNum;
        private Button _btn_coin;
        private Button _btn_diamond;
        private Button _btn_item;
        private RectTransform _mask;

        /// <summary>
        /// Keyed by each tab's child index under SelectNode, so a key lines up with an index into
        /// roomList in RefreshUI.
        /// </summary>
        private Dictionary<int, Button> _btnSelects = new Dictionary<int, Button>();


        private List<DDZArenaLobbyNode> _nodes = new List<DDZArenaLobbyNode>();

        private int selectIndex;

        /// <summary>
        /// A hidden template in the layout that RefreshUI clones for each room card.
        /// </summary>
        private DDZArenaLobbyNode _prefabNode;

        private List<DDZEgmRoomMatchInfo> matchList = new List<DDZEgmRoomMatchInfo>();

        public override void initView()
        {
            base.initView();

            _nodes = new List<DDZArenaLobbyNode>();
            _layoutRect = transform.Find("layout").GetComponent<RectTransform>();
            _selectNode = transform.Find("layout/LeftTab/Viewport/SelectNode").GetComponent<RectTransform>();
            _contentRect = transform.Find("layout/Scroll View/Viewport/Content").GetComponent<RectTransform>();
            _prefabNode = _layoutRect.Find("prefab").GetComponent<DDZArenaLobbyNode>();
            // All children of SelectNode are mapped here, including ones that RefreshUI later
            // hides when roomList is shorter.
            for (int i = 0; i < _selectNode.childCount; i++)
            {
                _btnSelects.Add(i ,_selectNode.GetChild(i).GetComponent<Button>());
            }

            _coinNum = transform.Find("PanelTop/btn_coin/txtCoin").GetComponent<Text>();
            _diamondNum = transform.Find("PanelTop/btn_diamond/txtDiamond").GetComponent<Text>();
            _itemNum = transform.Find("PanelTop/btn_item/txtItem").GetComponent<Text>();
            _btn_coin = transform.Find("PanelTop/btn_coin").GetComponent<Button>();
            _btn_diamond = transform.Find("PanelTop/btn_diamond").GetComponent<Button>();
            _btn_item = transform.Find("PanelTop/btn_item").GetComponent<Button>();
            _mask = transform.Find("mask").GetComponent<RectTransform>();
            RegisterButtonsEvent();
            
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

        #region 界面事件处理

        private void RegisterEventHandler()
        {
            // Registered on enable and removed on disable, so the handler only runs while this
            // view is active and is not added twice across re-enables.
            EventCenter.Instance.Register(1100 ,UpDataDiamond);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(1100 ,UpDataDiamond);
        }

        #endregion

        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", transform).GetComponent<Button>();
            btn_back.onClick.AddListener(CloseWindow);
            
            _btn_coin.onClick.AddListener(OnClickCoinAdd);
            _btn_diamond.onClick.AddListener(OnClickDiamondAdd);
            _btn_item.onClick.AddListener(OnClickItemAdd);

            // Each lambda captures its own item from the foreach, so every tab passes its own key.
            foreach (var item in _btnSelects)
            {
                item.Value.onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    SetBtnsSelectState(item.Key);
                });
            }
   
        }

        private void SetBtnsSelectState(int selectIndex)
        {
            // The lobby request goes out only when the tab actually changes; clicking the already
            // selected tab just reapplies the highlight.
            if (selectIndex != this.selectIndex)
            {
                MonoSingleton<DDZArenaMgr>.Instance.SendLobbyMsg();
            }
            
            this.selectIndex = selectIndex;
            foreach (var item in _btnSelects)
            {
                // A tab that is not selected shows its unselected state.
                item.Value.transform.Find("unselected").gameObject.SetActive(item.Key != selectIndex);
                item.Value.transform.Find("selected").gameObject.SetActive(item.Key == selectIndex);
            }
        }

        public void SetMaskShow(bool isShow)
        {
            _mask.gameObject.SetActive(isShow);
        }
        public void InitView()
        {
            _prefabNode.gameObject.SetActive(false);
            _mask.gameObject.SetActive(false);
            // SelectNode stays hidden until RefreshUI has labelled the tabs, so unlabelled tabs
            // never show.
            _selectNode.gameObject.SetActive(false);
            selectIndex = 0;
            RefreshUI();
        }

        public void RefreshUI()
        {
            var infoList = MonoSingleton<DDZArenaMgr>.Instance.arenaLobbyInfo.roomList;
            _selectNode.gameObject.SetActive(true);
            for (int i = 0; i < infoList.Count; i++)
            {
                // This expects SelectNode to have at least roomList.Count children, since GetChild
                // fails for an index past the last child.
                Transform node = _selectNode.GetChild(i);
                node.gameObject.SetActiveEx(true);
                // Tab 0 is always drawn as selected here, whatever selectIndex holds.
                node.Find("unselected").gameObject.SetActive(i != 0);
                node.Find("selected").gameObject.SetActive(i == 0);
                node.Find("unselected/Text").GetComponent<Text>().text = infoList[i].name;
                node.Find("selected/Text").GetComponent<Text>().text = infoList[i].name;
            }

            for (int i = infoList.Count; i < _selectNode.childCount; i++)
            {
                _selectNode.GetChild(i).gameObject.SetActiveEx(false);
            }
            
            // Cards are cloned under Content for the group at selectIndex and appended to _nodes;
            // cards from earlier calls are not removed here.
            for (int i = 0; i < infoList[selectIndex].room.Count; i++)
            {
                DDZArenaLobbyNode node = Instantiate<DDZArenaLobbyNode>(_prefabNode, _contentRect);
                node.SetShow(infoList[selectIndex].room[i]);
                node.gameObject.SetActive(true);
                _nodes.Add(node);
                

            }
     
            _coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondNum.text =GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            _itemNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaLobby>();
            // Any returnView other than Lobby or Match only closes this window and opens nothing.
            if (MonoSingleton<DDZArenaMgr>.Instance.returnView == DDZArenaMgr.ArenaLobbyReturnView.Lobby)
            {
                MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            }
            else if (MonoSingleton<DDZArenaMgr>.Instance.returnView == DDZArenaMgr.ArenaLobbyReturnView.Match)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZMatchLobby>();
            }
            
        }
        
        /// <summary>
        /// 获得点击事件
        /// </summary>
        private void OnClickCoinAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin",StoreReturnView.ArenaLobby);
            MonoSingleton<GAManager>.Instance.track("ClickTopCoinButtonFromHall");
        }

        private void OnClickDiamondAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage" , "diamond");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond",StoreReturnView.ArenaLobby);
        }
        
        private void OnClickItemAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
        }

        /// <summary>
        /// Handler for event 1100; it rewrites both the coin and diamond text, while the glory text
        /// only updates on RefreshUI.
        /// </summary>
        public void UpDataDiamond()
        {
            _coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondNum.text =GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
