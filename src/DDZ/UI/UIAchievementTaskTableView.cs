/*
 * Controls a table-side icon that opens the achievement tab of the task view. It shows an animated
 * icon when a reward is waiting and a static icon otherwise. initView must run first: it caches
 * every child object, hides the guide and the bubble, and wires both icons to one click handler.
 * After that, OnEnable and the private switch methods only toggle those cached objects. A reward
 * counts as waiting when UITaskMgr returns a task id above zero for "achievementSystem". A
 * PlayerPrefs flag lets the click-guide appear only the first time a reward is announced.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace DDZ.UI
{
    public class UIAchievementTaskTableView : UIBaseView
    {
        private Button staticIcon;
        private Button effIcon;
        private GameObject guideGo;
        private GameObject bubbleGo;
        private Text bubbleTip;
        /// <summary>
        /// PlayerPrefs key for the first-guide flag. GetInt returns 0 for a missing key, so 0 means
        /// the guide has not been shown yet.
        /// </summary>
        private string MARK_FIRST_SHOW = "achievement_first_show_guide";

        public override void initView()
        {
            base.initView();

            // All lookups sit under ContentRoot. Any missing path makes Find return null, and the
            // chained call then throws.
            staticIcon = transform.Find("ContentRoot/StaticIcon").GetComponent<Button>();
            effIcon = transform.Find("ContentRoot/EffIcon").GetComponent<Button>();
            guideGo = transform.Find("ContentRoot/GuideClickNew").gameObject;
            bubbleGo = transform.Find("ContentRoot/Bubble").gameObject;
            bubbleTip = transform.Find("ContentRoot/Bubble/TipText").GetComponent<Text>();
            // Everything starts hidden, and SwitchShowEff(false) leaves only the static icon
            // visible.
            guideGo.SetActive(false);
            bubbleGo.SetActive(false);
            SwitchShowEff(false);

            // Both icons share one handler, so a click behaves the same whichever icon is visible.
            staticIcon.onClick.AddListener(IconClickFunc);
            effIcon.onClick.AddListener(IconClickFunc);
        }

        void IconClickFunc()
        {
            // Clicking dismisses the guide for good, because nothing here re-enables it except a
            // first-time reward announcement.
            guideGo.SetActive(false);
             
            // The bulletin activity window is closed before the task view opens on its Achievement
            // tab.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<UITaskMgr>.Instance.OpenTaskView(TaskOpenView.Achievement);
            SoundMgr.Instance.PlayVoice("effect_btn_click");
             
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            // Both checks must pass. Otherwise the icon keeps whatever state it already had.
            if(MonoSingleton<UITaskMgr>.Instance.IsInTabelPlayed() && MonoSingleton<UITaskMgr>.Instance.IsInTabelShowGuide())
            {
                int taskId = MonoSingleton<UITaskMgr>.Instance.TaskInfoFindTypeIdRedPoint("achievementSystem");
                // For example, taskId 0 shows the static icon and taskId 12 shows the animated
                // one.
                SwitchShowEff(taskId > 0);
            }
        }

        public override void OnAddListener()
        {

        }
        public override void OnRemoveListener()
        {
           
        }

        /// <summary>
        /// A hasReward of 1 shows the bubble for three seconds, switches to the animated icon, and
        /// shows the guide once per PlayerPrefs flag. Any other value hides the bubble and the
        /// guide and restores the static icon.
        /// </summary>
        private void SwitchGuideShow(int hasReward)
        {
            {
                if (hasReward == 1)
                {
                    StartCoroutine(ShowBubble("有新的奖励可领取哦！"));
                    SwitchShowEff(true);
                    if (UnityEngine.PlayerPrefs.GetInt(MARK_FIRST_SHOW) == 0)
                    {
                        UnityEngine.PlayerPrefs.SetInt(MARK_FIRST_SHOW, 1);
                        guideGo.SetActive(true);
                    }
                }
                else
                {
                    SwitchShowEff(false);
                    bubbleGo.SetActive(false);
                    guideGo.SetActive(false);
                }
            }
        }

        private void RefreshIcon()
        {
            if (MonoSingleton<UITaskMgr>.Instance.IsInTabelShowGuide())
            {
                int taskId = MonoSingleton<UITaskMgr>.Instance.TaskInfoFindTypeIdRedPoint("achievementSystem");
                SwitchShowEff(taskId > 0 ? true : false);
            }
        }

        private void SwitchShowEff(bool hasReward)
        {
            // The null check lets this run safely before initView has cached the buttons. It is
            // also needed because staticIcon is toggled without its own check.
            if (effIcon != null)
            {
                effIcon.gameObject.SetActive(hasReward);
                staticIcon.gameObject.SetActive(!hasReward);
            }
        }

        /// <summary>
        /// A value of 1 means in game: the bubble, the guide and the effect are all cleared. A
        /// value of 0 re-evaluates the icon. Any other value changes nothing.
        /// </summary>
        private void SwitchGuideShowIngame(int ingame)
        {
            if(ingame == 1 && bubbleGo != null)
            {
                bubbleGo.SetActive(false);
                guideGo.SetActive(false);
                SwitchShowEff(false);
            }
            else if(ingame == 0)
            {
                // Unlike OnEnable, RefreshIcon only requires IsInTabelShowGuide, not
                // IsInTabelPlayed.
                RefreshIcon();
            }
        }

        /// <summary>
        /// Sets the bubble text and shows it, then hides it after three seconds. Each call starts
        /// its own run, and no run is stopped when another starts.
        /// </summary>
        private IEnumerator ShowBubble(string tip)
        {
            bubbleTip.text = tip;
            bubbleGo.SetActive(true);
            yield return new WaitForSeconds(3.0f);
            bubbleGo.SetActive(false);
        }
    }
}
