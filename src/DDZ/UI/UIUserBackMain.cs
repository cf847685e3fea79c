/*
 * Drives the returning-user activity window: a countdown to the activity's end, four tab buttons,
 * and four containers in which the home, sign-in, seven-day task and privilege panels are loaded
 * on demand. Clicks arrive through OnButtonClick. For a tab, it either asks UIUserBackActivityMgr
 * for that tab's data or, when the manager already holds it, calls RefreshType to show the panel.
 * RefreshType is also registered as the USER_BACK_SINGIN_DATA handler while the window is enabled;
 * it hides the other containers and loads or refreshes one panel. The manager's iconResult must be
 * set before Awake and OnEnable run, because the red dots, the countdown and the open-analytics
 * entry all read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIUserBackMain : UIAniBaseView
    {
        /// <summary>
        /// Filled by InitUi in the order the fields are declared; each as cast yields null if the
        /// object at that position has another type.
        /// </summary>
        public MButton m_btn_close_MButton;
        public MButton m_btn_help_MButton;
        public Text m_countDown_Text;
        public RectTransform m_right_RectTransform;
        public MButton m_MButton1_MButton;
        public MButton m_MButton2_MButton;
        public MButton m_MButton3_MButton;
        public MButton m_MButton4_MButton;
        public RectTransform m_go_home_RectTransform;
        public RectTransform m_go_sigin_RectTransform;
        public RectTransform m_go_task_RectTransform;
        public RectTransform m_go_privilege_RectTransform;
        public RectTransform m_giftPreViewGroup_RectTransform;
        public GameObject m_giftPreViewItem_GameObject;
        public RectTransform m_giftPreView_RectTransform;
        public GameObject m_redPoint1_GameObject;
        public GameObject m_redPoint2_GameObject;
        public GameObject m_redPoint3_GameObject;
        public GameObject m_redPoint4_GameObject;

        /// <summary>
        /// Values match the eventID numbers that OnButtonClick compares as literals: 1 closes, 2
        /// shows the rules, and 3 to 6 select the tabs in the same order as the containers and the
        /// prefabList entries.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            btn_help = 2,
            MButton1 = 3,
            MButton2 = 4,
            MButton3 = 5,
            MButton4 = 6,
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Reads objects one after another from UIRuntimeComponents after Reset, so the assignment
        /// order here must match the order of objects on that component; inserting or reordering a
        /// field shifts every later binding.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents componentRoot = gameObject.GetComponent<UIRuntimeComponents>();

            componentRoot.Reset();

            m_btn_close_MButton = componentRoot.CurrentObject() as MButton;

            m_btn_help_MButton = componentRoot.CurrentObject() as MButton;

            m_countDown_Text = componentRoot.CurrentObject() as Text;

            m_right_RectTransform = componentRoot.CurrentObject() as RectTransform;

            m_MButton1_MButton = componentRoot.CurrentObject() as MButton;

            m_MButton2_MButton = componentRoot.CurrentObject() as MButton;

            m_MButton3_MButton = componentRoot.CurrentObject() as MButton;

            m_MButton4_MButton = componentRoot.CurrentObject() as MButton;

            m_go_home_RectTransform = componentRoot.CurrentObject() as RectTransform;

            m_go_sigin_RectTransform = componentRoot.CurrentObject() as RectTransform;

            m_go_task_RectTransform = componentRoot.CurrentObject() as RectTransform;

            m_go_privilege_RectTransform = componentRoot.CurrentObject() as RectTransform;

            m_giftPreViewGroup_RectTransform = componentRoot.CurrentObject() as RectTransform;

            m_giftPreViewItem_GameObject = componentRoot.CurrentObject() as GameObject;

            m_giftPreView_RectTransform = componentRoot.CurrentObject() as RectTransform;

            m_redPoint1_GameObject = componentRoot.CurrentObject() as GameObject;

            m_redPoint2_GameObject = componentRoot.CurrentObject() as GameObject;

            m_redPoint3_GameObject = componentRoot.CurrentObject() as GameObject;

            m_redPoint4_GameObject = componentRoot.CurrentObject() as GameObject;
        }

        #region ButtonEvent

        /// <summary>
        /// Replaced in RegisterButton by the list held on UIRuntimeComponents, then walked in
        /// OnDestroy to unregister every button.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents componentRoot = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = componentRoot.ButtonList;
            // Each button already sits in the list it came from, so AddButtonListener only rebinds
            // the click handler; its RemoveAllListeners call keeps a repeated registration from
            // doubling the handler.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton tbutton = ButtonList[i];
                AddButtonListener(tbutton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards keeps the indices still to be visited valid while
            // RemoveButtonListener removes each button from this same list.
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
        /// Ignores null and, after the base handling, any click that HasBeenClicked reports, then
        /// dispatches on eventID. For tabs 3 to 6, a missing cached result only sends the request
        /// and leaves the panel as it is, while a cached one refreshes the panel at once; either
        /// way the tab number 1 to 4 is logged under card.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            
            base.OnButtonClick(mButton);

            if (mButton.HasBeenClicked())
            {
                return;
            }

            int value = mButton.eventID;
            // Closing sends the goBackBundle red point, closes this window, then tells listeners
            // that a pushed window closed and that the guide-reward activity should update.
            if (value == 1)
            {
               
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundle");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMain>();

                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                EventCenter.Instance.SendEvent(UIEventType.UI_GAMEGUIDEREWARD_UPDATE_ACTIVITY);
            }
            else if (value == 2)
            {
                ShowRule();
            }
            else if (value == 3)
            {
                if (MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult == null)
                {
                    MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackHomepageInfo();
                }
                else
                {
                    RefreshType(MonoSingleton<UIUserBackActivityMgr>.Instance.Homepage);
                }
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("card", "1");
            }
            else if (value == 4)
            {
                if (MonoSingleton<UIUserBackActivityMgr>.Instance.signInResult == null)
                {
                    MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackSignInInfo();
                }
                else
                {
                    RefreshType(MonoSingleton<UIUserBackActivityMgr>.Instance.LoginReward);
                }
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("card", "2");
            }
            else if (value == 5)
            {
                if (MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult == null)
                {
                    MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackTaskInfo();
                }
                else
                {
                    RefreshType(MonoSingleton<UIUserBackActivityMgr>.Instance.DailyTask);
                }
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("card", "3");
            }
            else if (value == 6)
            {
                if (MonoSingleton<UIUserBackActivityMgr>.Instance.privilegeResult == null)
                {
                    MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
                }
                else
                {
                    RefreshType(MonoSingleton<UIUserBackActivityMgr>.Instance.Privilege);
                }
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("card", "4");
            }
        }
        #endregion
        /// <summary>
        /// The scene-name event is sent before base.Awake and pairs with the hall name sent in
        /// OnDestroy. InitView here starts the countdown and is a separate method from the initView
        /// override that binds the fields.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_huiguihaoli");//埋点区别 入口
            base.Awake();
            InitView();
            RegisterButton();
            UpdateRedPoint();
        }

        #region EventHandler

        /// <summary>
        /// Registered in OnEnable and removed in OnDisable, so the three handlers only run while
        /// the window is enabled. The unregister calls pass new delegate instances, which compare
        /// equal to the registered ones because .NET delegates with the same target and method are
        /// equal.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.USER_BACK_SINGIN_DATA, new EventCenter.EventStringHandler(RefreshType));

            EventCenter.Instance.Register(UIEventType.USER_BACK_SHOW_REWARDTIPS, new EventCenter.EventIntHandler(ShowTips));

            EventCenter.Instance.Register(UIEventType.USER_BACK_UPDATE_REDPOINT, new EventCenter.EventNoneHandler(UpdateRedPoint));
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.USER_BACK_SINGIN_DATA, new EventCenter.EventStringHandler(RefreshType));

            EventCenter.Instance.Unregister(UIEventType.USER_BACK_SHOW_REWARDTIPS, new EventCenter.EventIntHandler(ShowTips));

            EventCenter.Instance.Unregister(UIEventType.USER_BACK_UPDATE_REDPOINT, new EventCenter.EventNoneHandler(UpdateRedPoint));
        }

        #endregion
        /// <summary>
        /// Each dot shows only when its flag on iconResult.redPointState is exactly 1; any other
        /// value hides it. Dots 1 to 4 follow the tab order.
        /// </summary>
        private void UpdateRedPoint()
        {
            m_redPoint1_GameObject.SetActiveEx(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.redPointState.homepage == 1);
            m_redPoint2_GameObject.SetActiveEx(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.redPointState.loginReward == 1);
            m_redPoint3_GameObject.SetActiveEx(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.redPointState.dailyTask == 1);
            m_redPoint4_GameObject.SetActiveEx(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.redPointState.privilege == 1);
        }

        /// <summary>
        /// Compares type ordinally against the manager's four module names and refreshes the first
        /// match, then calls HasBeenClicked on the matching tab button; a type that matches none of
        /// them does nothing.
        /// </summary>
        private void RefreshType(string type = "")
        {
            if (MonoSingleton<UIUserBackActivityMgr>.Instance.Homepage.Equals(type, StringComparison.Ordinal))
            {
                RefreshHome();
                m_MButton1_MButton.HasBeenClicked();
            }
            else if (MonoSingleton<UIUserBackActivityMgr>.Instance.LoginReward.Equals(type, StringComparison.Ordinal))
            {
                RefreshLoginReward();
                m_MButton2_MButton.HasBeenClicked();
            }
            else if (MonoSingleton<UIUserBackActivityMgr>.Instance.DailyTask.Equals(type, StringComparison.Ordinal))
            {
                RefreshDailyTask();
                m_MButton3_MButton.HasBeenClicked();
            }
            else if (MonoSingleton<UIUserBackActivityMgr>.Instance.Privilege.Equals(type, StringComparison.Ordinal))
            {
                RefreshPrivilege();
                m_MButton4_MButton.HasBeenClicked();
            }

        }

        /// <summary>
        /// Shows only the home container. On first use it loads the home prefab asynchronously;
        /// otherwise it refreshes the panel already instantiated as the container's first child. On
        /// a null asset the callback returns early and the container stays empty, so the next call
        /// tries the load again.
        /// </summary>
        private void RefreshHome()
        {
            CloseAllPanel(0);
            if (m_go_home_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[0], typeof(GameObject), (pref) =>
                {
                    if (pref == null)
                    {
                        return;
                    }
                    GameObject temp = Instantiate(pref as GameObject, m_go_home_RectTransform);
                    UIUserBackHome content = temp.AddComponent<UIUserBackHome>();
                    content.RefrashData();
                });
                return;
            }
            m_go_home_RectTransform.GetChild(0).GetComponent<UIUserBackHome>().RefrashData();
        }

        /// <summary>
        /// Same flow as RefreshHome with index 1, except that the new sign-in panel gets InitUi
        /// called before RefrashData.
        /// </summary>
        private void RefreshLoginReward()
        {
            CloseAllPanel(1);
            if (m_go_sigin_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[1], typeof(GameObject), (pref) =>
                {
                    if (pref == null)
                    {
                        return;
                    }
                    GameObject temp = Instantiate(pref as GameObject, m_go_sigin_RectTransform);
                    UIUserBackSignIn content = temp.AddComponent<UIUserBackSignIn>();
                    content.InitUi();
                    content.RefrashData();
                });
                return;
            }
            m_go_sigin_RectTransform.GetChild(0).GetComponent<UIUserBackSignIn>().RefrashData();
        }
        /// <summary>
        /// Set only when the seven-day panel finishes loading; later RefreshDailyTask calls and
        /// ShowTips use it instead of looking up the container's child.
        /// </summary>
        private UIUserBack7DaysGift daysGift;

        /// <summary>
        /// Uses index 2 and prefabList[2]; unlike the other tabs, the created component is kept in
        /// daysGift.
        /// </summary>
        private void RefreshDailyTask()
        {
            CloseAllPanel(2);
            if (m_go_task_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[2], typeof(GameObject), (pref) =>
                {
                    if (pref == null)
                    {
                        return;
                    }
                    GameObject temp = pref as GameObject;
                    daysGift = Instantiate(temp, m_go_task_RectTransform).AddComponent<UIUserBack7DaysGift>();
                    daysGift.RefrashData();
                });
                return;
            }
            daysGift.RefrashData();
        }

        /// <summary>
        /// Uses index 3 and prefabList[3]. The new UIUserBackPrivilege binds its own fields in
        /// Awake, which Unity runs inside AddComponent when the object is active, so binding
        /// happens before RefrashData.
        /// </summary>
        private void RefreshPrivilege()
        {
            CloseAllPanel(3);
            if (m_go_privilege_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[3], typeof(GameObject), (pref) =>
                {
                    if (pref == null)
                    {
                        return;
                    }
                    GameObject temp = Instantiate(pref as GameObject, m_go_privilege_RectTransform);
                    UIUserBackPrivilege content = temp.AddComponent<UIUserBackPrivilege>();
                    content.RefrashData();
                });
                return;
            }
            m_go_privilege_RectTransform.GetChild(0).GetComponent<UIUserBackPrivilege>().RefrashData();
        }

        /// <summary>
        /// Activates just the container whose index matches and deactivates the rest; for example,
        /// 2 leaves only the task container on, and a value outside 0 to 3 hides all four.
        /// </summary>
        private void CloseAllPanel(int index = 0)
        {
            m_go_home_RectTransform.gameObject.SetActiveEx(index == 0);
            m_go_sigin_RectTransform.gameObject.SetActiveEx(index == 1);
            m_go_task_RectTransform.gameObject.SetActiveEx(index == 2);
            m_go_privilege_RectTransform.gameObject.SetActiveEx(index == 3);
        }

        /// <summary>
        /// Tells the manager which module iconResult.showModule names, then logs open with that
        /// module's tab number, using the same 1 to 4 numbering as the card clicks; a module
        /// matching none of the four still logs 1.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();

            MonoSingleton<UIUserBackActivityMgr>.Instance.SendViewType(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.showModule);


            string ent = "1";

            if (MonoSingleton<UIUserBackActivityMgr>.Instance.Homepage.Equals(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.showModule))
            {
                ent = "1";
            }
            else if (MonoSingleton<UIUserBackActivityMgr>.Instance.LoginReward.Equals(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.showModule))
            {
                ent = "2";
            }
            else if (MonoSingleton<UIUserBackActivityMgr>.Instance.DailyTask.Equals(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.showModule))
            {
                ent = "3";
            }
            else if (MonoSingleton<UIUserBackActivityMgr>.Instance.Privilege.Equals(MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.showModule))
            {
                ent = "4";
            }
            MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("open", ent);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// Restores the hall scene name, clears the manager's activity data and unregisters every
        /// button listener.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            MonoSingleton<UIUserBackActivityMgr>.Instance.ClearData();
            UnRegisterButton();
        }

        #region AddListener
        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }
        #endregion


        #region RefrashView
        /// <summary>
        /// Remaining seconds are endTime minus the current universal time in seconds. For example,
        /// endTime 1000 at time 940 gives 60, and the first text is built from 60. A result of zero
        /// or less leaves the text empty.
        /// </summary>
        public void InitView()
        {
            m_countDown_Text.text = "";
            long time = MonoSingleton<UIUserBackActivityMgr>.Instance.iconResult.endTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
            StartCoroutine(TimeCountDown(time));
        }

        /// <summary>
        /// Writes the formatted remaining time, waits one second through WaitForTimeMgr, then
        /// decrements; the loop ends when time reaches 0 without writing again.
        /// </summary>
        IEnumerator TimeCountDown(long time)
        {
            while (time > 0)
            {
                m_countDown_Text.text = GameUtils.GetLastTimeStrFor2Unit((int)time);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                time--;
            }

        }
        #endregion


        /// <summary>
        /// Looks up the userBackRule item in the rule config. A missing title or content field
        /// leaves that part of the data unset, and no window opens when the item itself is missing.
        /// </summary>
        private void ShowRule()
        {
            BaseConfigItem robotConfig;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out robotConfig, "userBackRule"))
            {
                var data = new CommonRuleViewData();

                string str;
                if (robotConfig.TryGetString(out str, "title"))
                {
                    data.title = str;
                }

                if (robotConfig.TryGetString(out str, "content"))
                {
                    data.content = str;
                }

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
            }



        }

        /// <summary>
        /// A negative index hides the gift preview. A valid index moves the preview onto the
        /// matching child of the seven-day panel's rewards node and fills it, so those children and
        /// taskResult.expRewards must line up by position. This path needs daysGift and taskResult
        /// to be set.
        /// </summary>
        private void ShowTips(int index)
        {
            m_giftPreView_RectTransform.gameObject.SetActiveEx(index >= 0);
            if (index < 0 || index >= MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.expRewards.Count)
            {
                return;
            }
            m_giftPreView_RectTransform.position = daysGift.m_rewardsNode_RectTransform.GetChild(index).position;
            RefrashExpRewards(index);
        }

        /// <summary>
        /// Reuses the group's children as a pool, looping to the larger of the child count and the
        /// reward count. It fills and shows existing children, instantiates the item template for
        /// extra rewards and hides leftover children. With 2 children and 3 rewards one item is
        /// created; with 4 children and 3 rewards the fourth is hidden.
        /// </summary>
        public void RefrashExpRewards(int index = 0)
        {
            List<UserBackRewardInfoData> listData = MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.expRewards[index].rewards;
            int length = m_giftPreViewGroup_RectTransform.childCount > listData.Count ? m_giftPreViewGroup_RectTransform.childCount : listData.Count;
            for (int i = 0; i < length; i++)
            {
                if (i < listData.Count)
                {
                    GameObject tempGobj = null;
                    if (i < m_giftPreViewGroup_RectTransform.childCount)
                    {
                        tempGobj = m_giftPreViewGroup_RectTransform.GetChild(i).gameObject;
                        tempGobj.SetActiveEx(true);
                    }
                    else
                    {
                        tempGobj = Instantiate(m_giftPreViewItem_GameObject, m_giftPreViewGroup_RectTransform);
                    }
                    RefrashReward(tempGobj, listData[i]);
                }
                else
                {
                    m_giftPreViewGroup_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// The item template must expose an Image and then a Text on UIRuntimeComponents, in that
        /// order; tips becomes the text, and the icon is loaded from the item config by itemId.
        /// </summary>
        private void RefrashReward(GameObject gobj, UserBackRewardInfoData data)
        {
            UIRuntimeComponents componentRoot = gobj.GetComponent<UIRuntimeComponents>();
            componentRoot.Reset();
            Image itemImage = componentRoot.CurrentObject() as Image;
            Text itemCount = componentRoot.CurrentObject() as Text;
            itemCount.text = data.tips;
            GameCommon.LoadImageByItemId(itemImage, "item", data.itemId, "imagePath");
        }

        /// <summary>
        /// Indexed 0 home, 1 sign-in, 2 seven-day task and 3 privilege, matching the CloseAllPanel
        /// indices used by the four Refresh methods.
        /// </summary>
        private List<string> prefabList;
        public UIUserBackMain()
        {
            List<string> temp = new List<string>();
            temp.Add("UI/Prefabs/View/userBack/UIUserBackHome.prefab");
            temp.Add("UI/Prefabs/View/userBack/UIUserBackSignIn.prefab");
            temp.Add("UI/Prefabs/View/userBack/UIUserBack7DaysGift.prefab");
            temp.Add("UI/Prefabs/View/userBack/UIUserBackPrivilege.prefab");
            prefabList = temp;
        }
    }
}
