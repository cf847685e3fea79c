/*
 * Runs the in-table info panel of a fans match. It shows the record and rank from
 * FansMatchManager310's fansMatchTableShow and runs a countdown. Each countdown tick lowers the
 * manager's shared leftSeconds; at zero the panel switches to its end state and sends
 * ShowRoundResult. Awake binds the widgets, creates the countdown and subscribes to
 * EndTimeChanged, and OnDestroy unsubscribes. RefreshData can be called many times, but it starts
 * the timer only when the timer is not already running.
 */
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class FansMatchTableNode310 : DDZMonoBehaviour
    {
        private GameObject infoBg;
        private Text txtInfo;
        private GameObject timeBg;
        private Text txtTime;
        private GameObject timeEnd;
        private Text txtEnd;
        private GameObject eliminateScore;
        private Text txtScore;

        private FansMatchTableShowResult310 tableShowResult;
        private int leftSeconds;
        private QUICountdown leftTime;
        
        public void InitUi()
        {
            // Each field is filled by a successive CurrentObject call after Reset, so the order of
            // these lines decides which object ends up in which field.
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            infoBg = uiRuntimeComponents.CurrentObject() as GameObject;
            txtInfo = uiRuntimeComponents.CurrentObject() as Text;
            timeBg = uiRuntimeComponents.CurrentObject() as GameObject;
            txtTime = uiRuntimeComponents.CurrentObject() as Text;
            timeEnd = uiRuntimeComponents.CurrentObject() as GameObject;
            txtEnd = uiRuntimeComponents.CurrentObject() as Text;
            eliminateScore = uiRuntimeComponents.CurrentObject() as GameObject;
            txtScore = uiRuntimeComponents.CurrentObject() as Text;
        }

        protected void Awake()
        {
            // InitView needs txtTime and eliminateScore, so it must run after InitUi.
            InitUi();
            InitView();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(GameEvent.EndTimeChanged, ShowNormalTips);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(GameEvent.EndTimeChanged, ShowNormalTips);
        }

        protected void OnEnable()
        {
         
        }

        protected void OnDisable()
        {
         
        }

        protected void OnDestroy()
        {
            // Pairs with the registration made in Awake, so that EventCenter no longer calls
            // ShowNormalTips on a destroyed panel.
            UnRegisterEventHandler();
        }

        public void InitView()
        {
            // The countdown component is added at runtime to the time text's GameObject.
            leftTime = txtTime.gameObject.AddComponent<QUICountdown>();
            leftTime.InitUI("", "", 3);
            // 初始化淘汰分隐藏
            eliminateScore.SetActiveEx(false);
        }


        public void RefreshData()
        {
            // Reads the manager's current snapshot. The record line is built from wt, pt, rank and
            // totalCount; for example, 3, 5, 2 and 40 show 3/5 and 2/40 with the first number of
            // each pair in yellow.
            tableShowResult = MonoSingleton<FansMatchManager310>.Instance.fansMatchTableShow;

            // 战绩
            txtInfo.text = string.Format("战绩 <color=yellow>{0}</color>/{1}  排名 <color=yellow>{2}</color>/{3}", tableShowResult.wt, tableShowResult.pt, tableShowResult.rank, tableShowResult.totalCount);

            // 比赛倒计时
            if (!leftTime.isPlaying)
            {
                // Copies the snapshot's remaining time into the manager's shared leftSeconds; the
                // tick callback below lowers it by one on each tick.
                MonoSingleton<FansMatchManager310>.Instance.leftSeconds = tableShowResult.leftSeconds;
                timeBg.SetActiveEx(true);
                timeEnd.SetActiveEx(false);
                // While the countdown is already playing, a later refresh updates only the record
                // text, and the timer keeps its original start value.
                leftTime.Play(tableShowResult.leftSeconds, CountdownFormat.MMSS, -1, null, null,
                    delegate (object obj)
                    {
                        MonoSingleton<FansMatchManager310>.Instance.leftSeconds -= 1;

                        // When the countdown reaches zero, the panel hides the timer, shows the
                        // end marker and asks for the round-result popup.
                        if (leftTime.GetCurrentNum() == 0)                  
                        {
                            EventCenter.Instance.SendEvent(GameEvent.ShowRoundResult);// 显示「本轮对局结算」弹窗
                            timeBg.SetActiveEx(false);
                            timeEnd.SetActiveEx(true);
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Shows the eliminate-score line that InitView hid; nothing in this class hides it again.
        /// </summary>
        public void SetEliminateScore(long score)
        {
            eliminateScore.SetActiveEx(true);
            txtScore.text = string.Format("当前淘汰分 <color=yellow>{0}</color>", score);
        }

        /// <summary>
        /// Handles EndTimeChanged by re-reading the latest table snapshot from the manager.
        /// </summary>
        void ShowNormalTips()
        {
            tableShowResult = MonoSingleton<FansMatchManager310>.Instance.fansMatchTableShow;
            tableShowResult.tips.Replace("leftSeconds", $"<color=#FFEC6A>{leftSeconds}</color>");
        }
    }
}
