/*
 *  每日指定对局活动
 */

using DG.Tweening;
using LitJson;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Fills the daily game panel from a DailyGameResp: a progress count and slider, markers for
    /// each target on the slider, the reward list for one target, and the receive or go button.
    /// </summary>
    public class UIDailyGameView : MonoBehaviour
    {

        URLRawImage imgBanner;
        Text textActTime;
        Text textPrgTitle;
        Text textProgress;
        Button btnReceive;
        Button btnGo;
        Slider sliderProgress;
        GameObject desc;
        /// <summary>
        /// Target label colours: Normal for targets above the current progress, Comp for targets
        /// already reached.
        /// </summary>
        static Color colorTargetNormal = new Color(72f / 255f, 92f / 255f, 122f / 255f, 1f);
        static Color colorTargetComp = new Color(161f / 255f, 54f / 255f, 17f / 255f, 1f);
        static Color colorPrgNormal = new Color(33f / 255f, 104f / 255f, 207f / 255f, 1f);
        static Color colorPrgComp = new Color(1.0f, 93f / 255f, 85f / 255f, 1.0f);
        static string prefabTarPointPath = "UI/Prefabs/View/ActDailyGame/prefab_target_point.prefab";
        static string prefabRewardItemPath = "UI/Prefabs/View/ActDailyGame/prefab_rewoard_item.prefab";
        int curProgress;
        int totalProgress;
        /// <summary>
        /// Index into node and node_reward, chosen in InitActInfo and sent with a claim.
        /// </summary>
        int curRewardTarget;
        /// <summary>
        /// Game-count thresholds from node; InitTargetInfo uses the last entry as the slider's full
        /// scale.
        /// </summary>
        List<int> progressState;
        DailyGameResp dailyGameResp;
        GameObject targetPoint;
        /// <summary>
        /// Loaded once and cached, while targetPoint is loaded again on every InitTargetInfo.
        /// </summary>
        GameObject rewardItem;
        bool isCanReceive;
        bool isCanGo;


        /// <summary>
        /// Uses the recursive GetChild so these widgets can sit at any depth under this object.
        /// </summary>
        private void Awake()
        {
            imgBanner = GetChild("img_banner", transform).GetComponent<URLRawImage>();
            textActTime = imgBanner.transform.Find("text_act_time").GetComponent<Text>();
            textProgress = GetChild("text_progress", transform).GetComponent<Text>();
            textPrgTitle = GetChild("text_title", transform).GetComponent<Text>();
            btnReceive = GetChild("btn_receive", transform).GetComponent<Button>();
            btnGo = GetChild("btn_go", transform).GetComponent<Button>();
            desc = GetChild("Text", transform).gameObject;
            sliderProgress = GetChild("slider_progress", transform).GetComponent<Slider>();

            sliderProgress.interactable = false;
        }

        /// <summary>
        /// Checks direct children by name first, then searches each child's subtree in order and
        /// returns the first match, or null if none is found.
        /// </summary>
        Transform GetChild(string name, Transform parent)
        {
            var find = parent.Find(name);
            if (find == null)
            {
                for(int i = 0; i < parent.childCount; i++)
                {
                    find = GetChild(name, parent.GetChild(i));
                    if(find!=null)
                    {
                        return find;
                    }
                }
            }
            return find;
        }

        public void InitActInfo(object msg)
        {
            dailyGameResp = msg as DailyGameResp;
            var json = JsonMapper.ToJson(msg);

            string bannerUrl = dailyGameResp.banner;
            if (!string.IsNullOrEmpty(bannerUrl))
            {
                imgBanner.ImgUrl = bannerUrl;
            }
            string actTime = dailyGameResp.start_time + "-" + dailyGameResp.end_time;
            textActTime.text = actTime;
            desc.SetActiveEx(Singleton<UIBulletinActivityMgr>.Instance.curActId == "activity_dailyTaskQiXing3D");
            textPrgTitle.text = dailyGameResp.act_word;
            curProgress = dailyGameResp.game_count;
            totalProgress = dailyGameResp.max_game_count;
            textProgress.text = $"<color=#FF5D55FF>{curProgress.ToString()}</color>/{totalProgress.ToString()}";
            // The slider takes the ratio, so 3 of 5 games gives 0.6.
            float progress = curProgress / (float)totalProgress;
            sliderProgress.value = progress;
            progressState = dailyGameResp.node;
            // Markers appear only after the prefab finishes loading, which can be after this
            // method returns.
            StartCoroutine(InitTargetInfo(dailyGameResp.node));
            var nodeCanReward = dailyGameResp.node_can_reward;
            isCanReceive = false;
            // The first node flagged 1 in node_can_reward becomes the claim target.
            for (int i = 0; i < nodeCanReward.Count; i++)
            {
                if (nodeCanReward[i] == 1)
                {
                    isCanReceive = true;
                    curRewardTarget = i;
                    break;
                }
            }
            isCanGo = curProgress < totalProgress;
            UpdateBtnsState();
            // With nothing to claim, the target is the first threshold above progress, else the
            // last one: nodes [3,5,10] with progress 6 give index 2, with 2 give index 0, and with
            // 12 give index 2 through the last-entry branch.
            if (!isCanReceive)
            {
                for (int i = 0; i < progressState.Count; i++)
                {
                    if (curProgress < progressState[i])
                    {
                        curRewardTarget = i;
                        break;
                    }
                    else if (i == progressState.Count - 1)
                    {
                        curRewardTarget = i;
                    }
                }
            }
            var nodeReward = dailyGameResp.node_reward;
            StartCoroutine(InitRewardsInfo(nodeReward[curRewardTarget]));

            // Listeners are cleared first so that repeated InitActInfo calls do not stack extra
            // handlers.
            btnReceive.onClick.RemoveAllListeners();
            btnGo.onClick.RemoveAllListeners();
            btnReceive.onClick.AddListener(OnReceiveBtnClick);
            btnGo.onClick.AddListener(OnGoBtnClick);
        }

        IEnumerator InitRewardsInfo(List<Reward> rewards)
        {
            if (rewardItem == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabRewardItemPath, typeof(GameObject),
                    (pref) =>
                    {
                        rewardItem = pref as GameObject;
                        UpdateRewardsInfo(rewards);
                    });
            }
            else
            {
                UpdateRewardsInfo(rewards);
            }
        }

        /// <summary>
        /// Clears the old items, then places one item per reward left to right at i * (item width +
        /// 20): a width of 100 gives x 0, 120 and 240. childCount is read once because Destroy only
        /// takes effect at the end of the frame.
        /// </summary>
        void UpdateRewardsInfo(List<Reward> rewards)
        {
            Transform pointsReference = GetChild("reward_reference_point", transform);
            var childCount = pointsReference.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Destroy(pointsReference.GetChild(i).gameObject);
            }
            var itemWidth = rewardItem.transform.GetComponent<RectTransform>().sizeDelta.x;
            var gap = 20f + itemWidth;
            for (int i = 0; i < rewards.Count; i++)
            {
                var obj = Instantiate(rewardItem, pointsReference);
                var rewardDic = rewards[i];
                obj.transform.localPosition = new Vector3(i * gap, 0f, 0f);
                obj.transform.Find("text_reward_name").GetComponent<Text>().text = rewardDic.desc;
                obj.transform.Find("text_reward_value").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(rewardDic.count);
                // Uses pic_yuan when it is non-empty, otherwise pic.
                obj.transform.Find("img_reward").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(rewardDic.pic_yuan) ? rewardDic.pic : rewardDic.pic_yuan;
            }
        }

        /// <summary>
        /// Children from index 2 on are treated as old markers and destroyed, while the first two
        /// are kept. Each marker sits at x = sliderWidth / maxTarget * target: a width of 600 with
        /// targets [3,5,10] gives 180, 300 and 600. A target at or below the progress shows its
        /// star and the reached colour.
        /// </summary>
        IEnumerator InitTargetInfo(List<int> targets)
        {
            for(int i = 2; i < sliderProgress.transform.childCount; i++)
            {
                Destroy(sliderProgress.transform.GetChild(i).gameObject);
            }
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabTarPointPath, typeof(GameObject),
                    (pref) =>
                    {
                        targetPoint = pref as GameObject;
                        var sliderWidth = sliderProgress.transform.GetComponent<RectTransform>().sizeDelta.x;
                        var count = targets.Count;
                        var maxTarget = targets[count - 1];
                        float targetItemGap = sliderWidth / maxTarget;
                        for (int i = 0; i < count; i++)
                        {
                            int target = targets[i];
                            var obj = Instantiate(targetPoint, sliderProgress.transform);
                            obj.transform.localPosition = new Vector3(targetItemGap * target, 1, 0);
                            var textTarget = obj.transform.Find("text_target_value").GetComponent<Text>();
                            textTarget.text = target.ToString();
                            var imgStar = obj.transform.Find("img_sel");
                            if (target > curProgress)
                            {
                                imgStar.gameObject.SetActive(false);
                                textTarget.color = colorTargetNormal;
                            }
                            else
                            {
                                imgStar.gameObject.SetActive(true);
                                textTarget.color = colorTargetComp;
                            }
                            // Copied per iteration so each click handler shows its own node's
                            // rewards, not the last one's.
                            var idx = i;
                            obj.transform.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                var rewards = dailyGameResp.node_reward[idx];
                                UpdateRewardsInfo(rewards);
                            });
                        }
                    });
        }

        /// <summary>
        /// Receive shows when a node is claimable; go shows only when nothing is claimable and the
        /// progress is below the maximum, so neither shows once everything is done. isCanReceive is
        /// also broadcast to listeners.
        /// </summary>
        void UpdateBtnsState()
        {
            btnReceive.gameObject.SetActive(isCanReceive);
            btnGo.gameObject.SetActive(!isCanReceive && isCanGo);
            EventCenter.Instance.SendEvent(EventDefine.BulletListActClicked, isCanReceive);

        }

        void OnReceiveBtnClick()
        {
            if (isCanReceive == false)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.dailytableactivity, 1);
            var req = QMessageTools.GetBaseSendPackage<ACTWXGetDailyGameRewardsVo>("act_wx", "daily_task_reward");
            var param = req.@params as ACTWXGetDailyGameRewardsVo;
            // Sends the threshold value of the target, not its index.
            param.node = progressState[curRewardTarget];
            param.actId = Singleton<UIBulletinActivityMgr>.Instance.curActId;
            // This method changes no local state; isCanReceive stays as it was after sending.
            QMsgService.Instance.SendMsg(req);

        }

        void OnGoBtnClick()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.dailytableactivity, 0);
            // Marks the lobby as quick-starting before the request for the response's room and mix
            // ids is sent.
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            TableMsgSender.Instance.SendMsg_QuickStart(dailyGameResp.room_id, dailyGameResp.mix_id);
        }

    }
}
