/*
 * Shows a bubble for target tasks that slides in, and hides the object when the task-receive event
 * fires. Init looks up the child nodes by path and calls SwitchGuideShow. SwitchGuideShow hides
 * the object when TargetTaskMgr reports no target task and otherwise tweens the bubble into view.
 * The UI_TARGET_TASK_RECEIVE handler is registered in OnEnable and removed in OnDisable, so it is
 * attached only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ
{
    public class UIAchievementTaskBtn : MonoBehaviour
    {
        /// <summary>
        /// Local x where the bubble starts before each slide; showPosX is where it ends.
        /// </summary>
        private int hidePosX = 280;
        private int showPosX = 110;
        private string MARK_FIRST_SHOW = "achievement_first_show_guide";
        private Text textNum;
        private Text textType;
        private GameObject guideGo;
        private Transform bubbleGo;
        private Transform normalNode;
        private Transform completeNode;
        private Transform panel;
        private Slider normalSlider;

        public void Init()
        {
            // Transform.Find returns null for a missing path, so each lookup here throws if the
            // prefab lacks that node.
            guideGo = transform.Find("GuideClickNew").gameObject;
            panel = transform.Find("Panel");
            bubbleGo = panel.Find("Bubble");
            textNum = panel.Find("Bubble/normalNode/TextNum").GetComponent<Text>();
            textType = panel.Find("Bubble/normalNode/TipText").GetComponent<Text>();
            normalNode = panel.Find("Bubble/normalNode");
            completeNode = panel.Find("Bubble/completeNode");
            normalSlider = panel.Find("Bubble/normalNode/Slider").GetComponent<Slider>();

            SwitchGuideShow();
        }

        private void IconClickFunc()
        {
            MonoSingleton<GAHelper>.Instance.GADailyStarCoin("InResult");
            guideGo.SetActive(false);
        }

        protected void OnEnable()
        {
            OnAddListener();
        }

        public void OnAddListener()
        {
            // Registered per enable; OnDisable removes it, so repeated enable and disable cycles
            // do not stack handlers.
            EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_RECEIVE, HideSelf);
        }

        public void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_RECEIVE, HideSelf);
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        public void SwitchGuideShow()
        {
            gameObject.SetActiveEx(true);
            // When no target task exists, the object is turned off right after SetActiveEx(true)
            // and no tween starts.
            if (!Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                gameObject.SetActiveEx(false);
                return;
            }
            bool hasReward = Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask();
            // x is reset before the tween, so every call replays the slide from 280 to 110 over
            // 0.5 s with OutBack easing while keeping y and z.
            bubbleGo.localPosition = new Vector3(hidePosX, bubbleGo.localPosition.y, bubbleGo.localPosition.z);
            bubbleGo.DOLocalMove(new Vector3(showPosX, bubbleGo.localPosition.y, bubbleGo.localPosition.z), 0.5f).SetEase(DG.Tweening.Ease.OutBack);
        }

        private void HideSelf()
        {
            gameObject.SetActiveEx(false);
        }

        private void SwitchShowEff(bool hasReward)
        {
        }
    }
}
