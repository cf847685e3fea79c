using System;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class pre_shopItem : EnhancedScrollerCellView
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

        DailyTaskItem dailyTaskItemData;

        private void Awake()
        {
            // Objects are read in sequence after Reset, so these assignments must keep the
            // component's stored order.
            UIRuntimeComponents runtimeData = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeData.Reset();
            this.m_slider_percent_RectTransform = runtimeData.CurrentObject() as RectTransform;
            this.m_txt_percent_Text = runtimeData.CurrentObject() as Text;
            this.m_txt_task_Text = runtimeData.CurrentObject() as Text;
            this.m_reward1_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_icon1_Image = runtimeData.CurrentObject() as Image;
            this.m_count1_Text = runtimeData.CurrentObject() as Text;
            this.m_reward2_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_icon2_Image = runtimeData.CurrentObject() as Image;
            this.m_count2_Text = runtimeData.CurrentObject() as Text;
            this.m_receive_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_received_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_go_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_unFinish_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_btn_reward_MButton = runtimeData.CurrentObject() as MButton;    
            // Added once per cell; a reused cell keeps this listener and only changes the task it
            // reads.
            this.m_btn_reward_MButton.AddListener(this.onClickBtn);
        }




        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }

        public void SetData(DailyTaskItem data)
        {
            // m_txt_percent_Text stays null until Awake has bound the objects, so a call before
            // that leaves the row untouched.
            if (data == null || m_txt_percent_Text == null)
            {
                return;
            }

            dailyTaskItemData = data;

            this.m_txt_percent_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.progress) + "/" + GameCommon.ConvertLongNum2DisplayStrNew(data.totalProgress);
            this.m_txt_task_Text.text = data.desc;
            // Width reaches 536 at full progress; height is fixed at 24. The float multiplication
            // comes first, so progress 3 of 4 gives 536 * 3 / 4 = 402 with no integer truncation.
            this.m_slider_percent_RectTransform.sizeDelta = new Vector2(536f * data.progress / data.totalProgress, 24);

            // Slot 2 shows the first reward and slot 1 the second. One reward uses only slot 2 and
            // hides slot 1. Rewards past the second are not shown, and with none both slots hide
            // and their texts stay as they were.
            GameObjectEx.SetActiveEx(m_reward2_GameObject, data.rewards.Count >= 1);
            GameObjectEx.SetActiveEx(m_reward1_GameObject, data.rewards.Count >= 2);

            if (data.rewards.Count >= 2)
            {
                string icon2;
                // Icon paths come from the item config table's imagePath column, keyed by item id;
                // when the lookup fails the image is not reloaded and keeps its current sprite.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out icon2, data.rewards[1].itemId, "imagePath"))
                {
                    GameCommon.LoadImage(m_icon1_Image, icon2, ImageSizeType.NativeSizeScale);
                }

                string icon1;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out icon1, data.rewards[0].itemId, "imagePath"))
                {
                    GameCommon.LoadImage(m_icon2_Image, icon1, ImageSizeType.NativeSizeScale);
                }

                this.m_count1_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[1].count);
                this.m_count2_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[0].count);
            }
            else if (data.rewards.Count >= 1)
            {
                string icon1;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out icon1, data.rewards[0].itemId, "imagePath"))
                {
                    GameCommon.LoadImage(m_icon2_Image, icon1, ImageSizeType.NativeSizeScale);
                }

                this.m_count2_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[0].count);
            }

            GameObjectEx.SetActiveEx(m_receive_GameObject, data.state == 1);
            GameObjectEx.SetActiveEx(m_received_GameObject, data.state == 2);
            GameObjectEx.SetActiveEx(m_unFinish_GameObject, data.state == 0 && string.IsNullOrEmpty(data.todo));
            GameObjectEx.SetActiveEx(m_go_GameObject, data.state == 0 && !string.IsNullOrEmpty(data.todo));
        }

        public void onClickBtn(MButton btn)
        {
            if (btn == null || dailyTaskItemData == null)
            {
                return;
            }

            int state = dailyTaskItemData.state;
            string todo = dailyTaskItemData.todo;
            if (state == 1)
            {
                GameCommon.ColorDebug("devnote say 领奖");
                long timestamp = 0;
                // Uses the timestamp of the latest charge info result, or 0 when none has been
                // received.
                if(PeakRaceMgr.Instance.peakRaceChargeInfoResult != null)
                {
                    timestamp = PeakRaceMgr.Instance.peakRaceChargeInfoResult.timestamp;
                }
                PeakRaceMgr.Instance.SendPeakMatchTaskRewards(dailyTaskItemData.taskId, dailyTaskItemData.subTaskId, timestamp);

                //GA打点
                string[] pramams = new string[] { "card1", "click_reward", "card2", String.Format("{0}", dailyTaskItemData.taskId), "card3", String.Format("{0}", dailyTaskItemData.subTaskId) };
                // Parameters are passed as flat key/value pairs: card1 is the action, card2 the
                // task id and card3 the sub-task id.
                GAManager.Instance.track(GAManager.EventType.game, "peakMatch", pramams);

            }
            else if (state == 0 && !string.IsNullOrEmpty(todo))
            {
                GameCommon.ColorDebug("devnote say 跳转前往界面");
                //GA打点
                string[] pramams = new string[] { "card1", "task_jump" };
                GAManager.Instance.track(GAManager.EventType.game, "peakMatch", pramams);

                JumpTo(todo);
            }
        }

        private void JumpTo(string type)
        {
            switch (type)
            {
                case "store.diamond": 
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
                        break;
                    }
                case "subHall":
                    {
                        var data = new UIModeData
                        {
                            returnView = UIModeReturnView.Lobby
                        };
                       DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIModeView>(null, data);
                        break;
                    }
                case "subHall:comboBomb":
                    {
                        // Each sub-hall case sets selectModeInit before opening the sub-hall, then
                        // requests its pop-up windows with the same key it opened.
                        HallInfo.Instance.roomList.selectModeInit = 11;
                        SecondaryHallMgr.Instance.OpenSecondaryHall("combo_bomb");
                        Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
                        break;
                    }
                case "subHall:xueliubabao":
                    {
                        HallInfo.Instance.roomList.selectModeInit = 9;
                        SecondaryHallMgr.Instance.OpenSecondaryHall("xueliubabao");
                        Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao");
                        break;
                    }
                case "subHall:gandengyan":
                    {
                        HallInfo.Instance.roomList.selectModeInit = 13;
                        SecondaryHallMgr.Instance.OpenSecondaryHall("gandengyan");
                        Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "gandengyan");
                        break;
                    }
                case "peakMatch:anchorList":
                    {
                        JumpToAnchorList();
                        break;
                    }
            }
        }

        private void JumpToAnchorList()
        {
            // Same switch as the main page's supported-anchor branch: the anchor tab is set to My
            // before tab value 2 is sent.
            PeakRaceMgr.Instance.willShowAnchorTab = PeakRaceAnchorType.My;
            EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_CHANGE_MAIN_TOGGLE, 2);
        }
    }
}
