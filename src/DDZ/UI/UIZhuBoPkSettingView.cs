/*
 * Lets the user set up an anchor PK challenge from the options in ZhuBoPkMgr.ChallengeSettingInfo:
 * preparation times, a mode 0 with minute limits, a mode 1 with coin targets, and a list of play
 * types. InitView fills the dropdowns and adds listeners that write choices into a
 * PkChallengeSettingInfoOptVo. It then seeds that object with first-option defaults and applies
 * defaultOpt when it has four entries. Button clicks switch the mode, pick a preparation time or
 * send the object through SendPkOptMsg. The object's mode field decides which dropdown may write
 * modeOptValue, and OnDisable clears the challenge data held by the manager.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
namespace DDZ.UI
{
    public partial class UIZhuBoPkSettingView : UIAniBaseView
    {
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            InitView();
        }

        /// <summary>
        /// Hiding this window discards the manager's challenge options and target index, so they
        /// are no longer available once the window is disabled.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<ZhuBoPkMgr>.Instance.targetChallengeIndex = 0;
            MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo = null;
        }
        
        /// <summary>
        /// Pairs with the RegisterButton call in Awake.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// A fresh option object is created even when no setting info exists, so btn_create always
        /// has an object to send; in that case the dropdowns are left as they are.
        /// </summary>
        private void InitView()
        {
            _mPkChallengeSettingInfoOptVo = new PkChallengeSettingInfoOptVo();
            if (MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo is { } info)
            {
                // The labels expect prepareTime to hold at least three entries; for example, [5,
                // 10, 15] gives 5分钟, 10分钟 and 15分钟, while a null list prints only the unit text.
                m_TimeTxt1_Text.text = $"{info.opt.prepareTime?[0]}分钟";
                m_TimeTxt2_Text.text = $"{info.opt.prepareTime?[1]}分钟";
                m_TimeTxt3_Text.text = $"{info.opt.prepareTime?[2]}分钟";

                // Each option becomes one label, e.g. 10 becomes 限时10分钟 and 5 becomes 目标5亿. Label
                // index equals option index, and the listeners below rely on that.
                List<string> timeList = info.opt.speedModeOpt.Select(t => $"限时{t}分钟").ToList();
                UpdateDropdownUI(m_targetTime_Dropdown, timeList);
                List<string> targetCoinList = info.opt.flagModeOpt.Select(t => $"目标{t}亿").ToList();
                UpdateDropdownUI(m_targetCoin_Dropdown, targetCoinList);
                List<string> playTypeList = new List<string>();
                foreach (string playMode in info.opt.playMode)
                {
                    switch (playMode)
                    {
                        case "all":
                            playTypeList.Add("不限玩法");
                            break;
                        case "chip_bdk":
                            playTypeList.Add("飚得快金币模式");
                            break;
                        case "xueliubabao_baihua":
                            playTypeList.Add("百花七星");
                            break;
                        case "zhahongyan":
                            playTypeList.Add("炸红眼");
                            break;
                        case "dark_cards":
                            playTypeList.Add("暗牌");
                            break;
                        default:
                            playTypeList.Add(playMode);
                            break;
                    }
                }

                UpdateDropdownUI(m_playType_Dropdown, playTypeList);

                

                // These listeners are added before the defaults are applied, so setting a dropdown
                // value further down runs them too, because Unity's Dropdown fires onValueChanged
                // whenever its value changes.
                m_playType_Dropdown.onValueChanged.AddListener((index) =>
                {
                    GameCommon.ColorDebug($"tester say m_playType_Dropdown:{index}");
                    // The dropdown index matches playMode because every entry adds one option; an
                    // unknown mode is shown by its raw name.
                    _mPkChallengeSettingInfoOptVo.playMode = info.opt.playMode[index];
                });
                // The target dropdown writes modeOptValue only while mode is 1, and the time
                // dropdown only while mode is 0, so moving the inactive dropdown never overwrites
                // the active mode's value.
                m_targetCoin_Dropdown.onValueChanged.AddListener((index) =>
                {
                    GameCommon.ColorDebug($"tester say m_targetCoin_Dropdown:{index}");
                    if (_mPkChallengeSettingInfoOptVo.mode == 1)
                    {
                        _mPkChallengeSettingInfoOptVo.modeOptValue = info.opt.flagModeOpt[index];
                    }
                });
                m_targetTime_Dropdown.onValueChanged.AddListener((index) =>
                {
                    GameCommon.ColorDebug($"tester say m_targetTime_Dropdown:{index}");
                    if (_mPkChallengeSettingInfoOptVo.mode == 0)
                    {
                        _mPkChallengeSettingInfoOptVo.modeOptValue = info.opt.speedModeOpt[index];
                    }
                });
                
                // 默认使用参数
                _mPkChallengeSettingInfoOptVo.mode = 0;
                // The defaults take the first play mode and the first time limit in mode 0, which
                // expects playMode and speedModeOpt to be non-empty. A null prepareTime gives 0.
                _mPkChallengeSettingInfoOptVo.playMode = info.opt.playMode[0];
                _mPkChallengeSettingInfoOptVo.modeOptValue = info.opt.speedModeOpt[0];
                _mPkChallengeSettingInfoOptVo.prepareTime = info.opt.prepareTime?[0] ?? 0;
                // defaultOpt holds indices into the time, target and play-type dropdowns, then the
                // mode as 0 or 1. Mode is still 0 while the dropdowns are set, so the target
                // dropdown's listener does not change modeOptValue yet.
                if (info.defaultOpt is { Count: 4 })
                {
                    m_targetTime_Dropdown.value = info.defaultOpt[0]; 
                    m_targetCoin_Dropdown.value = info.defaultOpt[1];
                    m_playType_Dropdown.value = info.defaultOpt[2];
                    // Runs the button at list position 3 plus the mode through OnButtonClick as if
                    // it were clicked, e.g. mode 1 picks the fifth button in the component's list;
                    // the HasBeenClicked guard applies to this call too.
                    OnButtonClick(ButtonList[3 + info.defaultOpt[3]]);

                    // Matches the dropdown layout to the mode defaultOpt selected.
                    m_targetCoin_Dropdown.interactable = info.defaultOpt[3] == 1;
                    m_targetTime_Dropdown.interactable = info.defaultOpt[3] == 0;
                }
            }
        }

        /// <summary>
        /// Replaces all options with one per string, in order, and RefreshShownValue updates the
        /// caption for the new list. An empty list leaves no options, and the selected index itself
        /// is not changed here.
        /// </summary>
        private void UpdateDropdownUI(UnityEngine.UI.Dropdown dropdown, List<string> data)
        {
            dropdown.options.Clear();
            foreach (var option in data)
            {
                var optionData = new UnityEngine.UI.Dropdown.OptionData
                {
                    text = option,
                };
                dropdown.options.Add(optionData);
            }
            dropdown.RefreshShownValue();
        }

        /// <summary>
        /// 注册按钮
        /// </summary>
        private void RegisterButton()
        {
            // ButtonList becomes the component's own list object, so later Remove and Clear calls
            // change that list as well, and InitView's indexed button lookup follows the
            // component's order.
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        /// <summary>
        /// 反注册按钮
        /// </summary>
        private void UnRegisterButton()
        {
            // Backward iteration keeps indices valid while RemoveButtonListener removes each entry
            // from the same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 增加监听
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // Clearing listeners first leaves a single OnButtonClick subscription per button, even
            // if the button is registered twice.
            if (mButton != null)
            {
                //1.Add
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                //3.先移除监听。
                mButton.RemoveAllListeners();
                //4.再添加監聽
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }


        /// <summary>
        /// 按钮事件分发
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            // Clicks from null buttons, or from buttons for which HasBeenClicked is true, are
            // dropped; eventIDs with no matching case do nothing.
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn_close:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkSettingView>();
                    break;
                case MButtonEventID.SpeedRunBtn:
                    // modeOptValue first holds the raw dropdown index and is replaced by the
                    // matching speedModeOpt entry when that index is in range, e.g. index 1 with
                    // options [10, 20] gives 20.
                    _mPkChallengeSettingInfoOptVo.mode = 0;
                    _mPkChallengeSettingInfoOptVo.modeOptValue = m_targetTime_Dropdown.value;
                    m_targetCoin_Dropdown.interactable = false;
                    m_targetTime_Dropdown.interactable = true;
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo is { } info1)
                    {
                        if (m_targetTime_Dropdown.value < info1.opt.speedModeOpt.Count)
                        {
                            _mPkChallengeSettingInfoOptVo.modeOptValue = info1.opt.speedModeOpt[m_targetTime_Dropdown.value];
                        }
                    }
                    break;
                case MButtonEventID.RaceFlagtBtn:
                    // No value is written before the range check: if the target index is out of
                    // range or no setting info exists, modeOptValue keeps whatever it held before.
                    _mPkChallengeSettingInfoOptVo.mode = 1;
                    m_targetCoin_Dropdown.interactable = true;
                    m_targetTime_Dropdown.interactable = false;
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo is { } info2)
                    {
                        if (m_targetCoin_Dropdown.value < info2.opt.flagModeOpt.Count)
                        {
                            _mPkChallengeSettingInfoOptVo.modeOptValue = info2.opt.flagModeOpt[m_targetCoin_Dropdown.value];
                        }
                    }
                    break;
                case MButtonEventID.TimeBtn1:
                    // Each time button copies its own prepareTime entry only when the list is long
                    // enough; the null-conditional chain also skips missing setting info or a
                    // missing list.
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo?.opt.prepareTime?.Count > 0)
                    {
                        _mPkChallengeSettingInfoOptVo.prepareTime = MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo.opt.prepareTime[0];
                    }
                    break;
                case MButtonEventID.TimeBtn2:
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo?.opt.prepareTime?.Count > 1)
                    {
                        _mPkChallengeSettingInfoOptVo.prepareTime = MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo.opt.prepareTime[1];
                    }
                    break;
                case MButtonEventID.TimeBtn3:
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo?.opt.prepareTime?.Count > 2)
                    {
                        _mPkChallengeSettingInfoOptVo.prepareTime = MonoSingleton<ZhuBoPkMgr>.Instance.ChallengeSettingInfo.opt.prepareTime[2];
                    }
                    break;
                case MButtonEventID.btn_create:
                    // Sends the object as built up by the defaults, the dropdown listeners and the
                    // button cases above.
                    MonoSingleton<ZhuBoPkMgr>.Instance.SendPkOptMsg(_mPkChallengeSettingInfoOptVo);
                    break;
            }
        }
    }
}
