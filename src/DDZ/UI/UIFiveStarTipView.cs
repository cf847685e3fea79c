/*
 * Feedback popup with a title, a placeholder, a 100-character input and a live character counter.
 * Awake fills the title and placeholder from GoodCommentData in DDZFiveStarMgr, caps the input and
 * hooks up the buttons. OnDestroy releases the buttons and clears the manager's data. Closing and
 * a successful submit both close the window and send a GoodComments analytics event, and the
 * submit event also carries the typed text. A submit without any Chinese ideograph shows a tip and
 * leaves the window open.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using System;
using DDZ;
using QFramework;

namespace DDZ.UI
{
    public class UIFiveStarTipView : UIAniBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Used both as the input's characterLimit and as the counter's denominator.
        /// </summary>
        private readonly int _limitCount = 100;
        public Text m_Tittle_Text;
        public Text m_Placeholder_Text;
        public InputField m_InputField;
        public Text m_Limit_Text;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset followed by CurrentObject calls in this fixed order must match the objects
            // stored on the component. A mismatch gives null through the as casts.
            uIRuntimeComponents.Reset();

            m_Tittle_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_Placeholder_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_InputField = uIRuntimeComponents.CurrentObject() as InputField;
            m_Limit_Text = uIRuntimeComponents.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = component.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener deletes each entry from ButtonList.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // The data is cleared here, so it has to be set again before reopening. Otherwise the
            // title and placeholder keep the prefab's text.
            Singleton<DDZFiveStarMgr>.Instance.ClearData();
        }

        private void InitView()
        {
            GoodComment goodCommentData = Singleton<DDZFiveStarMgr>.Instance.GoodCommentData;
            // With no data the prefab's texts stay. The input limit and listener are set either
            // way.
            if (goodCommentData != null)
            {
                m_Tittle_Text.text = goodCommentData.improveTitle;
                m_Placeholder_Text.text = goodCommentData.improveTips;
            }

            m_InputField.characterLimit = _limitCount;
            m_InputField.onValueChanged.AddListener(OnInputValueChanged);
        }

        private void OnInputValueChanged(string arg0)
        {
            int length = m_InputField.text.Length;
            // Lengths above 89 show in red. For example, 90 gives a red 90/100, while 89 gives a
            // plain 89/100.
            m_Limit_Text.text = length > 89 ? $"<color=#ff1d1d>{length}</color>/{_limitCount}" : $"{length}/{_limitCount}";
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked() == true)
            {
                return;
            }

            MButtonEventID id = (MButtonEventID)mButton.eventID;
             string str;
            switch (id)
            {
                case MButtonEventID.ButtonClose:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFiveStarTipView>();
                    // The analytics parameters include the channel name, and closing logs
                    // close_all.
                    String[] reason1 = new String[]
                    {
                        "card1", AppInfoManager.Instance.GetChannelName(), "card2", "click_comment", "card3",
                        "close_all"
                    };
                    GAManager.Instance.track(GAManager.EventType.game, "GoodComments", reason1);
                    break;
                case MButtonEventID.Submit:
                     str = m_InputField.text;
                    // Requires at least one character in U+4E00 to U+9FA5. For example, "ok" alone
                    // is rejected, while any text containing such an ideograph passes.
                    if (!Regex.IsMatch(str, @"[一-龥]"))
                    {
                        //提示
                        GameCommon.ShowTips("提交失败，请输入文字内容提交哦~");
                        return;
                    }
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFiveStarTipView>();
                    // The submitted text itself is sent in the event under card4.
                    String[] reason = new String[]
                    {
                        "card1", AppInfoManager.Instance.GetChannelName(), "card2", "click_comment", "card3",
                        "submit", "card4", str
                    };
                    GAManager.Instance.track(GAManager.EventType.game, "GoodComments", reason);
                    GameCommon.ShowTips("感谢您的反馈~ 我们会努力改善您的体验！");
                    break;
                default:
                    break;
            }
        }

        enum MButtonEventID
        {
            ButtonClose = 1,
            Submit      = 2
        }
    }
}
