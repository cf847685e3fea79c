/*
 * Builds the exchange tab: a title image plus one row per exchange entry, each cloned from a
 * template row inside a scroll view. Awake finds the background and template by path and wires the
 * rule button to open the rules window. UpdateData reads duihuanGetResult from
 * UIBulletinActivityMgr, destroys the previous rows and creates a DuihuanItemComment row for each
 * entry. OnDisable destroys the rows again, and OnEnable only logs a tab-click event.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class DuihuanComment : MonoBehaviour
    {
        private const string BackGround_Path = "ContentRoot/BackGround";
        private const string RewardItem_Path = "ContentRoot/Scroll View/Viewport/Content/Item";
        private URLRawImage BackGround;
        private GameObject rewardItem_pre;

        private List<GameObject> allitem;

        private void Awake()
        {
            BackGround = transform.Find(BackGround_Path).gameObject.GetComponent<URLRawImage>();
            rewardItem_pre = transform.Find(RewardItem_Path).gameObject;

            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/btn_rule"), showRule);
            allitem = new List<GameObject>();
        }


        private void showRule(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDuihuanRuleView>();
        }
        private void OnEnable()
        {
            MonoSingleton<EvmeTia.GAManager>.Instance.track("DuihuanTabClick");
        }

        public void UpdateData()
        {
            // While the tab is inactive the call does nothing, so rows appear only when UpdateData
            // runs while the tab is shown.
            if (!gameObject.activeSelf)
                return;
            if (Singleton<UIBulletinActivityMgr>.Instance.duihuanGetResult != null)
            {
                if (allitem != null)
                {
                    foreach (var go in allitem)
                    {
                        Destroy(go);
                    }
                    allitem.Clear();
                }
                BackGround.ImgUrl = Singleton<UIBulletinActivityMgr>.Instance.duihuanGetResult.result.title;
                var datas = Singleton<UIBulletinActivityMgr>.Instance.duihuanGetResult.result.exchangeList;

                for (int i = 0; i < datas.Count; i++)
                {
                    if (i < allitem.Count)
                    {
                        allitem[i].GetComponent<DuihuanItemComment>().UpdateData(datas[i]);

                    }
                    else
                    {
                        // Each clone is parented beside the template in the scroll content and
                        // then activated; the template itself is never added to allitem, so it
                        // survives every clean-up.
                        var go = GameObject.Instantiate(rewardItem_pre, rewardItem_pre.transform.parent);
                        go.SetActive(true);
                        go.AddComponent<DuihuanItemComment>().UpdateData(datas[i]);
                        allitem.Add(go);
                    }



                }
            }
        }

        private void OnDisable()
        {
            if (allitem != null)
            {
                foreach (var go in allitem)
                {
                    Destroy(go);
                }
                allitem.Clear();
            }
        }
    }
}
