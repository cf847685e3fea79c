/*
 * Popup that lists the rank rewards of the match currently being signed up for. When the view is
 * initialised, it reads matchSignUpDesRes.rankRewards from MatchMgr. It writes one row per rank
 * range into the scroll content, reusing existing children and cloning the hidden row template
 * when it runs out. ChangeRankShow picks either a medal child for single ranks 1 to 3 or a text
 * child for every other label. Rows beyond the list length are hidden rather than destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIMatchRewardDetailView : UIAniBaseView
    {
        private GameObject go_rewardPrefab;
        private Transform trans_rewardsContent;

        private Button btn_close;

        public override void initView()
        {
            go_rewardPrefab = transform.Find("ContentRoot/matchRewardItem").gameObject;
            trans_rewardsContent = transform.Find("ContentRoot/Scroll/Viewport/Content");

            btn_close = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            btn_close.onClick.AddListener(CloseBtnFunc);
            // The rows are built once here, so they reflect matchSignUpDesRes as it stands when
            // the window is created.
            InitRewardsShow();
        }

        private void CloseBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMatchRewardDetailView>();
        }

        private void InitRewardsShow()
        {
            List<MatchDesRankReward> rankRewards = MonoSingleton<MatchMgr>.Instance.matchSignUpDesRes.rankRewards;
            for (int i = 0; i < rankRewards.Count; i++)
            {
                Transform rewardTrans = null;
                // Child i is reused when present, so the content only grows and existing rows are
                // overwritten in order.
                if (trans_rewardsContent.childCount > i)
                {
                    rewardTrans = trans_rewardsContent.GetChild(i);
                }
                else
                {
                    rewardTrans = Instantiate(go_rewardPrefab, trans_rewardsContent).transform;
                }

                // A one-rank range prints the bare number; a wider range uses the "第s~e名" pattern.
                // For example, s=1,e=1 gives "1", which shows the medal child named "1". s=4,e=10
                // gives "第4~10名", and s=5,e=5 gives "5"; both go to the "other" text.
                string rankNum = rankRewards[i].range.s == rankRewards[i].range.e ? rankRewards[i].range.s.ToString() : string.Format("第{0}~{1}名", rankRewards[i].range.s, rankRewards[i].range.e);
                ChangeRankShow(rankNum, rewardTrans.Find("rankNum"));
                CommonReward info = new CommonReward();
                info.itemId = rankRewards[i].rewardsList[0].itemId;
                info.pic = rankRewards[i].rewardsList[0].img;
                info.count = rankRewards[i].rewardsList[0].num;
                // Only the first entry of rewardsList is shown, and its desc goes into the count
                // text, so every range needs at least one reward.
                rewardTrans.Find("topReward").gameObject.SetActive(false);
                rewardTrans.Find("normalReward").gameObject.SetActive(true);
                rewardTrans.Find("normalReward/count").GetComponent<Text>().text = rankRewards[i].rewardsList[0].desc;
                rewardTrans.gameObject.SetActive(true);
            }
            // Leftover children from a longer earlier list are deactivated, leaving them available
            // for reuse on a later fill.
            if (trans_rewardsContent.childCount > rankRewards.Count)
            {
                for (int i = 0; i < trans_rewardsContent.childCount; i++)
                {
                    if (i >= rankRewards.Count)
                    {
                        trans_rewardsContent.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Every child of rankTrans is visited. Exactly the one whose name equals the label, or the
        /// one named "other" for labels outside "1" to "3", stays active.
        /// </summary>
        private void ChangeRankShow(string rankNum,Transform rankTrans)
        {
            for(int i = 0; i < rankTrans.childCount; i++)
            {
                if (rankNum == "1" || rankNum =="2" || rankNum =="3")
                {
                    if (rankTrans.GetChild(i).name == rankNum)
                    {
                        rankTrans.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        rankTrans.GetChild(i).gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (rankTrans.GetChild(i).name == "other")
                    {
                        rankTrans.GetChild(i).gameObject.SetActive(true);
                        rankTrans.GetChild(i).GetComponent<Text>().text = rankNum;
                    }
                    else
                    {
                        rankTrans.GetChild(i).gameObject.SetActive(false);
                    }
                }
                
            }
        }

        //加载奖品资源--从流水号配置取拿
        private void LoadItemPicFromLocalOrWebForRewardsDetail(GameObject rewardGO, CommonReward itemData)
        {
            // An empty local path skips the asynchronous load and sets the web picture right away.
            // Unlike the sign-up item, the fallback here uses only pic.
            string itemPicLocalPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
            if (itemPicLocalPath != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(itemPicLocalPath, typeof(Sprite), (imgSp) =>
                {
                    // The callback can run after rewardGO has been destroyed, hence the null check
                    // before any Find.
                    if (rewardGO != null)
                    {
                        if (imgSp == null)
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + itemPicLocalPath);
                            rewardGO.transform.Find("reward_pic").gameObject.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                        }
                        else
                        {
                            rewardGO.transform.Find("local_reward_pic").GetComponent<Image>().sprite = (Sprite)imgSp;
                        }
                    }
                });
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + itemPicLocalPath);
                rewardGO.transform.Find("reward_pic").gameObject.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
            }
        }
    }
}
