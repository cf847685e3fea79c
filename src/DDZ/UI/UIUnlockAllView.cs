/*
 * Shows a brief screen that closes itself two seconds after Awake, or earlier through its close
 * button. Buttons are taken from the prefab's UIRuntimeComponents and routed to OnButtonClick;
 * there are no event-center handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIUnlockAllView : UIBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();


        }

        /// <summary>
        /// Every button from the component list gets OnButtonClick as its only listener.
        /// </summary>
        private void RegisterButton()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Iterates backward because RemoveButtonListener removes entries from this same list.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clearing before adding keeps exactly one handler even if a button is registered twice.
        /// </summary>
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

        /// <summary>
        /// Scheduling the automatic close happens here, before buttons are hooked.
        /// </summary>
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
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        private enum MButtonEventID
        {
            closeBtn = 1,
        }

        /// <summary>
        /// The two-second close is scheduled once and is not cancelled if the close button is used
        /// first.
        /// </summary>
        public void InitView()
        {
            GameCommon.DelayCallBack(2f, () =>
            {
                CloseView();
            });
        }

        public void SetView()
        {
        }

        /// <summary>
        /// Only closeBtn (1) has an action; other ids are ignored.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.closeBtn:
                    {
                        CloseView();
                        break;
                    }
                default:
                    break;
            }

        }

        public void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUnlockAllView>(true);
        }
    }
}
