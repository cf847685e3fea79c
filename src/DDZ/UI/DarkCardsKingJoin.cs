/*
 * Shows the DarkCardsKing join popup: after the base Awake it loads the rank-1 title effect under
 * m_effectRoot_GameObject, then wires both buttons to OnButtonClick. Confirming opens
 * DarkCardsKingMain and closes this popup, while the close button only closes it; OnDestroy
 * unhooks the buttons.
 */
using DDZ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardsKingJoin : UIAniBaseView
    {
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Ids are local to this view: btn_close is 1 and yesBtn is 2, the reverse of the result
        /// popup.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            yesBtn = 2
        }

        public GameObject m_effectRoot_GameObject;
        public MButton m_btn_close_MButton;
        public MButton m_yesBtn_MButton;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Objects are read by position after Reset, so these three assignments must stay in
            // this order.
            UIRuntimeComponents.Reset();
            m_effectRoot_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_btn_close_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            m_yesBtn_MButton = UIRuntimeComponents.CurrentObject() as MButton;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton MButton = ButtonList[i];
                AddButtonListener(MButton);
            }
        }

        private void UnRegisterButton()
        {
            // Counts down because RemoveButtonListener shrinks ButtonList while the loop runs.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton MButton = ButtonList[i];
                RemoveButtonListener(MButton);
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
                // Clearing first keeps repeat calls for the same button from stacking handlers.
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
        /// 在这里做初始化或申请动态资源。
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // InitView uses m_effectRoot_GameObject, which InitUi binds in initView, so that must
            // have run first.
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// 注册事件监听，但要注意自己不是所有对象都要监听的事件。
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        /// <summary>
        /// 注销事件监听，但要注意自己不是所有对象都要监听的事件。
        /// </summary>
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
            // Base teardown runs before the buttons are unhooked.
            UnRegisterButton();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        public override void OnAddListener()
        {

        }

        /// <summary>
        /// 移除监听
        /// </summary>
        public override void OnRemoveListener()
        {

        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            // The effect is always the rank-1 title, set to its idle animation once loaded.
            MonoSingleton<DarkCardsKingMgr>.Instance.LoadAnDouWangChengHaoByRank(1, m_effectRoot_GameObject.transform, (obj) =>
            {
                obj.GetComponent<Animator>().Play("ddz_chenghao_adw_Idle");
            });
        }
        public void SetView()
        {

        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // Clicks flagged by HasBeenClicked are ignored.
            if (mButton.HasBeenClicked() == true)
                return;

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardsKingJoin>();
                        break;
                    }
                case (int)MButtonEventID.yesBtn:
                    {
                        // The main window is opened before this popup is closed.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardsKingMain>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardsKingJoin>();
                        break;
                    }
            }
        }
    }
}
