/*
 * Shows one task row: its first reward, a progress bar and controls that depend on the task state.
 * SetData stores the task and sets every widget, and OnBtnOk later sends the stored task and
 * subtask ids to the manager to claim the reward. The other button only logs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UIYearMonsterTaskCell : EnhancedScrollerCellView
    {
        Text txt_count;
        Text txt_desc;
        URLRawImage itemPic;
        Slider slider;
        Text txt_slider;
        UISoundButton btn_ok;
        UISoundButton btn_no;
        Text txt_state;
        YearMonsterTaskItem _taskData;

        void Awake()
        {
            txt_count = transform.Find("txt_count").GetComponent<Text>();
            txt_desc = transform.Find("txt_desc").GetComponent<Text>();
            itemPic = transform.Find("itemPic").GetComponent<URLRawImage>();
            txt_state = transform.Find("txt_state").GetComponent<Text>();
            btn_ok = transform.Find("btn_ok").GetComponent<UISoundButton>();
            btn_no = transform.Find("btn_no").GetComponent<UISoundButton>();
            slider = transform.Find("Slider").GetComponent<Slider>();
            txt_slider = transform.Find("txt_slider").GetComponent<Text>();
            btn_ok.AddListener(OnBtnOk);
            // Both buttons are wired once in Awake, so reused cells do not collect duplicate
            // handlers.
            btn_no.AddListener(OnBtnNo,false);
        }
        private void OnBtnOk()
        {
            GameCommon.ColorDebug("devuser say OnBtnOk:");
            // A click before SetData has stored a task does nothing.
            if(_taskData == null)
            {
                return;
            }
            MonoSingleton<YearMonsterMgr>.Instance.RequestTaskReward(_taskData.taskId, _taskData.subTaskId);
        }
        private void OnBtnNo()
        {
            GameCommon.ColorDebug("devuser say OnBtnNo:");
        }
        public void SetData(YearMonsterTaskItem itemData)
        {
            if (itemData == null)
            {
                return;
            }
            _taskData = itemData;
            List<YearMonsterRewardItem> rewards = itemData.rewards;
            // Only the first reward's count and picture are shown.
            txt_count.text = ("x"+GameCommon.ConvertLongNum2DisplayStrNew(rewards[0].count));
            txt_desc.text = (itemData.desc);
            // Progress is divided as floats, so 3 of 10 sets the slider to 0.3 and the label to
            // "3/10".
            float value = itemData.progress / (float)itemData.totalProgress;
            slider.value = value;
            txt_slider.text = $"{itemData.progress}/{itemData.totalProgress}";
            itemPic.ClearImgUrl();
            itemPic.ImgUrl = rewards[0].pic;
            //-1未开放，0已激活，1已完成待领取，2已完成
            if (itemData.state == -1 || itemData.state == 0)
            {
                // States -1 (not open) and 0 (active) show only btn_no, which merely logs when
                // clicked.
                txt_state.gameObject.SetActiveEx(false);
                btn_no.gameObject.SetActiveEx(true);
                btn_ok.gameObject.SetActiveEx(false);
            }
            else if (itemData.state == 1)
            {
                // State 1 (done, not yet claimed) shows the claim button, which sends the reward
                // request.
                txt_state.gameObject.SetActiveEx(false);
                btn_no.gameObject.SetActiveEx(false);
                btn_ok.gameObject.SetActiveEx(true);
            }
            else if (itemData.state == 2)
            {
                // State 2 (claimed) shows only the status text. Any other state value leaves the
                // visibility from the previous data.
                txt_state.gameObject.SetActiveEx(true);
                btn_no.gameObject.SetActiveEx(false);
                btn_ok.gameObject.SetActiveEx(false);
            }
        }
    }
}
