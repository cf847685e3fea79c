/*
 * Runs the achievement panel: a score slider with a treasure box, five task tabs with red points,
 * a receive-all button, and a reward tooltip. Awake caches every child, wires the tabs, and
 * registers network and event handlers, which OnDestroy removes. Data arrives through
 * UpdateAchievementInfo. It animates the slider, picks a tab, and rebuilds that tab's rows via
 * SetCurrentTab, SetCurrentTask and UpdateTasks before recounting red points. Claims are sent to
 * the server, and the replies reach OnMsgHandler. It plays a fly-to-icon effect, shows a reward
 * popup and requests fresh data. AchievementMgr.isAnimPlaying is shared state that blocks new
 * claims while that animation runs.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UITaskAchievement : MonoBehaviour
    {
        bool isInitComp = false;
        Transform panelTop;
        Transform panelTasks;
        Transform panelEffect;

        private Slider sliderAchScore;
        private GameObject sliderEffObj;
        private Button btnReward;
        private Button btnRewardOpened;
        private Button btnReceiveAll;
        private Transform rewardTips;
        /// <summary>
        /// Becomes true only 0.1 seconds after the tooltip opens. This keeps the click that opened
        /// it from being read by Update as a click that closes it.
        /// </summary>
        private bool isTipsShowing = false;
        private Coroutine tipsCoroutine;

        List<Transform> tabs = new List<Transform>();
        List<Transform> tabViews = new List<Transform>();
        /// <summary>
        /// Tabs are numbered 1 to 5, and -1 means no tab has been chosen yet. The lists below are
        /// indexed with tab minus one.
        /// </summary>
        int curTabIdx = -1;

        Button btnRule;

        /// <summary>
        /// The latest server data. It stays null until the first UpdateAchievementInfo, and
        /// UpdateTasks, UpdateRedPointState and ShowRewardInfo return early while it is null.
        /// </summary>
        AchievementInfo achievementInfo;
        AchievementTreasure treasureInfo;

        AchievementInfo achievementCfg;

        List<GameObject> redpoints = new List<GameObject>();
        /// <summary>
        /// Set by UpdateTasks to the supertaskId of the tab it last built.
        /// </summary>
        int curSuperTaskId = 0;
        /// <summary>
        /// Claimable-task counts per tab, one entry for each of the five tabs, filled by
        /// UpdateRedPointState.
        /// </summary>
        List<int> redpointsCntList = new List<int>() { 0, 0, 0, 0, 0 };
        /// <summary>
        /// Total claimable tasks across all tabs. It drives the receive-all badge and the empty
        /// check in OnReceiveAllClick.
        /// </summary>
        int redPointCnt = 0;
        void Awake() {
            panelTop = UITools.GetChild("panel_top", this.transform);
            panelTasks = UITools.GetChild("panel_tasks", this.transform);
            panelEffect = UITools.GetChild("panel_effect", this.transform);

            sliderAchScore = panelTop.Find("slider_score").GetComponent<Slider>();
            sliderEffObj = sliderAchScore.transform.Find("Handle Slide Area/Handle/ProgressBar").gameObject;
            btnReward = panelTop.Find("img_reward").GetComponent<Button>();
            btnRewardOpened = panelTop.Find("img_reward_opened").GetComponent<Button>();
            btnReceiveAll = panelTasks.Find("btn_receive_all").GetComponent<Button>();
            btnRule = panelTop.Find("btn_rule").GetComponent<Button>();

            sliderAchScore = panelTop.Find("slider_score").GetComponent<Slider>();
            rewardTips = panelTop.Find("rewardTips");

            Transform tabRoot = panelTop.Find("panel_tabs");
            // Children are named tab1 to tab5 and panel_task1 to panel_task5. Filling tabs,
            // tabViews and redpoints in the same loop keeps index i-1 aligned across the three
            // lists.
            for (int i = 1; i <= 5; i++) {
                Transform tabTrans = tabRoot.Find("tab" + i);
                tabs.Add(tabTrans);
                Button btnTab = tabTrans.GetComponent<Button>();
                // A for-loop variable is shared by all iterations, so each listener captures this
                // copy. Without it, every tab would open the value i holds after the loop ends.
                int idx = i;
                btnTab.onClick.AddListener(() => {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    SetCurrentTab(idx);
                });

                Transform tabView = panelTasks.Find("panel_task" + i);
                tabViews.Add(tabView);
                GameObject redpoint = tabTrans.Find("img_redpoint").gameObject;
                redpoints.Add(redpoint);
            }
            RegisterButtonsEvent();
            RegisterMsgHandler();
            // Clears the shared flag in case an earlier panel was destroyed mid-animation. Unity
            // stops a coroutine when its object is destroyed, which would leave the flag set.
            Singleton<AchievementMgr>.Instance.isAnimPlaying = false;
            achievementCfg = Singleton<AchievementMgr>.Instance.achievementCfg;
        }

        private void RegisterMsgHandler() {

            QMsgService.Instance.RegisterMsg("dizhu", OnMsgHandler);
            QMsgService.Instance.RegisterMsg("hall_share3", OnMsgHandler);
            EventCenter.Instance.Register(UIEventType.UI_QUICK_START_QUERY, QuickStartHandle);
            EventCenter.Instance.Register(1307, this.WatchVedioHandler);
            EventCenter.Instance.Register(1303, PayHandler);
        }

        /// <summary>
        /// Removes exactly the handlers added in RegisterMsgHandler, using the same keys and
        /// methods.
        /// </summary>
        private void UnregisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", OnMsgHandler);
            QMsgService.Instance.UnregisterMsg("hall_share3", OnMsgHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_QUICK_START_QUERY, QuickStartHandle);
            EventCenter.Instance.Unregister(1307, WatchVedioHandler);
            EventCenter.Instance.Unregister(1303, PayHandler);
        }

        private void OnDestroy() {
            UnregisterMsgHandler();
            // Drops AchievementMgr's reference to this panel so it does not point at a destroyed
            // object.
            Singleton<AchievementMgr>.Instance.uiAchievement = null;
        }

        private void Update()
        {
            //点击奖励箱子提示context任意位置关闭
            if (rewardTips.gameObject.activeSelf && isTipsShowing)
            {
                // Any touch or left mouse release closes the tooltip, but only once isTipsShowing
                // has turned true.
                if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
                {
                    this.HiddenRewardInfo();
                }
            }
        }

        public void UpdateAchievementInfo(AchievementInfo info) {
            // The first call only (achievementInfo still null) sends a show-tracking event with
            // the in-table flag and the first treasure's id and state.
            if(achievementInfo == null)
            {
                int isingame = MonoSingleton<TableManager>.Instance.IsInTableGame() ? 1 : 0;
                int awardId = info.achieveTreasureInfo[0].treasureId;
                int rewardState = info.achieveTreasureInfo[0].state;
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.cjshow, isingame, awardId, rewardState);
            }
            achievementInfo = info;
            // Only the first treasure entry is used. An empty achieveTreasureInfo list throws
            // here.
            AchievementTreasure treasure = info.achieveTreasureInfo[0];
            this.treasureInfo = treasure;

            //更新进度条 宝箱
            float sliderCurValue = sliderAchScore.value;
            // For example, achieveCount 30 and needCount 100 give 0.3. Slider.value clamps
            // anything above its maximum.
            float sliderDestValue = info.achieveCount / (float)treasure.needCount;
            float sliderEffTime = 1.0f;
            // The glow runs only while the bar is not already full and the target is above zero.
            // The tween's OnComplete hides it after one second.
            if (sliderCurValue < 1f && sliderDestValue > 0)
            {
                sliderEffObj.SetActive(true);
            }
            sliderAchScore.DOValue(sliderDestValue, sliderEffTime).OnComplete(()=>
            {
                sliderEffObj.SetActive(false);
            });
            sliderAchScore.transform.Find("textProgress").GetComponent<Text>().text = string.Format("<color=#ffffff>{0}</color>/<color=#FFFF8D>{1}</color>", info.achieveCount, treasure.needCount);

            // State 2 swaps in the opened box. The giftbox child is shown only at state 1, the
            // state OnBtnRewardClick treats as claimable.
            btnReward.gameObject.SetActive(treasure.state != 2);
            btnRewardOpened.gameObject.SetActive(treasure.state == 2);
            btnReward.transform.Find("giftbox").gameObject.SetActive(treasure.state == 1);

            // On the first fill, the panel opens on the first tab that has a task with state 1.
            // For example, if only tab 3 has one, showTabIdx becomes 3; if no tab has one, it
            // stays 1.
            if (curTabIdx == -1)
            {
                int showTabIdx = 1;
                for (int i=0;i<achievementInfo.achieveTaskInfo.Count;i++)
                {
                    var achInfo = achievementInfo.achieveTaskInfo[i];
                    var taskList = achInfo.taskInfoList;
                    bool isFind = false;
                    for (int j=0;j<taskList.Count;j++)
                    {
                        if (taskList[j].state == 1)
                        {
                            showTabIdx = i + 1;
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        break;
                    }
                }

                SetCurrentTab(showTabIdx, true);
            }
            else
            {
                // Later updates keep the current tab but force its rows to be rebuilt with the new
                // data.
                SetCurrentTab(curTabIdx, true);
            }
            UpdateRedPointState();
        }

        private void RegisterButtonsEvent()
        {
            btnReward.onClick.AddListener(OnBtnRewardClick);
            btnRewardOpened.onClick.AddListener(OnBtnRewardClick);
            btnReceiveAll.onClick.AddListener(OnReceiveAllClick);
            btnRule.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITaskAchievementRule>(null, null);
            });
        }

        private void SetCurrentTab(int tabIdx,bool isForceRefresh = false)
        {
            // Reselecting the same tab does nothing unless isForceRefresh is set. tabIdx must be 1
            // to 5.
            if(curTabIdx == tabIdx && !isForceRefresh)
            {
                return;
            }
            curTabIdx = tabIdx;
            for (int i = 1; i <= 5; i++)
            {
                tabs[i - 1].Find("img_tab_sel").gameObject.SetActive(i == tabIdx);
            }
            SetCurrentTask(curTabIdx, isForceRefresh);
        }

        private void SetCurrentTask(int tabIdx,bool isForceRefresh = false)
        {
            for (int i = 1; i <= 5; i++)
            {
                tabViews[i - 1].gameObject.SetActive(i == tabIdx);
            }
            UpdateTasks(tabIdx, isForceRefresh);
        }

        private void UpdateTasks(int tabIdx, bool isForceRefresh = false)
        {
            // Tab clicks before any data has arrived only switch visibility and build no rows.
            if(achievementInfo == null)
            {
                return;
            }
            var tabView = tabViews[tabIdx - 1];
            var content = UITools.GetChild("Content", tabView);
            var item0 = content.Find("taskItemSample").gameObject;

            var taskList = achievementInfo.achieveTaskInfo[tabIdx - 1].taskInfoList;
            var supertaskId = achievementInfo.achieveTaskInfo[tabIdx - 1].supertaskId;
            curSuperTaskId = supertaskId;
            // Sorts the shared list in place: state 1 first, then states below 1, both by taskId,
            // then state 2 by completeTime. For example, states {2, 0, 1} with ids {5, 3, 9} order
            // as 9, 3, 5.
            taskList.Sort((AchievementTask a, AchievementTask b) =>
            {
                if (a.state == 1 && b.state < 1)
                {
                    return -1;
                }
                if (a.state < 1 && b.state == 1)
                {
                    return 1;
                }
                if (a.state == 2)
                {
                    if (b.state != 2)
                    {
                        return 1;
                    }
                    return a.completeTime.CompareTo(b.completeTime);
                }
                else
                {
                    if (b.state == 2)
                    {
                        if (a.state != 2)
                        {
                            return -1;
                        }
                        return a.completeTime.CompareTo(b.completeTime);
                    }
                    return a.taskId.CompareTo(b.taskId);
                }
            });

            // idx counts only the rows actually shown. Row names therefore run taskItem0,
            // taskItem1 and so on without gaps even when tasks are filtered out. ReceiveTaskReward
            // stops at the first missing name.
            int idx = 0;
            for (int i = 0; i < taskList.Count; i++)
            {
                AchievementTask task = Singleton<AchievementMgr>.Instance.GetTaskConfig(taskList[i].taskId, supertaskId);
                // A task gets no row when AchievementMgr has no config for it or when IsShowTask
                // rejects its taskJump type.
                if (task != null && IsShowTask(task.taskJump))
                {
                    Transform oneTask = content.Find("taskItem" + idx);
                    // A forced refresh destroys the old row and clones a fresh one from
                    // taskItemSample. Without a forced refresh, the existing row is reused and
                    // only re-initialised.
                    if (oneTask && isForceRefresh)
                    {
                        GameObject.Destroy(oneTask.gameObject);
                        oneTask = null;
                    }
                    if (oneTask == null)
                    {
                        GameObject goTask = GameObject.Instantiate<GameObject>(item0, content);
                        oneTask = goTask.transform;
                    }
                    oneTask.name = "taskItem" + idx;
                    oneTask.gameObject.SetActive(true);

                    AchievementTaskItem item = oneTask.GetComponent<AchievementTaskItem>();
                    // Rows cloned from a sample without AchievementTaskItem get one added here.
                    if (item == null)
                    {
                        item = oneTask.gameObject.AddComponent<AchievementTaskItem>();
                    }

                    item.InitTaskInfo(task, taskList[i],supertaskId);
                    idx++;
                }
            }
        }

        // 计算红点 每项一个 再计算文字
        public void UpdateRedPointState()
        {
            if (achievementInfo == null)
            {
                return;
            }
            redPointCnt = 0;
            // Walks as many groups as achieveTaskInfo holds. redpoints and redpointsCntList each
            // have five entries, so more than five groups would go out of range.
            for (int j = 0; j < achievementInfo.achieveTaskInfo.Count; j++)
            {
                redpoints[j].SetActive(false);
                redpointsCntList[j] = 0;
                var taskList = achievementInfo.achieveTaskInfo[j].taskInfoList;
                for (int i = 0; i < taskList.Count; i++)
                {
                    if (taskList[i].state == 1)
                    {
                        redpoints[j].SetActive(true);
                        redpointsCntList[j]++;
                        redPointCnt++;
                    }
                }
            }
            UpdateAllRecRedPointState();
        }

        private void UpdateAllRecRedPointState()
        {
            var trans = btnReceiveAll.transform.Find("img_red_point");
            var tagObj = trans.gameObject;
            tagObj.SetActive(redPointCnt > 0);
            if (tagObj.activeSelf)
            {
                // The badge caps at 99. For example, a count of 120 shows "99" and a count of 7
                // shows "7".
                tagObj.transform.Find("text_red_point_cnt").GetComponent < Text > ().text = redPointCnt >= 100?99.ToString(): redPointCnt.ToString();
            }
        }

        private void ShowRewardInfo()
        {
            if (achievementInfo == null)
            {
                return;
            }
            // A second click while the tooltip is open closes it instead of rebuilding it.
            if(rewardTips.gameObject.activeSelf)
            {
                HiddenRewardInfo();
                return;
            }
            var tipsBg = UITools.GetChild("tips_bg", rewardTips);
            var panelRewards = UITools.GetChild("panel_rewards", tipsBg);
            var sampleObj = UITools.GetChild("sampleObj", panelRewards).gameObject;
            // Removes reward entries from the previous opening, matched by the "reward" name
            // prefix, and keeps sampleObj.
            for (int i = panelRewards.childCount -  1 ; i >= 0; i--)
            {
                if (panelRewards.GetChild(i).name.StartsWith("reward"))
                {
                    GameObject.Destroy(panelRewards.GetChild(i).gameObject);
                }
            }

            float totalWidth = 0.0f;
            for (int j = 0; j < achievementInfo.achieveTreasureInfo[0].reward.Count; ++j)
            {
                Reward reward = achievementInfo.achieveTreasureInfo[0].reward[j];
                GameObject goReward = GameObject.Instantiate<GameObject>(sampleObj, panelRewards);
                goReward.name = "reward" + j;
                goReward.SetActive(true);
                // The icon uses pic_yuan when it is non-empty and falls back to pic otherwise.
                goReward.transform.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(reward.pic_yuan) ? reward.pic : reward.pic_yuan;
                goReward.transform.Find("text_cnt").GetComponent<Text>().text = "x" + UITools.ConvertNumberToFormatString(reward.count);
                totalWidth += goReward.transform.GetComponent<RectTransform>().sizeDelta.x;
            }

            // The background widens to fit its entries plus 50. For example, three entries 120
            // wide give 410.
            tipsBg.GetComponent<RectTransform>().sizeDelta = new Vector2(totalWidth + 50f, tipsBg.GetComponent<RectTransform>().sizeDelta.y);
            this.rewardTips.gameObject.SetActive(true);
            tipsCoroutine = StartCoroutine(SetRewardTipsState(true));
        }

        private void HiddenRewardInfo()
        {
            // Stops a pending SetRewardTipsState so it cannot turn isTipsShowing back on after the
            // tooltip is closed.
            if (tipsCoroutine != null)
            {
                StopCoroutine(tipsCoroutine);
                tipsCoroutine = null;
            }
            this.isTipsShowing = false;
            this.rewardTips.gameObject.SetActive(false);
        }

        private System.Collections.IEnumerator SetRewardTipsState(bool isShow)
        {
            yield return new WaitForSeconds(0.1f);
            this.isTipsShowing = isShow;
        }

        private void OnBtnRewardClick()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // State 1 sends a claim request. Any other state only toggles the tooltip listing the
            // box's rewards.
            if (treasureInfo.state == 1)
            {
                SendReqReceiveReward();
                return;
            }

            this.ShowRewardInfo();
        }

        private void OnReceiveAllClick()
        {
            // Clicks are ignored while a claim animation runs. With nothing claimable, the player
            // gets a tip that there is no reward to claim.
            if(Singleton<AchievementMgr>.Instance.isAnimPlaying)
            {
                return;
            }
            if(redPointCnt <= 0)
            {
                GameCommon.ShowTips("没有奖励可领取哦～");
                return;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DizhuAchTaskReceiveVo>("dizhu", "one_key_receive");
            QMsgService.Instance.SendMsg(pkg);
        }

        private void SendReqReceiveReward()
        {
            if (Singleton<AchievementMgr>.Instance.isAnimPlaying)
            {
                return;
            }
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DizhuAchTreasureReceiveVo>("dizhu", "achive_treasure_reward");
            (pkg.@params as DizhuAchTreasureReceiveVo).treasureId = treasureInfo.treasureId;
            QMsgService.Instance.SendMsg(pkg);
        }

        private void OnMsgHandler(TMsgBody msgBody)
        {
            // Replies from both registered channels are routed by action name alone. Every handled
            // reply also asks UITaskMgr to refetch task info.
            switch (msgBody.ActionName)
            {
                case "achieve_reward":
                    {
                        this.OnMsgTaskRewardReceive(msgBody);
                        MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                        break;
                    }
                case "one_key_receive":
                    {
                        this.OnMsgTaskRewardReceive(msgBody,true);
                        MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                        break;
                    }
                case "achive_treasure_reward":
                    {
                        this.OnMsgTreasureRewardReceive(msgBody);
                        MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                        break;
                    }
                case "share_success":
                    {
                        Singleton<AchievementMgr>.Instance.SendReqAchievementInfo(true);
                        MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                        break;
                    }
                default:
                    break;
            }
        }

        private void OnMsgTaskRewardReceive(TMsgBody msgBody, bool isOneKey = false)
        {
            // Only code 0 plays the animation, and other codes are ignored. The cast assumes
            // registerObj is an AchievementTaskRecPackage, since "as" gives null for anything else
            // and .result would then throw.
            AchievementTaskRecResp resp = (msgBody.registerObj as AchievementTaskRecPackage).result;
            if (resp.code == 0)
            {
                StartCoroutine(ReceiveTaskReward(resp, isOneKey));
            }
        }

        // 任务领取的粒子特效
        private System.Collections.IEnumerator ReceiveTaskReward(AchievementTaskRecResp resp,bool isOneKey)
        {
            // The flag is set for the whole sequence and cleared at the very end. It blocks
            // OnReceiveAllClick and SendReqReceiveReward meanwhile.
            Singleton<AchievementMgr>.Instance.isAnimPlaying = true;
            GameObject particleSample = panelEffect.Find("particleSample").gameObject;
            Transform tabView = tabViews[curTabIdx - 1];
            Transform content = UITools.GetChild("Content", tabView);
            int idx = 0;

            Transform oneTask = content.Find("taskItem" + idx);
            Transform distTrans = panelTop.Find("img_ach");
            
            // For single claims, a particle flies to img_ach from every row whose taskId appears
            // in the reply. The scan stops at the first missing taskItem name.
            while (oneTask != null && !isOneKey)
            {
                AchievementTaskItem taskItem = oneTask.GetComponent<AchievementTaskItem>();
                if (resp.taskIdList.Contains(taskItem.taskId))
                {
                    GameObject beginObj = UITools.GetChild("img_achievement", oneTask.transform).gameObject;
                    GameObject effOjb = GameObject.Instantiate(particleSample, panelEffect);
                    effOjb.transform.position = new Vector3(beginObj.transform.position.x, beginObj.transform.position.y, beginObj.transform.position.z);
                    effOjb.SetActive(true);
                    effOjb.transform.DOMove(distTrans.position, 0.5f).OnComplete(() => 
                    {
                        GameObject.Destroy(effOjb);
                    });
                    SoundMgr.Instance.PlayVoice("achieve_fly");
                }
                idx++;
                oneTask = content.Find("taskItem" + idx);
            }

            // A one-key claim sends a single particle from the receive-all button instead of one
            // from each row.
            if(isOneKey)
            {
                GameObject beginObj = this.btnReceiveAll.transform.gameObject;
                GameObject effOjb = GameObject.Instantiate(particleSample, panelEffect);
                effOjb.transform.position = new Vector3(beginObj.transform.position.x, beginObj.transform.position.y, beginObj.transform.position.z);
                effOjb.SetActive(true);
                effOjb.transform.DOMove(distTrans.position, 0.5f).OnComplete(() =>
                {
                    GameObject.Destroy(effOjb);
                });
                SoundMgr.Instance.PlayVoice("achieve_fly");
            }

            yield return new WaitForSeconds(0.4f);
            GameObject particle = distTrans.Find("chengjiulingqu").gameObject;
            particle.SetActive(true);
            Animator ani = particle.GetComponent<Animator>();
            // Restarts the first layer's current state from time 0, and Update(0) applies that
            // first frame at once rather than on the next frame.
            ani.Play(0, 0, 0.0f);
            ani.Update(0);

            for (int i = 0; i < particle.transform.childCount; i++)
            {
                Particle2DUGUI par = particle.transform.GetChild(i).GetComponent<Particle2DUGUI>();
                if (par)
                {
                    par.Play();
                }
            }

            yield return new WaitForSeconds(0.5f);
            // 特效结束 再刷新
            Singleton<AchievementMgr>.Instance.SendReqAchievementInfo(true);

            List<RewardItem> list = new List<RewardItem>();
            var achTaskRes = resp.reward;
            for (int i = 0; i < achTaskRes.Count; i++)
            {
                Reward reward = achTaskRes[i];
                RewardItem item = null;
                // Same icon rule as the tooltip: prefer pic_yuan, otherwise use pic.
                if (string.IsNullOrEmpty(reward.pic_yuan))
                {
                    item = new RewardItem(achTaskRes[i].itemId, reward.pic, achTaskRes[i].desc, achTaskRes[i].count);
                }
                else
                {
                    item = new RewardItem(achTaskRes[i].itemId, reward.pic_yuan, achTaskRes[i].desc, achTaskRes[i].count);
                }
                list.Add(item);
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(list,
            delegate () {
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
            }, "确定", null,
            "");

            Singleton<AchievementMgr>.Instance.isAnimPlaying = false;
        }

        private void OnMsgTreasureRewardReceive(TMsgBody msgBody)
        {
            // On success, the panel requests fresh data and opens the treasure window. The
            // response is passed to it once it loads.
            AchievementTreasureRecResp resp = (msgBody.registerObj as AchievementTreasureRecPackage).result;
            if (resp.code == 0)
            {
                Singleton<AchievementMgr>.Instance.SendReqAchievementInfo(true);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITaskAchTreasureRec>(script =>
                {
                    (script as UITaskAchTreasureRec).ShowRewards(resp);
                });
            }
        }

        private bool IsShowTask(string taskType)
        {
            // Filters tasks by jump type. Friend tasks show only when showFriend is true. Ad tasks
            // show only while ads are not closed. Share tasks need a share picture and
            // IsWXAppInstalled. Every other type is shown.
            if(taskType == "room.friend")
            {
                return MonoSingleton<LobbyMgr>.Instance.showFriend;
            }
            else if(taskType == "adwatch" || taskType == "usefreead")
            {
                return !MonoSingleton<LobbyMgr>.Instance.adclosed;
            }
            else if (taskType == "share")
            {
                return !string.IsNullOrEmpty(MonoSingleton<LobbyMgr>.Instance.sharepic) && MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled();
            }
            return true;
        }

        private void QuickStartHandle(object queryResult)
        {
            GuideRoom data = queryResult as GuideRoom;
            // A non-zero roomId closes the task view and quick-starts that room directly.
            if (data.roomId != 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
                TableMsgSender.Instance.SendMsg_QuickStart(data.roomId, data.mixId,false);
            }
            else
            {
                // Without a room, a play mode picks a suitable room from that mode's sessions and
                // falls back to the first room. Without a play mode, the player only sees the
                // returned tip.
                if (!string.IsNullOrEmpty(data.playMode))
                {
                    Sessions sessions;
                    HallInfo.Instance.sessionsDictionary.TryGetValue(data.playMode, out sessions);
                    RoomInfo roomInfo = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(sessions);

                    if (roomInfo != null)
                    {
                        TableMsgSender.Instance.SendMsg_QuickStart(roomInfo.id, roomInfo.mixId, data.playMode);
                    }
                    else
                    {
                        roomInfo = sessions.rooms[0];
                        TableMsgSender.Instance.SendMsg_QuickStart(roomInfo.id, roomInfo.mixId, data.playMode);
                    }
                }
                else
                {
                    GameCommon.ShowTips(data.tip);
                }
            }
        }

        private void WatchVedioHandler(string param)
        {
            // Expects "flag#..." with at least two parts, and flag 1 means success. For example,
            // "1#x" triggers a refresh, while "1" alone is ignored.
            string[] strParam = param.Split('#');
            if (strParam.Length < 2)
                return;

            int isSuccess = int.Parse(strParam[0]);
            if (isSuccess == 1)
            {
                Singleton<AchievementMgr>.Instance.SendReqAchievementInfo(true);
            }
        }

        protected void PayHandler(string param)
        {
            // The first '#' part is an error code, and 0 triggers a refresh. For example, "0#ok"
            // refreshes while "5#fail" does nothing.
            string[] strParam = param.Split('#');
            int errCode = int.Parse(strParam[0]);

            if (errCode == 0)
            {
                Singleton<AchievementMgr>.Instance.SendReqAchievementInfo(true);
            }
        }
    }
}
