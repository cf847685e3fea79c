/*
 * Runs the second-level room hall: a column of play-mode tabs, a horizontally scrolling strip of
 * room cards for the highlighted tab, and top-bar buttons, red dots and a tip bubble around them.
 * All layout data is read from SecondaryHallMgr.RoomLayoutResult through its highlightTabIndex.
 * Awake sends the hall requests, plays the open fade and registers button and event handlers, and
 * the ResidentialActivityListUpdated event then drives Refresh. On the first refresh
 * (_isFirstOpen) the tab list is built and the highlighted tab is auto-clicked, which fills the
 * strip at once with a slide-in; later tab clicks fade the cards out, rebuild after a short delay
 * and fade them back in. Tabs and cards are pooled children reused by index, and four effect
 * objects are reparented between cards. Choosing a tab can also show a per-mode rules guide,
 * tracked in PlayerPrefs.
 */
using DDZ.PersonalInfo;
using DG.Tweening;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Awake, OnDestroy, initView and OnButtonClick override UIBaseView and call the base version
    /// before their own work, apart from the null check at the top of OnButtonClick.
    /// </summary>
    public class UISecondaryHallView : UIBaseView
    {
        /// <summary>
        /// InitUi overwrites these references from UIRuntimeComponents in exactly this declaration
        /// order, so adding, removing or reordering a field here must match the component list on
        /// the prefab.
        /// </summary>
        public Text m_txtCoin_Text;
        public Text m_txtDiamond_Text;
        public GameObject m_settingRed_GameObject;
        public Text m_roomTitle_Text;                // room_title相关
        public GameObject m_TabListItem_GameObject;
        public RectTransform m_TabList_RectTransform;
        public ScrollRect m_ScrollView_ScrollRect;
        public GameObject m_SecondaryHallItem_GameObject;
        public RectTransform m_centerContent_RectTransform;
        public RectTransform m_leftTop_RectTransform;
        public GameObject m_SecondaryHallItemFold_GameObject;
        public GameObject m_CardTypeCollect_GameObject;
        public GameObject m_btnGameReward_GameObject;       // 引导领奖
        public GameObject m_GameRewardRedPoint_GameObject;
        public RectTransform m_Center_RectTransform;
        public GameObject m_cardTypeCollectRedPoint_GameObject;
        public GameObject m_infoBtn_GameObject;

        public GameObject m_WangzheEff_GameObject;          // 王者玩法特效
        public GameObject m_DianfengEff_GameObject;         // 巅峰玩法特效
        /// <summary>
        /// These selection and play-mode effects exist once each; UpdateCenterList hides them and
        /// reparents the ones it needs under a room card's Eff node instead of creating copies.
        /// </summary>
        public GameObject m_XuanzhongEff_GameObject;        // 中间房间选中特效
        public GameObject m_XuanzhongEffSmall_GameObject;   // 中间房间选中特效（小牌）


        /// <summary>
        /// Both groups are tweened in from alpha 0 over 0.2 s by InitView and set straight to 0 by
        /// the HideHall event.
        /// </summary>
        public CanvasGroup m_ContentRoot_CanvasGroup;       // 内容动画，需要支持淡出
        public CanvasGroup m_BgRoot_CanvasGroup;            // 背景动画，需要支持淡出

        public RectTransform m_BubbleTips_RectTransform;
        public Text m_bubbleTips_text_name_Text;            // 房间气泡标注文本
        public Text m_bubbleTips_text_des_Text;             // 房间气泡标注文本
        public Image m_tips_img_reward_Image;               // 气泡tips的奖励图标
        public RectTransform m_textRoot_RectTransform;      // 文本根节点
        public RectTransform m_tip_bg_RectTransform;        // tip_bg
        public GameObject m_playModeChallengeRedPoint_GameObject;   //活动房红点
        public GameObject m_PlayModeChallenge_GameObject;           //活动房入口
        public GameObject m_btn_welfareLobbyNoGet_GameObject;       //welfare没领取状态
        public GameObject m_btn_welfareLobbyCanGet_GameObject;      //welfare可以领取状态
        public GameObject m_DarkCardsKing_GameObject;               // 暗牌大师 
        public GameObject m_DarkCardBattlePass_GameObject;          // 暗牌通行证
        public GameObject m_DarkCardBattlePassRedPoint_GameObject;  // 暗牌通行证红点
        public GameObject m_DarkCardStarTip_GameObject;             //暗牌明星场提示

        /// <summary>
        /// Buttons routed to OnButtonClick; RegisterButton replaces it with the UIRuntimeComponents
        /// list and UnRegisterButton empties it. UpdateWelfareLobby reads it by position, so its
        /// order matters.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// True from InitView, and again after a SwitchLobby tab, until UpdateCenterList builds the
        /// strip. It selects the tab-rebuild path in Refresh, the auto-click in InitTabListItem,
        /// the immediate build in ToggleCenterList and the slide-in animation.
        /// </summary>
        private bool _isFirstOpen;
        /// <summary>
        /// Holds the most recently started card-fade coroutine so OnDestroy can stop it; each new
        /// start overwrites the handle.
        /// </summary>
        private Coroutine _fadeAnimation;
        /// <summary>
        /// Label colour of the highlighted tab, RGB 12, 19, 51 out of 255.
        /// </summary>
        private readonly Color _selectedTabListColor = new Color(12f / 255f, 19f / 255f, 51f / 255f) ;
        /// <summary>
        /// Label colour of every other tab, RGB 187, 217, 255.
        /// </summary>
        private readonly Color _unselectedTabListColor = new Color(187f / 255f, 217f / 255f, 1f) ;

        /// <summary>
        /// HideBubble resets this to empty whenever the tip bubble closes; nothing else in this
        /// class assigns it.
        /// </summary>
        public string clickTipsId;
        /// <summary>
        /// Play mode whose rules guide was deferred because the game record had not loaded yet.
        /// While it matches, ShowGuideView ignores that mode's PlayerPrefs flag, and the
        /// ShowGameGuide event replays it.
        /// </summary>
        private string _guidePlaymode;

        /// <summary>
        /// Values must equal the eventID set on each MButton, because OnButtonClick switches on
        /// them. bgRoom has no case, so its clicks only hide the bubble.
        /// </summary>
        private enum MButtonEventID : int
        {
            bgRoom = 1,
            _backBtn = 2,
            _infoBtn = 3,
            btn_cardTypeCollect = 4,
            btnGameReward = 5,
            _btn_coin = 6,
            _btn_diamond = 7,
            _btn_setting = 8,
            btn_playModeChallenge = 9,
            btn_DarkCardBattlePass = 10,
            btn_darkCardsKing = 11,
            btn_darkCardStar = 12,
            btn_welfareLobby = 13,
            tip_bg = 14,
        }

        /// <summary>
        /// Binds the serialized references through InitUi after the base initialisation.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Each CurrentObject call after Reset is taken as the next slot, so the order of
        /// assignments is the contract with the prefab. A slot of the wrong type becomes null
        /// through the as cast rather than throwing.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents _UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            _UIRuntimeComponents.Reset();
            m_txtCoin_Text = _UIRuntimeComponents.CurrentObject() as Text;
            m_txtDiamond_Text = _UIRuntimeComponents.CurrentObject() as Text;
            m_settingRed_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_roomTitle_Text = _UIRuntimeComponents.CurrentObject() as Text;
            m_TabListItem_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_TabList_RectTransform = _UIRuntimeComponents.CurrentObject() as RectTransform;
            m_ScrollView_ScrollRect = _UIRuntimeComponents.CurrentObject() as ScrollRect;
            m_SecondaryHallItem_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_centerContent_RectTransform = _UIRuntimeComponents.CurrentObject() as RectTransform;
            m_leftTop_RectTransform = _UIRuntimeComponents.CurrentObject() as RectTransform;
            m_SecondaryHallItemFold_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_CardTypeCollect_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_btnGameReward_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_GameRewardRedPoint_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_Center_RectTransform = _UIRuntimeComponents.CurrentObject() as RectTransform;
            m_cardTypeCollectRedPoint_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_infoBtn_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_WangzheEff_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_DianfengEff_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_XuanzhongEff_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_XuanzhongEffSmall_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_ContentRoot_CanvasGroup = _UIRuntimeComponents.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup = _UIRuntimeComponents.CurrentObject() as CanvasGroup;
            m_BubbleTips_RectTransform = _UIRuntimeComponents.CurrentObject() as RectTransform;
            m_bubbleTips_text_name_Text = _UIRuntimeComponents.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = _UIRuntimeComponents.CurrentObject() as Text;
            m_tips_img_reward_Image = _UIRuntimeComponents.CurrentObject() as Image;
            m_textRoot_RectTransform = _UIRuntimeComponents.CurrentObject() as RectTransform;
            m_tip_bg_RectTransform = _UIRuntimeComponents.CurrentObject() as RectTransform;
            m_playModeChallengeRedPoint_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_PlayModeChallenge_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_btn_welfareLobbyNoGet_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_btn_welfareLobbyCanGet_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_DarkCardsKing_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_DarkCardBattlePass_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_DarkCardBattlePassRedPoint_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
            m_DarkCardStarTip_GameObject = _UIRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the button list registered on UIRuntimeComponents and points every button at
        /// OnButtonClick; runs from Awake right after InitView.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents _UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Detaches every button and empties the list; called from OnDestroy.
        /// </summary>
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current entry from
            // ButtonList; a forward loop would skip the element that shifts into the freed slot.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Ignores null. A button already in ButtonList is not added again, but its listeners are
        /// reset either way, so calling this twice still leaves a single OnButtonClick handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// Clears the button's onClick listeners and drops it from ButtonList; null is ignored.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// InitView reads the m_ fields, so they must already be bound when Awake runs. Buttons and
        /// events are registered only after the open-time requests have gone out.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// Every subscription here is mirrored in UnRegisterEventHandler, which OnDestroy calls;
        /// one added without its counterpart stays attached to a destroyed view.
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.EventEnumInt.updateUserInfo, UpdateUserDataInfo);
            EventCenter.Instance.Register(EventEnum.EventEnumInt.settingRedPointUpdate, RefreshSettingRedPoint);
            EventCenter.Instance.Register(EventEnum.EventEnumInt.openDefendingAchorList, OpenDefendingAnchorList);
            EventCenter.Instance.Register(EventEnum.EventEnumInt.updateGameGuideRewardIcon, UpdateGameGuideRewardIcon);
            EventCenter.Instance.Register(EventEnum.EventEnumInt.ResidentialActivityListUpdated, Refresh);
            EventCenter.Instance.Register(EventEnum.EventEnumInt.UpdateCardTypeCollect, UpdateCardTypeCollect);
            EventCenter.Instance.Register(EventEnum.EventEnumInt.HideHall, HideHall);
            EventCenter.Instance.Register(EventEnum.EventEnumInt.ShowGameGuide, ShowGameGuide);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.updateUserInfo, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.settingRedPointUpdate, RefreshSettingRedPoint);
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.openDefendingAchorList, OpenDefendingAnchorList);
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.updateGameGuideRewardIcon, UpdateGameGuideRewardIcon);
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.ResidentialActivityListUpdated, Refresh);
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.UpdateCardTypeCollect, UpdateCardTypeCollect);
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.HideHall, HideHall);
            EventCenter.Instance.Unregister(EventEnum.EventEnumInt.ShowGameGuide, ShowGameGuide);
        }

        /// <summary>
        /// Only alpha changes; the objects stay active, and CanvasGroup alpha alone does not stop
        /// raycasts.
        /// </summary>
        private void HideHall()
        {
            m_ContentRoot_CanvasGroup.alpha = 0f;
            m_BgRoot_CanvasGroup.alpha = 0f;
        }

        /// <summary>
        /// Unhooks buttons and events, then resets shared manager state (hall data, tracking flag,
        /// special-room data) so the next opening starts from empty values.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIModeView>())
            {
                Singleton<DDZ3DMgr>.Instance.ExitSecondaryHall();
            }
            MonoSingleton<SecondaryHallMgr>.Instance.ClearData();
            MonoSingleton<GAHelper>.Instance.roomErJiActive = false;   // 打点用的
            MonoSingleton<RoomMgr>.Instance.spcData = new SpecialRoomData();    // 特殊房Data
            // Stops only the latest fade coroutine; DOTween fades it has already started are left
            // to finish.
            if (_fadeAnimation != null)
            {
                StopCoroutine(_fadeAnimation);
            }
        }

        /// <summary>
        /// Open-time setup: sends the hall requests, starts the fade-in, fills the currency texts,
        /// and resets per-session flags and cached table data from a previous game.
        /// </summary>
        private void InitView()
        {
            _isFirstOpen = true;
            RefreshInfo();
            // From() makes each group tween from alpha 0 up to its current alpha over 0.2 s.
            m_ContentRoot_CanvasGroup.DOFade(0, 0.2f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.2f).From();

            // _isFirstOpen is already true here, so this only writes the coin and diamond texts
            // and does not re-request hall info.
            UpdateUserDataInfo();
            RefreshSettingRedPoint();

            HallInfo.Instance.roomList.fakeTableInfo.selectedRoomIndex = 0;     // 设置记录的缓存
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;             // 设置为非快速开始
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);    // 退出牌桌设置为非断线重连

            CleanTableData();
            CleanAllData();

            MonoSingleton<GameFinishGiftMgr>.Instance.ClearBankruptWindowInfo();    // 清除破产数据
            Singleton<GoFastContrlMgr>.Instance.ClearBankruptWindowInfo();          // 清除面板数据

            // 每次打开界面都要回滚
            m_ScrollView_ScrollRect.normalizedPosition = new Vector2(0, m_ScrollView_ScrollRect.normalizedPosition.y);
            // Every scroll hides the bubble and re-tests whether the dark-card star room is
            // visible. The listener is added once per view instance, because InitView runs only
            // from Awake.
            m_ScrollView_ScrollRect.onValueChanged.AddListener(OnScrollValueChanged);
        }

        // Scroll滑动回调
        private void OnScrollValueChanged(Vector2 pos)
        {
            HideBubble();
            UpdateDarkCardStarTip();
        }

        /// <summary>
        /// Formats chip and diamond counts with GameCommon.ConvertLongNum2DisplayStr on each
        /// updateUserInfo event.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            // After the first build, each user-info change also re-requests the hall layout
            // through RefreshHighLightIndex. During opening this is skipped because RefreshInfo
            // has just sent the same request.
            if (!_isFirstOpen)
            {
                RefreshHighLightIndex();
            }
        }

        /// <summary>
        /// Shows the card-type-collect button only when UICardTypeCollectMgr has an icon entry
        /// whose playMode equals the highlighted tab's fanCollect; its red dot shows when that
        /// entry's redDot is above 0. Missing data or a tab index past the end hides the button.
        /// </summary>
        private void UpdateCardTypeCollect()
        {
            if (MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult != null
                && MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo != null
                && MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo.Count > 0)
            {
                int index = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex;
                if (index < MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo.Count)
                {
                    RoomLayoutTableInfo tableInfo = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[index];
                    if (tableInfo != null && MonoSingleton<UICardTypeCollectMgr>.Instance.iconInfo != null)
                    {
                        // Matching is on fanCollect, not the tab's playMode, so two tabs with the
                        // same fanCollect resolve to the same icon entry.
                        string playMode = tableInfo.fanCollect;
                        for (int i = 0; i < MonoSingleton<UICardTypeCollectMgr>.Instance.iconInfo.Count; ++i)
                        {
                            CardTypeCollectIconItem item = MonoSingleton<UICardTypeCollectMgr>.Instance.iconInfo[i];
                            if (item.playMode == playMode)
                            {
                                GameObjectEx.SetActiveEx(m_CardTypeCollect_GameObject.gameObject, true);
                                GameObjectEx.SetActiveEx(m_cardTypeCollectRedPoint_GameObject, item.redDot > 0);
                                // The first match wins; later entries with the same playMode are
                                // not looked at.
                                return;
                            }
                        }
                    }
                }
            }
            GameObjectEx.SetActiveEx(m_CardTypeCollect_GameObject, false);
        }

        /// <summary>
        /// Requires a loaded RoomLayoutResult and an in-range highlightTabIndex. The entry shows
        /// when playModeChallenge is non-empty, and its red dot shows when playModeClgRedPoint is
        /// exactly 1.
        /// </summary>
        private void UpdatePlayModeChallenge()
        {
            string url = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex].playModeChallenge;
            GameObjectEx.SetActiveEx(m_PlayModeChallenge_GameObject, !string.IsNullOrEmpty(url));
            GameObjectEx.SetActiveEx(m_playModeChallengeRedPoint_GameObject, MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex].playModeClgRedPoint == 1);
        }

        /// <summary>
        /// Same precondition; the battle-pass button follows a non-empty gameManual, and its red
        /// dot follows gameManualRedPoint == 1.
        /// </summary>
        private void UpdateDarkCardBattlePass()
        {
            RoomLayoutTableInfo table = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex];
            GameObjectEx.SetActiveEx(m_DarkCardBattlePass_GameObject, !string.IsNullOrEmpty(table.gameManual));
            GameObjectEx.SetActiveEx(m_DarkCardBattlePassRedPoint_GameObject, table.gameManualRedPoint == 1);
        }

        /// <summary>
        /// Same precondition. The red point is found by the child name darkCardsKingRedPoint and
        /// shows while DarkCardsKingMgr.CheckSameDay returns false. The lookup runs only when the
        /// button is shown, and that child must keep its name or .gameObject on the null Find
        /// result throws.
        /// </summary>
        private void UpdateDarkCardsKing()
        {
            string url = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex].darkCardsKing;
            GameObjectEx.SetActiveEx(m_DarkCardsKing_GameObject, !string.IsNullOrEmpty(url));
            if (!string.IsNullOrEmpty(url))
            {
                GameObjectEx.SetActiveEx(m_DarkCardsKing_GameObject.transform.Find("darkCardsKingRedPoint").gameObject, !MonoSingleton<DarkCardsKingMgr>.Instance.CheckSameDay());
            }
        }

        /// <summary>
        /// Shows the star-room hint when the highlighted tab is dark_cards, one of its rooms is a
        /// star room, and that room's card is off screen. Runs on every scroll and after each strip
        /// rebuild.
        /// </summary>
        private void UpdateDarkCardStarTip()
        {
            var activitys = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult;
            // With no layout, or a tab index past the end, the hint keeps whatever state it
            // already had.
            if (activitys == null || activitys.tabInfo == null)
            {
                return;
            }
            //暗牌
            RoomLayoutTableInfo darkCardsPlaying = null;
            if (activitys.tabInfo.Count > activitys.highlightTabIndex)
            {
                darkCardsPlaying = activitys.tabInfo[activitys.highlightTabIndex];
            }
            if (darkCardsPlaying == null)
            {
                return;
            }

            if (darkCardsPlaying.playMode != "dark_cards")
            {
                GameObjectEx.SetActiveEx(m_DarkCardStarTip_GameObject, false);
                return;
            }
            //检查是否有这个玩法的明星场
            bool hasStarRoom = false;
            int starRoomIndex = -1;
            // Searches from the end, so when there are several star rooms the last one in roomList
            // is tracked.
            for (int i = darkCardsPlaying.roomList.Count - 1; i >= 0; --i)
            {
                int roomId = darkCardsPlaying.roomList[i].roomId;
                if (MonoSingleton<RoomMgr>.Instance.isDarkCardStarRoom(roomId))
                {
                    hasStarRoom = true;
                    starRoomIndex = i;
                    break;
                }
            }
            if (!hasStarRoom)
            {
                GameObjectEx.SetActiveEx(m_DarkCardStarTip_GameObject, false);
                return;
            }

            // Only active children are collected, so hidden pooled cards do not shift positions.
            List<RectTransform> childs = new List<RectTransform>();
            for (int i = 0; i < m_centerContent_RectTransform.childCount; ++i)
            {
                Transform child = m_centerContent_RectTransform.GetChild(i);
                if (child != null)
                {
                    if (child.gameObject.activeSelf)
                    {
                        childs.Add(child.GetComponent<RectTransform>());
                    }
                }
            }
            RectTransform targetRect = null;
            // The roomList index is used directly as a position among active children: a star room
            // at index 4 needs at least five active children and resolves to childs[4]. With fewer
            // children the hint hides.
            if (childs.Count > starRoomIndex)
            {
                targetRect = childs[starRoomIndex];
            }
            if (targetRect == null)
            {
                GameObjectEx.SetActiveEx(m_DarkCardStarTip_GameObject, false);
                return;
            }

            // GameCommon.IsInScreen decides visibility, and the hint shows only while the card is
            // off screen.
            bool isInScreen = GameCommon.IsInScreen(targetRect);

            GameCommon.ColorDebug("debug say isInScreen:" + isInScreen.ToString());

            GameObjectEx.SetActiveEx(m_DarkCardStarTip_GameObject, !isInScreen);
        }

        /// <summary>
        /// welfareState 0 hides the welfare entry, 1 shows the not-yet-claimable art and 2 the
        /// claimable art. Any other non-zero value shows the entry with neither art.
        /// </summary>
        private void UpdateWelfareLobby()
        {
            RoomLayoutTableInfo table = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex];
            // The welfare entry is addressed as the thirteenth button in ButtonList, so the
            // prefab's button order must keep it in that slot.
            GameObjectEx.SetActiveEx(ButtonList[12].gameObject, table.welfareState != 0); 
            GameObjectEx.SetActiveEx(m_btn_welfareLobbyNoGet_GameObject, table.welfareState == 1); 
            GameObjectEx.SetActiveEx(m_btn_welfareLobbyCanGet_GameObject, table.welfareState == 2); 
        }

        /// <summary>
        /// The settings red dot shows while the bind-phone activity is open and GetUserPhone
        /// returns the string "0".
        /// </summary>
        private void RefreshSettingRedPoint()
        {
            GameObjectEx.SetActiveEx(m_settingRed_GameObject, MonoSingleton<BindPhoneMgr>.Instance.IsActivityOpen() && MonoSingleton<BindPhoneMgr>.Instance.GetUserPhone() == "0");
        }

        /// <summary>
        /// Syncs the tab column with tabInfo by reusing children by index, instantiating extras
        /// from the template and hiding surplus ones. For example, 3 children and 5 tabs reuse
        /// children 0–2 and create 3 and 4, while 5 children and 2 tabs hide children 2–4.
        /// </summary>
        private void UpdateTabList()
        {
            int count = Math.Max(m_TabList_RectTransform.childCount, MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo.Count);
            for (int i = 0; i < count; ++i)
            {
                if (i < MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo.Count)
                {
                    GameObject tabListItem = i < m_TabList_RectTransform.childCount ? m_TabList_RectTransform.GetChild(i).gameObject : Instantiate(m_TabListItem_GameObject, m_TabList_RectTransform);
                    GameObjectEx.SetActiveEx(tabListItem, true);
                    // Only tab objects that carry an MButton are initialised and wired; the others
                    // are just shown.
                    if (tabListItem.TryGetComponent(out MButton mButton))
                    {
                        InitTabListItem(tabListItem, i);
                        // Copies i so each click handler keeps its own tab index instead of the
                        // loop variable's final value.
                        int index = i;
                        mButton.enabled = true;
                        mButton.RemoveAllListeners();
                        mButton.AddListener(_ =>
                        {
                            // Clicking the tab that is already highlighted does nothing.
                            if (index == MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex) { return; }
                            OnClickTabList(index);
                        });
                    }
                }
                else
                {
                    GameObjectEx.SetActiveEx(m_TabList_RectTransform.GetChild(i).gameObject, false);
                }
            }
        }

        /// <summary>
        /// On the first build the strip is filled at once. Later switches fade the visible cards
        /// out with a 0.04 s stagger, then rebuild and fade them back in.
        /// </summary>
        private void ToggleCenterList()
        {
            if (_isFirstOpen)
            {
                UpdateCenterList(true);
            }
            else
            {
                _fadeAnimation = StartCoroutine(DelayUpdateCenterList(true, 0, 0.04f));
            }
        }

        /// <summary>
        /// Fades each active child that has a CanvasGroup to alpha over 0.2 s and waits delay
        /// seconds between cards; eight cards at 0.04 s spend 0.32 s waiting. With needUpdate it
        /// then schedules UpdateCenterList 0.1 s later, and the default needFade there starts this
        /// routine again to fade the new cards in.
        /// </summary>
        private IEnumerator DelayUpdateCenterList(bool needUpdate, float alpha, float delay = 0.06f)
        {
            for (int i = 0; i < m_centerContent_RectTransform.childCount; ++i)
            {
                if (m_centerContent_RectTransform.GetChild(i).gameObject.activeSelf && m_centerContent_RectTransform.GetChild(i).TryGetComponent(out CanvasGroup canvasGroup))
                {
                    canvasGroup.DOFade(alpha, 0.2f);
                    // The wait sits inside the if, so hidden or CanvasGroup-less children add no
                    // delay.
                    yield return new WaitForSeconds(delay);
                }
            }
            if (needUpdate) { GameCommon.DelayExecute(0.1f, _ => UpdateCenterList(), null); }
        }

        /// <summary>
        /// Rebuilds the room strip for the highlighted tab. Child 0 of the center content is never
        /// used as a card slot: normal cards map to children from index 1, and small cells go into
        /// the fold container's children. With needFade, cards start at alpha 0 and a fade
        /// coroutine brings them in afterwards.
        /// </summary>
        private void UpdateCenterList(bool needFade = true)
        {
            // All four shared effects start hidden on every rebuild, so a tab with no matching
            // rooms shows none of them.
            GameObjectEx.SetActiveEx(m_WangzheEff_GameObject, false);
            GameObjectEx.SetActiveEx(m_DianfengEff_GameObject, false);
            GameObjectEx.SetActiveEx(m_XuanzhongEff_GameObject, false);
            GameObjectEx.SetActiveEx(m_XuanzhongEffSmall_GameObject, false);
            if (MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult != null)
            {
                int tabIndex = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex;
                string groupName = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[tabIndex].groupName;
                m_roomTitle_Text.text = groupName;

                // Forces the title area to re-measure right after the title text changes, and
                // again once the cards are placed.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_leftTop_RectTransform);

                int roomCount = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[tabIndex].roomList == null ? 0 : MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[tabIndex].roomList.Count;
                bool hasSmallRoomFold = false;
                int foldCount = 0;
                if (roomCount > 0 && MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[tabIndex].roomList != null)
                {
                    // Counts rooms with smallCell == 1. A small cell goes into fold child i only
                    // while i < foldCount, so a small cell listed after normal rooms falls through
                    // to a normal card slot.
                    foreach (var item in MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[tabIndex].roomList.Where(item => item.smallCell == 1))
                    {
                        foldCount++;
                        hasSmallRoomFold = true;
                    }
                }
                // The fold row shows only when the tab has small cells. activeCount, computed next
                // from its state, is how many room indices can reuse an existing object:
                // childCount + foldCount − 1 with a fold, or childCount − 1 without one, since
                // child 0 holds no card.
                GameObjectEx.SetActiveEx(m_SecondaryHallItemFold_GameObject, hasSmallRoomFold);

                // 取当前已经正常显示的子节点数量，是否可以复用，可以的话就继续复用
                int activeCount = m_SecondaryHallItemFold_GameObject.activeSelf ? m_centerContent_RectTransform.childCount + foldCount - 1 : m_centerContent_RectTransform.childCount - 1;
                RoomLayoutTableInfo tableInfo = null;
                // Loops over whichever is larger, rooms or reusable slots, so surplus slots land
                // in the hide branch. Example: two small and three normal rooms with four children
                // and a fold give activeCount 5, rooms 0–1 go to fold children 0–1 and rooms 2–4
                // to children 1–3. Without a fold, five normal rooms and four children give
                // activeCount 3, reuse children 1–3 and instantiate two more.
                int maxIndex = Math.Max(activeCount, roomCount);
                for (int i = 0; i < maxIndex; ++i)
                {
                    if (i < roomCount)
                    {
                        tableInfo = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[tabIndex];
                        var roomList = tableInfo.roomList;
                        if (roomList == null)
                        {
                            continue;
                        }
                        GameObject item;
                        if (roomList[i].smallCell == 1 && i < foldCount)
                        {
                            item = m_SecondaryHallItemFold_GameObject.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            // Instantiated cards are appended after existing children, which keeps
                            // the i + 1 mapping valid on the next rebuild.
                            item = i < activeCount ? m_centerContent_RectTransform.GetChild(hasSmallRoomFold ? i - foldCount + 1 : i + 1)?.gameObject : Instantiate(m_SecondaryHallItem_GameObject, m_centerContent_RectTransform);
                        }
                        if (item == null)
                        {
                            continue;
                        }
                        // needFade zeroes alpha before activation, so the card stays invisible
                        // until the fade coroutine raises it.
                        if (item.TryGetComponent(out CanvasGroup canvasGroup) && needFade)
                        {
                            canvasGroup.alpha = 0;
                        }
                        GameObjectEx.SetActiveEx(item, true);
                        // Cards from the template may lack SecondaryHallItem; it is added and
                        // bound once, and SetView then fills it on every rebuild with the room,
                        // the tab's tabType, this view and the index.
                        if (!item.TryGetComponent(out SecondaryHallItem secondaryHallItem))
                        {
                            secondaryHallItem = item.AddComponent<SecondaryHallItem>();
                            secondaryHallItem.InitUi();
                        }
                        secondaryHallItem.SetView(roomList[i], tableInfo.tabType, this, i);

                        // 设置背景特效
                        UIRuntimeComponents itemComp = item.GetComponent<UIRuntimeComponents>();
                        // Effects attach only to cards whose UIRuntimeComponents exposes an Eff
                        // RectTransform; a card without one gets no play-mode or selection effect.
                        if (itemComp != null && itemComp.TryGetComponentByName("Eff", out RectTransform effTransform))
                        {
                            // Effect values 2 and 1 each move a single shared object, so when
                            // several rooms share a value the effect ends up under the last such
                            // room in the loop.
                            if (roomList[i].effect == 2)
                            {
                                // 王者玩法
                                GameObjectEx.SetActiveEx(m_WangzheEff_GameObject, true);
                                m_WangzheEff_GameObject.transform.SetParent(effTransform);
                                m_WangzheEff_GameObject.transform.localPosition = Vector3.zero;
                            }
                            else if (roomList[i].effect == 1)
                            {
                                // 巅峰玩法
                                GameObjectEx.SetActiveEx(m_DianfengEff_GameObject, true);
                                m_DianfengEff_GameObject.transform.SetParent(effTransform);
                                m_DianfengEff_GameObject.transform.localPosition = Vector3.zero;
                            }
                            // The selection frame follows tableInfo.highlightRoomIndex. Small
                            // cells in the fold use the compact frame and other rooms use the
                            // normal one.
                            if (i == tableInfo.highlightRoomIndex)
                            {
                                // 设置选中特效
                                if (roomList[i].smallCell == 1 && i < foldCount)
                                {
                                    // 精简的选中框
                                    GameObjectEx.SetActiveEx(m_XuanzhongEffSmall_GameObject, true);
                                    m_XuanzhongEffSmall_GameObject.transform.SetParent(effTransform);
                                    m_XuanzhongEffSmall_GameObject.transform.localPosition = Vector3.zero;
                                }
                                else
                                {
                                    // 普通房
                                    GameObjectEx.SetActiveEx(m_XuanzhongEff_GameObject, true);
                                    m_XuanzhongEff_GameObject.transform.SetParent(effTransform);
                                    m_XuanzhongEff_GameObject.transform.localPosition = Vector3.zero;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Uses the same child mapping as above, and is bounds-checked.
                        int index = hasSmallRoomFold ? i - foldCount + 1 : i + 1;
                        // 隐藏
                        if (index < m_centerContent_RectTransform.childCount)
                        {
                            GameObjectEx.SetActiveEx(m_centerContent_RectTransform.GetChild(index).gameObject, false);
                        }
                    }
                }
                // The content is rebuilt before the title area, and the scroll then returns to the
                // left edge (x = 0) while keeping its vertical position.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_centerContent_RectTransform); // 刷新下布局
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_leftTop_RectTransform); // 刷新下布局
                m_ScrollView_ScrollRect.normalizedPosition = new Vector2(0, m_ScrollView_ScrollRect.normalizedPosition.y);
                // Runs after the layout rebuild so IsInScreen sees the new card positions.
                UpdateDarkCardStarTip();

                if (_isFirstOpen)
                {
                    _isFirstOpen = false;
                    // Slides the center in from 15% of the UI layer width to the left over 0.4 s
                    // with an OutBack ease; a 1920-wide layer starts 288 units left.
                    m_Center_RectTransform.DOLocalMoveX(-MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().x * 0.15f, 0.4f).SetEase(Ease.OutBack).From();
                    // Fades the cards in with a 0.06 s stagger, slower than the 0.04 s used on tab
                    // switches.
                    _fadeAnimation = StartCoroutine(DelayUpdateCenterList(false, 1, delay: 0.06f));
                    // tableInfo is set only if at least one room was processed, so an empty tab
                    // skips the initial scroll.
                    if (tableInfo != null)
                    {
                        // 防止点击的时候有碰撞
                        int realLength = hasSmallRoomFold ? m_centerContent_RectTransform.childCount : m_centerContent_RectTransform.childCount - 1;
                        int highlightIndex = hasSmallRoomFold ? tableInfo.highlightRoomIndex - 1 : tableInfo.highlightRoomIndex;
                        // realLength comes from childCount, so hidden pooled cards count too. With
                        // more than five and the highlighted room more than three from the end,
                        // the strip jumps to the right edge: seven cards with highlight 2 give 7 −
                        // 2 = 5 > 3, so x = 1, while highlight 5 gives 2 and x stays 0.
                        if (realLength > 5 && (realLength - highlightIndex > 3))
                        {
                            m_ScrollView_ScrollRect.normalizedPosition = new Vector2(1, m_ScrollView_ScrollRect.normalizedPosition.y);
                        }
                    }
                }
                else
                {
                    // Refresh passes needFade false, so data refreshes redraw the cards in place
                    // without fading.
                    if (needFade) { _fadeAnimation = StartCoroutine(DelayUpdateCenterList(false, 1, 0.04f)); }
                }
            }
        }

        /// <summary>
        /// Binds a tab item's parts by position: the first slot is read and discarded, then come
        /// mask, label and red point. The highlighted tab gets the mask and the dark label, the
        /// others the light label, and the red point follows isNew == 1.
        /// </summary>
        private void InitTabListItem(GameObject go, int i)
        {
            if (go.TryGetComponent(out UIRuntimeComponents _UIRuntimeComponents))
            {
                _UIRuntimeComponents.Reset();
                _UIRuntimeComponents.CurrentObject();
                var GameObject_mask = _UIRuntimeComponents.CurrentObject() as GameObject;
                var Text_text = _UIRuntimeComponents.CurrentObject() as Text;
                var GameObject_redPoint = _UIRuntimeComponents.CurrentObject() as GameObject;
                //设置选中框
                GameObjectEx.SetActiveEx(GameObject_mask, i == MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex);
                if (Text_text)
                {
                    Text_text.text = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[i].tabName;
                    Text_text.color = (i == MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex) ? _selectedTabListColor : _unselectedTabListColor;
                }
                GameObjectEx.SetActiveEx(GameObject_redPoint, MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[i].isNew == 1);
                //默认点击了
                if (_isFirstOpen && i == MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex)
                {
                    // Auto-clicks the highlighted tab during the first build. OnClickTabList does
                    // not call back here, because the index already equals highlightTabIndex.
                    OnClickTabList(i);
                }
            }
        }

        /// <summary>
        /// Dispatches on the tab's tabType. Normal and Normal_season select the tab and rebuild the
        /// strip, SwitchLobby jumps to another play mode by re-requesting the hall, Mode leaves for
        /// UIModeView, and other types only refresh the top buttons.
        /// </summary>
        private void OnClickTabList(int index)
        {
            HideBubble();
            int tabType = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[index].tabType;
            switch (tabType)
            {
                case (int)GameEnum.RoomLayoutTabType.Normal:
                case (int)GameEnum.RoomLayoutTabType.Normal_season:
                    // The rules button is hidden for season tabs.
                    GameObjectEx.SetActiveEx(m_infoBtn_GameObject, tabType != (int)GameEnum.RoomLayoutTabType.Normal_season);
                    int preTabIndex = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex;
                    if (MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex != index)
                    {
                        MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex = index;
                        // Re-initialises both the old and new tab items so only the new one shows
                        // the mask and dark label. This is skipped when either index is at or
                        // beyond the current tab child count.
                        if (preTabIndex < m_TabList_RectTransform.childCount && index < m_TabList_RectTransform.childCount)
                        {
                            InitTabListItem(m_TabList_RectTransform.GetChild(preTabIndex).gameObject, preTabIndex);
                            InitTabListItem(m_TabList_RectTransform.GetChild(index).gameObject, index);
                        }
                    }
                    // CurrentPlayMode is set before ShowGuideView, and ShowGameGuide later
                    // compares the deferred mode against it.
                    MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[index].playMode;
                    ShowGuideView(MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[index].playMode);
                    ToggleCenterList();
                    // RoomMgr maps the play mode to a list index, which SendRuleStateMsg then
                    // sends.
                    int listIndex = MonoSingleton<RoomMgr>.Instance.GetListIndex(MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode); // 牌桌 =》 房间列表页的玩法索引
                    MonoSingleton<SecondaryHallMgr>.Instance.SendRuleStateMsg(listIndex);
                    // Tracking uses the play mode when tabType is 1 and the literal "match"
                    // otherwise.
                    string[] param = { "card1", tabType == 1 ? MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode : "match" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "clickRoomLeftTab", param);
                    break;

                case (int)GameEnum.RoomLayoutTabType.SwitchLobby:
                    // Setting _isFirstOpen makes the next Refresh rebuild the tab list and
                    // auto-click the highlighted tab, as on opening.
                    _isFirstOpen = true;
                    MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[index].jumpToPlayMode;
                    MonoSingleton<SecondaryHallMgr>.Instance.SendSecondHallInfo();
                    break;

                // Closes this window and opens UIModeView; the top-button updates below still run
                // afterwards.
                case (int)GameEnum.RoomLayoutTabType.Mode:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISecondaryHallView>(true, null);
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>(null, null);
                    break;
                default:
                    break;
            }
            // After a Normal click highlightTabIndex already points at the clicked tab, so these
            // updates reflect it. Only UpdateCardTypeCollect checks the layout data before
            // indexing it.
            UpdateCardTypeCollect();
            UpdatePlayModeChallenge();
            UpdateDarkCardBattlePass();
            UpdateDarkCardsKing();
        }

        /// <summary>
        /// Sends the open-time requests and sets the room-hall tracking flag, which OnDestroy
        /// clears.
        /// </summary>
        private void RefreshInfo()
        {
            MonoSingleton<SecondaryHallMgr>.Instance.SendSecondHallInfo();
            MonoSingleton<SecondaryHallMgr>.Instance.SendReqHallInfo();
            MonoSingleton<GAHelper>.Instance.roomErJiActive = true;
            MonoSingleton<UICardTypeCollectMgr>.Instance.SendMsgGetCollectIcon();
            
            // 进房间检查是否需要自动拉起活动
            if (MonoSingleton<GameGuideRewardMgr>.Instance.needShowAcitivityWindow)
            {
                // The flag is consumed, so one setting of it leads to at most one activity
                // request; otherwise only the icon info is fetched.
                MonoSingleton<GameGuideRewardMgr>.Instance.needShowAcitivityWindow = false;
                MonoSingleton<GameGuideRewardMgr>.Instance.GetActivityInfo();
            }
            else
            {
                MonoSingleton<GameGuideRewardMgr>.Instance.SendGetIconInfo();
            }
        }

        /// <summary>
        /// Zeroes the current room id of the two competition managers.
        /// </summary>
        private void CleanTableData()
        {
            //最强主播清除
            Singleton<AnchorCompetitionMgr>.Instance.curRoomId = 0;
            Singleton<NewYearCompetitionMgr>.Instance.curRoomId = 0;
        }

        /// <summary>
        /// Empties the action lists of each game-mode manager so nothing from a previous table
        /// stays queued in them.
        /// </summary>
        private void CleanAllData()
        {
            //清理缓存数据
            MonoSingleton<JingdianManager>.Instance.actionList.Clear();
            MonoSingleton<PaodekuaiManager>.Instance.actionList.Clear();
            MonoSingleton<FriendJingdianManager>.Instance.actionList.Clear();
            MonoSingleton<TiandilaiziManager>.Instance.actionList.Clear();
            MonoSingleton<ErDouManager>.Instance.actionList.Clear();
            MonoSingleton<Normal4Manager>.Instance.actionList.Clear();
            MonoSingleton<MatchTableManager>.Instance.actionList.Clear();
            MonoSingleton<DDZBigBangManager>.Instance.actionList.Clear();
            MonoSingleton<GDYManager>.Instance.actionList.Clear();
        }

        private void OpenDefendingAnchorList()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorListView2>(null, null);
        }

        /// <summary>
        /// The reward button hides when guideIconInfo is null. Otherwise it follows isShow, and its
        /// red dot follows hasReward.
        /// </summary>
        private void UpdateGameGuideRewardIcon()
        {
            //引导活动奖励
            IconInfo iconInfo = MonoSingleton<GameGuideRewardMgr>.Instance.guideIconInfo;
            if (iconInfo == null)
            {
                GameObjectEx.SetActiveEx(m_btnGameReward_GameObject.gameObject, false);
                return;
            }
            GameObjectEx.SetActiveEx(m_btnGameReward_GameObject, iconInfo.isShow);
            GameObjectEx.SetActiveEx(m_GameRewardRedPoint_GameObject, iconInfo.hasReward);
        }

        /// <summary>
        /// Handles ResidentialActivityListUpdated. refreshTop and refreshLeft each request a
        /// partial update and are consumed one per event, top first, so if both are set the left
        /// one waits for the next event. With neither flag set it does a full refresh.
        /// </summary>
        private void Refresh()
        {
            if (MonoSingleton<SecondaryHallMgr>.Instance.refreshTop)
            {
                MonoSingleton<SecondaryHallMgr>.Instance.refreshTop = false;
                //更新活动房
                UpdatePlayModeChallenge();
                UpdateDarkCardsKing();
                UpdateDarkCardBattlePass();
                return;
            }
            else if (MonoSingleton<SecondaryHallMgr>.Instance.refreshLeft)
            {
                MonoSingleton<SecondaryHallMgr>.Instance.refreshLeft = false;
                UpdateWelfareLobby();
                return;
            }
            //第一次从牌桌返回的时候需要刷新tab
            if (_isFirstOpen)
            {
                // While _isFirstOpen, the tab list is built, which auto-clicks the highlighted tab
                // and builds the strip; after that only the strip is redrawn, without fading.
                UpdateTabList();
            }
            else
            {
                UpdateCenterList(false);
            }
            //更新引导领奖图标
            UpdateGameGuideRewardIcon();
            UpdateWelfareLobby();
        }

        /// <summary>
        /// Re-requests the hall layout; used when user info changes after the first build.
        /// </summary>
        private void RefreshHighLightIndex()
        {
            MonoSingleton<SecondaryHallMgr>.Instance.SendSecondHallInfo();
        }

        /*
 * 弹出玩法简介
 */
        private void ShowGuideView(string playMode)
        {
            // Each mode shows its rules pages when its PlayerPrefs flag is still 0 or the mode
            // equals _guidePlaymode on a deferred retry. The flag is written before
            // CheckGuideShow, so a guide that gets suppressed still counts as seen on later
            // visits.
            switch (playMode)
            {
                case "pdk"://跑得快
                    if (PlayerPrefs.GetInt("PDK_NEW_GUIDE", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("PDK_NEW_GUIDE", 1);
                        // Returning here skips the _guidePlaymode reset at the end, so a deferred
                        // mode stays pending.
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_pdk01",
                            "guide_pdk02",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "跑得快规则");
                    }
                    break;
                case "xueliubabao"://血流八宝
                    if (PlayerPrefs.GetInt("babao_guide", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("babao_guide", 1);

                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_qixing01",
                            "guide_qixing02",
                            "guide_qixing03",
                            "guide_qixing04",
                            "guide_qixing05",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "教你玩转七星牌");
                    }
                    break;
                case "combo_bomb"://连炸
                    // GetInt without a default returns 0 for a missing key, the same as the
                    // explicit 0 used in the other cases.
                    if (PlayerPrefs.GetInt("GoGoGoGuideUI") == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("GoGoGoGuideUI", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_lianzha01"
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "连炸规则");
                    }
                    break;
                case "guandan"://掼蛋
                    if (PlayerPrefs.GetInt("guan_egg_guide", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("guan_egg_guide", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_guandan01",
                            "guide_guandan02",
                            "guide_guandan03",
                            "guide_guandan04",
                            "guide_guandan05",
                            "guide_guandan06",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "掼蛋规则");
                    }
                    break;
                case "bxp_guandan"://逼幸炮
                                   //掼蛋引导复用，
                    if (PlayerPrefs.GetInt("guan_egg_guide", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        // Shares guan_egg_guide and the same pages with guandan, so seeing either
                        // one marks both as shown.
                        PlayerPrefs.SetInt("guan_egg_guide", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_guandan01",
                            "guide_guandan02",
                            "guide_guandan03",
                            "guide_guandan04",
                            "guide_guandan05",
                            "guide_guandan06",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "掼蛋规则");
                    }
                    break;
                case "gandengyan"://干瞪眼
                    if (PlayerPrefs.GetInt("GanDengYanGuideUI") == 0 || string.Equals(playMode, _guidePlaymode))
                    {

                        PlayerPrefs.SetInt("GanDengYanGuideUI", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_zhadengyan01",
                            "guide_zhadengyan02",
                            "guide_zhadengyan03",
                            "guide_zhadengyan04",
                            "guide_zhadengyan05",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "炸瞪眼规则");
                    }
                    break;
                //血流版干瞪眼与衡阳干瞪眼分开
                case "zhahongyan"://干瞪眼（血流版）
                    if (PlayerPrefs.GetInt("GanDengYanXLGuideUI", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("GanDengYanXLGuideUI", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_zhahongyan01",
                            "guide_zhahongyan02",
                            "guide_zhahongyan03",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "炸红眼规则");
                    }
                    break;
                case "super_guandan":
                    if (PlayerPrefs.GetInt("superguan_egg_guide", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("superguan_egg_guide", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_chaoguandan01",
                            "guide_chaoguandan02",
                            "guide_chaoguandan03",
                            "guide_chaoguandan04",
                            "guide_chaoguandan05",
                            "guide_chaoguandan06",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "超掼蛋规则");
                    }
                    break;
                case "qiwangwuersan"://13张贴贴
                    if (PlayerPrefs.GetInt("QiWangTieGuideUI", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("QiWangTieGuideUI", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_qiwang01",
                            "guide_qiwang02",
                            "guide_qiwang03",
                            "guide_qiwang04",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "七王贴贴贴规则");  // 引导
                    }
                    break;
                case "xueliubabao_zhulu":
                    if (PlayerPrefs.GetInt("babao_zhulu_guide", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("babao_zhulu_guide", 1);

                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_zhulu01",
                            "guide_zhulu02",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "逐鹿七星规则");  // 引导
                    }
                    break;
                case "xueliubabao_mirror":
                    if (PlayerPrefs.GetInt("babao_mirror_guide", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("babao_mirror_guide", 1);

                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_jingxiang01",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "镜像七星规则");  // 引导
                    }
                    break;
                case "xueliubabao_baihua":
                    if (PlayerPrefs.GetInt("babao_baihua_guide", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("babao_baihua_guide", 1);

                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_baihua01",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "百花七星规则");  // 引导
                    }
                    break;
                case "dark_cards":   //暗牌斗地主
                    if (PlayerPrefs.GetInt("DarkCardYanGuideUI", 0) == 0 || string.Equals(playMode, _guidePlaymode))
                    {
                        PlayerPrefs.SetInt("DarkCardYanGuideUI", 1);
                        if (CheckGuideShow(playMode)) return;
                        List<string> picList = new List<string>
                        {
                            "guide_darkCard01",
                            "guide_darkCard02",
                            "guide_darkCard03",
                            "guide_darkCard04"
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "暗牌斗地主规则");
                    }
                    break;
                case "dragon_king": //龙王斗
                    // Shown once on the flag alone, with no CheckGuideShow and no deferred retry.
                    if (PlayerPrefs.GetInt("longWangDouGuideUI", 0) == 0)    // 只显示一次
                    {
                        PlayerPrefs.SetInt("longWangDouGuideUI", 1);

                        List<string> picList = new List<string>
                        {
                            "guide_longwangdou01",
                            "guide_longwangdou02",
                        };
                        MonoSingleton<RoomMgr>.Instance.OpenGameGuide(picList, "", "龙王斗规则");  // 引导
                    }
                    break;
                default:
                    break;
            }

            // Clears the deferred mode once this mode has gone through without an early return.
            if (string.Equals(playMode, _guidePlaymode))
            {
                _guidePlaymode = "";
            }
        }

        /// <summary>
        /// Returns true to suppress the guide in three cases: the player has finished every table
        /// guide for the mode, the game record is not loaded yet, or the record already holds a
        /// game whose room maps to this mode.
        /// </summary>
        private bool CheckGuideShow(string playMode)
        {
            if (MonoSingleton<GuideMgr>.Instance.TableGuideIsFinishAll(playMode))
            {
                return true;    // 如果已经完成当前玩法所有引导则不显示简介
            }

            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord == null)
            {
                // The record is requested and the mode remembered; ShowGameGuide retries only if
                // the player is still on that mode.
                Singleton<PersonalInfoMgr>.Instance.SendReqGameRecord();
                _guidePlaymode = playMode;
                return true;
            }

            // 检查战绩中的玩法（playMode）是否与传入的玩法匹配
            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList != null &&
                Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Any(
                    t => MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(t.roomId).playMode == playMode))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the ShowGameGuide event and replays the deferred guide only when it equals
        /// CurrentPlayMode in an ordinal comparison.
        /// </summary>
        private void ShowGameGuide()
        {
            if (string.Compare(_guidePlaymode, MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode, System.StringComparison.Ordinal) == 0)
            {
                ShowGuideView(_guidePlaymode);
            }
        }

        /// <summary>
        /// Places the bubble at world position pos with up to two text lines and an optional reward
        /// icon. Null lines become empty, and an empty second line hides its text.
        /// </summary>
        public void SetBubble(Vector3 pos, string lineOne, string lineTwo, string itemId)
        {
            lineOne = lineOne ?? "";
            lineTwo = lineTwo ?? "";
            // Long lines are halved before display by ShortenTips.
            ShortenTips(ref lineOne);
            ShortenTips(ref lineTwo);
            GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, true);
            m_BubbleTips_RectTransform.position = pos;
            m_bubbleTips_text_name_Text.text = lineOne;
            GameObjectEx.SetActiveEx(m_bubbleTips_text_des_Text.gameObject, !string.IsNullOrEmpty(lineTwo));
            m_bubbleTips_text_des_Text.text = lineTwo;
            // The icon and its parent frame show only when itemId is non-empty; the image is then
            // loaded through GameCommon.LoadImageByItemId.
            if (string.IsNullOrEmpty(itemId))
            {
                GameObjectEx.SetActiveEx(m_tips_img_reward_Image.gameObject, false);
                GameObjectEx.SetActiveEx(m_tips_img_reward_Image.transform.parent.gameObject, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_tips_img_reward_Image.gameObject, true);
                GameObjectEx.SetActiveEx(m_tips_img_reward_Image.transform.parent.gameObject, true);
                GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", itemId, "imagePath");
            }
            // Rebuilds the text root before the background so the background measures text that is
            // already laid out.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_textRoot_RectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_tip_bg_RectTransform);
        }

        /// <summary>
        /// Splits on newlines and breaks any line longer than 12 characters at its midpoint,
        /// leaving lines that contain '&lt;' whole so Unity rich-text tags are not cut. A
        /// 15-character line becomes 7 + 8 characters; each line is split only once, so a
        /// 30-character line becomes two lines of 15.
        /// </summary>
        private void ShortenTips(ref string targetString)
        {
            string[] splitString = targetString.Split('\n');
            for (int i = 0; i < splitString.Length; ++i)
            {
                if (splitString[i].Length > 12 && !splitString[i].Contains("<"))
                {
                    string left = splitString[i].Substring(0, splitString[i].Length / 2);
                    splitString[i] = left + "\n" + splitString[i].Substring(splitString[i].Length / 2, splitString[i].Length - (splitString[i].Length / 2));
                }
            }
            targetString = string.Join("\n", splitString);
        }

        /// <summary>
        /// Called before clicks, tab changes and scrolls, so only one bubble state is ever current.
        /// </summary>
        public void HideBubble()
        {
            clickTipsId = "";
            GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, false);
        }

        /// <summary>
        /// Ignores null, lets the base class run, and stops if HasBeenClicked reports true. Every
        /// remaining click hides the bubble before dispatching on eventID.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }

            HideBubble();
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._backBtn:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISecondaryHallView>(true);
                    EventCenter.Instance.SendEvent(EventEnum.EventEnumInt.ExitSecondaryHall);
                    // Coming back from a table or having entered from the lobby returns to the
                    // lobby and clears the back-from-table flag; otherwise the mode window opens
                    // and the enter-from-lobby flag is set.
                    if (MonoSingleton<LobbyMgr>.Instance._isBackFromTable || MonoSingleton<LobbyMgr>.Instance._isEnterFromLobby)
                    {
                        //开启大厅界面
                        MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
                        MonoSingleton<LobbyMgr>.Instance._isBackFromTable = false;
                    }
                    else
                    {
                        MonoSingleton<LobbyMgr>.Instance._isEnterFromLobby = true;
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                    }
                    break;

                case (int)MButtonEventID._infoBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleV4View>();
                    break;

                case (int)MButtonEventID._btn_coin:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.SecondLobby);
                    MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopCoinButtonFromRoom");//打点
                    break;

                case (int)MButtonEventID._btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.SecondLobby);
                    MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopDiamondButtonFromRoom");//打点
                    break;

                case (int)MButtonEventID._btn_setting:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                    break;

                // Uses the highlighted tab's playMode here, while UpdateCardTypeCollect matches on
                // fanCollect. The red point is cleared before the window opens, and the button
                // state is redrawn afterwards.
                case (int)MButtonEventID.btn_cardTypeCollect:
                    string cur_playMode = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.tabInfo[MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult.highlightTabIndex].playMode;
                    MonoSingleton<UICardTypeCollectMgr>.Instance.playMode = cur_playMode;
                    MonoSingleton<UICardTypeCollectMgr>.Instance.ClearRedPoint(cur_playMode);
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICardTypeCollect>();
                    UpdateCardTypeCollect();
                    break;

                case (int)MButtonEventID.btnGameReward:
                    // autoOpen is cleared before the request, unlike the automatic request in
                    // RefreshInfo, which leaves it untouched.
                    MonoSingleton<GameGuideRewardMgr>.Instance.autoOpen = false;
                    MonoSingleton<GameGuideRewardMgr>.Instance.GetActivityInfo();
                    break;

                case (int)MButtonEventID.tip_bg:
                    HideBubble();
                    break;

                // Only the request is sent here; the red point is redrawn at once from the current
                // tab data.
                case (int)MButtonEventID.btn_playModeChallenge:
                    MonoSingleton<PlayModeChallengeMgr>.Instance.SendBaseReq();
                    UpdatePlayModeChallenge();
                    break;

                case (int)MButtonEventID.btn_darkCardsKing:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardsKingMain>();
                    // Stores GameCommon.NowTimerSeconds as a string under this key before
                    // redrawing the red point.
                    PlayerPrefs.SetString("CheckAndShowDarkCardsKingRed", GameCommon.NowTimerSeconds().ToString());
                    UpdateDarkCardsKing();
                    break;

                case (int)MButtonEventID.btn_darkCardStar:
                    // Scrolls the strip fully to the right, then re-tests the star-room hint
                    // straight away.
                    m_ScrollView_ScrollRect.horizontalNormalizedPosition = 1;
                    UpdateDarkCardStarTip();
                    break;

                case (int)MButtonEventID.btn_welfareLobby:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareLobby>();
                    // Tracks the open together with the current play mode.
                    string[] param = { "card1", MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "roomGetCoin", param);//打点
                    break;
                case (int)MButtonEventID.btn_DarkCardBattlePass:
                    MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassInfo();
                    break;
                default:
                    break;
            }
        }
    }
}
