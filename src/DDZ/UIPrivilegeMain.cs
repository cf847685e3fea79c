/*
 * Detail panel for one privilege level. It holds a scrolling list of privilege lines, a row of
 * rewards, and a bottom bar that shows exactly one of promote, claim or already-claimed. RefreshUI
 * pulls PrivilegeMainData from PrivilegeMgr for the given level and reuses pooled row objects,
 * cloning the template rows only when the pool is short. Init must run before RefreshUI, since it
 * finds the widgets and templates the refresh relies on.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIPrivilegeMain : MonoBehaviour
    {
        private int _index;
        private List<UIPrivilegeMainItem> _itemList = new List<UIPrivilegeMainItem>();
        private UIPrivilegeMainItem _itemPrefab;
        private Transform _parentTrans;
        private GameObject _promoteObj;
        private GameObject _claimObj;
        private GameObject _alreadyClaimObj;

        private List<UIPrivilegeMainReward> _rewardList = new List<UIPrivilegeMainReward>();
        private UIPrivilegeMainReward _rewardPrefab;
        private Transform _rewardParent;
        private ScrollRect _scrollRect;

        public void Init()
        {
            var buttonGo = transform.Find("bottom");
            _promoteObj = buttonGo.Find("promote").gameObject;
            _claimObj = buttonGo.Find("claim").gameObject;
            _alreadyClaimObj = buttonGo.Find("already_claim").gameObject;

            buttonGo.Find("promote/button").GetComponent<Button>().onClick.AddListener(OnClickPromoteBtn);
            buttonGo.Find("claim/button").GetComponent<Button>().onClick.AddListener(OnClickClaimBtn);

            _parentTrans = transform.Find("Scroll View/Viewport/Content");
            _itemPrefab = transform.Find("Scroll View/Viewport/Content/privilegeItem").GetComponent<UIPrivilegeMainItem>();

            _rewardPrefab = buttonGo.Find("rewards/reward").GetComponent<UIPrivilegeMainReward>();
            _rewardParent = buttonGo.Find("rewards");

            _scrollRect = transform.Find("Scroll View").GetComponent<ScrollRect>();
        }

        public void RefreshUI(int index)
        {
            // Stored before the null check, so the buttons act on the level most recently
            // requested.
            _index = index;
            var mainData = MonoSingleton<PrivilegeMgr>.Instance.GetMainDataWithIndex(index);
            if (mainData == null)
            {
                return;
            }

            var rewardState = mainData.rewardState;

            // State 0 shows claim, 1 shows already-claimed, and 2 shows the promote button for an
            // unreached level.
            _claimObj.SetActive(rewardState == 0);
            _alreadyClaimObj.SetActive(rewardState == 1);
            _promoteObj.SetActive(rewardState == 2);

            RefreshItems(mainData);
            RefreshRewards(mainData);
        }

        public void ResetScrollPosition()
        {
            _scrollRect.verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// Pool refresh: with 3 pooled rows and 5 lines, rows 0-2 are refreshed and 3-4 created.
        /// With 5 rows and 2 lines, rows 2-4 are hidden and kept for reuse.
        /// </summary>
        private void RefreshItems(PrivilegeMainData mainData)
        {
            var list = mainData.privilegeInfo;
            var maxCount = Mathf.Max(list.Count, _itemList.Count);
            for (var i = 0; i < maxCount; i++)
            {
                if (i >= _itemList.Count)
                {
                    _itemList.Add(CreateOneItem(list[i]));
                }
                else if (i >= list.Count)
                {
                    _itemList[i].gameObject.SetActive(false);
                }
                else
                {
                    RefreshOneItem(_itemList[i], list[i]);
                }
            }
        }

        /// <summary>
        /// Same pooling scheme as RefreshItems, applied to the reward row.
        /// </summary>
        private void RefreshRewards(PrivilegeMainData mainData)
        {
            var list = mainData.rewardInfo;
            var maxCount = Mathf.Max(list.Count, _rewardList.Count);
            for (var i = 0; i < maxCount; i++)
            {
                if (i >= _rewardList.Count)
                {
                    _rewardList.Add(CreateOneReward(list[i]));
                }
                else if (i >= list.Count)
                {
                    _rewardList[i].gameObject.SetActive(false);
                }
                else
                {
                    RefreshOneReward(_rewardList[i], list[i]);
                }
            }
        }

        /// <summary>
        /// Clones the template row under the list content and fills it.
        /// </summary>
        private UIPrivilegeMainItem CreateOneItem(PrivilegeData itemData)
        {
            var item = Instantiate(_itemPrefab, _parentTrans);
            item.Init();
            RefreshOneItem(item, itemData);
            return item;
        }

        private UIPrivilegeMainReward CreateOneReward(PrivilegeRewardItem itemData)
        {
            var item = Instantiate(_rewardPrefab, _rewardParent);
            item.Init();
            RefreshOneReward(item, itemData);
            return item;
        }

        /// <summary>
        /// Re-activates a row hidden by an earlier, shorter list before filling it.
        /// </summary>
        private void RefreshOneItem(UIPrivilegeMainItem item, PrivilegeData itemData)
        {
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
            }

            item.RefreshUI(itemData);
        }

        private void RefreshOneReward(UIPrivilegeMainReward item, PrivilegeRewardItem rewardData)
        {
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
            }

            item.RefreshUI(rewardData);
        }

        /// <summary>
        /// Opens the diamond store page with StoreReturnView.Lobby and logs the click.
        /// </summary>
        private void OnClickPromoteBtn()
        {
            if (_index>3)
                MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
            else
                MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
            GAHelper.Instance.GAVipClick("promote");
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// Switches the bar to already-claimed at once rather than waiting for the reply. The reply
        /// then shows the reward popup and triggers the info refresh that UIPrivilege handles
        /// through CurClaimIndex.
        /// </summary>
        private void OnClickClaimBtn()
        {
            MonoSingleton<PrivilegeMgr>.Instance.SendReqClaimReward(_index);
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("dizhuPrivilege");
            _alreadyClaimObj.SetActive(true);
            _claimObj.SetActive(false);
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            GAHelper.Instance.GAVipClick("claim");
        }
    }
}
