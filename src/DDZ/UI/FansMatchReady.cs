/*
 * Shows the waiting state of a fans match the player has signed up for: a player count, an mm:ss
 * countdown and a cancel button, or a success panel once signing in succeeds. Widgets are bound
 * from UIRuntimeComponents in a fixed order, and every button in its button list is routed to
 * OnButtonClick. While enabled, the view listens for two EventCenter events. Each refresh reads
 * signResult and readyState from FansMatchManager, chooses which node is shown and restarts the
 * countdown coroutine, which OnDestroy also stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class FansMatchReady : UIAniBaseView
    {
        #region  ui绑定变量申明
        public Text m_playerCount_Text;
        public Text m_time_Text;
        public RectTransform m_waitNode_RectTransform;
        public RectTransform m_succeedNode_RectTransform;
        #endregion

        #region  ui组件按钮申明
        enum MButtonEventID
        {
            cancelBtn = 1
        }
        List<MButton> ButtonList = new List<MButton>();
        #endregion
        /// <summary>
        /// Copied from FansMatchManager by SetView and SetPlayerCount; the cancel button reads its
        /// matchInfo, so it must be filled before that button is pressed.
        /// </summary>
        public FansMatchSignResult signResult;
        /// <summary>
        /// The running countdown, kept so SetView can stop it before starting another and OnDestroy
        /// can stop it on teardown; null when none is running.
        /// </summary>
        public Coroutine coroutine;
        #region  ui初始化 替换原Mono组件挂载
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // After Reset, CurrentObject hands out the bound objects one by one, so these four
            // assignments must keep the component's order; an object of another type turns into
            // null through the as cast.
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_playerCount_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_time_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_waitNode_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_succeedNode_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
        }

        void RegisterButton()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so AddButtonListener finds each
            // button already contained and only rewires its click handler.
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                AddButtonListener(item);
            }
        }
        void UnRegisterButton()
        {
            // Walking backwards keeps the remaining indices valid while RemoveButtonListener
            // deletes each entry from the same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                RemoveButtonListener(item);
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
                // Clearing first keeps a repeated registration from attaching OnButtonClick twice
                // to one button.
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
        #endregion
        #region  生命周期函数 Awake、start、OnEnanle、OnDisable
        protected override void Awake()
        {
            base.Awake();
            // InitView sets node visibility from readyState as early as Awake; OnEnable repeats
            // this through SetView.
            InitView();
            RegisterButton();
        }
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(MONOSYSTEM_EVENT.FANSMATCH_SIGN_INFO_SUCCESS, new EventCenter.EventNoneHandler(SetView));
            EventCenter.Instance.Register(MONOSYSTEM_EVENT.FANSMATCH_SIGN_IN_SUCCESS, new EventCenter.EventNoneHandler(SignSucceed));
        }
        public void UnRegisterEventHandler()
        {
            // A new delegate over the same target and method compares equal in .NET to the one
            // registered, which is what lets these calls undo RegisterEventHandler.
            EventCenter.Instance.Unregister(MONOSYSTEM_EVENT.FANSMATCH_SIGN_INFO_SUCCESS, new EventCenter.EventNoneHandler(SetView));
            EventCenter.Instance.Unregister(MONOSYSTEM_EVENT.FANSMATCH_SIGN_IN_SUCCESS, new EventCenter.EventNoneHandler(SignSucceed));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Handlers are registered before SetView, so later info or sign-in events refresh the
            // view, while SetView pulls the current state immediately in case no event arrives.
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
        }
        #endregion
        #region 监听事件回调 OnAddListener OnRemoveListener
        public override void OnAddListener()
        {
        }
        public override void OnRemoveListener()
        {
        }
        #endregion
        #region 按钮点击回调
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;

            if (mButton.HasBeenClicked()) return;//功能列表按钮有防抖间隔
            // The id is cast to this view's enum, so only 1 (cancelBtn) does anything; any other
            // id falls through to default.
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.cancelBtn:
                    // Uses the room and anchor ids of the result stored by the last SetView.
                    MonoSingleton<FansMatchManager>.Instance.SendMsgSignCancel(signResult.matchInfo.roomId, signResult.matchInfo.anchorId);
                    break;
                default:
                    break;
            }
        }
        #endregion


        public void InitView()
        {
            m_waitNode_RectTransform.gameObject.SetActiveEx(FansMatchManager.Instance.readyState == FansMatchReadyState.Ready);
            m_succeedNode_RectTransform.gameObject.SetActiveEx(FansMatchManager.Instance.readyState == FansMatchReadyState.Prepare);
        }
        public void SetView()
        {
            signResult = MonoSingleton<FansMatchManager>.Instance.signResult;

            // Stopping the previous countdown first keeps two coroutines from writing m_time_Text
            // when the info event repeats.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            // Ready shows the wait node and Prepare the success node; any other state hides both,
            // and only Ready fills the count and starts a countdown.
            m_waitNode_RectTransform.gameObject.SetActiveEx(FansMatchManager.Instance.readyState == FansMatchReadyState.Ready);
            m_succeedNode_RectTransform.gameObject.SetActiveEx(FansMatchManager.Instance.readyState == FansMatchReadyState.Prepare);
            if (FansMatchManager.Instance.readyState == FansMatchReadyState.Ready)
            {
                SetPlayerCount();
                coroutine = StartCoroutine(MatchTime(signResult.matchInfo.leftSeconds));
            }
        }

        public void SetPlayerCount()
        {
            signResult = MonoSingleton<FansMatchManager>.Instance.signResult;
            m_playerCount_Text.text = signResult.matchInfo.playerCount.ToString();
        }
        /// <summary>
        /// 计时显示
        /// </summary>
        IEnumerator MatchTime(long closeSec)
        {
            // Counts from closeSec down to 1, one step per second; for 0 or less the loop never
            // runs and the text keeps its old value, and 00:00 is never written.
            for (var i = closeSec; i > 0; i--)
            {
                // Example: i = 125 gives sec 5 and min 2, shown as 02:05; minutes wrap at 60, so
                // 3725 also shows 02:05 because hours are dropped.
                long sec = i % 60;//秒
                long min = i / 60 % 60;//分
                string sec_str = sec < 10 ? "0" + sec.ToString() : sec.ToString();
                string min_str = min < 10 ? "0" + min.ToString() : min.ToString();
                string timeStr = min_str + ":" + sec_str;
                m_time_Text.text = timeStr;
                yield return new WaitForSeconds(1);
            }
        }

        //报名成功
        public void SignSucceed()
        {
            // Only node visibility changes here; the countdown coroutine keeps running.
            GameObjectEx.SetActiveEx(m_waitNode_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(m_succeedNode_RectTransform.gameObject, true);
        }
    }
}
