/*
 * Popup for a finished target task. initView caches the labels, slider and reward images, wires
 * the close and receive buttons, and then calls RefrashUI. RefrashUI returns early unless
 * TargetTaskMgr holds a result with at least one reward; otherwise it shows the current room's
 * name and the receive button. Claiming clears the stored result, broadcasts
 * UI_TARGET_TASK_RECEIVE, sends the claim request and closes the window.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DDZ.UI
{
    public class UITargetTaskView : UIAniBaseView
    {
        private Button closeBtn;
        private UISoundButton receiveBtn;
        private Text rewardDesL;
        private Text rewardDesR;
        private Text playingModel;
        private Text sliderCount;
        private Text needCount;
        private Slider starSlider;
        private URLRawImage rewardImageL;
        private URLRawImage rewardImageR;
        private Transform normalNode;

        /// <summary>
        /// base.initView runs first. RefrashUI runs last because it writes to the label and the
        /// button looked up above.
        /// </summary>
        public override void initView()
        {
            base.initView();
            rewardDesL = transform.Find("ContentRoot/rewardsNode/rewardDesL").GetComponent<Text>();
            rewardDesR = transform.Find("ContentRoot/rewardsNode/rewardDesR").GetComponent<Text>();
            playingModel = transform.Find("ContentRoot/normalNode/TextModel").GetComponent<Text>();
            sliderCount = transform.Find("ContentRoot/normalNode/textCount").GetComponent<Text>();
            needCount = transform.Find("ContentRoot/bgNode/UIWindowBigBg/bg/topBg/topTitle").GetComponent<Text>();
            starSlider = transform.Find("ContentRoot/normalNode/Slider").GetComponent<Slider>();
            rewardImageL = transform.Find("ContentRoot/rewardsNode/rewardImageL").GetComponent<URLRawImage>();
            rewardImageR = transform.Find("ContentRoot/rewardsNode/rewardImageR").GetComponent<URLRawImage>();
            normalNode = transform.Find("ContentRoot/normalNode");
            closeBtn = transform.Find("ContentRoot/bgNode/UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            closeBtn.onClick.AddListener(OnClickCloseBtn);
            receiveBtn = transform.Find("ContentRoot/btn_receive").GetComponent<UISoundButton>();
            receiveBtn.AddListener(OnClickReceiveBtn, true, true);
            RefrashUI();
        }
        
        private void RefrashUI()
        {
            // Once this check passes, MonoSingleton<RoomMgr>.Instance.curRoomInfo must be set,
            // because its name is read next.
            if(Singleton<TargetTaskMgr>.Instance.targetTaskResult == null || Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards == null ||
               Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards.Count <1) return;
            playingModel.text = MonoSingleton<RoomMgr>.Instance.curRoomInfo.name;
            // The claim button is shown whenever a task result with rewards is present.
            receiveBtn.gameObject.SetActiveEx(true);
            
            var taskInfo = Singleton<TargetTaskMgr>.Instance.targetTaskResult;
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }
        

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        
        private void OnClickCloseBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
        }

        private void OnClickContitueBtn()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
        }

        private void OnClickReceiveBtn()
        {
            // The stored result is cleared before the event and the claim request. Anything that
            // reads targetTaskResult after this point, including RefrashUI, finds it null and
            // stops there.
            Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
            EventCenter.Instance.SendEvent(UIEventType.UI_TARGET_TASK_RECEIVE);
            Singleton<TargetTaskMgr>.Instance.SendReceive();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
        }
    }
}
