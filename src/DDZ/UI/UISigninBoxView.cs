/*
 * Shows a daily sign-in reward strip and lets the player claim the current day's reward.
 * InitActInfo fills one child of DayNode for each day from a server result and stores the current
 * day in dayIndex. The GetReward button sends that day to UIBulletinActivityMgr. While the object
 * is enabled, the ActivitySigninBox event routes the claim reply to ShowRewards, which opens the
 * reward popup and marks the day as used. Day children are laid out in reverse order, so day i
 * lives at child childCount - i - 1.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    // 每天签到宝箱
    public class UISigninBoxView : MonoBehaviour
    {
        private URLRawImage pic;
        private Transform dayNode;
        private Transform preNode;
        private Button btn_reward;
        private Transform getedNode;

        /// <summary>
        /// Current day, zero-based, from the last InitActInfo call; the claim button reads it at
        /// click time, so a click before InitActInfo sends 0.
        /// </summary>
        private int dayIndex;
        
        // 跟服务器交互的返回消息
        private ActivitySigninBoxRewardResp signinBoxRewardResp;

        /// <summary>
        /// Children are looked up by fixed names, so a renamed node in the prefab makes the
        /// GetComponent calls here throw.
        /// </summary>
        private void Awake()
        {
            pic = transform.Find("pic").GetComponent<URLRawImage>();
            dayNode = transform.Find("DayNode");
            btn_reward = transform.Find("GetReward").GetComponent<Button>();
            preNode = transform.Find("Item");
            getedNode = transform.Find("Geted");
            
            // Old listeners are dropped so the button only sends the claim request for the stored
            // day.
            btn_reward.onClick.RemoveAllListeners();
            btn_reward.onClick.AddListener(delegate
            {
                Singleton<UIBulletinActivityMgr>.Instance.SendMsgSigninBoxRewardGet(dayIndex);
            });
        }

        private void OnEnable()
        {
            // The reply handler is bound only while enabled, so a claim answered while this view
            // is hidden does not open the popup here.
            EventCenter.Instance.Register(UI_TYPE.ActivitySigninBox, ShowRewards);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UI_TYPE.ActivitySigninBox, ShowRewards);
        }

        /// <summary>
        /// Expects an ActivitySigninBoxResult whose rewardList has at least as many entries as
        /// DayNode has children, and a dayIndex inside that list; otherwise the indexing below
        /// throws.
        /// </summary>
        public void InitActInfo(object msg)
        {
            var result = msg as ActivitySigninBoxResult;
            var rewards = result.rewardList;
            dayIndex = result.dayIndex;

            // The banner comes from the activity entry whose typeId matches the newer sign-in id;
            // a missing list or entry leaves url null and the old image stays.
            string url = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act
                ?.Find((Act x) => { return x.typeId == "ddz.act.wx.newerSignin"; })?.pic;
            if (!string.IsNullOrEmpty(url))
            {
                pic.ImgUrl = url;
            }

            for (int i = 0; i < dayNode.childCount; i++)
            {
                var rew = rewards[i];
                // Children are reversed: with 7 children, day 0 fills child 6 and day 6 fills
                // child 0.
                var parent = dayNode.GetChild(dayNode.childCount - i - 1);
                parent.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = rew.rewards[0].pic;
                // The current day gets darker brown text and the other days get blue.
                string color = dayIndex == i ? "#893B07" : "#4B418A";
                parent.Find("Num").GetComponent<Text>().text = "<color=" + color + ">x" +
                                                              GameCommon.ConvertLongNum2DisplayStrNew(
                                                                  rew.rewards[0].count) + "</color>";
                color = dayIndex == i ? "#A75402" : "#4F59C1";
                parent.Find("Desc").GetComponent<Text>().text = string.Format("<color={0}>第{1}天</color>", color, i + 1);
                // Status 2 marks a claimed day; every day before dayIndex also gets the Pasted
                // mark.
                parent.Find("Used").gameObject.SetActiveEx(rew.status == 2);
                parent.Find("Selected").gameObject.SetActiveEx(dayIndex == i);
                parent.Find("Pasted").gameObject.SetActiveEx(i < dayIndex);
                parent.gameObject.SetActiveEx(true);
            }

            // On the current day, status 1 shows the claim button, status 2 shows the claimed
            // mark, and any other status hides both.
            btn_reward.gameObject.SetActiveEx(rewards[dayIndex].status == 1);
            getedNode.gameObject.SetActiveEx(rewards[dayIndex].status == 2);
        }

        private void ShowRewards(object obj)
        {
            // Direct cast, so a payload that is not an ActivitySigninBoxRewardResult throws here.
            var result = (ActivitySigninBoxRewardResult)obj;
            var times = new List<RewardItem>();
            foreach (var rew in result.rewards)
            {
                var itemId = rew.itemId;
                var itemUrl = rew.pic;
                var desc = rew.desc;
                var rewardCount = rew.count;

                times.Add(new RewardItem(itemId, itemUrl, desc, rewardCount));
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(times);
            // After the reply the button is hidden and the claimed mark shown, whatever
            // rewardIndex is.
            DisibleRewardShow(result.rewardIndex);
            btn_reward.gameObject.SetActiveEx(false);
            getedNode.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Uses the same reversed child mapping as InitActInfo, then asks the manager to refresh
        /// its has-reward state.
        /// </summary>
        private void DisibleRewardShow(int index)
        {
            dayNode.GetChild(dayNode.childCount - index - 1).Find("Used").gameObject.SetActiveEx(true);
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
        }
    }
}
