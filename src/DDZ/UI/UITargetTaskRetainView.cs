/*
 * Window with two choices: open the secondary hall, or start another game in the current room.
 * initView caches the reward, progress and state widgets and wires the close, leave and play
 * buttons. It then fills in the room name from RoomMgr.curRoomInfo, so that room info must exist
 * when the window is initialised. The close button doesn't close the window itself; it plays a
 * sound and raises UI_CLOSE_ACTIVITY_UPDATE_SUIPEI.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 挽留界面
    /// </summary>
    public class UITargetTaskRetainView : UIAniBaseView
    {
        Button closeBtn;

        UISoundButton leaveBtn;
        UISoundButton playBtn;

        Text rewardDesL;
        Text rewardDesR;
        Text playingModel;
        Text sliderCount;
        Text needCount;
        Slider starSlider;

        URLRawImage rewardImageL;
        URLRawImage rewardImageR;

        Transform normalNode;
        Transform receiveNode;

        public override void initView()
        {
            base.initView();
            rewardDesL = transform.Find("ContentRoot/rewardsNode/rewardDesL").GetComponent<Text>();
            rewardDesR = transform.Find("ContentRoot/rewardsNode/rewardDesR").GetComponent<Text>();
            playingModel = transform.Find("ContentRoot/rewardsNode/TextModel").GetComponent<Text>();
            sliderCount = transform.Find("ContentRoot/rewardsNode/textCount").GetComponent<Text>();
            needCount = transform.Find("ContentRoot/rewardsNode/normalNode/needCount").GetComponent<Text>();
            starSlider = transform.Find("ContentRoot/rewardsNode/Slider").GetComponent<Slider>();

            rewardImageL = transform.Find("ContentRoot/rewardsNode/rewardImageL").GetComponent<URLRawImage>();
            rewardImageR = transform.Find("ContentRoot/rewardsNode/rewardImageR").GetComponent<URLRawImage>();

            normalNode = transform.Find("ContentRoot/rewardsNode/normalNode");
            receiveNode = transform.Find("ContentRoot/rewardsNode/receiveNode");

            closeBtn = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
            // The close button is a plain Button, while leave and play are UISoundButtons wired
            // through AddListener.
            closeBtn.onClick.AddListener(OnClickCloseBtn);
            leaveBtn = transform.Find("ContentRoot/btn_leave").GetComponent<UISoundButton>();
            playBtn = transform.Find("ContentRoot/btn_play").GetComponent<UISoundButton>();
            leaveBtn.AddListener(OnClickLeaveBtn);
            playBtn.AddListener(OnClickPlayBtn);
            // RefrashUI runs last because it writes to playingModel, which is found above. In this
            // class it is called only from initView, not on each enable.
            RefrashUI();
        }

        void RefrashUI()
        {
            playingModel.text =MonoSingleton<RoomMgr>.Instance.curRoomInfo.name;
            var now = Singleton<TargetTaskMgr>.Instance.targetTaskResult;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        void OnClickCloseBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            EventCenter.Instance.SendEvent(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI);
        }

        //点击直接离开
        void OnClickLeaveBtn()
        {
            // Leaving takes several steps: the notice flag is cleared, the secondary hall opens,
            // and pop-up windows for the PSW_DESK_BACK_SUB_HALL case are requested. Then an event
            // is raised, the lobby is flagged as back from the table, and the duobao play mode is
            // cleared.
            HallInfo.Instance.isPlayNotice = false;
            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall();
            PushWindowMgr.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DESK_BACK_SUB_HALL);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            MonoSingleton<LobbyMgr>.Instance._isBackFromTable = true;
            MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = false;
        }

        //点击继续游戏
        void OnClickPlayBtn()
        {
            // The event is sent before the quick-start request, which reuses the current room id
            // and mix id.
            EventCenter.Instance.SendEvent(UIEventType.XL_AnotherGame);
            TableMsgSender.Instance.SendMsg_QuickStart(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId);
        }
    }
}
