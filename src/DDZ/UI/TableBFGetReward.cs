/*
 * Shows the bullet rewards held by BFGetBulletMgr as a short-lived popup. ShowReward fills one
 * child of "Rewards" per reward: it reuses existing children, hides surplus ones, and clones the
 * "Item" template when more are needed. It then shows itself and hides again after 1.5 seconds.
 * Each reward picture comes from a local path when one is configured, otherwise from a web URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

namespace DDZ.UI
{
    /// <summary>
    /// 炮弹闯关战报中领取炮弹显示
    /// </summary>
    public class TableBFGetReward : MonoBehaviour
    {
        private GameObject rewardItem;
        private Transform rewardsTrans;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            rewardItem = transform.Find("Item").gameObject;
            rewardsTrans = transform.Find("Rewards");
        }

        public void ShowReward()
        {
            // ShowReward can run before Awake has initialised the fields, so the lookups are done
            // lazily here.
            if (rewardsTrans == null)
            {
                Init();
            }
            // Hides children beyond the reward count, e.g. with 4 children and 2 rewards, children
            // 2 and 3 are hidden.
            for (int i = 0; i < rewardsTrans.childCount; i++)
            {
                if (i >= Singleton<BFGetBulletMgr>.Instance.bulletRewards.Count)
                {
                    rewardsTrans.GetChild(i).gameObject.SetActive(false);
                }
            }
            // With 3 children and 5 rewards, children 0–2 are reused and two clones are added. The
            // clones stay under Rewards and are reused on later calls.
            for (int i = 0; i < Singleton<BFGetBulletMgr>.Instance.bulletRewards.Count; i++)
            {
                if (rewardsTrans.childCount > i)
                {
                    rewardsTrans.GetChild(i).Find("count").GetComponent<Text>().text = string.Format("x{0}", Singleton<BFGetBulletMgr>.Instance.bulletRewards[i].count);
                    LoadItemPicFromLocalOrWebForBF(rewardsTrans.GetChild(i).Find("rewardGo").gameObject, Singleton<BFGetBulletMgr>.Instance.bulletRewards[i]);
                    rewardsTrans.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    GameObject item = Instantiate(rewardItem, rewardsTrans);
                    LoadItemPicFromLocalOrWebForBF(item.transform.Find("rewardGo").gameObject, Singleton<BFGetBulletMgr>.Instance.bulletRewards[i]);
                    item.transform.Find("count").GetComponent<Text>().text = string.Format("x{0}", Singleton<BFGetBulletMgr>.Instance.bulletRewards[i].count);
                    item.SetActive(true);
                }
            }
            gameObject.SetActive(true);

            // The popup hides itself after 1.5 seconds through DelayHideShow.
            StartCoroutine(DelayHideShow(1.5f));
        }

        private IEnumerator DelayHideShow(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            // The manager's effect flag is cleared at the same moment the popup hides.
            Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 先从本地找图，找不到再下载
        /// </summary>
        /// <param name="rewardGO"></param>
        /// <param name="itemData"></param>
        private void LoadItemPicFromLocalOrWebForBF(GameObject rewardGO, CommonReward itemData)
        {
            string localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);

            // An empty path means no local picture is configured, so the web image is used
            // directly.
            if (localPath != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPath, typeof(Sprite), imgSp =>
                {
                    // The load is asynchronous. Unity's null check on a destroyed object skips the
                    // update if the reward item is already gone.
                    if (rewardGO != null)
                    {
                        if (imgSp != null)
                        {
                            rewardGO.transform.Find("local_reward_pic").GetComponent<Image>().sprite = (Sprite)imgSp;
                        }
                        else
                        {
                            // The local asset failed to load, so the code falls back to the web
                            // picture. It prefers pic_yuan and uses pic only when pic_yuan is null
                            // or empty.
                            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + localPath);
                            GameObject rewardPicGo = rewardGO.transform.Find("reward_pic").gameObject;
                            if (string.IsNullOrEmpty(itemData.pic_yuan))
                            {
                                rewardPicGo.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                            }
                            else
                            {
                                rewardPicGo.GetComponent<URLRawImage>().ImgUrl = itemData.pic_yuan;
                            }
                        }
                    }
                }, true, false);
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + localPath);
                GameObject rewardPicGo = rewardGO.transform.Find("reward_pic").gameObject;
                if (string.IsNullOrEmpty(itemData.pic_yuan))
                {
                    rewardPicGo.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                }
                else
                {
                    rewardPicGo.GetComponent<URLRawImage>().ImgUrl = itemData.pic_yuan;
                }
            }
        }
    }
}
