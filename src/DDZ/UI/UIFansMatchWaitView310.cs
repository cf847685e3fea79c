/*
 * A waiting screen for a fan match that shows how many players remain out of the total and a MM:SS
 * countdown. All data comes from FansMatchManager310.waitResult. Awake caches waitResult and
 * registers the button handlers. Each enable subscribes to UI_FANSMATCH_WATI_REFRESH and calls
 * SetView, which re-reads waitResult, rewrites the progress text and restarts the countdown.
 * Disabling unsubscribes the event. Destroying removes the button listeners and stops any running
 * countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Coffee.UIExtensions.UIEffect;
namespace DDZ.UI
{
    public class UIFansMatchWaitView310 : UIAniBaseView
    {
        public Text m_progress_Text;
        public Text m_time_Text;
        List<MButton> ButtonList = new List<MButton>();
        public FansMatchStartResult waitResult;

        #region Override Method
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            // The first CurrentObject after Reset is the progress Text and the second is the time
            // Text, so these assignments follow the stored component order.
            m_progress_Text = runtimeComponents.CurrentObject() as Text;
            m_time_Text = runtimeComponents.CurrentObject() as Text;
        }
        private void RegisterButton()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            // The loop walks the list backwards. AddButtonListener finds each button already
            // present, so it only replaces that button's click handlers with one that calls
            // OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // Going backwards keeps the remaining indices valid while RemoveButtonListener removes
            // each button from ButtonList.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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
                // Clearing first means that registering the same button twice leaves one handler,
                // not a stacked duplicate.
                mButton.onClick.RemoveAllListeners();
                mButton.onClick.AddListener(
                    () =>
                    {
                        OnButtonClick(mButton);
                    }
                );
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
        #region AwakeEnableStartDisableDestroy

        protected override void Awake()
        {
            base.Awake();
            // InitView, with a capital I, only caches waitResult; the UI fields come from initView
            // through InitUi.
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_WATI_REFRESH, SetView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_WATI_REFRESH, SetView);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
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
        #region AddListener&RemoveListener
        public override void OnAddListener()
        {

        }
        public override void OnRemoveListener()
        {
        }
        #endregion
        #region Custom Method

        public Coroutine coroutine;

        public void InitView()
        {
            waitResult = MonoSingleton<FansMatchManager310>.Instance.waitResult;
        }

        public void SetView(){
            waitResult = MonoSingleton<FansMatchManager310>.Instance.waitResult;
            // For example, remainPlayer 12 and totalPlayer 30 give (12/30)... with the 12
            // highlighted.
            m_progress_Text.text = string.Format("(<color=#FFF963>{0}</color>/{1})...", waitResult.remainPlayer, waitResult.totalPlayer);
            // Only one countdown may run. The previous coroutine is stopped before a new one
            // starts from leftSeconds, so a refresh resets the clock instead of adding a second
            // one.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            coroutine = StartCoroutine(MatchTime(waitResult.leftSeconds));
        }


        /// <summary>
        /// 时间
        /// </summary>
        /// <param name="closeSec"></param>
        /// <returns></returns>
        private IEnumerator MatchTime(long closeSec)
        {
            // Each step shows the value and then waits one second, counting from closeSec down to
            // 1. A closeSec of 0 or less leaves the text unchanged, and after the last step 00:01
            // stays on screen.
            for (long temp = closeSec; temp > 0; temp--)
            {
                long sec = temp % 60;
                // Minutes wrap at 60 and hours are not shown: 125 gives 02:05, and 3725 (62
                // minutes 5 seconds) also gives 02:05.
                long min = (temp / 60) % 60;
                string secStr = sec < 10 ? "0" + sec.ToString() : sec.ToString();
                string minStr = min < 10 ? "0" + min.ToString() : min.ToString();
                m_time_Text.text = minStr + ":" + secStr;
                yield return new WaitForSeconds(1f);
            }
        }
        #endregion
    }
}
