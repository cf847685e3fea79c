/*
 * Drives the returning-user home panel. Awake fills the layout fields from UIRuntimeComponents and
 * attaches one click handler to every button in that component's list. OnButtonClick sends each
 * click, chosen by the button's eventID, to the UIUserBackActivityMgr singleton. The manager
 * either sends a request or, if the data is already cached, raises USER_BACK_SINGIN_DATA on
 * EventCenter. RefrashData reads the manager's homepageResult to switch reward tags and particle
 * nodes on or off, load item icons and write reward counts. The enable, disable, destroy and
 * view-setup hooks have empty bodies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIUserBackHome : DDZMonoBehaviour
    {
        /// <summary>
        /// These values match the eventID stored on each MButton; OnButtonClick casts them to int
        /// for the switch.
        /// </summary>
        private enum MButtonEventID
        {
            MButton_login = 1,
            MButton_singin = 2,
            MButton_task = 3,
            MButton_privillage = 4,
        }

        #region Layout
        public MButton m_MButton_login_MButton;
        public MButton m_MButton_singin_MButton;
        public MButton m_MButton_task_MButton;
        public MButton m_MButton_privillage_MButton;
        public RectTransform m_login_RectTransform;
        public RectTransform m_7Days_RectTransform;
        public GameObject m_7DaysRewardTag_GameObject;
        public GameObject m_loginRewardTag_GameObject;
        public Text m_TextCoin_Text;
        public Text m_TextDiamond_Text;
        public Text m_TextTian_Text;
        public Text m_TextName_Text;
        public GameObject m_loginPartical_GameObject;
        public GameObject m_TextCoinNode_GameObject;
        public GameObject m_7DayParticalNode_GameObject;
        #endregion

        #region Event

        /// <summary>
        /// Holds the buttons that have OnButtonClick attached; RegisterButton replaces it with the
        /// list held by UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        #endregion

        #region Init

        /// <summary>
        /// Each field takes whatever CurrentObject returns after Reset, so these assignments depend
        /// on the order of the stored objects. Reordering the lines or the stored objects shifts
        /// every field, and a type mismatch makes `as` yield null instead of throwing.
        /// </summary>
        public void InitUi()
        {
            var mUIComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mUIComponents.Reset();
            m_MButton_login_MButton = mUIComponents.CurrentObject() as MButton;
            m_MButton_singin_MButton = mUIComponents.CurrentObject() as MButton;
            m_MButton_task_MButton = mUIComponents.CurrentObject() as MButton;
            m_MButton_privillage_MButton = mUIComponents.CurrentObject() as MButton;
            m_login_RectTransform = mUIComponents.CurrentObject() as RectTransform;
            m_7Days_RectTransform = mUIComponents.CurrentObject() as RectTransform;
            m_7DaysRewardTag_GameObject = mUIComponents.CurrentObject() as GameObject;
            m_loginRewardTag_GameObject = mUIComponents.CurrentObject() as GameObject;
            m_TextCoin_Text = mUIComponents.CurrentObject() as Text;
            m_TextDiamond_Text = mUIComponents.CurrentObject() as Text;
            m_TextTian_Text = mUIComponents.CurrentObject() as Text;
            m_TextName_Text = mUIComponents.CurrentObject() as Text;
            m_loginPartical_GameObject = mUIComponents.CurrentObject() as GameObject;
            m_TextCoinNode_GameObject = mUIComponents.CurrentObject() as GameObject;
            m_7DayParticalNode_GameObject = mUIComponents.CurrentObject() as GameObject;
        }

        #endregion

        #region Event

        /// <summary>
        /// ButtonList now holds the component's buttons, so the Contains check in AddButtonListener
        /// finds each one and the loop only attaches handlers.
        /// </summary>
        private void RegisterButton()
        {
            var mUIComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mUIComponents.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// RemoveButtonListener removes each button from ButtonList, and walking from the end keeps
        /// the indices still to be visited valid while the list shrinks. Clear and TrimExcess then
        /// drop any entries left and free the spare capacity.
        /// </summary>
        private void UnRegisterButton()
        {
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Null buttons are ignored. RemoveAllListeners runs before AddListener, so registering the
        /// same button twice leaves OnButtonClick attached once.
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

        /// <summary>
        /// Removing the button from ButtonList shrinks the list, which is why UnRegisterButton
        /// iterates backwards.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #endregion

        /// <summary>
        /// InitUi must fill the layout fields and RegisterButton must attach handlers before any
        /// click can reach OnButtonClick.
        /// </summary>
        protected void Awake()
        {
            InitView();
            InitUi();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        /// <summary>
        /// Unity runs Awake before the first OnEnable, so the layout fields are filled by then;
        /// both methods called here have empty bodies.
        /// </summary>
        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
        }

        public void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }

        /// <summary>
        /// Returns early for a null button or one whose HasBeenClicked returns true. An eventID
        /// outside the enum matches no case and does nothing.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            if (mButton.HasBeenClicked())
                return;

            var eventID = mButton.eventID;

            switch (eventID)
            {
                // The login reward is requested only when goBackRewardGot is 2, the same state in
                // which RefrashData shows the login particle; any other value does nothing.
                case (int)MButtonEventID.MButton_login:
                    if (MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult.goBackRewardGot == 2)
                    {
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackLoginReward();
                    }

                    break;
                // Sign-in always requests fresh info, then logs the click as "homejump" with "2".
                case (int)MButtonEventID.MButton_singin:
                    MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackSignInInfo();
                    MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("homejump", "2");
                    break;
                // When dailyTaskFinalRewardGot is 2, the gift is requested with -1 and the early
                // break skips the click log. Otherwise task info is fetched while taskResult is
                // null, or the cached DailyTask is sent again on USER_BACK_SINGIN_DATA.
                case (int)MButtonEventID.MButton_task:
                    if (MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult.dailyTaskFinalRewardGot == 2)
                    {
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackGift(-1);
                        break;
                    }

                    if (MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult == null)
                    {
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackTaskInfo();
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.USER_BACK_SINGIN_DATA,
                            MonoSingleton<UIUserBackActivityMgr>.Instance.DailyTask);
                    }

                    MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("homejump", "3");
                    break;
                // Follows the same cache-or-request rule as the task button, using privilegeResult
                // and Privilege, then logs "4".
                case (int)MButtonEventID.MButton_privillage:
                    if (MonoSingleton<UIUserBackActivityMgr>.Instance.privilegeResult == null)
                    {
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.USER_BACK_SINGIN_DATA,
                            MonoSingleton<UIUserBackActivityMgr>.Instance.Privilege);
                    }

                    MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("homejump", "4");
                    break;
            }
        }

        #region Tools

        public void InitView()
        {
        }

        public void SetView()
        {
        }

        /// <summary>
        /// Leaves the view untouched while homepageResult is null. For each claim field, 1 shows
        /// the reward tag and 2 shows the particle node; any other value hides both.
        /// </summary>
        public void RefrashData()
        {
            var result = MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult;

            if (result == null)
            {
                return;
            }

            GameObjectEx.SetActiveEx(m_loginRewardTag_GameObject, result.goBackRewardGot == 1);
            GameObjectEx.SetActiveEx(m_loginPartical_GameObject, result.goBackRewardGot == 2);
            GameObjectEx.SetActiveEx(m_7DaysRewardTag_GameObject, result.dailyTaskFinalRewardGot == 1);
            GameObjectEx.SetActiveEx(m_7DayParticalNode_GameObject, result.dailyTaskFinalRewardGot == 2);

            // Icons load only for children that have a matching reward entry; for example, 4
            // children and 3 rewards leave the fourth child's image as it was.
            for (var i = 0; i < m_login_RectTransform.childCount; i++)
            {
                if (i < result.goBackReward.Count)
                {
                    GameCommon.LoadImageByItemId(m_login_RectTransform.GetChild(i).GetComponent<Image>(),
                        "item",
                        result.goBackReward[i].itemId,
                        "imagePath",
                        null,
                        ImageSizeType.NativeSizeScale,
                        false);
                }
            }

            // The counts and coin node are hidden exactly when goBackRewardGot is 1, the state
            // that shows the login reward tag.
            GameObjectEx.SetActiveEx(m_TextCoin_Text.gameObject, result.goBackRewardGot != 1);
            GameObjectEx.SetActiveEx(m_TextDiamond_Text.gameObject, result.goBackRewardGot != 1);
            GameObjectEx.SetActiveEx(m_TextTian_Text.gameObject, result.goBackRewardGot != 1);
            GameObjectEx.SetActiveEx(m_TextCoinNode_GameObject, result.goBackRewardGot != 1);
            // Indices 0, 1 and 2 are read without a Count check, so goBackReward needs at least
            // three entries. The name text also comes from the third entry.
            m_TextCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(result.goBackReward[0].count);
            m_TextDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(result.goBackReward[1].count);
            m_TextTian_Text.text = GameCommon.ConvertLongNum2DisplayStr(result.goBackReward[2].count);

            m_TextName_Text.text = result.goBackReward[2].desc;

            // Fills the seven-day row from dailyTaskFinalReward, with the same child-count limit
            // as the login row.
            for (var i = 0; i < m_7Days_RectTransform.childCount; i++)
            {
                if (i < result.dailyTaskFinalReward.Count)
                {
                    GameCommon.LoadImageByItemId(m_7Days_RectTransform.GetChild(i).GetComponent<Image>(),
                        "item",
                        result.dailyTaskFinalReward[i].itemId,
                        "imagePath",
                        null,
                        ImageSizeType.NativeSizeScale,
                        false);
                }
            }
        }

        #endregion
    }
}
