/*
 * Declares the setting window's widget fields, the option object it fills and its button IDs, and
 * binds the widgets in order from the UIRuntimeComponents on the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine.UI;
namespace DDZ.UI
{
    public partial class UIZhuBoPkSettingView
    {
        public Dropdown m_playType_Dropdown;
        public Dropdown m_targetCoin_Dropdown;
        public Dropdown m_targetTime_Dropdown;
        public Text m_TimeTxt1_Text;
        public Text m_TimeTxt2_Text;
        public Text m_TimeTxt3_Text;

        /// <summary>
        /// Created in InitView and updated by the dropdown listeners and buttons until btn_create
        /// sends it.
        /// </summary>
        private PkChallengeSettingInfoOptVo _mPkChallengeSettingInfoOptVo;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Each CurrentObject call after Reset yields the next object, so these six must keep
            // the component's order: three dropdowns, then three time labels.
            runtimeComponents.Reset();
            m_playType_Dropdown = runtimeComponents.CurrentObject() as Dropdown;
            m_targetCoin_Dropdown = runtimeComponents.CurrentObject() as Dropdown;
            m_targetTime_Dropdown = runtimeComponents.CurrentObject() as Dropdown;
            m_TimeTxt1_Text = runtimeComponents.CurrentObject() as Text;
            m_TimeTxt2_Text = runtimeComponents.CurrentObject() as Text;
            m_TimeTxt3_Text = runtimeComponents.CurrentObject() as Text;
        }

        /// <summary>
        /// 注册按钮
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 按钮枚举
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1, //关闭
            /// <summary>
            /// Values continue from 1, so SpeedRunBtn is 2, RaceFlagtBtn is 3, TimeBtn1 to TimeBtn3
            /// are 4 to 6 and btn_create is 7; each button's eventID must use these numbers.
            /// </summary>
            SpeedRunBtn, // 飚分快速模式选择
            RaceFlagtBtn, // 红旗赛选择
            TimeBtn1, // 时间选择
            TimeBtn2, // 时间选择
            TimeBtn3, // 时间选择
            btn_create, // 创建
        }
    }
}
