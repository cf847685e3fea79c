/*
 * Lets a player configure a new fans match from the per-mode option lists in FansMatchManager310's
 * matchSettingResult. The chosen play mode's index decides which lists fill the match mode, prize
 * pool, duration and sign-in dropdowns. Each dropdown's option order mirrors its source list, so a
 * selected index is later used directly as an index into that list. Pressing create only sends a
 * name check; the confirm window opens when the name-check success event arrives, and the
 * selections are then packed into a FansMatchSettingInfo310. A random six-digit password is
 * generated on every enable and on demand.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DDZ;
using System;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UIFansMatchSettingView310 : UIAniBaseView
    {
        /// <summary>
        /// Index of the play mode whose option lists are currently loaded. Starting at -1 makes the
        /// first OnPlayModeValueChanged call, with index 0, rebuild the dependent dropdowns instead
        /// of returning early.
        /// </summary>
        int curPlayMode = -1;
        Dropdown playMode;
        Dropdown matchMode;
        Dropdown poolChips;
        Dropdown signinTime;
        Dropdown matchTime;
        Dropdown anchorGame;
        Text passwordTxt;
        Text nameTip;
        Text matchTitle;
        InputField matchName;
        GameObject objTip;
        Text leftTime;
        GameObject objTiming;
        Dropdown timingHour;
        Dropdown timingMinute;
        Text timingDay;

        UISoundButton btnCreate;
        UISoundButton btnRandom;
        UISoundButton btnClose;
        UISoundButton btnRank;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // After Reset, each CurrentObject call returns the next registered object. The order
            // of these assignments must therefore match the order of objects on
            // UIRuntimeComponents; a field added out of order shifts every later cast and leaves
            // fields null.
            var uiRComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRComponents.Reset();
            playMode = uiRComponents.CurrentObject() as Dropdown;
            matchMode = uiRComponents.CurrentObject() as Dropdown;
            poolChips = uiRComponents.CurrentObject() as Dropdown;
            signinTime = uiRComponents.CurrentObject() as Dropdown;
            matchTime = uiRComponents.CurrentObject() as Dropdown;
            anchorGame = uiRComponents.CurrentObject() as Dropdown;
            passwordTxt = uiRComponents.CurrentObject() as Text;
            nameTip = uiRComponents.CurrentObject() as Text;
            matchTitle = uiRComponents.CurrentObject() as Text;
            matchName = uiRComponents.CurrentObject() as InputField;
            objTip = uiRComponents.CurrentObject() as GameObject;
            leftTime = uiRComponents.CurrentObject() as Text;
            objTiming = uiRComponents.CurrentObject() as GameObject;
            timingHour = uiRComponents.CurrentObject() as Dropdown;
            timingMinute = uiRComponents.CurrentObject() as Dropdown;
            timingDay = uiRComponents.CurrentObject() as Text;
            btnCreate = uiRComponents.CurrentObject() as UISoundButton;
            btnRandom = uiRComponents.CurrentObject() as UISoundButton;
            btnClose = uiRComponents.CurrentObject() as UISoundButton;
            btnRank = uiRComponents.CurrentObject() as UISoundButton;
        }

        /// <summary>
        /// The listeners below use fields filled by InitUi, so InitUi must already have run when
        /// Awake executes.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            btnClose.AddListener(OnbtnCloseClicked, true, false);
            btnCreate.AddListener(OnbtnCreateClicked, true);
            btnRandom.AddListener(OnbtnRandomClicked, true);
            // Only playMode rebuilds other dropdowns. matchMode, poolChips, matchTime and
            // anchorGame have no listeners and are read only when the confirm view is built.
            playMode.onValueChanged.AddListener(OnPlayModeValueChanged);
            signinTime.onValueChanged.AddListener(OnSigninTimeChanged);
            // Both timing dropdowns share one handler because CheckTiming always rereads both
            // current selections.
            timingHour.onValueChanged.AddListener(OnTimingChanged);
            timingMinute.onValueChanged.AddListener(OnTimingChanged);
        }

        /// <summary>
        /// Rebuilds all option lists each time the window is shown, so data changed in the manager
        /// while it was hidden is picked up on reopen.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        #region event
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_NAMECHECKSUCCESS, OnNameCheckSuccess);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_NAMECHECKSUCCESS, OnNameCheckSuccess);
        }
        #endregion

        private void SetView()
        {
            var result = MonoSingleton<FansMatchManager310>.Instance.matchSettingResult;
            // Without settings there is nothing to index, so the dropdowns keep whatever options
            // they had and no new password is generated.
            if (result == null || result.settings == null)
                return;
            var playModeOptions = new List<string>();
            // Option i names settings[i].playMode, so the dropdown index equals the settings index
            // that later becomes curPlayMode.
            for (int i = 0; i < result.settings.Count; i++)
            {
                playModeOptions.Add(MonoSingleton<FansMatchManager310>.Instance.playModeDic[result.settings[i].playMode]);
            }
            UpdateDropdownUI(playMode, playModeOptions);

            // In OpenConfirmView, index 0 of this dropdown becomes anchorGame 1 and index 1
            // becomes 0, so the two entries must stay in this order.
            var anchorGameOptions = new List<string> { "是", "否" };
            UpdateDropdownUI(anchorGame, anchorGameOptions);

            var hourOptions = new List<string>();
            for (var i = 0; i < 24; i++)
            {
                // D2 pads to two digits, so 7 becomes "07". CheckTiming parses these texts back to
                // integers, so they must stay plain numbers.
                hourOptions.Add(i.ToString("D2"));
            }
            UpdateDropdownUI(timingHour, hourOptions);

            var minuteOptions = new List<string>();
            for (var i = 0; i < 60; i++)
            {
                minuteOptions.Add(i.ToString("D2"));
            }
            UpdateDropdownUI(timingMinute, minuteOptions);

            passwordTxt.text = RandSecret();
            // When a previous setting exists, only its title is restored; the play mode and its
            // dependent dropdowns still start from the first entry.
            if (result.lastSetting != null)
                SetLastSettings(result.lastSetting);
            else
                OnPlayModeValueChanged(0);
        }

        /// <summary>
        /// Restores the match name from an earlier setting, then loads the first play mode's option
        /// lists.
        /// </summary>
        private void SetLastSettings(FansMatchSettingInfo310 settings)
        {
            matchName.text = settings.title;
            OnPlayModeValueChanged(0);
        }

        /// <summary>
        /// Replaces every option with the given texts, or does nothing when options is null. It
        /// neither resets value nor refreshes the caption, so callers that need the first option
        /// shown set value to 0 and call RefreshShownValue themselves.
        /// </summary>
        private void UpdateDropdownUI(Dropdown dropdown, List<string> options)
        {
            if (options == null) return;
            dropdown.options.Clear();
            foreach (var option in options)
            {
                var optionData = new Dropdown.OptionData();
                optionData.text = option;
                dropdown.options.Add(optionData);
            }
        }

        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchSettingView310>();
        }

        /// <summary>
        /// Creation is two-step: this only asks the server to check the name, and OpenConfirmView
        /// runs from the success event registered in OnAddListener.
        /// </summary>
        private void OnbtnCreateClicked()
        {
            var result = MonoSingleton<FansMatchManager310>.Instance.matchSettingResult;
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchNameCheck(matchName.text);
        }

        void OnbtnRandomClicked()
        {
            passwordTxt.text = RandSecret();
        }

        /// <summary>
        /// Range with integer bounds excludes the upper bound, so the result lies between 100000
        /// and 999999 and always has six digits.
        /// </summary>
        string RandSecret()
        {
            return UnityEngine.Random.Range(100000, 1000000).ToString();
        }

        /// <summary>
        /// Reloads the match mode, prize pool, match duration and sign-in time dropdowns from
        /// settings[index]. Any list that is null is skipped, so that dropdown keeps its previous
        /// options. Each rebuilt dropdown is set back to its first entry.
        /// </summary>
        private void OnPlayModeValueChanged(int index)
        {
            // Without this check, reselecting the loaded mode would reset the user's choices in
            // the dependent dropdowns to their first entries.
            if (curPlayMode == index)
                return;

            curPlayMode = index;
            var result = MonoSingleton<FansMatchManager310>.Instance.matchSettingResult;
            if (result.settings[index].matchModes != null)
            {
                var matchModeOptions = new List<string>();
                for (int i = 0; i < result.settings[index].matchModes.Count; i++)
                {
                    matchModeOptions.Add(MonoSingleton<FansMatchManager310>.Instance.matchModeDic[result.settings[index].matchModes[i]]);
                }
                UpdateDropdownUI(matchMode, matchModeOptions);
                matchMode.value = 0;
                matchMode.RefreshShownValue();
            }
            
            if (result.settings[index].poolChips != null)
            {
                var poolChipsOptions = new List<string>();
                for (int i = 0; i < result.settings[index].poolChips.Count; i++)
                {
                    // Positive amounts are formatted with ConvertLongNum2DisplayStr, while zero or
                    // negative amounts show a fixed label. Every amount keeps its slot, so
                    // dropdown indices still line up with poolChips.
                    if (result.settings[index].poolChips[i] > 0)
                        poolChipsOptions.Add(GameCommon.ConvertLongNum2DisplayStr(result.settings[index].poolChips[i]));
                    else
                        poolChipsOptions.Add("无");
                }
                UpdateDropdownUI(poolChips, poolChipsOptions);
                poolChips.value = 0;
                poolChips.RefreshShownValue();
            }

            if (result.settings[index].matchMinutes != null)
            {
                var matchMinutesOptions = new List<string>();
                for (int i = 0; i < result.settings[index].matchMinutes.Count; i++)
                {
                    // Each entry is the minute count followed by a fixed unit suffix. Options are
                    // added in list order, so matchTime.value indexes matchMinutes directly.
                    matchMinutesOptions.Add(string.Format("{0}分钟", result.settings[index].matchMinutes[i]));
                }
                UpdateDropdownUI(matchTime, matchMinutesOptions);
                matchTime.value = 0;
                matchTime.RefreshShownValue();
            }

            if (result.settings[index].startMinutes != null)
            {
                var startMinutesOptions = new List<string>();
                for (int i = 0; i < result.settings[index].startMinutes.Count; i++)
                {
                    startMinutesOptions.Add(string.Format("{0}分钟", result.settings[index].startMinutes[i]));
                }
                UpdateDropdownUI(signinTime, startMinutesOptions);
                signinTime.value = 0;
                signinTime.RefreshShownValue();
            }
        }

        private void OnSigninTimeChanged(int index)
        {
        }

        private void OnTimingChanged(int index)
        {
            CheckTiming();
        }

        /// <summary>
        /// Shows timingDay when the chosen hour and minute are at or before the current local time,
        /// meaning that time has already passed today.
        /// </summary>
        private void CheckTiming()
        {
            var hour = int.Parse(timingHour.options[timingHour.value].text);
            var minute = int.Parse(timingMinute.options[timingMinute.value].text);
            var date = DateTime.Now;
            // && binds tighter than ||, so the test reads "hour already past, or same hour with
            // the minute reached". At 14:30, a choice of 13:59 or 14:30 shows the text, while
            // 14:31 hides it.
            timingDay.SetActiveEx(date.Hour > hour || date.Hour == hour && date.Minute >= minute);
        }

        private void OnNameCheckSuccess()
        {
            OpenConfirmView();
        }

        /// <summary>
        /// Builds the setting from the current selections, with each dropdown value indexing the
        /// same settings[curPlayMode] list that filled that dropdown, then opens the confirm window
        /// with it.
        /// </summary>
        private void OpenConfirmView()
        {
            var result = MonoSingleton<FansMatchManager310>.Instance.matchSettingResult;
            var settingInfo = new FansMatchSettingInfo310();
            settingInfo.title = matchName.text;
            settingInfo.secret = passwordTxt.text;
            settingInfo.playMode = result.settings[curPlayMode].playMode;
            settingInfo.matchMode = result.settings[curPlayMode].matchModes[matchMode.value];
            settingInfo.poolChip = result.settings[curPlayMode].poolChips[poolChips.value];
            // startMode is fixed at 1 in this view.
            settingInfo.startMode = 1;
            settingInfo.startMinute = result.settings[curPlayMode].startMinutes[signinTime.value];
            settingInfo.matchMinute = result.settings[curPlayMode].matchMinutes[matchTime.value];
            settingInfo.anchorGame = 1- anchorGame.value; //是否主播玩游戏

            var viewData = new UIFansMatchSettingConfirmView310.ViewData();
            viewData.settingInfo = settingInfo;
            DDZUIMgr.Instance.OpenWindow<UIFansMatchSettingConfirmView310>(null, viewData);
        }
    }
}
