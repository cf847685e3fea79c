/*
 * Drives an in-table fans match panel that shows either win-mode data (wins, and rank out of total
 * players) or score-mode data (score, win-loss record and promotion count), plus a countdown and a
 * short-lived tip. All data comes from FansMatchManager.tableShowResult. Awake wires the UI
 * fields, hides the panel, fills it if a result already exists, and subscribes ShowNormalTips to
 * the table-tips event. SetView chooses the mode by whether friendlyMatchWinMode is null, then
 * restarts the single MatchTime coroutine with that mode's leftSeconds. OnDestroy unsubscribes,
 * drops the button hooks and stops the countdown.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class FansMatchTableNode : DDZMonoBehaviour
    {

        #region UI组件
        public Text m_winCount_Text = null;
        public Text m_rank_player_Text = null;
        public Text m_time_Text = null;
        public Text m_scoreCount_Text = null;
        public Text m_result_Text = null;
        public Text m_promoteCount_Text = null;
        public RectTransform m_winNode_RectTransform = null;
        public RectTransform m_scoreNode_RectTransform = null;
        public RectTransform m_normalTip_RectTransform = null;
        public Text m_tipContent_Text = null;
        public CanvasGroup m_normalTip_CanvasGroup = null;
        #endregion

        /// <summary>
        /// Handle to the running MatchTime countdown, kept so SetView and OnDestroy can stop it
        /// before starting another or tearing down.
        /// </summary>
        Coroutine coroutine;
        /// <summary>
        /// Eleven fields are filled by successive CurrentObject calls after Reset, so this order
        /// must match how the components are listed on UIRuntimeComponents; a mismatched type
        /// yields null through the as cast.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_winCount_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_rank_player_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_time_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_scoreCount_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_result_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_promoteCount_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_winNode_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;

            m_scoreNode_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;

            m_normalTip_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;

            m_tipContent_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_normalTip_CanvasGroup = uiRuntimeComponents.CurrentObject() as CanvasGroup;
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

        /// <summary>
        /// InitUi has to run first because InitView dereferences the RectTransform fields that
        /// InitUi fills.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLESHOW_TIPS, ShowNormalTips);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLESHOW_TIPS, ShowNormalTips);
        }
        protected void OnEnable()
        {

        }

        protected void OnDisable()
        {
        }
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
        }


        public  void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }

        #region 功能回调
        /// <summary>
        /// No eventID is handled here; the method only filters out null and already-clicked
        /// buttons.
        /// </summary>
        public  void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
        }

        #endregion

        #region public
        public void InitView()
        {
            // The node starts hidden and only SetView shows it, so it stays invisible while the
            // manager holds no tableShowResult.
            gameObject.SetActiveEx(false);
            m_winNode_RectTransform.gameObject.SetActiveEx(false);
            m_scoreNode_RectTransform.gameObject.SetActiveEx(false);
            m_normalTip_RectTransform.gameObject.SetActiveEx(false);
            if (MonoSingleton<FansMatchManager>.Instance.tableShowResult != null)
            {
                SetView();
            }
        }

        FansMatchTableShowResult tableShowResult;
        int leftSeconds;
        public void SetView()
        {
            tableShowResult = MonoSingleton<FansMatchManager>.Instance.tableShowResult;
            gameObject.SetActiveEx(true);
            int leftSeconds = 0;
            // A non-null win-mode object selects win mode; otherwise score mode is assumed and
            // friendlyMatchScoreMode is read.
            if (tableShowResult.friendlyMatchWinMode != null)
            {
                // A rank of -1 is shown as last place; for example, rank -1 with totalCount 32
                // displays 32/32 with the first number highlighted.
                int rank = tableShowResult.friendlyMatchWinMode.rank == -1? tableShowResult.friendlyMatchWinMode.totalCount : tableShowResult.friendlyMatchWinMode.rank;
                 leftSeconds = tableShowResult.friendlyMatchWinMode.leftSeconds;
                m_winCount_Text.text = string.Format("{0}局",tableShowResult.friendlyMatchWinMode.winCount);
                m_rank_player_Text.text = string.Format("<color=#FFEC6A>{0}</color>/{1}",rank, tableShowResult.friendlyMatchWinMode.totalCount);
                m_winNode_RectTransform.gameObject.SetActiveEx(true);
                m_scoreNode_RectTransform.gameObject.SetActiveEx(false);
            }
            else
            {
                leftSeconds = tableShowResult.friendlyMatchScoreMode.leftSeconds;
                m_scoreCount_Text.text = string.Format("{0}分",tableShowResult.friendlyMatchScoreMode.score);
                m_result_Text.text= string.Format("{0}-{1}", tableShowResult.friendlyMatchScoreMode.winCount, tableShowResult.friendlyMatchScoreMode.loseCount);
                m_promoteCount_Text.text = string.Format("{0}人",tableShowResult.friendlyMatchScoreMode.promoteCount);
                m_scoreNode_RectTransform.gameObject.SetActiveEx(true);
                m_winNode_RectTransform.gameObject.SetActiveEx(false);
            }

            // Stopping the previous countdown stops two coroutines from writing m_time_Text at
            // once when SetView runs again.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }

            coroutine = StartCoroutine(MatchTime(leftSeconds));

        }

        IEnumerator MatchTime(int closeSec)
        {
            // Ticks once per WaitForSeconds(1f), which follows Unity's scaled time; when closeSec
            // is zero or negative the loop is skipped and the end text appears at once.
            for (int i = closeSec; i > 0; i--)
            {
                int closeSecTempl = i;
                int left_seconds = closeSecTempl % 60;

                // Minutes wrap at 60, so hours are not shown: 3725 seconds gives minute 2 and
                // second 5, displayed as 02:05.
                int left_minute = (closeSecTempl / 60) % 60;

                string seconds = left_seconds < 10 ? ("0" + left_seconds) : left_seconds.ToString();
                string minutes = left_minute < 10 ? ("0" + left_minute) : left_minute.ToString();
                // The final two minutes are drawn in red: 121 shows 02:01 in yellow, and 120 shows
                // 02:00 in red.
                if (closeSecTempl <= 120)
                {
                    m_time_Text.text = string.Format("<color=#FF5D5D>{0}:{1}</color>",minutes, seconds);
                }
                else
                {
                    m_time_Text.text = string.Format("<color=#FFEC6A>{0}:{1}</color>", minutes, seconds);
                }
                yield return new WaitForSeconds(1f);
            }
            m_time_Text.text = string.Format("结束");
        }

        /// <summary>
        /// Runs when UI_FANSMATCH_TABLESHOW_TIPS is sent. It reads the current tableShowResult and
        /// picks leftSeconds by the same win/score rule as SetView.
        /// </summary>
        private void ShowNormalTips()
        {
            tableShowResult = MonoSingleton<FansMatchManager>.Instance.tableShowResult;
            int leftSeconds;
            if (tableShowResult.friendlyMatchWinMode != null)
            {
                leftSeconds = tableShowResult.friendlyMatchWinMode.leftSeconds;
            }
            else
            {
                leftSeconds = tableShowResult.friendlyMatchScoreMode.leftSeconds;
            }
            // Every occurrence of the literal word leftSeconds in the tip text is replaced by the
            // highlighted number; for example, "ends in leftSeconds s" with 30 becomes "ends in
            // <color=#FFEC6A>30</color> s".
            string str = tableShowResult.tips.Replace("leftSeconds",string.Format("<color=#FFEC6A>{0}</color>",leftSeconds));
            m_tipContent_Text.text = str;
            m_normalTip_RectTransform.gameObject.SetActive(true);
            // After a 2 second delay the tip fades out over 0.2 seconds; the completion handler
            // hides it and resets alpha to 1 so the next tip starts fully visible.
            m_normalTip_CanvasGroup.DOFade(0, 0.2f).SetDelay(2.0f).onComplete=()=> {
                m_normalTip_RectTransform.gameObject.SetActiveEx(false);
                m_normalTip_CanvasGroup.alpha = 1;
            };
        }


        #endregion
    }
}
