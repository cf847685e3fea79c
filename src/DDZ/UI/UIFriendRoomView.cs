/*
 * Drives the friend-room screen: initView looks up each widget by its path under the view,
 * restores the saved room options, wires the click handlers and enters the secondary hall on the
 * 3D manager. Room options are kept in two places that must agree: PlayerPrefs holds the toggle
 * index, and UIFriendRoomMgr holds the value that SendMsg_CreateFriendRoom sends. Each option
 * handler writes both. OnEnable and OnDisable register and unregister EventCenter notices whose
 * handlers refresh the friend list and the online-state and zudui switches, and enter a room once
 * one is created.
 */
using System;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIFriendRoomView : UIBaseView
    {
        /// <summary>
        /// Every path below is relative to this view's transform and is resolved once in initView
        /// with transform.Find; Find returns null for a missing path, so the GetComponent or
        /// gameObject call chained on it would throw a NullReferenceException.
        /// </summary>
        private const string Btn_back_path = "BgRoot/Top/backbg/btn_back";
        private const string Btn_info_path = "BgRoot/Top/roomTitle/btn_info";
        private const string Btn_set_path = "BgRoot/Top/topicon/btn_set";

        private const string Btn_achieve_path = "ContentRoot/Left/btn_achievement";
        private const string Img_achieve_redpoint_path = "ContentRoot/Left/btn_achievement/redpoint";
        private const string Btn_joinroom_path = "ContentRoot/Left/btn_joinroom";

        /// <summary>
        /// nofriend and getfriend are alternatives: the list code shows nofriend for an empty
        /// friend list and getfriend otherwise.
        /// </summary>
        private const string nofriend_path = "ContentRoot/Right/UIFriendList/ContentRoot/nofriend";

        private const string getfriend_path = "ContentRoot/Right/UIFriendList/ContentRoot/getfriend";
        private const string Btn_wxyq_path = "ContentRoot/Right/UIFriendList/ContentRoot/btn_wxyq";

        /// <summary>
        /// The tip object sits under nofriend, so it can only appear while nofriend itself is
        /// active, whatever initView sets on it.
        /// </summary>
        private const string Btn_wxyq_tip_path = "ContentRoot/Right/UIFriendList/ContentRoot/nofriend/txt2";

        /// <summary>
        /// In List0 to List2, each toggle's number matches the integer saved in PlayerPrefs for
        /// that option; List3 has a single on/off toggle.
        /// </summary>
        private const string Tog_matchcount0_path = "ContentRoot/Right/view/List0/number/Toggle0";
        private const string Tog_matchcount1_path = "ContentRoot/Right/view/List0/number/Toggle1";
        private const string Tog_matchcount2_path = "ContentRoot/Right/view/List0/number/Toggle2";
        private const string Tog_type0_path = "ContentRoot/Right/view/List1/number/Toggle0";
        private const string Tog_type1_path = "ContentRoot/Right/view/List1/number/Toggle1";
        private const string Tog_type2_path = "ContentRoot/Right/view/List1/number/Toggle2";
        private const string Tog_jiaozuang0_path = "ContentRoot/Right/view/List2/number/Toggle0";
        private const string Tog_jiaozuang1_path = "ContentRoot/Right/view/List2/number/Toggle1";
        private const string Tog_pokermode_path = "ContentRoot/Right/view/List3/Toggle";

        private const string Btn_tips_path = "ContentRoot/Right/view/List3/btn_tips";

        private const string Btn_createroom_path = "ContentRoot/Right/view/btn_createroom";

        /// <summary>
        /// stateview is the drop-down with the two online-state toggles; btn_state opens it and its
        /// child named button closes it.
        /// </summary>
        private const string Btn_state_path = "ContentRoot/Bottom/state/mystate/btn_state";
        private const string stateview_path = "ContentRoot/Bottom/state/mystate/stateview";
        private const string Tog_state0_path = "ContentRoot/Bottom/state/mystate/stateview/Toggle0";
        private const string Tog_state1_path = "ContentRoot/Bottom/state/mystate/stateview/Toggle1";
        private const string Btn_bottomtips_path = "ContentRoot/Bottom/state/btn_tips";

        private const string pokermodetips_path = "ContentRoot/pokermodetips";
        private const string qipao_jpq_path = "ContentRoot/qipao_jpq";
        private const string btn_zudui_path = "ContentRoot/Bottom/btn_zudui";
        private readonly string FRIENDLIST_PREFAB = "UI/Prefabs/View/haoyouzhuo/UIFriendList.prefab";
        Button btn_back;
        Button btn_info;
        Button btn_set;

        Button btn_achieve;
        GameObject achieve_redpoint;

        Button btn_joinroom;
        GameObject nofriend;

        GameObject getfriend;
        Button btn_wxyq;
        GameObject wx_tip;

        Toggle tog_matchcount0;
        Toggle tog_matchcount1;
        Toggle tog_matchcount2;
        Toggle tog_goodcard0;
        Toggle tog_goodcard1;
        Toggle tog_goodcard2;
        Toggle tog_jiaozhuang0;
        Toggle tog_jiaozhuang1;
        Toggle tog_pokermode;
        Button btn_tips;

        Button btn_createroom;

        Button btn_state;
        GameObject stateview;
        Toggle tog_state0;
        Toggle tog_state1;
        Button btn_bottomtips;

        GameObject pokermodetips;

        int totalTime = 2;
        /// <summary>
        /// Added to getfriend at runtime in initView; its scroller is reloaded when the friend list
        /// changes.
        /// </summary>
        UIFriendListDataView FriendDatas;
        /// <summary>
        /// Set to false by BackBtnFunc so that OnDisable skips ExitSecondaryHall when leaving for
        /// UIModeView.
        /// </summary>
        bool moveCamera = true;

        Button btn_zudui;

        /// <summary>
        /// True once the friend panels have been set from a friend list result, either in
        /// RightViewShow or on the first updateFriendList call; it selects which branch
        /// updateFriendList takes.
        /// </summary>
        private bool friendviewstate;

        /// <summary>
        /// Value the zudui switch should show after the request is answered; set on click and
        /// applied in showDoubleChickView when no confirmation is needed.
        /// </summary>
        private bool invitation1;

        /// <summary>
        /// Runs setup in a fixed order: widget lookups first, then RightViewShow and
        /// BtnClickListener, which both read the fields the lookups fill.
        /// </summary>
        public override void initView()
        {
            base.initView();
            // Paired with ExitSecondaryHall in OnDisable, which is skipped when the back button
            // was used or UISecondaryHallView is open.
            Singleton<DDZ3DMgr>.Instance.EnterSecondaryHall();
            btn_back = transform.Find(Btn_back_path).GetComponent<Button>();
            btn_info = transform.Find(Btn_info_path).GetComponent<Button>();
            btn_set = transform.Find(Btn_set_path).GetComponent<Button>();

            btn_achieve = transform.Find(Btn_achieve_path).GetComponent<Button>();
            achieve_redpoint = transform.Find(Img_achieve_redpoint_path).gameObject;
            btn_joinroom = transform.Find(Btn_joinroom_path).GetComponent<Button>();

            nofriend = transform.Find(nofriend_path).gameObject;
            getfriend = transform.Find(getfriend_path).gameObject;
            btn_wxyq = transform.Find(Btn_wxyq_path).GetComponent<Button>();
            // The invite button and its tip are visible only when IsWXAppInstalled returns true.
            btn_wxyq.gameObject.SetActive(MonoSingleton<LORSANEXManager>.Instance.IsWXAppInstalled());
            wx_tip = transform.Find(Btn_wxyq_tip_path).gameObject;
            wx_tip.SetActive(MonoSingleton<LORSANEXManager>.Instance.IsWXAppInstalled());
            // The data view is created here rather than found, and its index is set to 0 before
            // InitView is called.
            FriendDatas = getfriend.AddComponent<UIFriendListDataView>();
            FriendDatas.GetComponent<UIFriendListDataView>().index = 0;
            FriendDatas.InitView();
            


            tog_matchcount0 = transform.Find(Tog_matchcount0_path).GetComponent<Toggle>();
            tog_matchcount1 = transform.Find(Tog_matchcount1_path).GetComponent<Toggle>();
            tog_matchcount2 = transform.Find(Tog_matchcount2_path).GetComponent<Toggle>();
            tog_goodcard0 = transform.Find(Tog_type0_path).GetComponent<Toggle>();
            tog_goodcard1 = transform.Find(Tog_type1_path).GetComponent<Toggle>();
            tog_goodcard2 = transform.Find(Tog_type2_path).GetComponent<Toggle>();
            tog_jiaozhuang0 = transform.Find(Tog_jiaozuang0_path).GetComponent<Toggle>();
            tog_jiaozhuang1 = transform.Find(Tog_jiaozuang1_path).GetComponent<Toggle>();
            tog_pokermode = transform.Find(Tog_pokermode_path).GetComponent<Toggle>();
            btn_tips = transform.Find(Btn_tips_path).GetComponent<Button>();

            btn_createroom = transform.Find(Btn_createroom_path).GetComponent<Button>();

            btn_state = transform.Find(Btn_state_path).GetComponent<Button>();
            stateview = transform.Find(stateview_path).gameObject;
            tog_state0 = transform.Find(Tog_state0_path).GetComponent<Toggle>();
            tog_state1 = transform.Find(Tog_state1_path).GetComponent<Toggle>();
            btn_bottomtips = transform.Find(Btn_bottomtips_path).GetComponent<Button>();

            pokermodetips = transform.Find(pokermodetips_path).gameObject;
            btn_zudui = transform.Find(btn_zudui_path).GetComponent<Button>();


            // RightViewShow needs the toggles, btn_state and stateview found above, and
            // BtnClickListener subscribes to the same fields, so both must stay after the lookups.
            RightViewShow();
            BtnClickListener();
            
            // The initial switch image comes from UISettingMgr.friendInvitation1: true shows
            // img_on and false shows img_off.
            SetSwitchBtnImg(btn_zudui,MonoSingleton<UISettingMgr>.Instance.friendInvitation1);

            // Reports that the share entry was shown, once per initView.
            MonoSingleton<GAHelper>.Instance.TrackShareShow("tablefriendscall");
            
        }
        /// <summary>
        /// Each time the view is enabled, it registers its notices and may enter a room right away.
        /// It first uses the room id from AppInfoManager, then a pending reply flagged by
        /// waitingAddFt.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEvent();
            var ft_id = Singleton<AppInfoManager>.Instance.GetFriendRoomid()?.Trim();
            // Only an id that is six characters long after trimming is sent. For example, " 123456
            // " becomes "123456" and is sent, while a null, empty or five-character id is ignored.
            if (!string.IsNullOrEmpty(ft_id) && ft_id.Length == 6)
            {
                Singleton<FriendTableManager>.Instance.SendMsg_EnterFriendRoom(ft_id);
            }

            if (Singleton<FriendTableManager>.Instance.waitingAddFt)
            {
                // The flag is cleared before sending, so a later enable does not enter the same
                // reply room again.
                Singleton<FriendTableManager>.Instance.waitingAddFt = false;
                Singleton<FriendTableManager>.Instance.SendMsg_EnterFriendRoom(Singleton<FriendTableManager>.Instance.ftReplyResult.replyFtId);
            }
        }
        /// <summary>
        /// Unregisters the same handlers that OnEnable registered, so notices stop reaching the
        /// view while it is disabled.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            // The secondary hall is left only when UISecondaryHallView is not the active window
            // and the back button was not used.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>() && moveCamera)
            {
                Singleton<DDZ3DMgr>.Instance.ExitSecondaryHall();
            }
        }
        /// <summary>
        /// Every Register here has a matching Unregister in UnregisterEvent with the same handler,
        /// so add or remove notices in both places together.
        /// </summary>
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(NoticeType.Ft_CreateFriendTable_Ret, getFitId);
            EventCenter.Instance.Register(NoticeType.UIFriendRoomView_update_achieveredpoint, updateAchieveRedpoind);
            EventCenter.Instance.Register(NoticeType.UIFriendRoomView_update_onlinestate, updateOnlineState);
            EventCenter.Instance.Register(NoticeType.UIFriendRoomView_friendListUpdate, updateFriendList);
            EventCenter.Instance.Register(NoticeType.UIFriendRoomView_updatefriend, updateFriend);
            EventCenter.Instance.Register(NoticeType.UIFriendRoomView_updatefriend0, updateZuduiState);
            EventCenter.Instance.Register(NoticeType.DoubleChick_View, showDoubleChickView);


        }
        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(NoticeType.Ft_CreateFriendTable_Ret, getFitId);
            EventCenter.Instance.Unregister(NoticeType.UIFriendRoomView_update_achieveredpoint, updateAchieveRedpoind);
            EventCenter.Instance.Unregister(NoticeType.UIFriendRoomView_update_onlinestate, updateOnlineState);
            EventCenter.Instance.Unregister(NoticeType.UIFriendRoomView_friendListUpdate, updateFriendList);
            EventCenter.Instance.Unregister(NoticeType.UIFriendRoomView_updatefriend, updateFriend);
            EventCenter.Instance.Unregister(NoticeType.UIFriendRoomView_updatefriend0, updateZuduiState);
            EventCenter.Instance.Unregister(NoticeType.DoubleChick_View, showDoubleChickView);


        }
        /// <summary>
        /// Handles the create reply: it enters the room given by ftCreateResult.ftId.
        /// btn_createroom and btn_wxyq only send the create request, and entering the room happens
        /// here.
        /// </summary>
        void getFitId()
        {
            Singleton<FriendTableManager>.Instance.SendMsg_EnterFriendRoom(Singleton<FriendTableManager>.Instance.ftCreateResult.ftId);
        }
        /// <summary>
        /// The notice only hides the red point; it does not recount unread records.
        /// </summary>
        void updateAchieveRedpoind()
        {
            achieve_redpoint.SetActive(false);
        }
        /// <summary>
        /// Both toggles and both images follow onlinestate: 0 turns on tog_state0 and img_zx, 1
        /// turns on tog_state1 and img_ys, and any other value turns all four off.
        /// </summary>
        void updateOnlineState()
        {
            tog_state0.isOn = (MonoSingleton<UISettingMgr>.Instance.onlinestate == 0) ? true : false;
            tog_state1.isOn = (MonoSingleton<UISettingMgr>.Instance.onlinestate == 1) ? true : false;
            btn_state.transform.Find("img_zx").gameObject.SetActive((MonoSingleton<UISettingMgr>.Instance.onlinestate == 0) ? true : false);
            btn_state.transform.Find("img_ys").gameObject.SetActive((MonoSingleton<UISettingMgr>.Instance.onlinestate == 1) ? true : false);
        }
        /// <summary>
        /// The scroller is enabled before either branch, so it is on even when the list is empty.
        /// </summary>
        void updateFriendList()
        {
            FriendDatas.scroller.enabled = true;
            // On the first call, nofriend is shown for an empty list and getfriend otherwise, with
            // no reload. Later calls act only on a non-empty list, switching to getfriend and
            // reloading the scroller, so an empty list on a later call leaves the panels as they
            // are.
            if (!friendviewstate)
            {
                nofriend.SetActive((Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0) ? true : false);
                getfriend.SetActive((Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0) ? false : true);
                friendviewstate = true;
            }
            else
            {
                if (Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count > 0)
                {
                    nofriend.SetActive(false);
                    getfriend.SetActive(true);
                    FriendDatas.scroller.ReloadData(0.0f);
                }
            }
        }
        /// <summary>
        /// Redraws the list rows in place, and returns without doing anything if the scroller is
        /// not set.
        /// </summary>
        void updateFriend()
        {
            if (FriendDatas.scroller == null)
            {
                return;
            }
            FriendDatas.scroller.ReloadData(0.0f);
        }
        /// <summary>
        /// Restores the right-hand panel from saved state: the friend panels, the achievement red
        /// point, the option toggles from PlayerPrefs with their UIFriendRoomMgr values, and then
        /// the online-state controls.
        /// </summary>
        void RightViewShow()
        {
            // Without a friend list result, the panels keep their prefab state and friendviewstate
            // stays false, so the first updateFriendList call sets them.
            if (Singleton<FriendTableManager>.Instance.ftFriendListResult != null)
            {
                nofriend.SetActive((Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0) ? true : false);
                getfriend.SetActive((Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0) ? false : true);
                friendviewstate = true;
            }

            // Each record's unread count is added onto achieveredpointnum, which keeps its
            // previous value. With counts 2 and 3 on a total of 0, the total becomes 5 and the red
            // point shows.
            foreach (FtNewRecord record in Singleton<FriendTableManager>.Instance.ftGetConfResult.ftNewRecord)
            {
                Singleton<UIFriendRoomMgr>.Instance.achieveredpointnum += record.unread;
            }
            achieve_redpoint.SetActive(Singleton<UIFriendRoomMgr>.Instance.achieveredpointnum > 0 ? true : false);

            // PlayerPrefs.GetInt returns 0 for a missing key, so a first run turns on the first
            // toggle of each row and leaves pokermode off. A stored value outside a row's range
            // turns on none of that row's toggles.
            tog_matchcount0.isOn = (PlayerPrefs.GetInt("count_for_friendgame") == 0) ? true : false;
            tog_matchcount1.isOn = (PlayerPrefs.GetInt("count_for_friendgame") == 1) ? true : false;
            tog_matchcount2.isOn = (PlayerPrefs.GetInt("count_for_friendgame") == 2) ? true : false;
            tog_goodcard0.isOn = (PlayerPrefs.GetInt("goodcard_state") == 0) ? true : false;
            tog_goodcard1.isOn = (PlayerPrefs.GetInt("goodcard_state") == 1) ? true : false;
            tog_goodcard2.isOn = (PlayerPrefs.GetInt("goodcard_state") == 2) ? true : false;
            tog_jiaozhuang0.isOn = (PlayerPrefs.GetInt("jiaozhuangfangshi") == 0) ? true : false;
            tog_jiaozhuang1.isOn = (PlayerPrefs.GetInt("jiaozhuangfangshi") == 1) ? true : false;
            tog_pokermode.isOn = (PlayerPrefs.GetInt("pokermode_state") > 0) ? true : false;

            // The manager values follow the restored toggles, using the same index-to-value mapping
            // as the click handlers.
            int savedCount = PlayerPrefs.GetInt("count_for_friendgame");
            // Example: a saved count index of 1 sets matchcount to 9, the same value
            // matchcount1Click writes. An index outside 0 to 2 leaves matchcount at its existing
            // value.
            if (savedCount == 0) Singleton<UIFriendRoomMgr>.Instance.matchcount = 3;
            else if (savedCount == 1) Singleton<UIFriendRoomMgr>.Instance.matchcount = 9;
            else if (savedCount == 2) Singleton<UIFriendRoomMgr>.Instance.matchcount = 18;
            // The goodcard value is not always the index: index 2 maps to 4, while 0 and 1 map to
            // themselves.
            int savedGoodcard = PlayerPrefs.GetInt("goodcard_state");
            if (savedGoodcard == 0) Singleton<UIFriendRoomMgr>.Instance.goodcard = 0;
            else if (savedGoodcard == 1) Singleton<UIFriendRoomMgr>.Instance.goodcard = 1;
            else if (savedGoodcard == 2) Singleton<UIFriendRoomMgr>.Instance.goodcard = 4;
            int savedJiaozhuang = PlayerPrefs.GetInt("jiaozhuangfangshi");
            if (savedJiaozhuang == 0) Singleton<UIFriendRoomMgr>.Instance.jiaozhuang = 0;
            else if (savedJiaozhuang == 1) Singleton<UIFriendRoomMgr>.Instance.jiaozhuang = 1;
            // pokermode follows the toggle just restored, so any positive saved value becomes 1.
            Singleton<UIFriendRoomMgr>.Instance.pokermode = tog_pokermode.isOn ? 1 : 0;

            // Both pop-ups start hidden; btn_tips and btn_state open them.
            pokermodetips.SetActive(false);

            stateview.SetActive(false);
            tog_state0.isOn = (MonoSingleton<UISettingMgr>.Instance.onlinestate == 0) ? true : false;
            tog_state1.isOn = (MonoSingleton<UISettingMgr>.Instance.onlinestate == 1) ? true : false;
            btn_state.transform.Find("img_zx").gameObject.SetActive((MonoSingleton<UISettingMgr>.Instance.onlinestate == 0) ? true : false);
            btn_state.transform.Find("img_ys").gameObject.SetActive((MonoSingleton<UISettingMgr>.Instance.onlinestate == 1) ? true : false);


        }
        /// <summary>
        /// Buttons are cleared with RemoveAllListeners before AddListener so each button holds one
        /// handler. The toggle handlers are added with += through EventTriggerListener and are not
        /// cleared, so each extra call of this method would add another handler to every toggle.
        /// </summary>
        void BtnClickListener()
        {
            btn_back.onClick.RemoveAllListeners();
            btn_back.onClick.AddListener(BackBtnFunc);
            btn_info.onClick.RemoveAllListeners();
            btn_info.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleView>();
                // Sets UIFriendRoomMgr.info after opening the rules window.
                Singleton<UIFriendRoomMgr>.Instance.info = true;
            });
            btn_set.onClick.RemoveAllListeners();
            btn_set.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
            });

            btn_achieve.onClick.RemoveAllListeners();
            btn_achieve.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIAchievementView>(); });
            btn_joinroom.onClick.RemoveAllListeners();
            btn_joinroom.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJoinRoomView>();

                // The analytics label array alternates keys and values.
                string[] labelarray = new string[]{
                    "card1","join",
                };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "friendEvent", labelarray);
            });

            // Toggles report through onPointerClick rather than onValueChanged, so options change
            // only on a user click, and setting isOn in RightViewShow writes nothing to
            // PlayerPrefs.
            EventTriggerListener.GetListener(tog_matchcount0.gameObject).onPointerClick += matchcount0Click;
            EventTriggerListener.GetListener(tog_matchcount1.gameObject).onPointerClick += matchcount1Click;
            EventTriggerListener.GetListener(tog_matchcount2.gameObject).onPointerClick += matchcount2Click;
            EventTriggerListener.GetListener(tog_goodcard0.gameObject).onPointerClick += goodcard0Click;
            EventTriggerListener.GetListener(tog_goodcard1.gameObject).onPointerClick += goodcard1Click;
            EventTriggerListener.GetListener(tog_goodcard2.gameObject).onPointerClick += goodcard2Click;
            EventTriggerListener.GetListener(tog_jiaozhuang0.gameObject).onPointerClick += jiaozhuang0Click;
            EventTriggerListener.GetListener(tog_jiaozhuang1.gameObject).onPointerClick += jiaozhuang1Click;
            EventTriggerListener.GetListener(tog_pokermode.gameObject).onPointerClick += playmodeClick;
            btn_tips.onClick.RemoveAllListeners();
            btn_tips.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Opens the pop-up only if it is hidden; its child named button closes it.
                if (!pokermodetips.activeSelf)
                {
                    pokermodetips.SetActive(true);
                }

            });
            pokermodetips.transform.Find("button").GetComponent<Button>().onClick.RemoveAllListeners();
            pokermodetips.transform.Find("button").GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                pokermodetips.SetActive(false);

            });

            btn_createroom.onClick.RemoveAllListeners();
            btn_createroom.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The room is created from the manager's values, not from PlayerPrefs.
                // RightViewShow restores both the toggles and these values from the saved options.
                Singleton<FriendTableManager>.Instance.SendMsg_CreateFriendRoom(Singleton<UIFriendRoomMgr>.Instance.matchcount, Singleton<UIFriendRoomMgr>.Instance.goodcard, Singleton<UIFriendRoomMgr>.Instance.jiaozhuang, Singleton<UIFriendRoomMgr>.Instance.pokermode);

                // Labels report the saved indexes plus one, so count index 0 is sent as "1", while
                // pokermode is sent as its raw saved value.
                string[] labelarray = new string[]{
                        "card1","found",
                        "card2",(PlayerPrefs.GetInt("count_for_friendgame")+1).ToString(),
                        "card3",(PlayerPrefs.GetInt("goodcard_state")+1).ToString(),
                        "card4",(PlayerPrefs.GetInt("jiaozhuangfangshi")+1).ToString(),
                        "card5",PlayerPrefs.GetInt("pokermode_state").ToString(),
                    };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "friendEvent", labelarray);
            });
            btn_wxyq.onClick.RemoveAllListeners();
            btn_wxyq.onClick.AddListener(() =>
            {
                // Sets invite to InviteWx, then sends the same create request as btn_createroom
                // with the UIFriendRoomMgr values.
                Singleton<FriendTableManager>.Instance.invite = FriendTableManager.InviteType.InviteWx;
                Singleton<FriendTableManager>.Instance.SendMsg_CreateFriendRoom(Singleton<UIFriendRoomMgr>.Instance.matchcount, Singleton<UIFriendRoomMgr>.Instance.goodcard, Singleton<UIFriendRoomMgr>.Instance.jiaozhuang, Singleton<UIFriendRoomMgr>.Instance.pokermode);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                string[] labelarray = new string[]{
                    "card1","share",
                };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "friendEvent", labelarray);
            });
            btn_state.onClick.RemoveAllListeners();
            btn_state.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (!stateview.activeSelf)
                {
                    stateview.SetActive(true);
                }

            });
            // The two state toggles close stateview themselves in state0Click and state1Click.
            EventTriggerListener.GetListener(tog_state0.gameObject).onPointerClick += state0Click;
            EventTriggerListener.GetListener(tog_state1.gameObject).onPointerClick += state1Click;
            stateview.transform.Find("button").GetComponent<Button>().onClick.RemoveAllListeners();
            stateview.transform.Find("button").GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                stateview.SetActive(false);

            });
            btn_bottomtips.onClick.RemoveAllListeners();
            btn_bottomtips.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFriendInvisibleView>();

            });

            btn_zudui.onClick.RemoveAllListeners();
            btn_zudui.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The current image decides the request. If img_on is showing, it sends
                // SendUserInvitation1Vo(1, 0) and stores false; otherwise it sends (0, 0) and
                // stores true. The image changes only later, in showDoubleChickView or
                // updateZuduiState.
                if (btn_zudui.transform.Find("img_on").gameObject.activeSelf)
                {
                    invitation1 = false;
                    MonoSingleton<UISettingMgr>.Instance.SendUserInvitation1Vo(1, 0);
                }
                else
                {
                    invitation1 = true;
                    MonoSingleton<UISettingMgr>.Instance.SendUserInvitation1Vo(0, 0);
                }

            });
        }
        /// <summary>
        /// Redraws the zudui switch from UISettingMgr.friendInvitation1.
        /// </summary>
        void updateZuduiState()
        {
            SetSwitchBtnImg(btn_zudui,MonoSingleton<UISettingMgr>.Instance.friendInvitation1);
        }

        /// <summary>
        /// Acts only while UISettingView is closed. When doubleCheck is 1, it shows a two-button
        /// tip whose second callback sends SendUserInvitation1Vo(1, 1). Otherwise, it applies the
        /// invitation1 value from the last zudui click to both the switch image and
        /// friendInvitation1.
        /// </summary>
        private void showDoubleChickView()
        {
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISettingView>())
            {
                if (MonoSingleton<UISettingMgr>.Instance.userInvitation1.doubleCheck == 1)
                {
                    var str = "关闭“好友组队”，今日不再接受好友组队邀请";
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示",str, "取消", "确定", ()=>{ },
                        () =>
                        {
                            MonoSingleton<UISettingMgr>.Instance.SendUserInvitation1Vo(1,1);
                        }, () =>
                        {
                            
                        },true);
                }
                else
                {
                    SetSwitchBtnImg(btn_zudui,invitation1);
                    MonoSingleton<UISettingMgr>.Instance.friendInvitation1=invitation1;
                }
            }
        }
        
        /// <summary>
        /// Expects img_on and img_off children under the button, and leaves exactly one of them
        /// active.
        /// </summary>
        private void SetSwitchBtnImg(Button buttonp,bool isopen)
        {
            if (isopen)
            {
                buttonp.transform.Find("img_on").gameObject.SetActive(true);
                buttonp.transform.Find("img_off").gameObject.SetActive(false);
            }
            else
            {
                buttonp.transform.Find("img_on").gameObject.SetActive(false);
                buttonp.transform.Find("img_off").gameObject.SetActive(true);
            } 
        }

        /// <summary>
        /// moveCamera is cleared so that OnDisable does not call ExitSecondaryHall when this view
        /// gives way to UIModeView.
        /// </summary>
        void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
            moveCamera = false;
        }
        /// <summary>
        /// Each option handler below does nothing unless the clicked toggle reads as on. It then
        /// saves the toggle's index to PlayerPrefs and the mapped value to UIFriendRoomMgr; here
        /// index 0 maps to matchcount 3.
        /// </summary>
        void matchcount0Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("count_for_friendgame", 0);
                Singleton<UIFriendRoomMgr>.Instance.matchcount = 3;
            }

        }
        /// <summary>
        /// Index 1 maps to matchcount 9.
        /// </summary>
        void matchcount1Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("count_for_friendgame", 1);
                Singleton<UIFriendRoomMgr>.Instance.matchcount = 9;
            }

        }
        /// <summary>
        /// Index 2 maps to matchcount 18.
        /// </summary>
        void matchcount2Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("count_for_friendgame", 2);
                Singleton<UIFriendRoomMgr>.Instance.matchcount = 18;
            }

        }
        void goodcard0Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("goodcard_state", 0);
                Singleton<UIFriendRoomMgr>.Instance.goodcard = 0;
            }

        }
        void goodcard1Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("goodcard_state", 1);
                Singleton<UIFriendRoomMgr>.Instance.goodcard = 1;
            }

        }
        /// <summary>
        /// Index 2 is saved, but goodcard is set to 4, matching the mapping in RightViewShow.
        /// </summary>
        void goodcard2Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("goodcard_state", 2);
                Singleton<UIFriendRoomMgr>.Instance.goodcard = 4;
            }

        }
        void jiaozhuang0Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("jiaozhuangfangshi", 0);
                Singleton<UIFriendRoomMgr>.Instance.jiaozhuang = 0;
            }

        }
        void jiaozhuang1Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.GetComponent<Toggle>().isOn)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                PlayerPrefs.SetInt("jiaozhuangfangshi", 1);
                Singleton<UIFriendRoomMgr>.Instance.jiaozhuang = 1;
            }

        }
        /// <summary>
        /// Unlike the option rows, this handler runs on every click and writes 1 or 0 from the
        /// toggle's current state.
        /// </summary>
        void playmodeClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            PlayerPrefs.SetInt("pokermode_state", go.GetComponent<Toggle>().isOn ? 1 : 0);
            Singleton<UIFriendRoomMgr>.Instance.pokermode = go.GetComponent<Toggle>().isOn ? 1 : 0;

        }
        /// <summary>
        /// onlinestate becomes 0 if tog_state0 is on and 1 otherwise, and is sent with
        /// SendUserInvisible. The button then shows img_zx whatever that value was.
        /// </summary>
        void state0Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<UISettingMgr>.Instance.onlinestate = go.GetComponent<Toggle>().isOn ? 0 : 1;

            MonoSingleton<UISettingMgr>.Instance.SendUserInvisible(MonoSingleton<UISettingMgr>.Instance.onlinestate);
            btn_state.transform.Find("img_zx").gameObject.SetActive(true);
            btn_state.transform.Find("img_ys").gameObject.SetActive(false);
            stateview.SetActive(false);
        }
        /// <summary>
        /// Mirrors state0Click: onlinestate becomes 1 if tog_state1 is on and 0 otherwise, and
        /// img_ys is shown regardless.
        /// </summary>
        void state1Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<UISettingMgr>.Instance.onlinestate = go.GetComponent<Toggle>().isOn ? 1 : 0;

            MonoSingleton<UISettingMgr>.Instance.SendUserInvisible(MonoSingleton<UISettingMgr>.Instance.onlinestate);
            btn_state.transform.Find("img_zx").gameObject.SetActive(false);
            btn_state.transform.Find("img_ys").gameObject.SetActive(true);
            stateview.SetActive(false);
        }
        /// <summary>
        /// Moves the right view, friend list and bottom bar to fixed positions. It shifts the left
        /// column, its two buttons and the tip bubble background left by 10 or 10.5 units from
        /// their current positions, so each call moves them further.
        /// </summary>
        void locationChange()
        {
            transform.Find("ContentRoot/Right/view").localPosition = new Vector3(-84, -10, 0f);
            transform.Find("ContentRoot/Right/UIFriendList").localPosition = new Vector3(-20, 0, 0);
            Vector3 pos1 = transform.Find("ContentRoot/Left").localPosition;
            transform.Find("ContentRoot/Left").localPosition = new Vector3(pos1.x - 10, pos1.y, pos1.z);
            Vector3 pos2 = btn_joinroom.transform.localPosition;
            btn_joinroom.transform.localPosition = new Vector3(pos2.x - 10.5f, pos2.y, pos2.z);
            Vector3 pos3 = btn_achieve.transform.localPosition;
            btn_achieve.transform.localPosition = new Vector3(pos3.x - 10.5f, pos3.y, pos3.z);
            transform.Find("ContentRoot/Bottom").localPosition = new Vector3(-14, 0, 0f);
            Vector3 pos4 = transform.Find("ContentRoot/pokermodetips/qipao/bg2").localPosition;
            transform.Find("ContentRoot/pokermodetips/qipao/bg2").localPosition = new Vector3(pos4.x-10, pos4.y,0);

        }

    }
}
