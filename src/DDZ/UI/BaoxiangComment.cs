/*
 * Fills the Baoxiang reward tab from the reward result cached on UIBulletinActivityMgr. UpdateData
 * sets the background image and clones a template item once for each product entry, then attaches
 * a BaoxiangRewardItemComment to each clone. The clones are tracked in allitem, so a later
 * UpdateData, or disabling the tab, destroys them before anything is rebuilt. A rule button opens
 * the rule window, and enabling the tab sends an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvmeTia;

namespace DDZ.UI
{
    public class BaoxiangComment : MonoBehaviour
    {
        const string BackGround_Path = "ContentRoot/BackGround";
        const string RewardItem_Path = "ContentRoot/Scroll View/Viewport/Content/Item";
        URLRawImage BackGround;
        GameObject rewardItem_pre;
        List<GameObject> allitem;
        /// <summary>
        /// Finds the background and the template item by fixed child paths. The template stays in
        /// the hierarchy and is cloned into its own parent, so it has to sit inside the scroll
        /// content.
        /// </summary>
        void Awake()
        {
            BackGround = transform.Find(BackGround_Path).gameObject.GetComponent<URLRawImage>();
            rewardItem_pre = transform.Find(RewardItem_Path).gameObject;
            GameCommon.RegisterButtonClickEvent(transform.Find(string.Format("ContentRoot/btn_rule")), showRule);
            allitem = new List<GameObject>();
        }

        void showRule(Button btn)
        {
            DDZUIMgr.Instance.OpenWindow<UIBaoxiangRuleView>();
        }

        private void OnEnable()
        {
            GAManager.Instance.track("BaoXiangTabClick");
        }

        public void UpdateData()
        {
            // Does nothing while the tab is inactive. OnDisable has already cleared the items, so
            // the list stays empty until UpdateData is called again while the tab is active.
            if (!gameObject.activeSelf)
            {
                return;
            }
            // Without a cached result, the current items are left as they are.
            if (UIBulletinActivityMgr.Instance.baoxiangRewardsGetResult != null)
            {
                if (allitem != null)
                {
                    foreach (var item in allitem)
                    {
                        Destroy(item);
                    }
                    allitem.Clear();
                }

                BackGround.ImgUrl = UIBulletinActivityMgr.Instance.baoxiangRewardsGetResult.result.title;
                foreach (var item in UIBulletinActivityMgr.Instance.baoxiangRewardsGetResult.result.productCollectionInfos)
                {
                    var temp = Instantiate(rewardItem_pre, rewardItem_pre.transform.parent);
                    // The clone is activated before AddComponent, so the new component's Awake
                    // runs at once and its image fields are set before UpdateData uses them.
                    temp.SetActive(true);
                    temp.AddComponent<BaoxiangRewardItemComment>().UpdateData(item);
                    allitem.Add(temp);
                }
            }
        }

        /// <summary>
        /// Destroys every clone when the tab is disabled, so a re-enabled tab stays empty until
        /// UpdateData runs again.
        /// </summary>
        private void OnDisable()
        {
            if (allitem != null)
            {
                foreach (var item in allitem)
                {
                    Destroy(item);
                }
                allitem.Clear();
            }
        }
    }
}
