/*
 * Shows one entry of the welfare lobby. SetDate fills an icon, title, claim state and optional
 * countdown from a WelfareListInfo, and a click on the entry opens the feature that matches its
 * typeId. Awake binds the UI fields from UIRuntimeComponents and hooks every button of that
 * component to OnButtonClick, which forwards the bg event to OpenView. A state-0 entry with time
 * left ticks timeDown once a second. When the countdown reaches zero, the item asks WelfareMgr to
 * request the welfare list again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;


namespace DDZ.UI
{
    public class WelfareLobbyItem : DDZMonoBehaviour
    {
        #region Members

        public Image m_Img_Image;
        public Text m_timeDown_Text;
        public Text m_count_Text;
        public GameObject m_NotGet_GameObject;
        public GameObject m_Geted_GameObject;
        public Text m_title_Text;
        public RectTransform m_CanGetBtn_RectTransform;


        #endregion

        #region Parameter

        private bool isInit = false;
        /// <summary>
        /// RegisterButton replaces this with the component's own list object, so changes made here
        /// also change that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        BuyuRewardGet buyuReward = new BuyuRewardGet();
        /// <summary>
        /// Values are compared with MButton.eventID; OnButtonClick acts only on bg, which is 1.
        /// </summary>
        enum MButtonEventID
        {
            bg=1,
        }
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, each CurrentObject call yields the next stored object, so these
            // assignments must stay in the component's order. An object of another type becomes
            // null through the as cast.
            uiRuntimeComponents.Reset();
            m_Img_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_timeDown_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_count_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_NotGet_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_Geted_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_title_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_CanGetBtn_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
        }

        #endregion

        #region Event


        #endregion

        #region Button

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = uiRuntimeComponents.ButtonList;
            // AddButtonListener finds each button already in the shared list, so nothing is added.
            // Each button's old listeners are still replaced with OnButtonClick.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop walks backwards because RemoveButtonListener removes each entry from the
            // list being walked; walking forwards would skip every second button.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                RemoveButtonListener(mButton);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Clearing first keeps a button registered twice from calling OnButtonClick twice
                // per click.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        #endregion

        #region Unity Functions

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        public void Awake()
        {
            this.InitUi();
            RegisterButton();
        }

        /// <summary>
        /// This function is called when the MonoBehaviour will be destroyed.
        /// <summary>
        public void OnDestroy()
        {
            UnRegisterButton();
        }

        public void SetDate(WelfareListInfo data)
        {
            curData = data;
            GameCommon.LoadImage(m_Img_Image, "UI/Atlas/Welfare/WelfareLobby/"+data.typeId+".png");
            // State 1 shows the claim button, 0 the not-claimed object and 2 the claimed object;
            // any other value hides all three.
            m_CanGetBtn_RectTransform.gameObject.SetActiveEx(data.state == 1);
            m_NotGet_GameObject.SetActiveEx(data.state == 0);
            m_Geted_GameObject.SetActiveEx(data.state == 2);

            m_timeDown_Text.gameObject.SetActiveEx(false);
            // Stops any countdown left from earlier data before a new one may start, so a reused
            // item never runs two timers.
            CancelInvoke("timeDown");
            // Example: state 0 with countDown 90 shows the text for 90 and then calls timeDown
            // every second, starting after one second.
            if (data.state == 0 && curData.countDown > 0)
            {
                m_timeDown_Text.gameObject.SetActiveEx(true);
                m_timeDown_Text.text = GameUtils.GetLastTimeStr(curData.countDown);
                InvokeRepeating("timeDown", 1f, 1f);
            }

            m_count_Text.text = curData.count + "";
            m_count_Text.gameObject.SetActiveEx(false);


            // typeIds without a case here, such as tomorrow_gift or go_back_bundle, get an empty
            // title even though OpenView handles them.
            switch (data.typeId)
            {
                case "fish_gift":
                    m_title_Text.text = "捕鱼有礼";
                    break;

                case "offline_income":
                    m_title_Text.text = "离线收益";
                    break;

                case "signIn":
                    m_title_Text.text = "每日签到";
                    break;

                case "hyll":
                    m_title_Text.text = "好运连连";
                    break;

                case "activeTask":
                    m_title_Text.text = "任务福利";
                    break;

                case "startup_fund":
                    m_title_Text.text = "创业金";
                    break;
                case "go_back_bundle_v3":
                    m_title_Text.text = "回归豪礼";
                    break;
                case "game_guide_activity":
                    m_title_Text.text = "尝鲜有礼";
                    break;
                default:
                    m_title_Text.text = "";
                    break;
            }

        }

        WelfareListInfo curData;
        /// <summary>
        /// InvokeRepeating calls this; each tick lowers the stored countDown by one. At zero or
        /// below it stops repeating and asks WelfareMgr for a new welfare list instead of drawing
        /// the text.
        /// </summary>
        void timeDown()
        {
            curData.countDown--;
            if (curData.countDown <= 0)
            {
                CancelInvoke("timeDown");
                MonoSingleton<WelfareMgr>.Instance.SendMsgList();
            }
            else
            {
                m_timeDown_Text.text = GameUtils.GetLastTimeStr(curData.countDown);
            }
        }

        public void OpenView()
        {
            // Each typeId opens its own window or sends its own request, and a typeId that matches
            // no branch does nothing. curData must have been set by SetDate before this runs.
            if (curData.typeId.Equals("offline_income"))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITreasureBowl>();
            }
            else if (curData.typeId.Equals("signIn"))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICheckInView>();
            }
            else if (curData.typeId.Equals("activeTask"))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareTask>();
            }
            else if (curData.typeId.Equals("fish_gift"))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareBuyu>();
            }
            else if (curData.typeId.Equals("startup_fund"))
            {
                // Only state 1 applies for the startup fund; any other state shows the tips text
                // carried in the data.
                if (curData.state == 1)
                {
                    MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
                }
                else
                {
                    GameCommon.ShowTips(curData.tips);
                }
            }
            else if (curData.typeId.Equals("tomorrow_gift"))
            {

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareTomorrowGift>();
            }
            else if (curData.typeId.Equals("game_guide_activity"))
            {
                MonoSingleton<GameGuideRewardMgr>.Instance.GetActivityInfo();
            }
            else if (curData.typeId.Equals("go_back_bundle"))
            {
                MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackIconInfo();
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("back_welfare");
            }
            else if (curData.typeId.Equals("go_back_bundle_v3"))
            {
                MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackIconInfo();
                MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("back_welfare");
            }
            else if (curData.typeId.Equals("hyll"))
            {
                MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestMoreFortuneInfo();

                string[] args = { "card1", "welfare" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "good_luck_enter", args);
            }
        }

        #endregion

        #region
        private void OnButtonClick(MButton mButton)
        {
            
            // Clicks are ignored when the button is null or when its HasBeenClicked reports true.
            if (mButton == null || mButton.HasBeenClicked())
                return;

            // The cast has no range check; any value other than 1 matches no branch.
            MButtonEventID buttonEventID = (MButtonEventID)mButton.eventID;
            if (buttonEventID == MButtonEventID.bg)
            {
                OpenView();
            }
        }

        # endregion


    }
}
