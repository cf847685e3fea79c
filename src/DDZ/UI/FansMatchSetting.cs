/*
 * Lets an anchor configure and create a fans match: play type, match mode, sign-in duration, match
 * length, pool chips, an anchor-game flag, a name and a six-digit password. InitView fills the
 * dropdowns from FansMatchManager.matchSettingResult, preferring its saved lastSetting, and then
 * wires cascading handlers so that changing the play type or mode rebuilds the dependent lists.
 * CreateMatchGame turns the dropdown positions back into values from the chosen settings entry and
 * sends a create request, while edits to the name send name checks. When the sign-in success event
 * arrives, the form either hands over to the ready view or locks itself and counts down until it
 * closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class FansMatchSetting : UIAniBaseView
    {
        #region  ui绑定变量申明
        public Dropdown m_playType_Dropdown;
        public Dropdown m_playMode_Dropdown;
        public Dropdown m_poolChips_Dropdown;
        public Dropdown m_signinTime_Dropdown;
        public Dropdown m_matchTime_Dropdown;
        public Dropdown m_anchorGame_Dropdown;
        public Text m_passwordTxt_Text;
        public Text m_nameTip_Text;
        public Text m_matchTitle_Text;
        public InputField m_matchName_InputField;
        public GameObject m_btn_create_GameObject;
        public GameObject m_txt_tip_GameObject;
        public Text m_txt_leftTime_Text;
        /// <summary>
        /// Kept as a field so UpdateSigninState can disable the random button once a match exists.
        /// </summary>
        public MButton m_btn_random_MButton;
        #endregion

        #region  ui组件按钮申明
        /// <summary>
        /// Values match the eventID set on each MButton; OnButtonClick casts the id to this enum.
        /// </summary>
        enum MButtonEventID
        {
            btn_close = 1,
            btn_random = 2,
            btn_create = 3,
            btn_rank = 4,
        }
        List<MButton> ButtonList = new List<MButton>();
        #endregion
        #region  ui初始化 替换原Mono组件挂载
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, CurrentObject returns the bound objects one by one, so these fourteen
            // assignments must stay in the component's order; a mismatched type becomes null
            // through the as cast.
            uiRuntimeComponents.Reset();
            m_playType_Dropdown = uiRuntimeComponents.CurrentObject() as Dropdown;
            m_playMode_Dropdown = uiRuntimeComponents.CurrentObject() as Dropdown;
            m_poolChips_Dropdown = uiRuntimeComponents.CurrentObject() as Dropdown;
            m_signinTime_Dropdown = uiRuntimeComponents.CurrentObject() as Dropdown;
            m_matchTime_Dropdown = uiRuntimeComponents.CurrentObject() as Dropdown;
            m_anchorGame_Dropdown = uiRuntimeComponents.CurrentObject() as Dropdown;
            m_passwordTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_nameTip_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_matchTitle_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_matchName_InputField = uiRuntimeComponents.CurrentObject() as InputField;
            m_btn_create_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_txt_tip_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_txt_leftTime_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_btn_random_MButton = uiRuntimeComponents.CurrentObject() as MButton;
        }

        void RegisterButton()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList becomes the component's own list, so AddButtonListener only rewires
            // handlers on buttons already contained.
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                AddButtonListener(item);
            }
        }
        void UnRegisterButton()
        {
            // Walking backwards keeps indices valid while each entry is removed from the same
            // list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                RemoveButtonListener(item);
            }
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
                // Clearing first keeps OnButtonClick from being attached twice to one button.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);

            }
        }
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion
        #region  生命周期函数 Awake、start、OnEnanle、OnDisable
        protected override void Awake()
        {
            base.Awake();
            // InitView runs before the event handlers are registered; those handlers are removed
            // only in OnDestroy, so the form keeps reacting while disabled.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(MONOSYSTEM_EVENT.FANSMATCH_SIGNIN_SUCCESS, new EventCenter.EventNoneHandler(UpdateSigninState));
            EventCenter.Instance.Register(MONOSYSTEM_EVENT.FANSMATCH_MATCH_NAME_ERROR, new EventCenter.EventNoneHandler(MatchNameError));
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(MONOSYSTEM_EVENT.FANSMATCH_SIGNIN_SUCCESS, new EventCenter.EventNoneHandler(UpdateSigninState));
            EventCenter.Instance.Unregister(MONOSYSTEM_EVENT.FANSMATCH_MATCH_NAME_ERROR, new EventCenter.EventNoneHandler(MatchNameError));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // Handlers are removed here rather than in OnDisable, matching their registration in
            // Awake.
            UnRegisterEventHandler();
        }
        #endregion
        #region 监听事件回调 OnAddListener OnRemoveListener
        public override void OnAddListener()
        {
            m_matchName_InputField.onValueChanged.AddListener((string tex) =>
           {
               // Every edit that leaves non-empty text sends its own check request, so typing a
               // name sends one request per change.
               if (!string.IsNullOrEmpty(m_matchName_InputField.text))
               {
                   MonoSingleton<FansMatchManager>.Instance.SendMsgNameCheck(m_matchName_InputField.text);
               }
           });
        }
        public override void OnRemoveListener()
        {
        }
        #endregion
        #region 按钮点击回调
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;

            if (mButton.HasBeenClicked()) return;//功能列表按钮有防抖间隔
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn_close:
                    CloseView();
                    break;
                case MButtonEventID.btn_create:
                    CreateMatchGame();
                    break;
                case MButtonEventID.btn_random:
                    // Random.Range with int bounds excludes the maximum, so the password is 100000
                    // to 999998 and always has six digits.
                    string str = UnityEngine.Random.Range(100000, 999999).ToString();
                    m_passwordTxt_Text.text = str;
                    break;
                case MButtonEventID.btn_rank:
                    // A missing entry for the current user or a state of 0 means there is no
                    // history, so no rank request is sent.
                    var anchorMatch = MonoSingleton<FansMatchManager>.Instance.anchorLsitResult.matchList.Find(data => data.anchorId == UserData.Instance.userId);
                    if (anchorMatch == null || anchorMatch.matchInfo.state == 0)
                    {
                        GameCommon.ShowTips("当前无历史水友赛");
                        return;
                    }
                    // The rank request takes its room and anchor from createResult rather than
                    // from anchorMatch found above.
                    MonoSingleton<FansMatchManager>.Instance.SendMsgRank(MonoSingleton<FansMatchManager>.Instance.createResult.matchInfo.roomId, MonoSingleton<FansMatchManager>.Instance.createResult.matchInfo.anchorId, 1);
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region 设置赛事
        public void InitView()
        {
            // With the password cleared, CreateMatchGame refuses to send until the random button
            // or a saved setting fills it in.
            m_passwordTxt_Text.text = "";
            // Dropdowns start locked and empty; only UpdateUI unlocks them, and only when settings
            // data is present.
            ChangeDropdownState(false);
            m_playType_Dropdown.options.Clear();
            m_playMode_Dropdown.options.Clear();
            m_poolChips_Dropdown.options.Clear();
            m_signinTime_Dropdown.options.Clear();
            m_matchTime_Dropdown.options.Clear();
            m_anchorGame_Dropdown.options.Clear();
            // The create button is shown and the tip and countdown are hidden; UpdateSigninState
            // reverses all three once a match exists.
            GameObjectEx.SetActiveEx(m_btn_create_GameObject, true);
            GameObjectEx.SetActiveEx(m_txt_tip_GameObject, false);
            GameObjectEx.SetActiveEx(m_txt_leftTime_Text.gameObject, false);
            // UpdateUI runs before the value-changed handlers below are added, so the values it
            // sets on this first call do not trigger the cascades.
            UpdateUI();
            // The options in m_playType_Dropdown list only the settings whose playMode has an
            // entry in PlayTypeDic, so the index is mapped back to its settings entry.
            m_playType_Dropdown.onValueChanged.AddListener(index =>
            {
                GameCommon.ColorDebug("rowan say m_playType_Dropdown:" + index.ToString());
                FansMatchSettingResult matchSettingResult = MonoSingleton<FansMatchManager>.Instance.matchSettingResult;
                if (matchSettingResult == null) return;
                List<FansMatchSettingInfo> fansMatchSettingInfos = matchSettingResult.settings;
                if (fansMatchSettingInfos == null) return;
                FansMatchSettingInfo fansMatchSettingInfo = GetSettingByPlayTypeIndex(fansMatchSettingInfos, index);
                List<string> dropdownPlaylist = new List<string>();
                // Modes missing from PlayModeDic are skipped, so option positions line up with
                // matchModes only while every mode is known; CreateMatchGame indexes matchModes by
                // this position.
                for (int i = 0; i < fansMatchSettingInfo.matchModes.Count; i++)
                {
                    if (PlayModeDic.ContainsKey(fansMatchSettingInfo.matchModes[i]))
                    {
                        dropdownPlaylist.Add(PlayModeDic[fansMatchSettingInfo.matchModes[i]]);
                    }
                }
                UpdateDropdownUI(m_playMode_Dropdown, dropdownPlaylist, false);
                // Dropdown.value raises onValueChanged only when the value actually changes, so
                // the play-mode handler below rebuilds its lists again only if the mode was not
                // already 0.
                m_playMode_Dropdown.value = 0;
                // Each list is refreshed after its value is reset, so its caption redraws here.
                m_playMode_Dropdown.RefreshShownValue();
                //报名时长
                List<string> DropdownSigninTimelist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfo.signinMinutes.Count; i++)
                {
                    DropdownSigninTimelist.Add(fansMatchSettingInfo.signinMinutes[i].ToString() + "分钟");
                }
                UpdateDropdownUI(m_signinTime_Dropdown, DropdownSigninTimelist, false);
                m_signinTime_Dropdown.value = 0;
                m_signinTime_Dropdown.RefreshShownValue();
                //比赛时长
                List<string> DropdownMatchTimelist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfo.matchScores.Count; i++)
                {
                    // Score and minute entries are paired by index, so matchScoreMinutes needs at
                    // least as many items as matchScores; a score of 10 with 5 minutes shows as
                    // 10分/5分钟.
                    DropdownMatchTimelist.Add(fansMatchSettingInfo.matchScores[i].ToString() + "分/" + fansMatchSettingInfo.matchScoreMinutes[i].ToString() + "分钟");
                }
                UpdateDropdownUI(m_matchTime_Dropdown, DropdownMatchTimelist, false);
                m_matchTime_Dropdown.value = 0;
                m_matchTime_Dropdown.RefreshShownValue();
                //底分
                List<string> DropdownMatchPoolChipslist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfo.poolChips.Count; i++)
                {
                    DropdownMatchPoolChipslist.Add(GameCommon.ConvertLongNum2DisplayStrNew(fansMatchSettingInfo.poolChips[i]));
                }
                // Passing false skips the 无 substitution that UpdateDropdownUI applies to an entry
                // equal to "0".
                UpdateDropdownUI(m_poolChips_Dropdown, DropdownMatchPoolChipslist, false);
                m_poolChips_Dropdown.value = 0;
                m_poolChips_Dropdown.RefreshShownValue();
            });
            m_playMode_Dropdown.onValueChanged.AddListener(index =>
           {
               GameCommon.ColorDebug("rowan say 比赛模式变更:" + index.ToString());
               FansMatchSettingResult matchSettingResult = MonoSingleton<FansMatchManager>.Instance.matchSettingResult;
               if (matchSettingResult == null) return;
               List<FansMatchSettingInfo> fansMatchSettingInfos = matchSettingResult.settings;
               if (fansMatchSettingInfos == null) return;
               // The settings entry is re-derived from the current play-type position, so this
               // works the same whether the user or the play-type handler changed the mode.
               FansMatchSettingInfo fansMatchSettingInfo = GetSettingByPlayTypeIndex(fansMatchSettingInfos, m_playType_Dropdown.value);
               if (fansMatchSettingInfo == null) return;
               //报名时长
               List<string> Dropdownlist1 = new List<string>();
               for (int i = 0; i < fansMatchSettingInfo.signinMinutes.Count; i++)
               {
                   Dropdownlist1.Add(fansMatchSettingInfo.signinMinutes[i].ToString() + "分钟");
               }
               UpdateDropdownUI(m_signinTime_Dropdown, Dropdownlist1, false);
               m_signinTime_Dropdown.value = 0;
               m_matchTime_Dropdown.RefreshShownValue();
               //比赛时长
               List<string> DropdownMatchTimelist = new List<string>();

               // The position, not the mode value, picks the list: position 0 gets score/minute
               // pairs, position 1 plain minutes, and any other position leaves the list empty.
               if (index == 0)
               {
                   for (int i = 0; i < fansMatchSettingInfo.matchScores.Count; i++)
                   {
                       DropdownMatchTimelist.Add(fansMatchSettingInfo.matchScores[i].ToString() + "分/" + fansMatchSettingInfo.matchScoreMinutes[i].ToString() + "分钟");
                   }
               }
               else if (index == 1)
               {
                   for (int i = 0; i < fansMatchSettingInfo.matchMinutes.Count; i++)
                   {
                       DropdownMatchTimelist.Add(fansMatchSettingInfo.matchMinutes[i].ToString() + "分钟");
                   }
               }
               UpdateDropdownUI(m_matchTime_Dropdown, DropdownMatchTimelist, false);
               m_matchTime_Dropdown.value = 0;
               m_matchTime_Dropdown.RefreshShownValue();
           });
        }
        public void SetView()
        {

        }
        public void CloseView()
        {
            // The anchor list is requested again before closing; the window is closed only if the
            // UI manager reports it active.
            MonoSingleton<FansMatchManager>.Instance.SendMsgAnchorListInfo();
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<FansMatchSetting>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<FansMatchSetting>();
            }
        }

        public void UpdateUI()
        {
            FansMatchSettingResult matchSettingResult = MonoSingleton<FansMatchManager>.Instance.matchSettingResult;
            // Without settings data this returns before unlocking the dropdowns, leaving them
            // empty and disabled.
            if (matchSettingResult == null) return;
            List<FansMatchSettingInfo> fansMatchSettingInfos = matchSettingResult.settings;
            if (fansMatchSettingInfos == null) return;
            // From here on the dropdowns are unlocked, whether or not a saved setting exists.
            ChangeDropdownState(true);
            LastSettingInfo lastSettingInfo = matchSettingResult.lastSetting;
            if (lastSettingInfo != null)
            {
                // A saved setting restores the title and password, so the form can be submitted
                // again without pressing random.
                m_matchName_InputField.text = lastSettingInfo.title;
                m_passwordTxt_Text.text = lastSettingInfo.secret;
                #region 玩法列表
                List<string> dropdownPlaylist = new List<string>();
                List<string> playTypelist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfos.Count; i++)
                {
                    FansMatchSettingInfo fansMatchSettingInfo = fansMatchSettingInfos[i];
                    // playTypelist runs parallel to the shown options so that the saved playMode
                    // can be turned into an option position.
                    if (PlayTypeDic.ContainsKey(fansMatchSettingInfo.playMode))
                    {
                        dropdownPlaylist.Add(PlayTypeDic[fansMatchSettingInfo.playMode]);
                        playTypelist.Add(fansMatchSettingInfo.playMode);
                    }
                }
                UpdateDropdownUI(m_playType_Dropdown, dropdownPlaylist, false);
                // If the saved playMode is not among the shown options, IndexOf returns -1, which
                // the dropdown clamps to 0.
                m_playType_Dropdown.value = playTypelist.IndexOf(lastSettingInfo.playMode);
                FansMatchSettingInfo fansMatchSettingInfo1 = null;
                // The first entry with the saved playMode supplies all the lists below; if none
                // matches, the other dropdowns stay empty.
                for (int i = 0; i < fansMatchSettingInfos.Count; i++)
                {
                    FansMatchSettingInfo fansMatchSettingInfo = fansMatchSettingInfos[i];
                    if (fansMatchSettingInfo.playMode == lastSettingInfo.playMode)
                    {
                        fansMatchSettingInfo1 = fansMatchSettingInfo;
                        break;
                    }
                }
                #endregion
                if (fansMatchSettingInfo1 != null)
                {
                    List<string> dropdownPlaylist2 = new List<string>();
                    for (int i = 0; i < fansMatchSettingInfo1.matchModes.Count; i++)
                    {
                        if (PlayModeDic.ContainsKey(fansMatchSettingInfo1.matchModes[i]))
                        {
                            dropdownPlaylist2.Add(PlayModeDic[fansMatchSettingInfo1.matchModes[i]]);
                        }
                    }
                    UpdateDropdownUI(m_playMode_Dropdown, dropdownPlaylist2, false);
                    // IndexOf searches the unfiltered matchModes, which matches the option
                    // position only while every mode is listed in PlayModeDic.
                    m_playMode_Dropdown.value = fansMatchSettingInfo1.matchModes.IndexOf(lastSettingInfo.matchModes);
                    //报名时长
                    List<string> DropdownSigninTimelist = new List<string>();
                    for (int i = 0; i < fansMatchSettingInfo1.signinMinutes.Count; i++)
                    {
                        DropdownSigninTimelist.Add(fansMatchSettingInfo1.signinMinutes[i].ToString() + "分钟");
                    }
                    UpdateDropdownUI(m_signinTime_Dropdown, DropdownSigninTimelist, false);
                    m_signinTime_Dropdown.value = fansMatchSettingInfo1.signinMinutes.IndexOf(lastSettingInfo.signinMinutes);
                    //比赛时长
                    List<string> matchTimeList = new List<string>();
                    // The saved mode value picks the match-time list: 1 uses score/minute pairs, 2
                    // plain minutes, and any other value leaves the list empty.
                    if (lastSettingInfo.matchModes == 1)
                    {
                        for (int i = 0; i < fansMatchSettingInfo1.matchScores.Count; i++)
                        {
                            matchTimeList.Add(fansMatchSettingInfo1.matchScores[i].ToString() + "分/" + fansMatchSettingInfo1.matchScoreMinutes[i].ToString() + "分钟");
                        }
                        UpdateDropdownUI(m_matchTime_Dropdown, matchTimeList, false);
                        m_matchTime_Dropdown.value = GetIndex();
                    }
                    else if (lastSettingInfo.matchModes == 2)
                    {
                        for (int i = 0; i < fansMatchSettingInfo1.matchMinutes.Count; i++)
                        {
                            matchTimeList.Add(fansMatchSettingInfo1.matchMinutes[i].ToString() + "分钟");
                        }
                        UpdateDropdownUI(m_matchTime_Dropdown, matchTimeList, false);
                        m_matchTime_Dropdown.value = fansMatchSettingInfo1.matchMinutes.IndexOf(lastSettingInfo.matchMinutes);
                    }

                    // Splits each option at '/' and checks whether the saved score and minutes
                    // appear as substrings of the two parts; the first hit wins and 0 is returned
                    // when nothing matches. Example: a saved 20 and 5 against 10分/5分钟 and 20分/5分钟
                    // gives 1.
                    int GetIndex()
                    {
                        for (int i = 0; i < matchTimeList.Count; i++)
                        {
                            var s = matchTimeList[i].Split('/');
                            if (s[0].Contains(lastSettingInfo.matchScores.ToString()))
                            {
                                if (s[1].Contains(lastSettingInfo.matchScoreMinutes.ToString()))
                                {
                                    return i;
                                }
                            }
                        }
                        return 0;
                    }
                    //底分
                    List<string> DropdownMatchPoolChipslist = new List<string>();
                    for (int i = 0; i < fansMatchSettingInfo1.poolChips.Count; i++)
                    {
                        DropdownMatchPoolChipslist.Add(GameCommon.ConvertLongNum2DisplayStrNew(fansMatchSettingInfo1.poolChips[i]));
                    }
                    UpdateDropdownUI(m_poolChips_Dropdown, DropdownMatchPoolChipslist, false);
                    // IndexOf compares the raw chip amount, not the formatted text shown in the
                    // options.
                    m_poolChips_Dropdown.value = fansMatchSettingInfo1.poolChips.IndexOf(lastSettingInfo.poolChips);
                    //主播游戏
                    UpdateDropdownUI(m_anchorGame_Dropdown, new List<string> { "是", "否" }, false);
                    // Saved anchorGame 1 selects option 0 (是) and any other value selects option 1
                    // (否); CreateMatchGame reverses this with 1 - value.
                    m_anchorGame_Dropdown.value = lastSettingInfo.anchorGame == 1 ? 0 : 1;
                }
            }
            else
            {
                List<string> dropdownPlaylist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfos.Count; i++)
                {
                    FansMatchSettingInfo settingInfo = fansMatchSettingInfos[i];
                    if (PlayTypeDic.ContainsKey(settingInfo.playMode))
                    {
                        dropdownPlaylist.Add(PlayTypeDic[settingInfo.playMode]);
                    }
                }
                UpdateDropdownUI(m_playType_Dropdown, dropdownPlaylist, false);
                m_playType_Dropdown.value = 0;
                // Without a saved setting, the entry of the first shown play type is used. This
                // assumes there is one.
                FansMatchSettingInfo fansMatchSettingInfo = GetSettingByPlayTypeIndex(fansMatchSettingInfos, 0);
                List<string> dropdownPlaylist1 = new List<string>();
                for (int i = 0; i < fansMatchSettingInfo.matchModes.Count; i++)
                {
                    if (PlayModeDic.ContainsKey(fansMatchSettingInfo.matchModes[i]))
                    {
                        dropdownPlaylist1.Add(PlayModeDic[fansMatchSettingInfo.matchModes[i]]);
                    }
                }
                UpdateDropdownUI(m_playMode_Dropdown, dropdownPlaylist1, false);
                m_playMode_Dropdown.value = 0;
                //报名时长
                List<string> DropdownSigninTimelist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfo.signinMinutes.Count; i++)
                {
                    DropdownSigninTimelist.Add(fansMatchSettingInfo.signinMinutes[i].ToString() + "分钟");
                }
                UpdateDropdownUI(m_signinTime_Dropdown, DropdownSigninTimelist, false);
                m_signinTime_Dropdown.value = 0;
                //比赛时长
                List<string> DropdownMatchTimelist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfo.matchScores.Count; i++)
                {
                    DropdownMatchTimelist.Add(fansMatchSettingInfo.matchScores[i].ToString() + "分/" + fansMatchSettingInfo.matchScoreMinutes[i].ToString() + "分钟");
                }
                UpdateDropdownUI(m_matchTime_Dropdown, DropdownMatchTimelist, false);
                m_matchTime_Dropdown.value = 0;
                //底分
                List<string> DropdownMatchPoolChipslist = new List<string>();
                for (int i = 0; i < fansMatchSettingInfo.poolChips.Count; i++)
                {
                    DropdownMatchPoolChipslist.Add(GameCommon.ConvertLongNum2DisplayStrNew(fansMatchSettingInfo.poolChips[i]));
                }
                // Only this call passes true, so an entry of "0" shows as 无 on a fresh form but
                // not after a play-type change.
                UpdateDropdownUI(m_poolChips_Dropdown, DropdownMatchPoolChipslist, true);
                m_poolChips_Dropdown.value = 0;
                //主播游戏
                UpdateDropdownUI(m_anchorGame_Dropdown, new List<string> { "是", "否" }, false);
                m_anchorGame_Dropdown.value = 0;
            }
        }
        /// <summary>
        /// Locks or unlocks all six dropdowns together; calling it with no argument unlocks them.
        /// </summary>
        public void ChangeDropdownState(bool canSelect = true)
        {
            m_playType_Dropdown.interactable = canSelect;
            m_playMode_Dropdown.interactable = canSelect;
            m_poolChips_Dropdown.interactable = canSelect;
            m_signinTime_Dropdown.interactable = canSelect;
            m_matchTime_Dropdown.interactable = canSelect;
            m_anchorGame_Dropdown.interactable = canSelect;
        }
        /// <summary>
        /// Replaces the options but sets neither value nor caption; callers assign value afterwards
        /// and, in the handlers, call RefreshShownValue. With isPoolChip, an entry exactly equal to
        /// "0" is shown as 无.
        /// </summary>
        public void UpdateDropdownUI(Dropdown dropdown, List<string> data, bool isPoolChip = false)
        {
            dropdown.options.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                Dropdown.OptionData opData = new Dropdown.OptionData();
                if (isPoolChip)
                {
                    opData.text = data[i] == "0" ? "无" : data[i];
                }
                else
                {
                    opData.text = data[i];
                }
                dropdown.options.Add(opData);
            }
        }
        /// <summary>
        /// Counts only entries whose playMode is in PlayTypeDic, matching how the play-type options
        /// are built. Example: for [A known, B unknown, C known], index 1 skips A, passes B and
        /// returns C; an index past the last known entry, or a negative one, returns null.
        /// </summary>
        private FansMatchSettingInfo GetSettingByPlayTypeIndex(List<FansMatchSettingInfo> infos, int index)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                if (PlayTypeDic.ContainsKey(infos[i].playMode))
                {
                    if (index == 0) return infos[i];
                    index--;
                }
            }
            return null;
        }
        public void CreateMatchGame()
        {
            // The title is read from m_matchTitle_Text and the password from m_passwordTxt_Text;
            // if either is empty, a tip is shown and no request is sent.
            string match_title = m_matchTitle_Text.text;
            string match_secret = m_passwordTxt_Text.text;
            if (string.IsNullOrEmpty(match_title) || string.IsNullOrEmpty(match_secret))
            {
                GameCommon.ShowTips("比赛设置未完成");
                return;
            }
            FansMatchSettingResult matchSettingResult = MonoSingleton<FansMatchManager>.Instance.matchSettingResult;
            if (matchSettingResult == null) return;
            List<FansMatchSettingInfo> fansMatchSettingInfos = matchSettingResult.settings;
            if (fansMatchSettingInfos == null) return;
            // The play-type value is mapped back to its settings entry. The other dropdown values
            // are used straight as indices into that entry's lists, which stays consistent only
            // while each of those options maps one to one with its list entry.
            FansMatchSettingInfo fansMatchSettingInfo = GetSettingByPlayTypeIndex(fansMatchSettingInfos, m_playType_Dropdown.value);
            if (fansMatchSettingInfo == null) return;

            string matchPlayMode = fansMatchSettingInfo.playMode;
            int matchModes = fansMatchSettingInfo.matchModes[m_playMode_Dropdown.value];
            long match_pool_chips = fansMatchSettingInfo.poolChips[m_poolChips_Dropdown.value];
            int match_signin_minutes = fansMatchSettingInfo.signinMinutes[m_signinTime_Dropdown.value];
            // Option 0 (是) gives 1 and option 1 (否) gives 0.
            int anchor_game = 1 - m_anchorGame_Dropdown.value;
            // Fields that do not apply to the chosen mode are sent as 0; a mode other than 1 or 2
            // sends all three as 0.
            int match_minutes = 0;
            int match_scores = 0;
            int match_score_minutes = 0;
            if (matchModes == 1)//抢分
            {
                match_scores = fansMatchSettingInfo.matchScores[m_matchTime_Dropdown.value];
                match_score_minutes = fansMatchSettingInfo.matchScoreMinutes[m_matchTime_Dropdown.value];
            }
            else if (matchModes == 2) //胜局
            {
                match_minutes = fansMatchSettingInfo.matchMinutes[m_matchTime_Dropdown.value];
            }
            MonoSingleton<FansMatchManager>.Instance.SendMsgCreate(match_title, match_secret, matchPlayMode, matchModes, match_pool_chips, anchor_game, match_signin_minutes, match_minutes, match_scores, match_score_minutes);
        }

        /// <summary>
        /// Runs on FANSMATCH_SIGNIN_SUCCESS and reads createResult; a missing result or match info
        /// does nothing.
        /// </summary>
        public void UpdateSigninState()
        {
            FansMatchCreateResult createResult = MonoSingleton<FansMatchManager>.Instance.createResult;
            if (createResult == null) return;
            FansMatchMatchInfo fansMatchMatchInfo = createResult.matchInfo;
            if (fansMatchMatchInfo == null) return;
            // Once signed in, the form closes and the ready view opens in the Ready state.
            if (fansMatchMatchInfo.hasSignin)
            {
                CloseView();
                MonoSingleton<FansMatchManager>.Instance.OpenReadyView(FansMatchReadyState.Ready);
                return;
            }
            // Otherwise every input is locked, the create button gives way to the tip, and the
            // remaining time from leftSeconds is counted down.
            m_matchName_InputField.enabled = false;
            m_btn_random_MButton.interactable = false;
            ChangeDropdownState(false);
            GameObjectEx.SetActiveEx(m_btn_create_GameObject, false);
            GameObjectEx.SetActiveEx(m_txt_tip_GameObject, true);
            GameObjectEx.SetActiveEx(m_txt_leftTime_Text.gameObject, true);
            matchLeftTime = fansMatchMatchInfo.leftSeconds;
            StartCoroutine(UpdateLeftTime());
        }
        /// <summary>
        /// Maps server playMode keys to shown names; a settings entry whose key is missing here is
        /// hidden from the play-type list and skipped by GetSettingByPlayTypeIndex.
        /// </summary>
        Dictionary<string, string> PlayTypeDic = new Dictionary<string, string>
        {
            {"friendly_match_combo_bomb","连炸斗地主"},
            {"friendly_match_zhahongyan","炸红眼"}
        };
        /// <summary>
        /// Maps matchModes values to names; CreateMatchGame treats 1 as score-based timing and 2 as
        /// plain minutes.
        /// </summary>
        Dictionary<int, string> PlayModeDic = new Dictionary<int, string>
        {
            {1,"抢分赛"},
            {2,"胜局赛"}
        };
        /// <summary>
        /// Seconds left, shown and then decremented once per UpdateLeftTime step.
        /// </summary>
        public int matchLeftTime;
        /// <summary>
        /// 警告时间倒计时
        /// </summary>
        private IEnumerator UpdateLeftTime()
        {
            // Each step shows the current value before decrementing, so a start of 90 shows 01:30
            // first, and the form closes one second after 00:01 is shown; 00:00 is never
            // displayed.
            if (matchLeftTime > 0)
            {
                m_txt_leftTime_Text.text = GetTimeFormat(matchLeftTime);
                matchLeftTime--;
            }
            else
            {
                // StopAllCoroutines ends the chain, along with any other coroutine on this
                // component, before the form closes.
                StopAllCoroutines();
                CloseView();
            }
            yield return new WaitForSeconds(1);
            // Instead of looping, each step waits a second and then starts a fresh copy of itself.
            StartCoroutine(UpdateLeftTime());
        }

        /// <summary>
        /// 时间转格式
        /// </summary>
        public string GetTimeFormat(int leftTime)
        {
            string str = "";
            // Example: 90061 s leaves 3661 after whole days, 61 after whole hours and 1 after
            // whole minutes, giving day 1, hour 1, minute 1, sec 1, shown as 1天 01:01:01.
            int totalHours = leftTime % (24 * 3600);          //24小时后剩下的秒数
            int totalMinutes = totalHours % 3600;             //1小时后剩下的秒数
            int totalSeconds = totalMinutes % 60;             //1分钟后剩下的秒数
            int day = (int)Mathf.Floor((leftTime / (24 * 3600)));   //天
            int hour = (int)Mathf.Floor((totalHours / 3600));  //小时
            int minute = (int)Mathf.Floor((totalMinutes / 60));//分钟
            int sec = (int)Mathf.Floor(totalSeconds);           //秒
            // Leading zero units are dropped from the format: 3725 shows as 01:02:05 and 125 as
            // 02:05.
            if (day > 0)
            {
                str = string.Format("{0}天 {1:d2}:{2:d2}:{3:d2}", day, hour, minute, sec);
            }
            else if (hour > 0)
            {
                str = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, sec);
            }
            else
            {
                str = string.Format("{0:d2}:{1:d2}", minute, sec);
            }
            return str;
        }

        public void MatchNameError()
        {
            // Runs on FANSMATCH_MATCH_NAME_ERROR and replaces the typed name with ***.
            m_matchName_InputField.text = "***";
        }
        #endregion
    }
}
