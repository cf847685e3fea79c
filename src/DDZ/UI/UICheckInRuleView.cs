/*
 * Shows the sign-in rules window. It fills two text fields from the help string held by
 * UICheckInMgr, shows the Android text in place of the iOS text, and closes itself from its
 * button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICheckInRuleView : UIBaseView
    {
        private Text m_content1_Text;
        private Text m_content2_Text;
        private Text m_content_ios_Text;
        private Text m_content_android_Text;
        private Button m_btn_close_Button;

        public override void initView()
        {
            // Components are read from UIRuntimeComponents in a fixed order after Reset, so these
            // reads must match the order stored on the prefab.
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_content1_Text = runtimeComponents.CurrentObject() as Text;
            m_content2_Text = runtimeComponents.CurrentObject() as Text;
            m_content_ios_Text = runtimeComponents.CurrentObject() as Text;
            m_content_android_Text = runtimeComponents.CurrentObject() as Text;
            m_btn_close_Button = runtimeComponents.CurrentObject() as Button;
            m_btn_close_Button.onClick.AddListener(OnClickClose);
            UpdateUI();
        }

        void OnClickClose()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICheckInRuleView>();
        }

        public void UpdateUI()
        {
            if (UICheckInMgr.Instance.checkInfoResult != null && !string.IsNullOrEmpty(UICheckInMgr.Instance.checkInfoResult.help))
            {
                // The help string is split on '#'; the first two parts fill the two fields and any
                // further parts are ignored. With fewer than two parts, or no result yet, the
                // fields keep their prefab text.
                string[] hepls = UICheckInMgr.Instance.checkInfoResult.help.Split('#');
                if (hepls.Length >= 2)
                {
                    m_content1_Text.text = hepls[0];
                    m_content2_Text.text = hepls[1];
                }
                
            }

            // The Android text is always shown and the iOS text is always hidden.
            m_content_android_Text.gameObject.SetActive(true);
            m_content_ios_Text.gameObject.SetActive(false);
        }

    }
}
