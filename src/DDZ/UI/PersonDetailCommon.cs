/*
 * Shows two figures from a user profile, the total_play count and win_rate as a whole percentage,
 * in two Text fields bound from UIRuntimeComponents. Awake binds the fields and fills them once.
 * It then subscribes UpdateInfo to UI_DATA_GET_PERSONAL so later data refreshes them, and wires
 * the component's buttons to OnButtonClick. On each refresh, GameCommon.IsSelf on
 * PersonalInfoMgr's CheckPersonalId decides which profile object is read. OnDestroy undoes both
 * the event subscription and the button wiring.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using DDZ.PersonalInfo;

namespace DDZ.UI
{
    public class PersonDetailCommon : DDZMonoBehaviour
    {
        private List<MButton> ButtonList = new List<MButton>();

        public Text m_duijuTxt_Text;

        public Text m_shenglvTxt_Text;


        public void InitUi()
        {
            // The two assignments below rely on the order in which CurrentObject returns objects
            // after Reset, so the stored components and these lines must stay in the same order; a
            // wrong type makes the as-cast yield null.
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();

            m_duijuTxt_Text = components.CurrentObject() as Text;
            m_shenglvTxt_Text = components.CurrentObject() as Text;
        }
        #region 按钮点击注册与响应函数
        /// <summary>
        /// 遍历所有按钮，并且加监听
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();

            ButtonList = components.ButtonList;

            // Since ButtonList now holds the component's buttons, AddButtonListener finds each one
            // already present and only attaches the click handler.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            // Backward iteration keeps the remaining indices valid while RemoveButtonListener
            // removes each button from the list being walked.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))//避免重复添加
                {
                    ButtonList.Add(mButton);
                }
                // Removing existing listeners first means calling this twice for the same button
                // still leaves a single OnButtonClick handler.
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())//防止双击
            {
                return;
            }

            int eventID = mButton.eventID;
        }
        #endregion

        protected void Awake()
        {
            // InitUi has to run before InitView, because InitView writes into the Text fields that
            // InitUi binds.
            InitUi();
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }

        #region 事件注册与响应函数

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DATA_GET_PERSONAL, UpdateInfo);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DATA_GET_PERSONAL, UpdateInfo);
        }
        #endregion
        protected void OnEnable()
        {
            SetView();
        }
        protected void OnDisable()
        {
        }

        protected void OnDestroy()
        {
            //注销事件处理
            UnRegisterEventHandler();
            //注销按钮处理
            UnRegisterButton();
        }

        public void OnAddListener()
        {

        }
        public void OnRemoveListener()
        {

        }

        public void InitView()
        {
            UpdateInfo();
        }

        public void SetView()
        {

        }

        #region 数据部分

        /// <summary>
        /// 更新个人信息
        /// </summary>
        public void UpdateInfo()
        {
            // The own profile comes from userProfileUserInfoUser, anyone else's from
            // tableCheckUserInfo; if the chosen object is null, UpdateDetail leaves the texts
            // unchanged.
            if (GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId))
            {
                UpdateDetail(Singleton<PersonalInfoMgr>.Instance.userProfileUserInfoUser);
            }
            else
            {
                UpdateDetail(Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo);
            }
        }

        /// <summary>
        /// 更新详细数据
        /// </summary>
        /// <param name="userProfileUserInfo"></param>
        public void UpdateDetail(UserProfileUserInfo userProfileUserInfo)
        {
            if(userProfileUserInfo == null)
            {
                return;
            }
            m_duijuTxt_Text.text = string.Format("{0}", userProfileUserInfo.user_info.total_play);

            // win_rate is treated as a fraction: 0.537 becomes 53.7, Convert.ToInt32 rounds it to
            // 54, and the text reads "54%".
            m_shenglvTxt_Text.text = string.Format("{0}%",System.Convert.ToInt32(userProfileUserInfo.user_info.win_rate*100.0)); 
        }

        #endregion
    }
}
