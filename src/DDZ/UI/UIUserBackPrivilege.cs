/*
 * Shows the privilege tab of the returning-user window and handles its three buttons. Awake binds
 * the fields from UIRuntimeComponents and routes every registered button to OnButtonClick.
 * RefrashData then sets the visible state from the manager's privilegeResult, which must be loaded
 * before it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIUserBackPrivilege : DDZMonoBehaviour
    {
        public MButton m_getRewardBtn_MButton;
        public GameObject m_got_GameObject;
        public MButton m_itemTotequan_MButton;
        public MButton m_itemTodoushen_MButton;
        public GameObject m_unOpenTxt_GameObject;



        /// <summary>
        /// These eventID values differ from the binding order in InitUi, where the reward button
        /// comes first.
        /// </summary>
        private enum MButtonEventID
        {
            itemTotequan = 1,
            itemTodoushen = 2,
            getRewardBtn = 3,
        }


        /// <summary>
        /// The assignment order must match the object order on UIRuntimeComponents; a mismatch
        /// leaves fields null or bound to the wrong objects.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents componentRoot = gameObject.GetComponent<UIRuntimeComponents>();

            componentRoot.Reset();

            m_getRewardBtn_MButton = componentRoot.CurrentObject() as MButton;

            m_got_GameObject = componentRoot.CurrentObject() as GameObject;

            m_itemTotequan_MButton = componentRoot.CurrentObject() as MButton;

            m_itemTodoushen_MButton = componentRoot.CurrentObject() as MButton;

            m_unOpenTxt_GameObject = componentRoot.CurrentObject() as GameObject;
        }

        #region ButtonEvent

        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents componentRoot = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = componentRoot.ButtonList;
            // Buttons come from the component's own list, so AddButtonListener finds each one
            // already present and only swaps in OnButtonClick as the sole listener.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton tbutton = ButtonList[i];
                AddButtonListener(tbutton);
            }
        }

        private void UnRegisterButton()
        {
            // Runs backwards so that removing each button from ButtonList does not skip the
            // entries still to be visited.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton tbutton = ButtonList[i];
                RemoveButtonListener(tbutton);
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

        /// <summary>
        /// Drops null clicks and clicks that HasBeenClicked reports, then acts on the one ID that
        /// matches. The reward button requests the cumulative privilege reward, the first item
        /// opens UIPrivilege and logs vip, and the second item asks DoushenMgr for its info and
        /// logs doushen.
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

            int value = mButton.eventID;

            if(value==(int)MButtonEventID.getRewardBtn)
            {
                MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackPrivilegeGetCumulativeInfo();
            }

            if (value == (int)MButtonEventID.itemTotequan)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPrivilege>();
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("vip", "");
               
            }

            if (value == (int)MButtonEventID.itemTodoushen)
            {
                // When doushenOpen is 0, only a tip is shown and nothing is logged; RefrashData
                // uses the same flag to show the not-open text.
                if (MonoSingleton<UIUserBackActivityMgr>.Instance.privilegeResult.doushenOpen == 0)
                {
                    GameCommon.ShowTips("即将开启");
                    return;
                }
                Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(true);
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("doushen", "");

            }
        }

        #endregion

        /// <summary>
        /// InitUi runs first so that the bound fields exist before the main view calls RefrashData.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        #region EventHandler

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        #endregion

        protected void OnEnable()
        {
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {

        }

        #region AddListener
        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }
        #endregion


        #region RefrashView
        public void InitView()
        {

        }


        public void SetView()
        {

        }
        #endregion

        /// <summary>
        /// A true cumulativeRewardState shows the claim button and hides the got marker; false
        /// shows the marker instead.
        /// </summary>
        public void RefrashData()
        {
            UserBackPrivilegeResult temp = MonoSingleton<UIUserBackActivityMgr>.Instance.privilegeResult;
            m_got_GameObject.SetActiveEx(!temp.cumulativeRewardState);
            m_getRewardBtn_MButton.gameObject.SetActiveEx(temp.cumulativeRewardState);
            m_unOpenTxt_GameObject.SetActiveEx(temp.doushenOpen==0);
        }


    }
}
