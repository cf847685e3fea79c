/*
 * Shows achievement rewards one at a time from TableManager's queue. Each enable dequeues the next
 * task, fills the count, description, title and points, loads the reward picture, and sets the
 * Animator's entrance flags. After 2 s it plays the exit; 0.3 s later it either shows the next
 * task after a 0.2 s pause or closes the window. Dequeue runs with no count check, so the queue
 * must hold an entry when the window opens.
 */
using QFramework;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableGetAchieve : UIBaseView
    {
        Button bgBtn;
        Transform achieveRewardTrans;
        GameObject achieveRewardGo;
        Text achieveRewardCount;
        Text achieveRewardDesc;
        Text achieveGetTitle; //本局获得描述
        Text achievePoint;
        Animator thisAnim;

        public override void initView()
        {
            bgBtn = transform.Find("Bg").GetComponent<Button>();
            achieveRewardTrans = transform.Find("Bg/Reward");
            achieveRewardGo = achieveRewardTrans.Find("Image/rewardGo").gameObject;
            achieveRewardCount = achieveRewardTrans.Find("count").GetComponent<Text>();
            achieveRewardDesc = achieveRewardTrans.Find("desc").GetComponent<Text>();
            achieveGetTitle = transform.Find("Bg/getTitle").GetComponent<Text>();
            achievePoint = transform.Find("Bg/AchievementNum/count").GetComponent<Text>();
            // The root Animator's bool parameters "start" and "out" drive the entrance and exit.
            thisAnim = transform.GetComponent<Animator>();

            // A background click only records an analytics event; it neither closes the window nor
            // skips the sequence.
            bgBtn.onClick.AddListener(BtnBgClickFunc);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Each enable consumes exactly one queued task.
            AchievementShow();
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.cjtableshow);
        }

        void AchievementShow()
        {
            var achievement = MonoSingleton<TableManager>.Instance.achievementReward.Dequeue();
            // Logs the queue after the removal, i.e. the tasks still waiting.
            QDebug.Log(LitJson.JsonMapper.ToJson(MonoSingleton<TableManager>.Instance.achievementReward));
            GetAchieveShow(achievement);
        }


        void BtnBgClickFunc()
        {
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(
                GAHelper.GAEventName.cjtableshow);
        }


        //展示成就
        void GetAchieveShow(TableGetAchieveTask task)
        {
            // reward[1] is the item shown, and reward[0]'s count is the point total, so every task
            // needs at least two rewards. The count is prefixed with "x".
            achieveRewardCount.text = "x" + GameCommon.ConvertLongNum2DisplayStrStore(task.reward[1].count);
            achieveRewardDesc.text = task.reward[1].desc;
            achieveGetTitle.text = task.taskName;
            achievePoint.text = task.reward[0].count.ToString();
            LoadItemPicFromLocalOrWebForTableAchieve(achieveRewardGo, task.reward[1]);
            // start true with out false plays the entrance.
            thisAnim.SetBool("start", true);
            thisAnim.SetBool("out", false);
            // This coroutine carries on through the queue, so each task shown starts one.
            StartCoroutine(DelayHideShow(2.0f));
        }

        private void LoadItemPicFromLocalOrWebForTableAchieve(GameObject rewardGO, CommonReward itemData)
        {
            // An empty path means there is no local picture, and the web picture is used directly.
            var path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
            if (path != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) =>
                {
                    // The load finishes later, so rewardGO is checked for null. A failed load
                    // falls back to the URL picture, as the empty-path branch does.
                    if (rewardGO != null)
                    {
                        if (imgSp != null)
                        {
                            var imgObj = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
                            imgObj.sprite = imgSp as Sprite;
                        }
                        else
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                            var goPic = rewardGO.transform.Find("reward_pic").gameObject;
                            // pic_yuan is preferred; pic is used when pic_yuan is null or empty.
                            if (string.IsNullOrEmpty(itemData.pic_yuan))
                            {
                                goPic.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                            }
                            else
                            {
                                goPic.GetComponent<URLRawImage>().ImgUrl = itemData.pic_yuan;
                            }
                        }
                    }
                    
                });
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                var goPic = rewardGO.transform.Find("reward_pic").gameObject;
                if (string.IsNullOrEmpty(itemData.pic_yuan))
                {
                    goPic.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                }
                else
                {
                    goPic.GetComponent<URLRawImage>().ImgUrl = itemData.pic_yuan;
                }
            }
        }

        IEnumerator DelayHideShow(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            thisAnim.SetBool("start", false);
            thisAnim.SetBool("out", true);
            yield return new WaitForSeconds(0.3f);
            // Both flags are cleared before the 0.2 s pause. AchievementShow then sets start
            // again, so the entrance plays anew for the next task.
            if (MonoSingleton<TableManager>.Instance.achievementReward.Count > 0)
            {
                thisAnim.SetBool("start", false);
                thisAnim.SetBool("out", false);
                QDebug.Log("<color=red>one more</color>");
            
                yield return new WaitForSeconds(0.2f);
                AchievementShow();
            }
            else
            {
                // The window closes once the queue is empty.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableGetAchieve>(true, null);
            }
        }
    }
}
