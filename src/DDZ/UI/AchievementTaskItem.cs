/*
 * Drives one row of the achievement task list. Awake looks up the row's widgets and wires its
 * buttons, and InitTaskInfo fills the row from a config record and a progress record. The task
 * state picks what shows: state 0 shows the go button, or the going button when the jump is
 * "nojump"; state 1 shows receive; state 2 shows the received stamp with its date. Tapping the
 * reward icon toggles a tooltip listing the item rewards, and Update closes it on a later touch or
 * mouse release. Tapping receive sends an achieve_reward request.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 单个任务预制体
namespace DDZ.UI
{
    public class AchievementTaskItem : MonoBehaviour
    {
        private Transform tipsTrans;
        /// <summary>
        /// Set to true only 0.1 s after the tooltip opens. Update closes the tooltip on any touch
        /// or mouse release, and this delay keeps it from closing on the same input that opened it.
        /// </summary>
        private bool isShowing = false;

        private Button btnReceive;
        private Button btnGo;
        private Button btnGoing;

        private Slider sliderProgress;
        private Text textTaskDes;
        private Text textProgress;
        private Text textTaskName;
        private Text textRewardCnt;
        private URLRawImage imgReward;
        private Text textAchScoreCnt;

        /// <summary>
        /// Per-player record: its progress, state and completeTime are read here. taskCfg holds the
        /// static target, jump, texts and reward list.
        /// </summary>
        private AchievementTask taskInfo;
        private AchievementTask taskCfg;
        public int superTaskId;
        public int taskId;

        private void Awake()
        {
            btnReceive = UITools.GetChild("btn_receive", transform).GetComponent<Button>();
            btnGo = UITools.GetChild("btn_go", transform).GetComponent<Button>();
            btnGoing = UITools.GetChild("btn_going", transform).GetComponent<Button>();

            textTaskName = transform.Find("text_task_name").GetComponent<Text>();
            var child = UITools.GetChild("slider_task", transform);
            sliderProgress = child.GetComponent<Slider>();
            textTaskDes = child.Find("text_task_des").GetComponent<Text>();
            textProgress = child.Find("text_task_progress").GetComponent<Text>();
            var rewardTrans = UITools.GetChild("rewardBg", transform);
            textRewardCnt = rewardTrans.Find("text_reward_cnt").GetComponent<Text>();
            imgReward = rewardTrans.Find("rawimg_reward").GetComponent<URLRawImage>();
            textAchScoreCnt = UITools.GetChild("text_reward_score_cnt", transform).GetComponent<Text>();

            //去串场景
            btnGo.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");

                if (MonoSingleton<TableManager>.Instance.IsInTablePlaying()) {
                    GameCommon.ShowTips("正在牌局中，请结算后再来哦！");
                    return;
                }
                var type = Singleton<JumpMgr>.Instance.jumpTypeDict[taskCfg.taskJump];
                if (type == JumpMgr.JumpType.NoJump) {
                    return;
                }
                // The first two entries of the returned array are passed to JumpTo along with the
                // jump key.
                var modeAndLevelType = Singleton<JumpMgr>.Instance.GetPlayModeAndLevelType(taskCfg.roomType);
                if (Singleton<JumpMgr>.Instance.JumpTo(taskCfg.taskJump, modeAndLevelType[0], modeAndLevelType[1])) {
                    // The task window closes only when JumpTo returns true and the jump type is
                    // not one of these, which leave the window open.
                    if (type != JumpMgr.JumpType.To_Ad_Show &&
                        type != JumpMgr.JumpType.To_Use_AdCoupon &&
                        type != JumpMgr.JumpType.To_Share &&
                        type != JumpMgr.JumpType.To_Discount_JPQ &&
                        type != JumpMgr.JumpType.To_Table_ddz &&
                        type != JumpMgr.JumpType.NoJump) {
                        //关闭窗口
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>(true);
                    }
                }
            });

            //领取任务
            btnReceive.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                SendReqReceiveReward();

                // This disables the Button component, not its object, so the button stays visible
                // but ignores clicks until InitTaskInfo enables it again.
                btnReceive.enabled = false;
            });

            btnGoing.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
            });

            tipsTrans = UITools.GetChild("tips", transform);
            var btn = rewardTrans.GetComponent<Button>();
            btn.onClick.AddListener(() => {
                ShowTips();
            });
            // The tooltip starts hidden, with isShowing false.
            HiddenTips();
        }


        private void OnDisable()
        {
            // Also stops a pending SetTipsState, so a re-enabled row never starts with a stale
            // tooltip.
            HiddenTips();
        }

        /// <summary>
        /// Can be called again on a reused row. It re-enables the buttons an earlier receive click
        /// may have disabled and resets every state-driven widget.
        /// </summary>
        public void InitTaskInfo(AchievementTask taskConfig, AchievementTask taskInfo, int supertaskid)
        {
            this.taskInfo = taskInfo;
            this.superTaskId = supertaskid;
            this.taskId = taskInfo.taskId;
            
            btnGo.enabled = true;
            btnReceive.enabled = true;

            taskCfg = taskConfig;
            // Fraction of the target reached, for example progress 3 with taskParam 10 gives 0.3.
            sliderProgress.value = taskInfo.progress / (float)taskCfg.taskParam;
            textProgress.text = string.Format("{0}/{1}", UITools.ConvertNumberToFormatString(taskInfo.progress), UITools.ConvertNumberToFormatString(taskCfg.taskParam));
            textTaskDes.text = taskCfg.taskDesc;
            btnGo.gameObject.SetActive(taskInfo.state == 0 && taskCfg.taskJump != "nojump");
            btnReceive.gameObject.SetActive(taskInfo.state == 1);
            btnGoing.gameObject.SetActive(taskInfo.state == 0 && taskCfg.taskJump == "nojump");
            
            // 如果已领取，显示领取时间
            // img_received is shown only in state 2 and hidden otherwise, so a reused row that
            // leaves state 2 stops showing it.
            var transRec = UITools.GetChild("img_received", transform).gameObject;
            transRec.SetActive(taskInfo.state == 2);
            if (taskInfo.state == 2)
            {
                var textTime = transRec.transform.Find("text_comp_time").GetComponent<Text>();
                var timeZone = TimeZone.CurrentTimeZone;
                DateTime zeroTimestamp = new DateTime(1970, 1, 1);
                // completeTime counts seconds from the Unix epoch. The epoch is converted to local
                // time before the seconds are added, and the date prints as year.MM.dd with
                // two-digit month and day.
                DateTime receiveTime = timeZone.ToLocalTime(zeroTimestamp).AddSeconds(taskInfo.completeTime);
                textTime.text = string.Format("{0}.{1:d2}.{2:d2}", receiveTime.Year, receiveTime.Month, receiveTime.Day);
            }

            // The row shows only the first item reward. ShowTips lists all of them.
            var reward = taskCfg.reward[1];
            textRewardCnt.text = UITools.ConvertNumberToFormatString(reward.count);
            imgReward.ImgUrl = string.IsNullOrEmpty(reward.pic_yuan) ? reward.pic : reward.pic_yuan;

            textAchScoreCnt.text = UITools.ConvertNumberToFormatString(taskCfg.reward[0].count);

            textTaskName.text = taskCfg.taskName;
        }



        private void Update()
        {
            // Input is watched only while the tooltip is visible.
            if (tipsTrans.gameObject.activeSelf)
            {
                if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
                {
                    if (isShowing)
                        HiddenTips();
                }
            }
        }

        private IEnumerator SetTipsState(bool isShow)
        {
            yield return new WaitForSeconds(0.1f);
            isShowing = isShow;
        }

        private void ShowTips()
        {
            // A second tap on the reward icon hides the open tooltip instead of rebuilding it.
            if (tipsTrans.gameObject.activeSelf)
            {
                HiddenTips();
                return;
            }
            var textItem = UITools.GetChild("text_item_des", tipsTrans).GetComponent<Text>();
            var str = "";
            // Starts at 1 to skip the score entry. Two rewards give "<desc1>x<count1>
            // <desc2>x<count2>", with a space added only once str is non-blank.
            for (int i = 1; i < taskCfg.reward.Count; i++)
            {
                if (!string.IsNullOrWhiteSpace(str))
                    str += " ";
                var reward = taskCfg.reward[i];
                str += reward.desc + "x" + UITools.ConvertNumberToFormatString(reward.count);
            }

            textItem.text = str;
            RectTransform rectTipsTrans = tipsTrans.GetComponent<RectTransform>();
            Vector2 sizeDelta = rectTipsTrans.sizeDelta;
            // Width fits the text plus 30 units of padding, and the height is kept.
            rectTipsTrans.sizeDelta = new Vector2(textItem.preferredWidth + 30f, sizeDelta.y);
            tipsTrans.gameObject.SetActive(true);

            StartCoroutine(SetTipsState(true));
        }

        private void HiddenTips()
        {
            // Cancels a pending SetTipsState so it cannot set isShowing back to true after the
            // tooltip is hidden.
            StopAllCoroutines();
            tipsTrans.gameObject.SetActive(false);
            isShowing = false;
        }

        private void SendReqReceiveReward()
        {
            // No request is sent while the achievement animation plays.
            if (Singleton<AchievementMgr>.Instance.isAnimPlaying)
                return;
                
            //领奖
            var sendPackage = QMessageTools.GetBaseSendPackage<DizhuAchTaskReceiveVo>("dizhu", "achieve_reward");
            (sendPackage.@params as DizhuAchTaskReceiveVo).taskId = taskInfo.taskId;
            (sendPackage.@params as DizhuAchTaskReceiveVo).superTaskId = superTaskId;
            QMsgService.Instance.SendMsg(sendPackage);
        }
    }
}
