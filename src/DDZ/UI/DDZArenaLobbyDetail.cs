/*
 * Shows the detail screen for one arena match, built from the DDZArenaMgr's arenaLobbyDetailInfo.
 * initView looks up every child by path, wires the buttons and drag events, and then InitView
 * calls RefreshUI. RefreshUI fills in the ticket counts, the best-rank text, a rank history line
 * chart, the enter-button state and a row of reward items cloned from a template. While the view
 * is enabled it listens for sign-up, item and round-update messages. Signing up sends a request
 * through MatchMgr and covers the enter button with a mask until a sign-up message comes back. The
 * reward row can be scrolled by arrow states, by a tween or by dragging, and tapping an item shows
 * a description box above it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// UI view for the arena match details; initView is the entry point and must run before any
    /// other member, because every field is filled there.
    /// </summary>
    public class DDZArenaLobbyDetail : UIBaseView
    {
        /// <summary>
        /// Tells SetArrowBtnState how to move the reward row: Null only closes the popup; Forwad
        /// and Special move toward the end of the row; Back moves toward the start; Special snaps
        /// instead of tweening and also fades the scroll view in.
        /// </summary>
        public enum SliderClickState
        {
            Null = 0,
            Forwad = 1,
            Back = 2,
            Special = 3,
        }

        //Top
        private Button btn_back;

        //Bottom
        private RectTransform _panelTop;

        private RectTransform _panelBottom;

        private RectTransform _panelLeft;

        private RectTransform _logo;

        private RectTransform _logoIcon;

        private Text _ticketNum;

        private Text _reviveNum;

        private Text _itemNum;

        private Text _itemNum2;

        private Text _startTime;

        private Text _content;

        private Button _btn_ticket;

        private Button _btn_revive;

        private Button _btn_item;

        private Button _btn_item2;

        private Button _btn_rule;

        private Button _btn_enter;

        private Button m_btn_boxHide;

        /// <summary>
        /// Description popup for a tapped reward item; it is shown together with m_btn_boxHide,
        /// which acts as the dismiss area.
        /// </summary>
        private Transform m_boxReward;

        //奖励
        private RectTransform _scrollView;

        private Scrollbar _scrollbar;

        /// <summary>
        /// Round reward buttons keyed by their index in rewardList, so a click handler can look its
        /// reward entry back up by key.
        /// </summary>
        private Dictionary<int, Button> _btnRewardNodes = new Dictionary<int, Button>();
        /// <summary>
        /// Champion reward buttons keyed by their index in the reward list of the last rewardList
        /// entry.
        /// </summary>
        private Dictionary<int, Button> _btnFinalRewardNodes = new Dictionary<int, Button>();

        private RectTransform _rewardContent;

        /// <summary>
        /// Inactive template that every reward item is cloned from; the clones are switched on one
        /// at a time.
        /// </summary>
        private RectTransform _prefabNode;

        private Button _btn_back;

        private Button _btn_forward;

        private Slider _progress;

        //Right
        public Transform _declareView;

        private Text _drawName;

        private Text _drawRank;
        public DDZDrawLine _drawView;

        private RectTransform _drawRect;
        public Toggle _toggle1;

        public Toggle _toggle2;

        //save
        private RectTransform _saveNode;
        private Text _saveTime;

        //match
        private Text _freeText;
        private Text _matchName;
        private Image _matchNameImage;
        private Transform _freeNode;
        private Transform _ticketNode;
        private Text _enterTicketNum;
        private RectTransform _mask;

        /// <summary>
        /// Cached copy of the manager's detail data, fetched again by RefreshUI and
        /// RefreshViewState before they read it.
        /// </summary>
        public DDZArenaLobbyDetailInfo arenaLobbyDetailInfo;
        /// <summary>
        /// Page of the reward row, five items to a page, counted from 1; MoveRewardEnd sets it to
        /// the last page.
        /// </summary>
        private int curShowIndex;
        /// <summary>
        /// Number of five-item pages needed for the round rewards, worked out in RefreshUI.
        /// </summary>
        private int totalShowCount;
        private bool beginDrag;
        /// <summary>
        /// Scrollbar value recorded at the end of RefreshUI and again when a drag starts.
        /// </summary>
        private float scrollbarValue;
        private Animator _animator;
        private float sliderAllTime = 0.1f;
        private float sliderCurTime;

        /// <summary>
        /// The lookups use fixed hierarchy paths, so renaming or moving a child in the prefab makes
        /// Find return null here. RegisterButtonsEvent runs before InitView, so the toggle
        /// listeners are already in place when RefreshUI switches _toggle1 on.
        /// </summary>
        public override void initView()
        {
            base.initView();
            _panelBottom = transform.Find("PanelBottom").GetComponent<RectTransform>();
            _panelLeft = transform.Find("PanelLeft").GetComponent<RectTransform>();
            _logo = transform.Find("PanelLeft/logo").GetComponent<RectTransform>();
            _logoIcon = transform.Find("PanelLeft/logo/huizhang/logoIcon").GetComponent<RectTransform>();

            _content = transform.Find("PanelRight/Node/DeclareView/Viewport/ContentText").GetComponent<Text>();
            _declareView = transform.Find("PanelRight/Node/DeclareView");

            // TryAddComponent means the DrawView node gets a DDZDrawLine even if the prefab has
            // none.
            _drawView = transform.Find("PanelRight/Node/DrawView").gameObject.TryAddComponent<DDZDrawLine>();
            _drawRect = transform.Find("PanelRight/Node/DrawView").GetComponent<RectTransform>();
            _drawName = transform.Find("PanelRight/Node/DrawView/DrawName").GetComponent<Text>();
            _drawRank = transform.Find("PanelRight/Node/DrawView/DrawRank").GetComponent<Text>();

            _toggle1 = transform.Find("PanelRight/Node/ToggleGroup/Toggle1").GetComponent<Toggle>();
            _toggle2 = transform.Find("PanelRight/Node/ToggleGroup/Toggle2").GetComponent<Toggle>();

            _ticketNum = transform.Find("PanelTop/btn_ticket/txtTicket").GetComponent<Text>();
            _reviveNum = transform.Find("PanelTop/btn_revive/txtRevive").GetComponent<Text>();
            _itemNum = transform.Find("PanelTop/btn_item/txtItem").GetComponent<Text>();
            _itemNum2 = transform.Find("PanelTop/btn_item2/txtItem2").GetComponent<Text>();

            _btn_ticket = transform.Find("PanelTop/btn_ticket").GetComponent<Button>();
            _btn_revive = transform.Find("PanelTop/btn_revive").GetComponent<Button>();
            _btn_item = transform.Find("PanelTop/btn_item").GetComponent<Button>();
            _btn_item2 = transform.Find("PanelTop/btn_item2").GetComponent<Button>();
            _btn_enter = transform.Find("Btn_Enter").GetComponent<Button>();

            _startTime = transform.Find("Btn_Enter/Node/StartTime").GetComponent<Text>();

            _saveNode= transform.Find("Btn_Enter/SaveNode").GetComponent<RectTransform>();
            _saveTime = transform.Find("Btn_Enter/SaveNode/SaveTime").GetComponent<Text>();

            _scrollView = transform.Find("PanelBottom/RewardNode/Scroll View").GetComponent<RectTransform>();
            _scrollbar= transform.Find("PanelBottom/RewardNode/Scroll View/Scrollbar").GetComponent<Scrollbar>();
            _rewardContent = transform.Find("PanelBottom/RewardNode/Scroll View/Viewport/RewardContent").GetComponent<RectTransform>();
            _prefabNode = transform.Find("PanelBottom/RewardNode/Item").GetComponent<RectTransform>();
            _btn_forward = transform.Find("PanelBottom/RewardNode/Scroll View/buttons/forwardBtn").GetComponent<Button>();
            _btn_back = transform.Find("PanelBottom/RewardNode/Scroll View/buttons/backBtn").GetComponent<Button>();
            _btn_rule = transform.Find("PanelTop/BackNode/L_btn/btn_rule").GetComponent<Button>();
            _progress = transform.Find("PanelBottom/RewardNode/Progress").GetComponent<Slider>();

            m_btn_boxHide = transform.Find("PanelBottom/btn_boxHide").GetComponent<Button>();
            m_boxReward = transform.Find("PanelBottom/BoxReward");
            _mask = transform.Find("mask").GetComponent<RectTransform>();
            _animator = transform.GetComponent<Animator>();

            _matchName=transform.Find("PanelLeft/logo/Title/MatchName").GetComponent<Text>();
            _matchNameImage=transform.Find("PanelLeft/logo/Title/MatchNameImage").GetComponent<Image>();
            _freeNode=transform.Find("Btn_Enter/FreeNode");
            _freeText=transform.Find("Btn_Enter/FreeNode").GetComponent<Text>();
            _ticketNode=transform.Find("Btn_Enter/TicketNode");
            _enterTicketNum=transform.Find("Btn_Enter/TicketNode/TicketNum").GetComponent<Text>();
            // Drag events come from the scroll view itself, so a drag on the reward row closes the
            // popup and records where the scrollbar was.
            EventTriggerListener.GetListener(_scrollView.gameObject).onBeginDrag += onBeginDrag;
            EventTriggerListener.GetListener(_scrollView.gameObject).onEndDrag += onEndDrag;

            // Closes the two sniper windows whenever this view opens, so they are not left showing
            // behind it.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();

            // Starts on the first page of rewards.
            curShowIndex = 1;

            RegisterButtonsEvent();
            // The mask starts hidden and the enter button visible; a sign-up shows the mask again.
            SetMaskShow(false);
            InitView();
        }

        /// <summary>
        /// The message handlers are tied to enabled state, so a hidden view does not react to
        /// sign-up or round updates.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        /// <summary>
        /// Unregisters the same three handlers that OnEnable added, so they are not added a second
        /// time when the view is enabled again.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 添加所有消息监听
        /// </summary>
        private void RegisterEventHandler()
        {
            // Any MSG_ARENA_SIGN_UP message runs SignUpFail, which hides the mask and gives the
            // enter button back.
            EventCenter.Instance.Register(eGameMessage.MSG_ARENA_SIGN_UP, SignUpFail);
            EventCenter.Instance.Register(eGameMessage.MSG_ITEM_UPDATE, UpDataDiamond);
            // A round update runs only the light refresh of the sign-in tip, the button state and
            // auto-start, not a full RefreshUI.
            EventCenter.Instance.Register(DDZMatchMsgDefine.UpdateRound, RefreshViewState);
        }

        /// <summary>
        /// 移除所有消息监听
        /// </summary>
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(eGameMessage.MSG_ARENA_SIGN_UP, SignUpFail);
            EventCenter.Instance.Unregister(eGameMessage.MSG_ITEM_UPDATE, UpDataDiamond);
            EventCenter.Instance.Unregister(DDZMatchMsgDefine.UpdateRound, RefreshViewState);
        }

        private void RegisterButtonsEvent()
        {
            // The back button is found by name through UITools.GetChild and not by path like the
            // other nodes.
            btn_back = UITools.GetChild("btn_back", transform).GetComponent<Button>();
            btn_back.onClick.AddListener(CloseWindow);

            _btn_enter.onClick.AddListener(OnClickSignIn);
            m_btn_boxHide.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close", null);
                m_boxReward.gameObject.SetActive(false);
                m_btn_boxHide.gameObject.SetActive(false);
            });
            // The rule text comes from arenaLobbyDetailInfo, which RefreshUI fills during initView
            // before any click can arrive.
            _btn_rule.onClick.AddListener(delegate {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                var data = new CommonRuleViewData();
                data.title = "规则";
                data.content = arenaLobbyDetailInfo.matchRule;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
            });
            // Each toggle acts only when it turns on, so in the group the off event of the other
            // toggle is ignored. Toggle1 shows the help text and hides the chart.
            _toggle1.onValueChanged.AddListener(delegate (bool isOn)
            {
                if (isOn)
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_close", null);
                    _declareView.gameObject.SetActiveEx(isOn);
                    _drawView.gameObject.SetActiveEx(!isOn);
                }
            });
            // Toggle2 shows the rank chart and hides the help text.
            _toggle2.onValueChanged.AddListener(delegate (bool isOn) {
                if (isOn)
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_close", null);

                    _declareView.gameObject.SetActiveEx(!isOn);
                    _drawView.gameObject.SetActiveEx(isOn);
                }
            });
        }

        /// <summary>
        /// Resets the popup and mask, hides the template, and runs the full data refresh.
        /// </summary>
        public void InitView()
        {
            _mask.gameObject.SetActive(false);
            m_btn_boxHide.gameObject.SetActive(false);
            m_boxReward.gameObject.SetActive(false);
            _prefabNode.gameObject.SetActive(false);
            // Turns the Animator off 2.5 seconds after opening, so it stops writing to the panel
            // once the intro has played; the null check covers a root with no Animator.
            GameCommon.DelayExecute(2.5f, (obj) =>
            {
                if (_animator != null)
                {
                    _animator.enabled = false;
                }
            });
            RefreshUI();
        }

        /// <summary>
        /// Builds the whole screen from the manager's data: counters, texts, chart, enter-button
        /// mode, reward items, their click handlers and the optional auto sign-up. Each run clones
        /// new reward items and adds them under fresh dictionary keys, so it is only called from
        /// InitView.
        /// </summary>
        public void RefreshUI()
        {
            arenaLobbyDetailInfo = MonoSingleton<DDZArenaMgr>.Instance.arenaLobbyDetailInfo;
            _ticketNum.text = GameCommon.ConvertLongNum2DisplayStr(arenaLobbyDetailInfo.signinTicket);
            _reviveNum.text = GameCommon.ConvertLongNum2DisplayStr(arenaLobbyDetailInfo.reviveTicket);
            // enterRoomTickets must hold at least two entries, one for each item counter.
            _itemNum.text = GameCommon.ConvertLongNum2DisplayStr(arenaLobbyDetailInfo.enterRoomTickets[0].leftCount);
            _itemNum2.text = GameCommon.ConvertLongNum2DisplayStr(arenaLobbyDetailInfo.enterRoomTickets[1].leftCount);

            _toggle1.isOn = true;

            _content.text = arenaLobbyDetailInfo.helpText;
            _drawName.text = arenaLobbyDetailInfo.name;
            // A lower number is a better rank, so the best is the minimum; for recentRank {12, 3,
            // 7} the text shows 3.
            if (arenaLobbyDetailInfo.recentRank.Count > 0)
            {
                _drawRank.text = $"最佳排名：第{arenaLobbyDetailInfo.recentRank.Min()}名";
            }
            else
            {
                _drawRank.text = $"最佳排名：无";
            }

            _matchName.text=arenaLobbyDetailInfo.matchName;
            Sessions currSession = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId((int)arenaLobbyDetailInfo.roomId);
            if (currSession != null)
            {
                GeneralRewardUtil.LoadLocalImage($"UI/Atlas/ArenaNew/font/{currSession.playMode}.png", _matchNameImage);
            }
            // The save node appears only while a run is in progress (stageIndex above 0) and is
            // hidden again below if no save time is left.
            GameObjectEx.SetActiveEx(_saveNode.gameObject, arenaLobbyDetailInfo.stageIndex>0);
            if (arenaLobbyDetailInfo.stageIndex > 0)
            {
                var remainingTime = arenaLobbyDetailInfo.saveTimeLeftSeconds;
                int dayTotalTime = 60 * 60 * 24;
                if (remainingTime > 0)
                {
                    // Rounds the seconds up to whole days: 90000 s leaves a 3600 s remainder, so
                    // 90000 / 86400 = 1 plus 1 gives 2 days, while exactly 86400 s gives 1 day.
                    int day = (int)(remainingTime % dayTotalTime != 0 ? remainingTime / dayTotalTime + 1 : remainingTime / dayTotalTime);
                    _saveTime.text = $"{day}天";
                }
                else
                {
                    GameObjectEx.SetActiveEx(_saveNode.gameObject,false);
                }
            }
            // maxPlayer sets the vertical scale, and the number of recent ranks sets the number of
            // points.
            int max = arenaLobbyDetailInfo.maxPlayer;
            int total = arenaLobbyDetailInfo.recentRank.Count;

            //获取曲线在chartTransform中的坐标
            float width = _drawRect.rect.width - 30f;
            float height = _drawRect.rect.height;
            // Spreads the points evenly across the chart width less 30 units; with no recent ranks
            // the arrays below are empty and no point is built.
            float pW = width / total;
            float pH = height / max;

            //处理数据
            Vector3[] roadPointsPos = new Vector3[total];
            string[] amountText = new string[total];
            for (int i = 0; i < total; i++)
            {
                int dataValue = arenaLobbyDetailInfo.recentRank[i];
                amountText[i] = dataValue.ToString();

                //设置排行榜点的值
                roadPointsPos[i] = new Vector3(i * pW, height - dataValue * pH);
            }
            _drawView.SetLineData_Detail(roadPointsPos, Color.yellow, amountText);

            _startTime.text = arenaLobbyDetailInfo.signInTip;

            // The enter button takes its interactable state from the server flag; RefreshViewState
            // updates it again on each round update.
            _btn_enter.interactable = arenaLobbyDetailInfo.canSignIn;

            // A run in progress shows the continue label. Otherwise the free label is shown when
            // free sign-in tickets remain, or else the ticket node with a cost of 1.
            if(arenaLobbyDetailInfo.stageIndex > 0)
            {
                _freeText.text = "继续比赛";
                _freeNode.gameObject.SetActiveEx(true);
                _ticketNode.gameObject.SetActiveEx(false);
            }
            else
            {
                _freeNode.gameObject.SetActiveEx(arenaLobbyDetailInfo.freeSigninTicket>0);
                _freeText.text = "免费报名";
                _ticketNode.gameObject.SetActiveEx(arenaLobbyDetailInfo.freeSigninTicket <= 0);
                _enterTicketNum.text = 1.ToString();
            }

            int curStageIndex = arenaLobbyDetailInfo.stageIndex;
            // Every entry except the last is a round reward shown as one item built from its first
            // reward. The last entry is the champion reward and is handled by the next loop, so
            // rewardList must not be empty.
            for (int i = 0; i < arenaLobbyDetailInfo.rewardList.Count-1; i++)
            {
                var rewardInfo = arenaLobbyDetailInfo.rewardList[i];
                Transform itemNode = UnityEngine.Object.Instantiate(_prefabNode);
                itemNode.SetParent(_rewardContent, false);
                itemNode.name = $"Item{i}";
                RawImage img = itemNode.Find("RawImage").GetComponent<RawImage>();
                URLRawImage rawImage = itemNode.Find("RawImage").GetComponent<URLRawImage>();
                // Uses the local image path from the item config when the itemId has one;
                // otherwise the item loads from a URL, using pic_yuan and falling back to pic when
                // pic_yuan is empty.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, rewardInfo.reward[0].itemId, "imagePath"))
                {
                    GameCommon.LoadRawImage(img, path);
                }
                else
                {
                    rawImage.ImgUrl = string.IsNullOrEmpty(rewardInfo.reward[0].pic_yuan) ? rewardInfo.reward[0].pic : rewardInfo.reward[0].pic_yuan;
                }
                
                itemNode.Find("Num").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(rewardInfo.reward[0].count);
                itemNode.Find("Desc").GetComponent<Text>().text = $"第{rewardInfo.round}关";
                itemNode.Find("First").gameObject.SetActive(false);
                Transform progress = itemNode.Find("progress");
                progress.gameObject.SetActive(true);
                GameObject _lock = itemNode.Find("_lock").gameObject;
                // The lock stays on until the player's stage reaches this reward's round.
                _lock.SetActive(curStageIndex < rewardInfo.round);

                itemNode.gameObject.SetActive(true);
                _btnRewardNodes.Add(i, itemNode.GetComponent<Button>());
                // Each child of the progress node has a reached state (its first child switched
                // on) and an unreached state (its own Image enabled), and the two are set as
                // opposites from the same comparison.
                for (int j = 0; j < progress.childCount; j++)
                {
                    progress.GetChild(j).GetChild(0).gameObject.SetActive(rewardInfo.round <= curStageIndex);
                    progress.GetChild(j).GetComponent<Image>().enabled = rewardInfo.round > curStageIndex;
                }
            }

            // The champion entry can hold several rewards, and each gets its own item marked with
            // the First badge.
            var finalRewardInfo = arenaLobbyDetailInfo.rewardList[arenaLobbyDetailInfo.rewardList.Count - 1];
            for (int i = 0; i < finalRewardInfo.reward.Count; i++)
            {
                Transform itemNode = UnityEngine.Object.Instantiate(_prefabNode);
                itemNode.SetParent(_rewardContent, false);
                itemNode.name = $"itemNode{i}";
                RawImage img = itemNode.Find("RawImage").GetComponent<RawImage>();
                URLRawImage rawImage = itemNode.Find("RawImage").GetComponent<URLRawImage>();
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, finalRewardInfo.reward[i].itemId, "imagePath"))
                {
                    GameCommon.LoadRawImage(img, path);
                }
                else
                {
                    rawImage.ImgUrl = string.IsNullOrEmpty(finalRewardInfo.reward[i].pic_yuan) ? finalRewardInfo.reward[i].pic : finalRewardInfo.reward[i].pic_yuan;
                }
                itemNode.Find("Num").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(finalRewardInfo.reward[i].count);
                itemNode.Find("Desc").GetComponent<Text>().text = $"冠军";
                itemNode.Find("First").gameObject.SetActive(true);
                Transform progress = itemNode.Find("progress");
                progress.gameObject.SetActive(true);
                GameObject _lock = itemNode.Find("_lock").gameObject;
                _lock.SetActive(curStageIndex < finalRewardInfo.round);

                itemNode.gameObject.SetActive(true);
                _btnFinalRewardNodes.Add(i, itemNode.GetComponent<Button>());
                for (int j = 0; j < progress.childCount; j++)
                {
                    progress.GetChild(j).GetChild(0).gameObject.SetActive(finalRewardInfo.round <= curStageIndex);
                    progress.GetChild(j).GetComponent<Image>().enabled = finalRewardInfo.round > curStageIndex;
                }
            }

            // Counts five-item pages with rounding up: 12 entries leave 11 round rewards, 11 % 5
            // is 1, so 11 / 5 + 1 = 3 pages.
            if ((arenaLobbyDetailInfo.rewardList.Count-1) % 5 == 0)
            {
                totalShowCount = (arenaLobbyDetailInfo.rewardList.Count-1) / 5;
            }
            else
            {
                totalShowCount = (arenaLobbyDetailInfo.rewardList.Count-1) / 5+1;
            }

            foreach (var item in _btnRewardNodes)
            {
                // Clears earlier listeners so each button has one handler. The lambda reads
                // item.Key and item.Value from its own iteration, and the key points back into
                // rewardList.
                item.Value.onClick.RemoveAllListeners();
                item.Value.onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                    var rewardInfo = arenaLobbyDetailInfo.rewardList[item.Key];
                    m_boxReward.Find("BoxContent/txt_Name").GetComponent<Text>().text = rewardInfo.reward[0].desc;

                    m_btn_boxHide.gameObject.SetActive(true);
                    m_boxReward.gameObject.SetActive(true);
                    // Puts the popup on the item's image in world space and then lifts it 150
                    // local units, so it sits above the tapped item.
                    m_boxReward.position = item.Value.transform.Find("RawImage").position;
                    m_boxReward.localPosition = new Vector2(m_boxReward.localPosition.x, m_boxReward.localPosition.y+150);
                });
            }

            foreach (var item in _btnFinalRewardNodes)
            {
                item.Value.onClick.RemoveAllListeners();
                
                // Champion items look up their text in finalRewardInfo, which the lambda captured,
                // using the item's index in that entry's reward list.
                item.Value.onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                    m_boxReward.Find("BoxContent/txt_Name").GetComponent<Text>().text = finalRewardInfo.reward[item.Key].desc;

                    m_btn_boxHide.gameObject.SetActive(true);
                    m_boxReward.gameObject.SetActive(true);
                    m_boxReward.position = item.Value.transform.Find("RawImage").position;
                    m_boxReward.localPosition = new Vector2(m_boxReward.localPosition.x, m_boxReward.localPosition.y + 150);
                });
            }
            // A pending auto-start either signs up right away or shows the sign-in tip. The flag
            // is then cleared in both cases, so it acts only once.
            if (MonoSingleton<DDZArenaMgr>.Instance.isAutoStart)
            {
                if (arenaLobbyDetailInfo.canSignIn)
                {
                    OnClickEnter();
                }
                else
                {
                    GameCommon.ShowTips($"{arenaLobbyDetailInfo.signInTip}报名参赛");
                }

                MonoSingleton<DDZArenaMgr>.Instance.isAutoStart = false;
            }
            // Records the starting scrollbar value after the reward items have been added.
            scrollbarValue = _scrollbar.value;
        }

        /// <summary>
        /// Light refresh for round updates: it refetches the data and updates only the sign-in tip,
        /// the enter button's interactable state and the auto-start handling.
        /// </summary>
        public void RefreshViewState()
        {
            arenaLobbyDetailInfo = MonoSingleton<DDZArenaMgr>.Instance.arenaLobbyDetailInfo;
            _startTime.text = arenaLobbyDetailInfo.signInTip;

            _btn_enter.interactable = arenaLobbyDetailInfo.canSignIn;

            if (MonoSingleton<DDZArenaMgr>.Instance.isAutoStart)
            {
                if (arenaLobbyDetailInfo.canSignIn)
                {
                    OnClickEnter();
                }
                else
                {
                    GameCommon.ShowTips($"{arenaLobbyDetailInfo.signInTip}报名参赛");
                }

                MonoSingleton<DDZArenaMgr>.Instance.isAutoStart = false;
            }
        }

        /// <summary>
        /// Coroutine that, after two yields, jumps the reward row to its last page by passing the
        /// Special state, which snaps and fades the row in.
        /// </summary>
        private IEnumerator MoveRewardEnd()
        {
            yield return _rewardContent.childCount == arenaLobbyDetailInfo.rewardList.Count-1;
            yield return 0.1f;
            curShowIndex = totalShowCount;
            SetArrowBtnState(SliderClickState.Special);
        }

        /// <summary>
        /// 设置箭头按钮的状态
        /// </summary>
        public void SetArrowBtnState(SliderClickState clickState)
        {
            m_boxReward.gameObject.SetActive(false);
            m_btn_boxHide.gameObject.SetActive(false);
            if (clickState != SliderClickState.Null)
            {
                // Marks a move in progress, the same flag a finger drag sets.
                beginDrag = true;
                int x;
                switch (clickState)
                {
                    case SliderClickState.Forwad:
                    case SliderClickState.Special:
                        x = -1;
                        break;

                    default:
                        x = 1;
                        break;
                }
                //计算移动的距离
                int posX = x * 700;
                // Clamps to between 0, the start, and the scroll view width minus the content
                // width minus 20. With a view 1000 wide and content 2500 wide the lower bound is
                // -1520, so Forwad lands at -700 and Back at 0. The lower bound is applied last,
                // so it wins when content is narrower than the view.
                posX = Mathf.Min(posX, 0);
                posX = Mathf.Max(posX, (int)(_scrollView.rect.width - _rewardContent.rect.width-20));

                //移动
                if (clickState == SliderClickState.Special)
                {
                    _rewardContent.localPosition = new Vector2(posX, _rewardContent.localPosition.y);
                    _scrollView.GetComponent<CanvasGroup>().DOFade(1, 0.15f);
                    return;
                }
                // The other states tween the row to the target over 0.3 s.
                _rewardContent.DOLocalMoveX(posX, 0.3f).OnComplete(() =>
                {
                });
                
            }
        }

        private void Update()
        {
        }

        //指针开始移动
        void onBeginDrag(GameObject go, PointerEventData eventData)
        {
            beginDrag = true;
            scrollbarValue = _scrollbar.value;
            m_boxReward.gameObject.SetActiveEx(false);
        }

        void onEndDrag(GameObject go, PointerEventData eventData)
        {
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close", null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaLobbyDetail>();
            if (MonoSingleton<DDZArenaMgr>.Instance.returnView == DDZArenaMgr.ArenaLobbyReturnView.Lobby)
            {
                MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            }
            else if (MonoSingleton<DDZArenaMgr>.Instance.returnView == DDZArenaMgr.ArenaLobbyReturnView.ArenaLobby)
            {
                MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Lobby);
            }
            else if (MonoSingleton<DDZArenaMgr>.Instance.returnView == DDZArenaMgr.ArenaLobbyReturnView.Match)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZMatchLobby>();
            }
        }

        /// <summary>
        /// Sends the sign-up request with the manager's current room and mix ids, not the roomId
        /// held in the detail data. It then shows the mask and hides the enter button until a
        /// sign-up message arrives.
        /// </summary>
        private void OnClickEnter()
        {
            var vo = new MatchSignUpVo();
            vo.roomId = MonoSingleton<DDZArenaMgr>.Instance.curRoomId;
            vo.signinParams = new SigninParams();
            vo.signinParams.mixId = MonoSingleton<DDZArenaMgr>.Instance.curMixId;
            MonoSingleton<MatchMgr>.Instance.SendReqSignUpMsg(vo);
            // Resuming a run also sends an "arena_continue" analytics event, with stage, rank and
            // score given as name and value pairs.
            if(arenaLobbyDetailInfo.stageIndex>0)
            {
                string[] strs =
                {
                    "param01",arenaLobbyDetailInfo.stageIndex.ToString(),"param02",arenaLobbyDetailInfo.rank.ToString(),
                    "param03",arenaLobbyDetailInfo.score.ToString()
                };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "arena_continue", strs);
            }
            
            SetMaskShow(true);
        }

        /// <summary>
        /// A button press plays the click sound first; the auto-start path calls OnClickEnter
        /// directly, without the sound.
        /// </summary>
        private void OnClickSignIn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            OnClickEnter();
        }

        #region 刷新数据
        public void UpDataDiamond()
        {
        }

        /// <summary>
        /// Runs on every sign-up message and releases the mask so the player can try again.
        /// </summary>
        public void SignUpFail()
        {
            SetMaskShow(false);
        }

        /// <summary>
        /// The mask and the enter button are always shown as opposites, so the button cannot be
        /// pressed while a request is pending.
        /// </summary>
        public void SetMaskShow(bool isShow)
        {
            _mask.gameObject.SetActive(isShow);
            _btn_enter.gameObject.SetActive(!isShow);
        }

        #endregion
    }
}
