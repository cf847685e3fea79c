using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.EnhancedUI;

namespace DDZ.UI{
    public class pre_taskItem : EnhancedScrollerCellView
    {

        public RectTransform m_slider_percent_RectTransform;

        public Text m_txt_percent_Text;

        public Text m_txt_task_Text;

        public GameObject m_reward1_GameObject;

        public Image m_icon1_Image;

        public Text m_count1_Text;

        public GameObject m_reward2_GameObject;

        public Image m_icon2_Image;

        public Text m_count2_Text;

        public GameObject m_receive_GameObject;

        public GameObject m_received_GameObject;

        public GameObject m_go_GameObject;

        public GameObject m_unFinish_GameObject;

        public MButton m_btn_reward_MButton;


        void Awake()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();

            // These assignments depend on the order CurrentObject returns objects after Reset; an
            // object of the wrong type makes its as-cast yield null, which later calls in SetData
            // would hit.
            m_slider_percent_RectTransform = components.CurrentObject() as RectTransform;
            m_txt_percent_Text = components.CurrentObject() as Text;
            m_txt_task_Text = components.CurrentObject() as Text;
            m_reward1_GameObject = components.CurrentObject() as GameObject;
            m_icon1_Image = components.CurrentObject() as Image;
            m_count1_Text = components.CurrentObject() as Text;
            m_reward2_GameObject = components.CurrentObject() as GameObject;
            m_icon2_Image = components.CurrentObject() as Image;
            m_count2_Text = components.CurrentObject() as Text;
            m_receive_GameObject = components.CurrentObject() as GameObject;
            m_received_GameObject = components.CurrentObject() as GameObject;
            m_go_GameObject = components.CurrentObject() as GameObject;
            m_unFinish_GameObject = components.CurrentObject() as GameObject;
            m_btn_reward_MButton = components.CurrentObject() as MButton;
            m_btn_reward_MButton.AddListener(onClickBtn);
        }
        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }

        private DailyTaskItem dailyTaskItemData;
        public void SetData(DailyTaskItem data)
        {
            // Without data or bound fields the method returns before storing anything, so
            // dailyTaskItemData and the display keep their earlier values.
            if(data == null || m_txt_percent_Text == null)
            {
                return;
            }
            dailyTaskItemData = data;
            
            m_txt_percent_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.progress) + "/" + GameCommon.ConvertLongNum2DisplayStrNew(data.totalProgress);
            m_txt_task_Text.text = data.desc;
            // The bar's full width is 536 units at height 24; for progress 3 of 5 the width is 536
            // * 3 / 5 = 321.6.
            m_slider_percent_RectTransform.sizeDelta = new Vector2(536 * data.progress / (float)data.totalProgress, 24);

            // Slot 2 appears with at least one reward and slot 1 only with two or more, so a
            // single reward always shows in slot 2.
            m_reward2_GameObject.SetActiveEx(data.rewards.Count >= 1);
            m_reward1_GameObject.SetActiveEx(data.rewards.Count >= 2);

            // 刷新每个奖励数据
            if (data.rewards.Count >= 2)
            {
                string path;
                // rewards[1] goes to slot 1 and rewards[0] to slot 2, and entries past index 1 are
                // not shown. An icon is loaded only when the item table has an imagePath for that
                // itemId; otherwise the Image keeps whatever sprite it held before.
                if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out path, data.rewards[1].itemId, "imagePath"))
                {
                    GameCommon.LoadImage(m_icon1_Image, path, ImageSizeType.NativeSizeScale);
                }
                string path2;
                if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out path2, data.rewards[0].itemId, "imagePath"))
                {
                    GameCommon.LoadImage(m_icon2_Image, path2, ImageSizeType.NativeSizeScale);
                }
                m_count1_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[1].count) + "";
                m_count2_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[0].count) + "";
            }
            else if(data.rewards.Count >= 1)
            {
                string path;
                if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out path, data.rewards[0].itemId, "imagePath"))
                {
                    GameCommon.LoadImage(m_icon2_Image, path, ImageSizeType.NativeSizeScale);
                }
                m_count2_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[0].count) + "";
            }

            // 当前任务状态，前置已经判断过可以领，但是要前端检查
            // 0- 进行中  1-可领取奖励  2-已领取
            m_receive_GameObject.SetActiveEx(data.state == 1);
            m_received_GameObject.SetActiveEx(data.state == 2);
            m_unFinish_GameObject.SetActiveEx(data.state == 0 && string.IsNullOrEmpty(data.todo));
            m_go_GameObject.SetActiveEx(data.state == 0 && (!string.IsNullOrEmpty(data.todo)));
        }
        
        public void onClickBtn(MButton btn)
        {
            if (btn == null || dailyTaskItemData == null)
            {
                return;
            }
            int state =  dailyTaskItemData.state;
            string todo =  dailyTaskItemData.todo;
            if(state == 1)
            {
                GameCommon.ColorDebug("devuser say 领奖");
                // Falls back to a timestamp of 0 when PeakRaceMgr has no task info result yet.
                long timestamp = 0;
                if(MonoSingleton<PeakRaceMgr>.Instance.peakRaceTaskInfoResult != null){
                    timestamp = MonoSingleton<PeakRaceMgr>.Instance.peakRaceTaskInfoResult.timestamp;
                }
                MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchTaskRewards(dailyTaskItemData.taskId, dailyTaskItemData.subTaskId, timestamp);

                // 埋点：点击领奖励
                string[] keyvalues = {
                    "card1", "click_reward",
                    "card2", string.Format("{0}", dailyTaskItemData.taskId),
                    "card3", string.Format("{0}", dailyTaskItemData.subTaskId),
                };
                // keyvalues alternates keys and values, giving card1 the action name and card2 and
                // card3 the task and sub-task ids.
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "peakMatch", keyvalues);
                return;
            }
            if(state == 0 && (!string.IsNullOrEmpty(todo)))
            {
                GameCommon.ColorDebug("devuser say 跳转前往界面");
                
                // 埋点：点击任务跳转地址
                string[] keyvalues = {
                    "card1", "task_jump",
                };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "peakMatch", keyvalues);

                JumpTo(todo);
                return;
            }
        }


        private void JumpTo(string type){
            switch(type){
                case "store.diamond":
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
                    break;
                case "subHall":
                    UIModeData buydata = new UIModeData();
                    buydata.returnView = UIModeReturnView.Lobby;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>(null, buydata);
                    break;
                case "subHall:comboBomb":
                    // Each sub-hall case sets selectModeInit before opening the named secondary
                    // hall, then requests that hall's pop-up window list from PushWindowMgr.
                    HallInfo.Instance.roomList.selectModeInit = 11;
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
                    Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
                    break;
                case "subHall:xueliubabao":
                    HallInfo.Instance.roomList.selectModeInit = 9;
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao");
                    Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao");
                    break;
                case "subHall:gandengyan":
                    HallInfo.Instance.roomList.selectModeInit = 13;
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("gandengyan");
                    Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "gandengyan");
                    break;
                case "peakMatch:anchorList":
                    JumpToAnchorList();
                    break;
                default:
                    break;
            }
        }
        
        private void JumpToAnchorList(){
            // 跳转到 预备赛场-排名页面
            MonoSingleton<PeakRaceMgr>.Instance.willShowAnchorTab = PeakRaceAnchorType.My;
            EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_CHANGE_MAIN_TOGGLE, 2);
        }
    }
}
