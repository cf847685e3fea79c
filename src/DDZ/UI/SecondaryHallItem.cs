/*
 * Drives one room cell in a secondary hall list: it binds its UI references, fills the cell from a
 * room layout entry, and turns clicks into room entry, arena or tournament navigation, or tip
 * bubbles on the parent view. Awake registers the cell's buttons and OnDestroy releases them.
 * SetView stores the parent view, tip list and index, and lets HandleSessionType1 or
 * HandleSessionType3 choose _clickType and the RoomInfo used later. A background click reads
 * _clickType. Type 1 goes through CommonBtnClick, an optional resource download,
 * CommonBtnClickAfterDownload, then a guide popup or a quick-start request. Tab clicks toggle a
 * bubble on the parent view, keyed by play mode, cell index and tab id.
 */
using System;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Coffee.UIExtensions;

namespace DDZ.UI
{
    /// <summary>
    /// Button wiring follows the GameObject's lifetime: listeners are attached in Awake and removed
    /// in OnDestroy, so SetView can be called again on the same instance without rebinding buttons.
    /// </summary>
    public class SecondaryHallItem : DDZMonoBehaviour
    {
        #region UI声明
        public UnityEngine.UI.Image m_bgImage_Image;
        public UnityEngine.UI.Image m_avatarImage_Image;
        public UnityEngine.UI.Text m_title_Text;
        public UnityEngine.UI.Text m_peopleNum_Text;
        public UnityEngine.UI.Text m_peopleRangeNum_Text;
        public RectTransform m_EnterRoot_RectTransform;
        public RectTransform m_NumRoot_RectTransform;
        public RectTransform m_ExtendRoot_RectTransform;
        public RectTransform m_board_tab1_RectTransform;
        public RectTransform m_board_tab2_RectTransform;
        public RectTransform m_board_tab3_RectTransform;
        public RectTransform m_TopRoot_RectTransform;
        public UnityEngine.UI.Image m_board_tab1_Image;
        public UnityEngine.UI.Image m_board_tab2_Image;
        public UnityEngine.UI.Image m_board_tab3_Image;
        public RectTransform m_Eff_RectTransform;
        public GameObject m_iconPeople_GameObject;
        public UnityEngine.UI.Image m_imgLock_Image;
        public UnityEngine.UI.Text m_txtLock_Text;
        public void InitUi()
        {
            // The fields are filled by successive CurrentObject calls after Reset, so the order of
            // these lines decides which field gets which object. Because of `as`, a field whose
            // object has a different type is left null instead of throwing.
            UIRuntimeComponents uIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            this.m_bgImage_Image = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_avatarImage_Image = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_title_Text = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            this.m_peopleNum_Text = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            this.m_peopleRangeNum_Text = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            this.m_EnterRoot_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_NumRoot_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_ExtendRoot_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_board_tab1_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_board_tab2_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_board_tab3_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_TopRoot_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_board_tab1_Image = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_board_tab2_Image = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_board_tab3_Image = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_Eff_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_iconPeople_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            this.m_imgLock_Image = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_txtLock_Text = uIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
        }
        #endregion

        #region 按钮和滑动条
        #region 按钮
        /// <summary>
        /// The values match MButton.eventID as read in OnButtonClick. Values 2 to 4 also become the
        /// last part of the bubble key built for the tab clicks.
        /// </summary>
        private enum MButtonEventID
        {
            bgImage = 1,
            board_tab1 = 2,
            board_tab2 = 3,
            board_tab3 = 4,
        }
        #endregion
        private void RegisterButton()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // This is a reference assignment, so the list becomes the same List instance the
            // UIRuntimeComponents holds, and the Clear in UnRegisterButton empties that shared
            // list too.
            ButtonList = uIRuntimeComponents.ButtonList;
            // Each button is already in the list, so AddButtonListener's Contains check stops it
            // from being added twice; the call only resets the listeners to OnButtonClick.
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                MButton mButton = ButtonList[index];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // The loop runs backward because RemoveButtonListener removes the current element. A
            // forward loop would shift the later items down and skip every second button.
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                MButton mButton = ButtonList[index];
                RemoveButtonListener(mButton);
            }
            // Clear empties anything RemoveButtonListener left, and TrimExcess then releases the
            // list's spare capacity.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means repeated calls on the same button leave exactly one
                // OnButtonClick handler instead of stacking duplicates.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Null buttons are ignored. Otherwise the button's onClick listeners are cleared
                // and it is dropped from ButtonList, which does nothing if it was not there.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        private void OnButtonClick(MButton mButton)
        {
            if (mButton == null) { return; }
            if (mButton.HasBeenClicked()) { return; }
            int eventId = mButton.eventID;
            // Dispatch is by the numeric eventID from MButtonEventID; any other id falls through
            // the switch with no effect.
            switch (eventId)
            {
                case (int)MButtonEventID.bgImage:
                    // Any open tip bubble is hidden before acting. The action depends on
                    // _clickType, which SetView sets. Type 2 and unknown values reach default and
                    // do nothing more.
                    _parentView.HideBubble();
                    switch (_clickType)
                    {
                        case 1:
                            CommonBtnClick(tempSession);
                            break;
                        case 3:
                            var roomInfo = MonoSingleton<LobbyMgr>.Instance._hallInfo;
                            // No arena hall information means the click is dropped without sound
                            // or tracking.
                            if (roomInfo == null)
                            {
                                return;
                            }
                            // A defendingAnchorInfo with location above -1 also blocks opening the
                            // arena lobby, again silently.
                            if (MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo != null && MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo.location > -1)
                            {
                                return;
                            }
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            // The lobby is told to return to the Room view. The analytics event
                            // goes out only after the lobby has been opened.
                            MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Room);
                            string[] strArr = new string[]
                            {
                                "param01","arena_hallButton"
                            };
                            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "arena_hall_click", strArr);
                            break;
                        case 4:
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                            // Tournament entry only plays a sound and requests the competition
                            // list; the click does nothing else here.
                            Singleton<SystemCompetitionMgr>.Instance.SendReqGetComList();
                            break;
                        default:
                            break;
                    }

                    break;
                case (int)MButtonEventID.board_tab1:
                    {
                        // The key has the form "playMode_itemIndex_eventId". For example, mode
                        // "classic", cell 2 and tab 1 (id 2) give "classic_2_2", so the same tab
                        // in different cells or modes gets a distinct key.
                        string tempChangeItemId = string.Format("{0}_{1}_{2}", MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode, _itemIndex, eventId);
                        // The bubble opens only when the first tip has tipInfo and this key is not
                        // already stored in clickTipsId. A repeated click while the key is still
                        // stored hides the bubble instead, so the tab acts as a toggle.
                        if (_downTip.Count > 0 && _downTip[0].tipInfo != null && !string.Equals(_parentView.clickTipsId, tempChangeItemId))
                        {
                            _parentView.clickTipsId = tempChangeItemId;
                            // The bubble is anchored at the tab's world position and shows the
                            // tip's rich text, progress and picture item id.
                            _parentView.SetBubble(m_board_tab1_RectTransform.position, _downTip[0].tipInfo.richText, _downTip[0].tipInfo.progress,
                                _downTip[0].tipInfo.picItemId);
                        }
                        else
                            _parentView.HideBubble();
                    }
                    break;
                case (int)MButtonEventID.board_tab2:
                    {
                        string tempChangeItemId = string.Format("{0}_{1}_{2}", MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode, _itemIndex, eventId);
                        // Same toggle as tab 1, but using the second downTip entry and the second
                        // tab's position.
                        if (_downTip.Count > 0 && _downTip[1].tipInfo != null && !string.Equals(_parentView.clickTipsId, tempChangeItemId))
                        {
                            _parentView.clickTipsId = tempChangeItemId;
                            _parentView.SetBubble(m_board_tab2_RectTransform.position, _downTip[1].tipInfo.richText,
                                _downTip[1].tipInfo.progress, _downTip[1].tipInfo.picItemId);
                        }
                        else
                            _parentView.HideBubble();
                    }
                    break;
                case (int)MButtonEventID.board_tab3:
                    {
                        string tempChangeItemId = string.Format("{0}_{1}_{2}", MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode, _itemIndex, eventId);
                        // Same toggle as tab 1, using the third downTip entry and the third tab's
                        // position.
                        if (_downTip.Count > 0 && _downTip[2].tipInfo != null && !string.Equals(_parentView.clickTipsId, tempChangeItemId))
                        {
                            _parentView.clickTipsId = tempChangeItemId;
                            _parentView.SetBubble(m_board_tab3_RectTransform.position, _downTip[2].tipInfo.richText,
                                _downTip[2].tipInfo.progress, _downTip[2].tipInfo.picItemId);
                        }
                        else
                            _parentView.HideBubble();
                    }
                    break;
            }
        }
        #endregion
        #region 组件声明，初始化与销毁
        protected void Awake()
        {
            RegisterButton();
        }
        protected void OnDestroy()
        {
            UnRegisterButton();
        }
        #endregion

        /// <summary>
        /// tempSession is set in HandleSessionType1 and passed to CommonBtnClick on a type 1 click.
        /// </summary>
        Sessions tempSession;
        int _itemIndex;
        /// <summary>
        /// _roomInfo is looked up in HandleSessionType1. CommonBtnClick and
        /// ShowTableGuideAndStartGame read its id and mixId, and HandleSessionType3 reads whatever
        /// value an earlier SetView left here.
        /// </summary>
        RoomInfo _roomInfo;
        UISecondaryHallView _parentView;
        /// <summary>
        /// _downTip holds the same list reference as the room's downTip; the tab clicks read
        /// entries 0 to 2 from it.
        /// </summary>
        List<DownTipItem> _downTip;
        /// <summary>
        /// 按钮列表，用于整理哪些按钮是需要关心的按钮
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        ///点擊類型
        /// 1 常規登陆
        /// 2 弹出引导框
        /// 3 擂台比赛入口
        /// 4 锦标赛
        /// </summary>
        private int _clickType = 1;

        /// <summary>
        /// tab入口
        /// </summary>
        /// <param name="roomInfo"></param>
        /// <param name="tabType"></param>
        public void SetView(RoomLayoutRoomInfo roomInfo, int tabType, UISecondaryHallView view, int index)
        {
            // A null room or view returns before any field changes, so a reused cell keeps its
            // previous content.
            if (roomInfo == null || view == null)
            {
                return;
            }
            _itemIndex = index;
            _parentView = view;
            _downTip = roomInfo.downTip;
            m_title_Text.text = roomInfo.name;
            // A non-empty roomMultiInfo replaces the numeric player count and hides the people
            // icon. Otherwise playerCount is shown with the icon.
            if (!string.IsNullOrEmpty(roomInfo.roomMultiInfo))
            {
                m_peopleNum_Text.text = roomInfo.roomMultiInfo;
                m_iconPeople_GameObject.SetActiveEx(false);
            }
            else
            {
                m_peopleNum_Text.text = roomInfo.playerCount.ToString();
                m_iconPeople_GameObject.SetActiveEx(true);
            }
            m_peopleRangeNum_Text.text = roomInfo.enterRoomTip;
            // The colour is applied only when it parses as an HTML colour such as "#FFCC00"; an
            // empty or invalid value leaves the text's current colour unchanged.
            if (!string.IsNullOrEmpty(roomInfo.textColor))
            {
                Color color;
                if (ColorUtility.TryParseHtmlString(roomInfo.textColor, out color))
                {
                    m_peopleNum_Text.color = color;
                }
            }
            GameCommon.LoadImage(m_bgImage_Image, MonoSingleton<SecondaryHallMgr>.Instance.GetPicPath(roomInfo.cell));
            // The avatar Image is disabled when there is no model path, so no stale sprite stays
            // visible.
            if (!string.IsNullOrEmpty(roomInfo.model))
            {
                m_avatarImage_Image.enabled = true;
                GameCommon.LoadImage(m_avatarImage_Image, MonoSingleton<SecondaryHallMgr>.Instance.GetPicPath(roomInfo.model));
            }
            else
            {
                m_avatarImage_Image.enabled = false;
            }
            // The count row is hidden for tab type 3. Both roots are rebuilt at once so their
            // sizes reflect the new texts in this frame instead of the next layout pass.
            m_NumRoot_RectTransform.gameObject.SetActiveEx(tabType != 3);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_EnterRoot_RectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_NumRoot_RectTransform);

            // Tab types other than 1 and 3 change neither _clickType nor _roomInfo, so a reused
            // cell keeps the values from its last SetView.
            switch (tabType)
            {
                case 1:
                    HandleSessionType1(roomInfo);
                    break;
                case 3:
                    HandleSessionType3(roomInfo);
                    break;
            }
            // The loop runs to the larger of the tip count and the ExtendRoot child count, so
            // leftover children get hidden. For example, 1 tip and 3 children give 3 passes: pass
            // 0 shows tab 1, and passes 1 and 2 hide children 1 and 2. A tip at index 3 or above
            // matches no case and is ignored.
            int tipNums = Math.Max(roomInfo.downTip.Count, m_ExtendRoot_RectTransform.childCount);
            for (int i = 0; i < tipNums; i++)
            {
                if (i < roomInfo.downTip.Count)
                {
                    switch (i)
                    {
                        case 0:
                            m_board_tab1_RectTransform.gameObject.SetActiveEx(true);
                            ParseText(roomInfo.downTip[i], m_board_tab1_RectTransform);
                            GameCommon.LoadImage(m_board_tab1_Image, MonoSingleton<SecondaryHallMgr>.Instance.GetPicPath(roomInfo.downTip[i].banner));
                            // ParseText has just changed the texts and the icon, so the tab's
                            // first child is rebuilt to size to them.
                            LayoutRebuilder.ForceRebuildLayoutImmediate(m_board_tab1_RectTransform.GetChild(0)?.GetComponent<RectTransform>());
                            break;
                        case 1:
                            m_board_tab2_RectTransform.gameObject.SetActiveEx(true);
                            ParseText(roomInfo.downTip[i], m_board_tab2_RectTransform);
                            GameCommon.LoadImage(m_board_tab2_Image, MonoSingleton<SecondaryHallMgr>.Instance.GetPicPath(roomInfo.downTip[i].banner));
                            LayoutRebuilder.ForceRebuildLayoutImmediate(m_board_tab2_RectTransform.GetChild(0)?.GetComponent<RectTransform>());

                            break;
                        case 2:
                            m_board_tab3_RectTransform.gameObject.SetActiveEx(true);
                            ParseText(roomInfo.downTip[i], m_board_tab3_RectTransform);
                            GameCommon.LoadImage(m_board_tab3_Image, MonoSingleton<SecondaryHallMgr>.Instance.GetPicPath(roomInfo.downTip[i].banner));
                            LayoutRebuilder.ForceRebuildLayoutImmediate(m_board_tab3_RectTransform.GetChild(0)?.GetComponent<RectTransform>());
                            break;
                    }
                }
                else
                {
                    // Hiding goes by child position in m_ExtendRoot, while showing goes through
                    // the tab fields.
                    m_ExtendRoot_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                }
            }
            bool isTop = !string.IsNullOrEmpty(roomInfo.topTip);
            m_TopRoot_RectTransform.gameObject.SetActiveEx(isTop);
            // The top text is cleared when there is no top tip, so reused cells show no old text.
            // The `true` argument also finds a Text on an inactive child.
            m_TopRoot_RectTransform.GetComponentInChildren<Text>(true).text = isTop ? roomInfo.topTip : "";
            // A non-empty openTimeLocTip shows the lock image with that text. Otherwise the lock
            // image is hidden, and m_txtLock_Text keeps its last value.
            if (!string.IsNullOrEmpty(roomInfo.openTimeLocTip))
            {
                m_imgLock_Image.gameObject.SetActiveEx(true);
                m_txtLock_Text.text = roomInfo.openTimeLocTip;
            }
            else
            {
                m_imgLock_Image.gameObject.SetActiveEx(false);
            }
        }
        /// <summary>
        /// 通用房间进入
        /// </summary>
        /// <param name="session"></param>
        private void CommonBtnClick(Sessions session)
        {
            // The session is selected before anything else. The room id and mixId are copied into
            // locals so the download callback below uses the values from this click, even if
            // SetView later replaces _roomInfo.
            MonoSingleton<RoomMgr>.Instance.SelectedRoomNew(session, -1);
            var _tempRoomId = _roomInfo.id;
            var _tempMixId = _roomInfo.mixId;
            var playMode = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(_roomInfo.id).playMode;
            var _isDuoBaoRoom = MonoSingleton<RoomMgr>.Instance.isDuoBaoPlayMode(_roomInfo.id);

            // Only duobao play-mode rooms check the DDZThemeXYQXPTag resource. Other rooms go
            // straight to CommonBtnClickAfterDownload.
            if (_isDuoBaoRoom)
            {
                var _synWeChifuResourcesOk = MonoSingleton<ResourceMgr>.Instance.CheckHasDownloaded("DDZThemeXYQXPTag");
                if (!_synWeChifuResourcesOk)
                {
                    // 进游戏前先下载子游戏资源
                    MonoSingleton<ResourceMgr>.Instance.DownloadResByTagFrontWithWindow("DDZThemeXYQXPTag", "资源下载",
                        delegate (string tip)
                        {
                            // When the download completes, an open load-tips window is closed
                            // before the room entry continues.
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZUILoadTipsView>())
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZUILoadTipsView>();
                            // 资源下载成功后再进入游戏
                            CommonBtnClickAfterDownload(playMode, _tempMixId, _tempRoomId);
                        });
                    // The return stops the room from being entered now; entry happens once, from
                    // the download callback.
                    return;
                }
            }
            CommonBtnClickAfterDownload(playMode, _tempMixId, _tempRoomId);

        }

        private void CommonBtnClickAfterDownload(string playMode, string mixId, int roomId)
        {
            // Dark card star rooms go through the one-time rules pictures first. All other rooms
            // go directly to the table guide check and game start.
            var _isDarkCardStarRoom = MonoSingleton<RoomMgr>.Instance.isDarkCardStarRoom(roomId);
            if (_isDarkCardStarRoom)
            {
                ShowOneSessionGuideTip(playMode, mixId, roomId);
            }
            else
                ShowTableGuideAndStartGame(playMode, mixId, roomId);
        }

        private void ShowTableGuideAndStartGame(string playMode, string mixId, int roomId)
        {
            // Duobao lingji rooms skip the table guide check entirely. This check uses
            // _roomInfo.id rather than the roomId parameter.
            var _isDuoBaoLingjiRoom = MonoSingleton<RoomMgr>.Instance.isDuoBaoLingjiMode(_roomInfo.id);
            if (!_isDuoBaoLingjiRoom)
            {
                // The play mode is compared without regard to case against a fixed list. Modes
                // outside the list never show the table guide here.
                if (playMode.Equals("xueliubabao", StringComparison.OrdinalIgnoreCase) || playMode.Equals("xueliubabao_duobao", StringComparison.OrdinalIgnoreCase)
                    || playMode.Equals("xueliubabao_mirror", StringComparison.OrdinalIgnoreCase) || playMode.Equals("xueliubabao_baihua", StringComparison.OrdinalIgnoreCase)
                    || playMode.Equals("bomb_shuangdizhu", StringComparison.OrdinalIgnoreCase) || playMode.Equals("gandengyan", StringComparison.OrdinalIgnoreCase)
                    || playMode.Equals("combo_bomb_joker", StringComparison.OrdinalIgnoreCase) || playMode.Equals("super_guandan", StringComparison.OrdinalIgnoreCase)
                    || playMode.Equals("qiwangwuersan", StringComparison.OrdinalIgnoreCase) || playMode.Equals("zhahongyan", StringComparison.OrdinalIgnoreCase)
                    || playMode.Equals("dark_cards", StringComparison.OrdinalIgnoreCase))
                {
                    // While the table guide for this mode is unfinished, a guide popup opens with
                    // enterType "room" and the method returns, so no quick-start request is sent
                    // on this click.
                    if (!MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish(playMode))
                    {
                        UIGuideStartPopupView.ViewData viewData = new UIGuideStartPopupView.ViewData();
                        viewData.playMode = playMode;
                        viewData.enterType = "room";
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGuideStartPopupView>(null, viewData);
                        return;
                    }
                }
            }

            // A quick_start base package is built and its params are filled with mode, room and
            // mix id. They are then sent through SendReqCheckPOSAni with the "normal" argument.
            QuickStartVo Params = (QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params) as QuickStartVo;
            Params.playMode = playMode;
            Params.roomId = roomId;
            Params.mixId = mixId;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(Params, "normal");
        }

        private void ShowOneSessionGuideTip(string playMode, string mixId, int roomId)
        {
            //未勾选，不再提示的弹出提示图片
            if (PlayerPrefs.GetInt("DarkCardStarGuideUI", 0) == 0
                && string.Equals(playMode, "dark_cards"))
            {
                // The flag is written before the guide opens, so later clicks go straight to
                // ShowTableGuideAndStartGame. This click does not start the game.
                PlayerPrefs.SetInt("DarkCardStarGuideUI", 1);
                List<string> _picList = new List<string>();
                _picList.Add("darkcard_star_guide1");
                _picList.Add("darkcard_star_guide2");
                MonoSingleton<RoomMgr>.Instance.OpenGameGuide(_picList, "", "暗牌明星赛规则", false, null);
            }
            else
                ShowTableGuideAndStartGame(playMode, mixId, roomId);
        }

        /// <summary>
        /// 传统房间入口
        /// </summary>
        /// <param name="info"></param>
        private void HandleSessionType1(RoomLayoutRoomInfo info)
        {
            // A non-empty mixId is used to find the matching room variant. If that lookup returns
            // null, it is retried with an empty mixId.
            _roomInfo = string.IsNullOrEmpty(info.mixId) ? MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(info.roomId, "") :

                      MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(info.roomId, info.mixId);
            if (_roomInfo == null)
            {
                _roomInfo = MonoSingleton<RoomMgr>.Instance.GetCurRoomInfo(info.roomId, "");
            }
            // _clickType becomes 1 even when no RoomInfo was found, so a background click still
            // reaches CommonBtnClick.
            _clickType = 1;
            if (_roomInfo != null)
            {
                tempSession = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(info.roomId);

                // The entry ticket type from the layout is written onto the looked-up RoomInfo
                // before the ticket tip is added to this cell.
                _roomInfo.entryTicketType = info.entryTicketType;
                MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(transform, 1, _roomInfo);
            }
        }
        /// <summary>
        /// PK赛入口
        /// </summary>
        /// <param name="info"></param>
        private void HandleSessionType3(RoomLayoutRoomInfo info)
        {
            // On a fresh cell _roomInfo is still null here, so the ticket tip is skipped. It runs
            // only when an earlier type 1 SetView on this instance left a RoomInfo behind.
            if (_roomInfo != null)
            {
                _roomInfo.entryTicketType = info.entryTicketType;
                MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(transform, 1, _roomInfo);
            }
            // string.Compare treats a null jumpTo as unequal, so null or any other value leaves
            // _clickType unchanged.
            if (string.Compare(info.jumpTo, "arena", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _clickType = 3;
            }
            else if (string.Compare(info.jumpTo, "cupMatch", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _clickType = 4;
            }
        }

        /// <summary>
        /// 处理对应文本
        /// </summary>
        /// <param name="textFormat"></param>
        /// <param name="textComponent"></param>
        private void ParseText(DownTipItem textFormat, RectTransform textComponent)
        {
            // The tip string is split on '#'. For example, "Win#1001#x2" gives the first text
            // "Win", an item icon for id 1001 and the second text "x2".
            var texts = textComponent.GetComponentsInChildren<Text>(true);
            var tips = (textFormat.tip ?? "").Split('#');
            // Text is filled only when the tab has at least two Text components and its first
            // child holds an Image. The final layout rebuild runs in every case.
            if (texts.Length > 1)
            {
                if (textComponent.childCount > 0)
                {
                    Image item_image = textComponent.GetChild(0).GetComponentInChildren<Image>(true);
                    if (item_image)
                    {
                        // An empty or null tip clears both texts and hides the icon.
                        if (string.IsNullOrEmpty(textFormat.tip))
                        {
                            texts[0].text = "";
                            texts[1].text = "";
                            item_image.gameObject.SetActiveEx(false);
                        }
                        else
                        {
                            //3.0版本下方红包tab背景变了，导致字体阴影烧黑了难看
                            if (textFormat.banner.EndsWith("3"))
                            {
                                Color color = new Color(1, 1, 1, 0.4f);
                                texts[0].GetComponent<UIShadow>().effectColor = color;
                                texts[1].GetComponent<UIShadow>().effectColor = color;
                            }


                            Color color32;
                            // The tip colour is applied to both texts only when textColor parses;
                            // otherwise their current colours stay.
                            if (ColorUtility.TryParseHtmlString(textFormat.textColor, out color32))
                            {
                                texts[0].color = color32;
                                texts[1].color = color32;
                            }

                            // A tip with no '#' shows only the first text. The icon is made
                            // transparent and hidden so no old item picture is left showing.
                            if (tips.Length == 1)
                            {
                                texts[0].text = tips[0];
                                texts[1].text = "";
                                item_image.color = Color.clear;
                                item_image.gameObject.SetActiveEx(false);
                            }
                            else
                            {
                                texts[0].text = tips[0];
                                texts[1].text = tips[2];
                                // The middle segment is used as an item id to load the icon image
                                // at native-size scale, and the icon is then shown.
                                GameCommon.LoadImageByItemId(item_image, "item", tips[1], "imagePath", null, ImageSizeType.NativeSizeScale, false);
                                item_image.gameObject.SetActiveEx(true);
                            }
                        }
                    }
                }
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(textComponent);
        }
    }
}
