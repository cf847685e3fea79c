/*
 * Runs the returning-user activity window. It has four tab buttons, and each tab shows a sub-panel
 * that is loaded from a prefab into its own container the first time it is needed. Clicking a tab
 * either asks the UIUserBackNewActivityMgr singleton for that tab's data when its cached result is
 * null, or refreshes the tab at once. While the window is enabled, RefreshType handles
 * UIUserBackNew_Refresh and routes the manager's module keys to the matching Refresh method. Awake
 * binds the buttons, starts a countdown to iconResult.endTime and sets the red dots. OnDestroy
 * clears the manager's data and unbinds the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
namespace DDZ.UI
{
    public class UIUserBackMainNew : UIAniBaseView
    {
        public MButton m_btn_close_MButton;
        public Text m_countDown_Text;
        public RectTransform m_right_RectTransform;
        public MButton m_MButton1_MButton;
        public MButton m_MButton2_MButton;
        public MButton m_MButton3_MButton;
        public MButton m_MButton4_MButton;
        public RectTransform m_go_sigin_RectTransform;
        public RectTransform m_go_task_RectTransform;
        public RectTransform m_go_privilege_RectTransform;
        public GameObject m_redPoint1_GameObject;
        public GameObject m_redPoint2_GameObject;
        public GameObject m_redPoint3_GameObject;
        public GameObject m_redPoint4_GameObject;
        public RectTransform m_go_update_RectTransform;
        public MButton m_btn_help_MButton;
        /// <summary>
        /// After RegisterButton runs, this field holds the same List instance as the component's
        /// ButtonList, so clearing it in UnRegisterButton also empties the component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Set only inside the daily-task load callback, and reused by RefreshDailyTask's else
        /// branch instead of looking up the child. It stays null until that load completes.
        /// </summary>
        private UIUserBack7DaysGiftNew daysGift;
        /// <summary>
        /// The order of these paths matches the panel indices 0–3 passed to CloseAllPanel by the
        /// four Refresh methods.
        /// </summary>
        private List<string> prefabList = new List<string>
        {
            "UI/Prefabs/View/userBackNew/UIUserBackSignInNew.prefab",
            "UI/Prefabs/View/userBackNew/UIUserBack7DaysGiftNew.prefab",
            "UI/Prefabs/View/userBackNew/UIUserBackPrivilegeNew.prefab",
            "UI/Prefabs/View/userBackNew/UIUserBackNewUpdate.prefab"
        };

        /// <summary>
        /// These values must match the eventID set on each MButton, because OnButtonClick casts
        /// that integer straight to this enum.
        /// </summary>
        private enum MButtonEventID
        {
            btn_help = 1,
            btn_close = 2,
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
        /// Calls CurrentObject in a fixed sequence after Reset, so the order of these assignments
        /// must follow the order the component holds its objects in. An object of the wrong type
        /// becomes null through `as`.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents comp = gameObject.GetComponent<UIRuntimeComponents>();
            comp.Reset();
            m_btn_close_MButton = comp.CurrentObject() as MButton;
            m_countDown_Text = comp.CurrentObject() as Text;
            m_right_RectTransform = comp.CurrentObject() as RectTransform;
            m_MButton1_MButton = comp.CurrentObject() as MButton;
            m_MButton2_MButton = comp.CurrentObject() as MButton;
            m_MButton3_MButton = comp.CurrentObject() as MButton;
            m_MButton4_MButton = comp.CurrentObject() as MButton;
            m_go_sigin_RectTransform = comp.CurrentObject() as RectTransform;
            m_go_task_RectTransform = comp.CurrentObject() as RectTransform;
            m_go_privilege_RectTransform = comp.CurrentObject() as RectTransform;
            m_redPoint1_GameObject = comp.CurrentObject() as GameObject;
            m_redPoint2_GameObject = comp.CurrentObject() as GameObject;
            m_redPoint3_GameObject = comp.CurrentObject() as GameObject;
            m_redPoint4_GameObject = comp.CurrentObject() as GameObject;
            m_go_update_RectTransform = comp.CurrentObject() as RectTransform;
            m_btn_help_MButton = comp.CurrentObject() as MButton;
        }

        /// <summary>
        /// Every button from the component's list goes through AddButtonListener. Since each button
        /// is already in the list, Contains stops duplicates, and each button ends up with
        /// OnButtonClick as its only listener.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents comp = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = comp.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from the list being
        /// iterated. A forward loop would skip every other entry.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }


        /// <summary>
        /// Null is ignored. Clearing the listeners before adding OnButtonClick means repeated calls
        /// for the same button still leave a single handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if(mButton != null)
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
        /// Clears listeners through onClick here, while AddButtonListener uses
        /// MButton.RemoveAllListeners.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// The base handler always runs first. If HasBeenClicked returns true, nothing else
        /// happens. Each tab case sends the "card" analytics click with the tab number 1–4, whether
        /// it requests data or refreshes.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked()) return;
            MButtonEventID eventID = (MButtonEventID)mButton.eventID
;
            switch (eventID)
            {
                case MButtonEventID.btn_help:
                    ShowRule();
                    break;
                case MButtonEventID.btn_close:
                    // Sends the red point key before closing, so the update goes out even though
                    // this window is closing.
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundleV3");
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMainNew>();
                    break;
                case MButtonEventID.MButton1:
                    // For example, a first click on tab 1 with signInResult null only sends the
                    // sign-in request. This click does not show the panel.
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.signInResult==null)
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackSignInInfo();
                    }
                    else
                    {
                        RefreshType(MonoSingleton<UIUserBackNewActivityMgr>.Instance.LoginReward);
                    }
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("card","1");
                    break;
                case MButtonEventID.MButton2:
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult == null)
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackTaskInfo();
                    }
                    else
                    {
                        RefreshType(MonoSingleton<UIUserBackNewActivityMgr>.Instance.DailyTask);
                    }
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("card", "2");
                    break;
                case MButtonEventID.MButton3:
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult == null)
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
                    }
                    else
                    {
                        RefreshType(MonoSingleton<UIUserBackNewActivityMgr>.Instance.Privilege);
                    }
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("card", "3");
                    break;
                case MButtonEventID.MButton4:
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult == null)
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackUpdateInfo();
                    }
                    else
                    {
                        RefreshType(MonoSingleton<UIUserBackNewActivityMgr>.Instance.Updatepage);
                    }
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("card", "4");
                    break;
            }
        }
        /// <summary>
        /// Sends the scene name before base.Awake. UpdateRedPoint reads iconResult.redPointState,
        /// so the manager's iconResult must already be set when the window is created.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_huiguihaoli");
            base.Awake();
            InitView();
            RegisterButton();
            UpdateRedPoint();
        }
        /// <summary>
        /// Called from OnEnable and undone in OnDisable, so the three handlers are live only while
        /// the window is active.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.UIUserBackNew_Refresh, RefreshType);
            EventCenter.Instance.Register(EventEnum.SelfUpdatePrivilegeInfo, RefreshVip);
            EventCenter.Instance.Register(EventEnum.UserBagReddotMsg, UpdateRedPoint);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.UIUserBackNew_Refresh, RefreshType);
            EventCenter.Instance.Unregister(EventEnum.SelfUpdatePrivilegeInfo, RefreshVip);
            EventCenter.Instance.Unregister(EventEnum.UserBagReddotMsg, UpdateRedPoint);
        }

        /// <summary>
        /// A dot shows only when its state is exactly 1. Any other value hides it.
        /// </summary>
        private void UpdateRedPoint()
        {
            GameObjectEx.SetActiveEx(m_redPoint1_GameObject, MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.redPointState.loginReward == 1);
            GameObjectEx.SetActiveEx(m_redPoint2_GameObject, MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.redPointState.dailyTask == 1);
            GameObjectEx.SetActiveEx(m_redPoint3_GameObject, MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.redPointState.privilege == 1);
            GameObjectEx.SetActiveEx(m_redPoint4_GameObject, MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.redPointState.recentUpdate == 1);
        }

        /// <summary>
        /// Compares type against the manager's four module keys in order, and the first match wins.
        /// A type that matches none of them does nothing.
        /// </summary>
        private void RefreshType(string type = "")
        {
            if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.LoginReward.Equals(type))
            {
                RefreshLoginReward();
                m_MButton1_MButton.HasBeenClicked();
            }
            else if(MonoSingleton<UIUserBackNewActivityMgr>.Instance.DailyTask.Equals(type))
            {
                RefreshDailyTask();
                m_MButton2_MButton.HasBeenClicked();
            }
            else if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.Privilege.Equals(type))
            {
                RefreshPrivilege();
                m_MButton3_MButton.HasBeenClicked();
            }
            else if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.Updatepage.Equals(type))
            {
                RefreshUpdateNew();
                m_MButton4_MButton.HasBeenClicked();
            }
        }

        /// <summary>
        /// CloseAllPanel(0) leaves only the sign-in container visible. An empty container triggers
        /// an async load, and the instance gets UIUserBackSignInNew, InitUi and then RefrashData.
        /// Otherwise the first child's component is refreshed.
        /// </summary>
        private void RefreshLoginReward()
        {
            CloseAllPanel(0);
            if (m_go_sigin_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[0], typeof(GameObject), (pref) =>
                {
                    // If the load returns null, nothing is shown and the container stays empty, so
                    // the next refresh tries the load again.
                    if (pref == null) return;
                    GameObject go = pref as GameObject;
                    UIUserBackSignInNew signIn = GameObject.Instantiate(go, m_go_sigin_RectTransform).AddComponent<UIUserBackSignInNew>();
                    signIn.InitUi();
                    signIn.RefrashData();
                });
            }
            else
            {
                m_go_sigin_RectTransform.GetChild(0).GetComponent<UIUserBackSignInNew>().RefrashData();
            }
        }

        /// <summary>
        /// Unlike the sign-in panel, this path calls no InitUi and reaches the existing panel
        /// through the daysGift field rather than GetChild(0).
        /// </summary>
        private void RefreshDailyTask()
        {
            CloseAllPanel(1);
            if (m_go_task_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[1], typeof(GameObject), (pref) =>
                {
                    if (pref == null) return;
                    GameObject go = pref as GameObject;
                    daysGift = GameObject.Instantiate(go, m_go_task_RectTransform).AddComponent<UIUserBack7DaysGiftNew>();
                    daysGift.RefrashData();
                });
            }
            else
            {
                daysGift.RefrashData();
            }
        }

        /// <summary>
        /// Same load-or-reuse pattern as the sign-in tab, using container index 2 and the privilege
        /// prefab.
        /// </summary>
        private void RefreshPrivilege()
        {
            CloseAllPanel(2);
            if (m_go_privilege_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[2], typeof(GameObject), (pref) =>
                {
                    if (pref == null) return;
                    GameObject go = pref as GameObject;
                    UIUserBackPrivilegeNew privilege = GameObject.Instantiate(go, m_go_privilege_RectTransform).AddComponent<UIUserBackPrivilegeNew>();
                    privilege.RefrashData();
                });
            }
            else
            {
                m_go_privilege_RectTransform.GetChild(0).GetComponent<UIUserBackPrivilegeNew>().RefrashData();
            }
        }

        /// <summary>
        /// Only RefreshData is called because UIUserBackNewUpdate binds its own fields and buttons
        /// in its Awake.
        /// </summary>
        private void RefreshUpdateNew()
        {
            CloseAllPanel(3);
            if (m_go_update_RectTransform.childCount < 1)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabList[3], typeof(GameObject), (pref) =>
                {
                    if (pref == null) return;
                    GameObject go = pref as GameObject;
                    UIUserBackNewUpdate update = GameObject.Instantiate(go, m_go_update_RectTransform).AddComponent<UIUserBackNewUpdate>();
                    update.RefreshData();
                });
            }
            else
            {
                m_go_update_RectTransform.GetChild(0).GetComponent<UIUserBackNewUpdate>().RefreshData();
            }
        }

        /// <summary>
        /// Activates the one container whose index matches and hides the other three. An index
        /// outside 0–3 hides all four.
        /// </summary>
        private void CloseAllPanel(int index = 0)
        {
            m_go_sigin_RectTransform.gameObject.SetActiveEx(index == 0);
            m_go_task_RectTransform.gameObject.SetActiveEx(index == 1);
            m_go_privilege_RectTransform.gameObject.SetActiveEx(index == 2);
            m_go_update_RectTransform.gameObject.SetActiveEx(index == 3);
        }

        /// <summary>
        /// Reports iconResult.showModule to the manager, then sends the "open" analytics click with
        /// the matching tab number. A showModule that matches no key falls back to "1"; for
        /// example, a value equal to Privilege gives "3".
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendViewType(MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.showModule);
            string tmp = "1";
            if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.LoginReward.Equals(MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.showModule))
            {
                tmp = "1";
            }
            else if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.DailyTask.Equals(MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.showModule))
            {
                tmp = "2";
            }
            else if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.Privilege.Equals(MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.showModule))
            {
                tmp = "3";
            }
            else if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.Updatepage.Equals(MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.showModule))
            {
                tmp = "4";
            }
            MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("open", tmp);
        }

        /// <summary>
        /// Clearing privilegeResult makes the next tab-3 click after reopening request fresh
        /// privilege data instead of reusing the cached result.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult = null;
        }
        /// <summary>
        /// Restores the "hall" scene name, wipes the manager's data and unbinds every button.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            MonoSingleton<UIUserBackNewActivityMgr>.Instance.ClearData();
            UnRegisterButton();
        }
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// The remaining seconds are endTime minus the current UTC seconds, which pass through
        /// int.Parse and so must fit in an int. For example, endTime 1000 with now 400 gives 600
        /// one-second ticks.
        /// </summary>
        public void InitView()
        {
            m_countDown_Text.text = "";
            long countTime = MonoSingleton<UIUserBackNewActivityMgr>.Instance.iconResult.endTime - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
            StartCoroutine(TimeCountDown(countTime));
        }
        /// <summary>
        /// Shows the remaining time, waits one second and decrements. For a start of 2 it shows 2,
        /// then 1, then reaches 0, writes the zero text and requests lobby icon info for "all". A
        /// negative start skips the loop and the zero branch, so the text stays empty.
        /// </summary>
        IEnumerator TimeCountDown(long time)
        {
            while (time > 0)
            {
                m_countDown_Text.text = GameUtils.GetLastTimeStrFor2Unit((int)time);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                time--;
            }
            if (time == 0)
            {
                m_countDown_Text.text = "00分00秒";
                MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("all");
            }
        }
        /// <summary>
        /// Opens the common rule window only if the "rule" item exists in "userBackRuleV3". A
        /// missing title or content key leaves that field unset in CommonRuleViewData.
        /// </summary>
        private void ShowRule()
        {
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule",out BaseConfigItem item,"userBackRuleV3"))
            {
                CommonRuleViewData ruleViewData = new CommonRuleViewData();
                if(item.TryGetString(out string title,"title"))
                {
                    ruleViewData.title = title;
                }
                if (item.TryGetString(out string content, "content"))
                {
                    ruleViewData.content = content;
                }
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, ruleViewData);
            }
        }

        /// <summary>
        /// Handles SelfUpdatePrivilegeInfo by re-requesting privilege data from the manager rather
        /// than updating the panel here.
        /// </summary>
        private void RefreshVip()
        {
            MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
        }
    }
}
