/*
 * Shows a fans match waiting screen with how many players remain out of the total and an mm:ss
 * countdown, both read from FansMatchManager.waitResult. Each time the view is enabled it
 * subscribes SetView to the wait-refresh event and redraws. Disabling unsubscribes, so refreshes
 * only arrive while the view is active. SetView restarts a single countdown coroutine from the
 * latest leftSeconds, and OnDestroy stops it and releases the button hooks.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class FansMatchWait : UIAniBaseView
    {

        #region UI组件
        public Text m_progress_Text = null;
        public Text m_time_Text = null;
        /// <summary>
        /// Last value read from FansMatchManager.waitResult; InitView and each SetView read it
        /// again.
        /// </summary>
        public FansMatchStartResult waitResult;
        public Coroutine coroutine;
        #endregion

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_progress_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_time_Text = uiRuntimeComponents.CurrentObject() as Text;
        }

        #region 按钮相关
        List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            ButtonList = uiRuntimeComponents.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];

                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current entry from
            // ButtonList; a forward walk would skip the element that moves into the freed slot.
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
                // Clearing first keeps a single OnButtonClick handler even if the same button is
                // registered twice.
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

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_WATI_REFRESH, SetView);
           
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_WATI_REFRESH, SetView);
        }

        /// <summary>
        /// The view redraws on every enable, so reopening it shows current counts and restarts the
        /// countdown from the manager's leftSeconds.
        /// </summary>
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


        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        #region public
        public void InitView()
        {
            waitResult = MonoSingleton<FansMatchManager>.Instance.waitResult;
        }

        public void SetView()
        {
            waitResult = MonoSingleton<FansMatchManager>.Instance.waitResult;
            // remainPlayer is highlighted ahead of the total; for example, 12 and 30 display as
            // (12/30)...
            m_progress_Text.text = string.Format("(<color=#FFF963>{0}</color>/{1})...", waitResult.remainPlayer, waitResult.totalPlayer);
            // The old countdown is stopped first so a refresh event never leaves two coroutines
            // writing the time text.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            coroutine = StartCoroutine(MatchTime(waitResult.leftSeconds));
        }

        /// <summary>
        /// Takes a long so leftSeconds is used without narrowing. No end text is written, so after
        /// the loop the last value shown, 00:01, stays on screen; a zero or negative start writes
        /// nothing.
        /// </summary>
        IEnumerator MatchTime(long closeSec)
        {
            for (long i = closeSec; i > 0; i--)
            {
                long closeSecTempl = i;
                long left_seconds = closeSecTempl % 60;

                // Minutes wrap at 60, so 3725 seconds shows as 02:05 with the hour dropped.
                long left_minute = (closeSecTempl / 60) % 60;

                string seconds = left_seconds < 10 ? ("0" + left_seconds) : left_seconds.ToString();
                string minutes = left_minute < 10 ? ("0" + left_minute) : left_minute.ToString();

                m_time_Text.text = string.Format("{0}:{1}", minutes, seconds);
                yield return new WaitForSeconds(1f);
            }
        }

        #endregion

    }
}
