/*
 * Binds this window's widget fields and wires its buttons, in both cases through the
 * UIRuntimeComponents on the same GameObject. InitUi walks that component from Reset, taking one
 * object per CurrentObject call, so the field order here must match the component's order.
 * RegisterButton adopts the component's button list and hooks each button to OnButtonClick, which
 * maps the button's eventID to closing this window or opening the rule window. UnRegisterButton
 * undoes the hooks when the window is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DDZ.UI;
using EvmeTia;
using UnityEngine.UI;
namespace DDZ.UI
{
    public partial class UIZhuBoPkRankingsView
    {
        public Text m_LeftTime_Text;
        public URLRawImage m_userIcon1_URLRawImage;
        public URLRawImage m_userIcon2_URLRawImage;
        public URLRawImage m_userIcon3_URLRawImage;
        public Text m_UserName1_Text;
        public Text m_UserName2_Text;
        public Text m_UserName3_Text;
        public Text m_UserWin1_Text;
        public Text m_UserWin2_Text;
        public Text m_UserWin3_Text;
        /// <summary>
        /// Template object passed to InitForLoop for the scroll rows that hold entries past the top
        /// three.
        /// </summary>
        public GameObject m_rankPre_GameObject;
        /// <summary>
        /// The player's own row; InitView shows or hides it, and ScrollValueChange fades it through
        /// m_MyHelpIndex_CanvasGroup.
        /// </summary>
        public GameObject m_MyHelpIndex_GameObject;
        /// <summary>
        /// Shown when there is no result, an empty list, or no more than three entries.
        /// </summary>
        public GameObject m_noDataHelp_GameObject;
        public MScrollView m_lisHelp_MScrollView;
        public GameObject m_NoData_1_GameObject;
        public GameObject m_NoData_2_GameObject;
        public GameObject m_NoData_3_GameObject;
        public GameObject m_Rank_1_GameObject;
        public GameObject m_Rank_2_GameObject;
        public GameObject m_Rank_3_GameObject;
        public CanvasGroup m_MyHelpIndex_CanvasGroup;
        /// <summary>
        /// Its height is compared with the scroll content height to decide whether the list is tall
        /// enough to scroll.
        /// </summary>
        public RectTransform m_lisHelp_RectTransform;
        /// <summary>
        /// Set only when InitView starts the countdown, and stopped in OnDestroy.
        /// </summary>
        private Coroutine m_CountDownCoroutine;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset rewinds to the first object, and each CurrentObject call after it yields the
            // next one, so this sequence must match the component's order exactly. The as casts
            // turn a mismatch into a null field instead of an exception, and the failure shows up
            // later when that field is used.
            runtimeComponents.Reset();
            m_LeftTime_Text = runtimeComponents.CurrentObject() as Text;
            m_userIcon1_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_userIcon2_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_userIcon3_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_UserName1_Text = runtimeComponents.CurrentObject() as Text;
            m_UserName2_Text = runtimeComponents.CurrentObject() as Text;
            m_UserName3_Text = runtimeComponents.CurrentObject() as Text;
            m_UserWin1_Text = runtimeComponents.CurrentObject() as Text;
            m_UserWin2_Text = runtimeComponents.CurrentObject() as Text;
            m_UserWin3_Text = runtimeComponents.CurrentObject() as Text;
            m_rankPre_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_MyHelpIndex_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_noDataHelp_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_lisHelp_MScrollView = runtimeComponents.CurrentObject() as MScrollView;
            m_NoData_1_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_NoData_2_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_NoData_3_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_Rank_1_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_Rank_2_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_Rank_3_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_MyHelpIndex_CanvasGroup = runtimeComponents.CurrentObject() as CanvasGroup;
            m_lisHelp_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// 注册按钮
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// ButtonList becomes the component's own list object, not a copy, so later Add, Remove and
        /// Clear calls change the component's list too. AddButtonListener never grows the list
        /// here, because each button is already contained in it.
        /// </summary>
        private void RegisterButton()
        {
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
            // Iterates backward because RemoveButtonListener removes each button from this same
            // list; a forward walk would skip every other entry. Clear and TrimExcess then empty
            // and shrink the shared list.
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
            // Null buttons are ignored. Clearing all listeners before adding keeps one
            // OnButtonClick call per click even if a button is registered twice, and it drops any
            // other listener on that button.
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
                // Removing from ButtonList also removes the button from the component's list,
                // since both names refer to one object.
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        ///按钮枚举
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// Compared against each button's eventID; any other value falls to the default branch
            /// and does nothing.
            /// </summary>
            btn_close = 1, //关闭
            btn_rule = 2,  //规则
        }

        /// <summary>
        /// 按钮事件分发
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            // Buttons that are null, or for which HasBeenClicked reports true, are dropped before
            // dispatch.
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            // Any int eventID casts to the enum without a check, and unlisted values reach the
            // default branch.
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn_close:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkRankingsView>();
                    break;
                case MButtonEventID.btn_rule:
                    // The rule window opens only when the config item named rule exists in
                    // ZhuBoPKRankingRule. Title and content are each optional and are left unset
                    // if absent.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var ruleConfigItem, "ZhuBoPKRankingRule"))
                    {
                        CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
                        if (ruleConfigItem.TryGetString(out var title, "title"))
                        {
                            commonRuleViewData.title = title;
                        }
                        if (ruleConfigItem.TryGetString(out var content, "content"))
                        {
                            commonRuleViewData.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
