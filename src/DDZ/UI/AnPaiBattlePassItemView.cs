/*
 * Binds UI references for a battle-pass item from the attached UIRuntimeComponents holder and
 * routes that holder's buttons to OnButtonClick. InitUi runs from initView, and buttons are
 * registered in Awake and unregistered in OnDestroy. ButtonList is the state the register, add and
 * remove methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class AnPaiBattlePassItemView : UIBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        public RectTransform m_BaseItem_RectTransform;
        public RectTransform m_AdvancedItem1_RectTransform;
        public RectTransform m_AdvancedItem2_RectTransform;
        public UnityEngine.UI.Text m_txt_level_Text;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset comes before the CurrentObject calls. The four fields are filled from
            // successive calls, so the assignment order must match the order the holder returns
            // its objects. `as` leaves a field null on a type mismatch.
            UIRuntimeComponents uiRuntimeComponents = (gameObject.GetComponent<UIRuntimeComponents>());
            uiRuntimeComponents.Reset();
            m_BaseItem_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_AdvancedItem1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_AdvancedItem2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_txt_level_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
        }

        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // This assignment shares the holder's own list, so the later Clear in UnRegisterButton
            // empties the holder's list as well.
            ButtonList = uiComponents.ButtonList;
            // Each button is already in the shared list, so the Contains check in
            // AddButtonListener keeps the list from growing while it is iterated.
            for(int i = ButtonList.Count - 1;i >= 0;i--)
            {
                var tmpButton = ButtonList[i];
                AddButtonListener(tmpButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop runs backwards because RemoveButtonListener removes the current element,
            // and going forwards would skip entries.
            for(int i = ButtonList.Count - 1;i >= 0;i--)
            {
                var tmpButton = ButtonList[i];
                RemoveButtonListener(tmpButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if(!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Listeners are cleared before adding, so registering the same button twice still
                // leaves exactly one OnButtonClick handler.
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

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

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
            // Unregistering drops the click listeners and leaves ButtonList empty.
            UnRegisterButton();
        }

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        public void InitView()
        {
        }

        public void SetView()
        {
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            // A button that reports HasBeenClicked ends here, before its event ID is read.
            if(mButton.HasBeenClicked())
            {
                return;
            }
            var id = mButton.eventID;
        }
    }
}
