/*
 * Shows the match hub: a horizontal scroll of match entries plus coin, diamond and item counters.
 * initView caches the children, hides the prefab and the mask, wires the buttons, sets the page
 * index to 1 and requests the match list from DDZCanjuMatchMgr. While enabled, the view listens
 * for the room-list event, which RefreshUI turns into one DDZMatchLobbyNode per match. It also
 * listens for user-data updates that refresh the counters. The arrow buttons slide the content one
 * viewport width at a time, clamped to the content edges.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZMatchLobby : UIBaseView
    {
        enum Arrow
        {
            Left,
            Right,
        }

        private UnityEngine.UI.Button btn_back;
        // 左右轮播内容
        private RectTransform _layoutRect;

        //层级封禁框
        private RectTransform _mask;
        /// <summary>
        /// Its width sets the size of one page slide.
        /// </summary>
        private RectTransform _viewpointRect;
        private RectTransform _contentRect;
        /// <summary>
        /// Template that is cloned for each match; the template itself stays inactive.
        /// </summary>
        private DDZMatchLobbyNode _prefabNode;
        private Text _coinNum;
        private Text _diamondNum;
        private Text _itemNum;
        private Button _btn_coin;
        private Button _btn_diamond;
        private Button _btn_item;
        private Button _btn_left;
        private Button _btn_right;

        /// <summary>
        /// Moved by the arrow buttons, but the slide position comes from the content's local x, not
        /// from this index.
        /// </summary>
        private int curShowIndex;//当前显示的页数
        /// <summary>
        /// Number of pages of three entries, set in RefreshUI.
        /// </summary>
        private int totalShowCount;//总的显示页数
        private List<DDZMatchLobbyNode> _nodes = new List<DDZMatchLobbyNode>();
        public override void initView()
        {
            base.initView();

            _nodes = new List<DDZMatchLobbyNode>();
            _layoutRect = transform.Find("layout").GetComponent<RectTransform>();
            _mask = transform.Find("mask").GetComponent<RectTransform>();
            _viewpointRect = transform.Find("layout/Scroll View/Viewport").GetComponent<RectTransform>();
            _contentRect = transform.Find("layout/Scroll View/Viewport/Content").GetComponent<RectTransform>();
            _prefabNode = _layoutRect.Find("prefab").GetComponent<DDZMatchLobbyNode>();
            _coinNum = transform.Find("PanelTop/btn_coin/txtCoin").GetComponent<Text>();
            _diamondNum = transform.Find("PanelTop/btn_diamond/txtDiamond").GetComponent<Text>();
            _itemNum = transform.Find("PanelTop/btn_item/txtItem").GetComponent<Text>();
            _btn_coin = transform.Find("PanelTop/btn_coin").GetComponent<Button>();
            _btn_diamond = transform.Find("PanelTop/btn_diamond").GetComponent<Button>();
            _btn_item = transform.Find("PanelTop/btn_item").GetComponent<Button>();
            _btn_left = transform.Find("layout/LeftBtn").GetComponent<Button>();
            _btn_right = transform.Find("layout/RightBtn").GetComponent<Button>();
            // The template stays hidden; only its clones are activated.
            _prefabNode.gameObject.SetActive(false);
            _mask.gameObject.SetActive(false);

            RegisterButtonsEvent();

            curShowIndex = 1;
            // The list arrives later as the room-list event, which RefreshUI handles.
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForMatchList();
        }



        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // Both arrows start hidden each time the view is enabled.
            _btn_right.gameObject.SetActiveEx(false);
            _btn_left.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 是否显示遮罩蒙版
        /// </summary>
        /// <param name="isShow"></param>
        public void SetMaskShow(bool isShow) {
            _mask.gameObject.SetActive(isShow);
        }

        public void RefreshUI(object obj)
        {
            // This is a direct cast, so a null payload reaches the check below and returns, while
            // a payload of any other type throws.
            DDZEgmRoomListInfo info = (DDZEgmRoomListInfo)obj;
            if (info == null)
                return;

            matchList = info.matchList;
            // Makes one clone of the template per match, added under the content in list order.
            for (int i = 0; i < matchList.Count; i++)
            {
                DDZMatchLobbyNode node = GameObject.Instantiate(_prefabNode, _contentRect);
                node.SetShow(matchList[i]);
                node.gameObject.SetActive(true);
                _nodes.Add(node);
            }
            _coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            _itemNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
            // Rounds up to pages of three: 7 matches give 7 / 3 + 1 = 3 pages, and 6 give 2.
            totalShowCount = matchList.Count % 3 == 0 ? matchList.Count / 3 : matchList.Count / 3 + 1;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }
        /// <summary>
        /// 给按钮注册回调方法
        /// </summary>
        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", transform).GetComponent<UnityEngine.UI.Button>();
            btn_back.onClick.AddListener(CloseWindow);
            _btn_coin.onClick.AddListener(OnClickCoinAdd);
            _btn_diamond.onClick.AddListener(OnClickDiamondAdd);
            _btn_item.onClick.AddListener(OnClickItemAdd);
            // The index changes before the slide, but OnClickArrow works only from the content
            // position.
            _btn_left.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_close"); curShowIndex--; OnClickArrow(Arrow.Left); return;  });
            _btn_right.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_close"); curShowIndex++; OnClickArrow(Arrow.Right); return; });
        }

        /// <summary>
        /// 注册事件处理器
        /// </summary>
        private void RegisterEventHandler()
        {
            // Registered in OnEnable and removed in OnDisable, so updates reach only an enabled
            // view.
            EventCenter.Instance.Register(LogicEventDef.LOGIC_EVENT_NC_GET_ROOM_LIST, RefreshUI);
            EventCenter.Instance.Register(LogicEventDef.LOGIC_EVENT_USERDATA_UPDATE, UpDataDiamond);
        }

        /// <summary>
        /// 取消注册的事件
        /// </summary>
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(LogicEventDef.LOGIC_EVENT_NC_GET_ROOM_LIST, RefreshUI);
            EventCenter.Instance.Unregister(LogicEventDef.LOGIC_EVENT_USERDATA_UPDATE, UpDataDiamond);
        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMatchLobby>();
            // Closing returns to the main lobby with no follow-up action.
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// 点击加金币
        /// </summary>
        private void OnClickCoinAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Match);
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopCoinButtonFromHall");
        }

        /// <summary>
        /// 点击加钻石
        /// </summary>
        private void OnClickDiamondAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // 埋点
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "diamond", "");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Match);
        }

        /// <summary>
        /// 点击加道具
        /// </summary>
        private void OnClickItemAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
        }

        /// <summary>
        /// 切换添加关卡
        /// </summary>
        /// <param name="arrow"></param>
        private void OnClickArrow(Arrow arrow)
        {
            // Left moves the content right by one viewport width, and right moves it left.
            float startX = _contentRect.localPosition.x;
            // 每回合的平移量
            float targetX = startX + _viewpointRect.rect.width * (arrow == Arrow.Left ? 1 : -1);

            // Clamped between 0 (first page) and viewport width minus content width (last page).
            // With a viewport of 600 and content of 1800, right from 0 gives -600, right from
            // -1200 stays -1200, and left from 0 stays 0.
            targetX = Mathf.Min(targetX, 0);
            targetX = Mathf.Max(targetX, _viewpointRect.rect.width - _contentRect.rect.width);

            // A 0.3 second tween; a second click during the tween takes the partly moved x as its
            // start.
            var tween = _contentRect.DOLocalMoveX(targetX, 0.3f).OnComplete(() =>
            {
            });
        }

        public void UpDataDiamond()
        {    
            // Only coin and diamond are refreshed here; the item count is set in RefreshUI.
            _coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        /// <summary>
        /// Replaced by the list from each RefreshUI call.
        /// </summary>
        List<DDZEgmRoomMatchInfo> matchList = new List<DDZEgmRoomMatchInfo>();
    }
}
