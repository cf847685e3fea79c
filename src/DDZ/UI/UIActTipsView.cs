/*
 * Shows two lines of text in a popup that closes when its close button is clicked. InitUi pulls
 * the two Text references, in order, from the UIRuntimeComponents on the same GameObject. Awake
 * hooks every button listed there to OnButtonClick, and OnDestroy unhooks them. SetView writes the
 * strings and needs the Text fields to be set first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIActTipsView : UIBaseView
    {
        public Text       m_tips1_Text; // Generated
        public Text       m_tips2_Text; // Generated

        /// <summary>
        /// MButtonID
        /// </summary>
        private enum MButtonEventID
        {
            closeBtn = 1,
        }

        private List<MButton> ButtonList = new List<MButton>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Reset comes before the CurrentObject calls, and the assignments below take their
            // results in sequence, so swapping the two lines swaps which Text each field gets.
            UIRuntimeComponents.Reset();
            m_tips1_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_tips2_Text = UIRuntimeComponents.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now points at the component's own list, so the Clear in UnRegisterButton
            // also empties that list.
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating from the end keeps the indices not yet visited valid while
            // RemoveButtonListener removes entries from this same list.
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

                // Clearing before adding leaves exactly one OnButtonClick handler, even if a
                // button is registered more than once.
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
        }

        private void InitView()
        {
            
        }

        public void SetView(string str1, string str2)
        {
            m_tips1_Text.text = str1;
            m_tips2_Text.text = str2;
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // A click for which HasBeenClicked reports true is dropped before any action runs.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            // Only eventID 1 (closeBtn) does anything; any other id reaches default and is
            // ignored.
            switch ((MButtonEventID) mButton.eventID)
            {
                case MButtonEventID.closeBtn:
                    DDZUIMgr.Instance.CloseWindow<UIActTipsView>();
                    break;
                default:
                    break;
            }
        }
    }
}
