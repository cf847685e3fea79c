/*
 * Holds the player's privilege state received from the server and derives per-level view data from
 * it. Init subscribes MsgHandler to "dizhu" messages, and the SendReq methods send requests whose
 * replies come back through that handler. An info reply replaces Info and raises
 * PRIVILEGE_INFO_UPDATE. A claim reply shows the rewards and requests fresh info, and a level-up
 * reply raises PRIVILEGE_LEVEL_UP with the new level. Levels are 0-based indexes into
 * Info.levelReward. IsRewardClaimed, HasReward, GetTargetShowIndex and IsMax read Info unchecked,
 * so call them only after an info reply.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Per-level bundle built by GetMainDataWithIndex. rewardState is 0 when claimable, 1 when
    /// claimed, and 2 when the level is not yet reached.
    /// </summary>
    public class PrivilegeMainData
    {
        public List<PrivilegeRewardItem> rewardInfo { get; set; }
        public List<PrivilegeData> privilegeInfo { get; set; }
        public int rewardState { get; set; }
    }

    public class PrivilegeMgr : MonoSingleton<PrivilegeMgr>
    {
        protected override void Init()
        {
            base.Init();
            RegisterListener();
        }

        private void RegisterListener()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandler);
        }

        private void MsgHandler(TMsgBody netpackage)
        {
            var action = netpackage.ActionName;
            switch (action)
            {
                case "dizhu_privilege_info":
                    // Replaces the whole cached state, and listeners re-read it when the event
                    // fires.
                    Info = (netpackage.registerObj as PrivilegeInfoPackage).result;
                    EventCenter.Instance.SendEvent(EventID.PRIVILEGE_INFO_UPDATE);
                    break;
                case "dizhu_privilege_level_reward":
                {
                    var claimReward = (netpackage.registerObj as PrivilegeLevelRewardPackage).result.reward;
                    ClaimRewardSuccess(claimReward);
                    break;
                }
                case "dizhu_privilege_level_up":
                {
                    var curLevel = (netpackage.registerObj as PrivilegeLevelUpPackage).result.currentLevel;
                    EventCenter.Instance.SendEvent(EventID.PRIVILEGE_LEVEL_UP, curLevel);
                    break;
                }
            }
        }

        public PrivilegeVo Info { get; set; }

        /// <summary>
        /// Returns "-1" as a string until the first info reply.
        /// </summary>
        public string CurLevel
        {
            get
            {
                if (Info == null)
                {
                    return "-1";
                }

                return Info.currentLevel.ToString();
            }
        }

        public string CurExp
        {
            get
            {
                if (Info == null)
                {
                    return "-1";
                }

                return Info.exp.ToString();
            }
        }

        /// <summary>
        /// Returns null without Info. Either list stays null when index is past the end of the
        /// matching server list. Example: with currentLevel 3, index 5 gets state 2; index 2 gets 1
        /// if 2 is in receivedReward, else 0.
        /// </summary>
        public PrivilegeMainData GetMainDataWithIndex(int index)
        {
            if (Info == null)
            {
                return null;
            }

            var data = new PrivilegeMainData();

            if (Info.privilegeText.Count > index)
            {
                data.privilegeInfo = Info.privilegeText[index];
            }

            if (Info.levelReward.Count > index)
            {
                data.rewardInfo = Info.levelReward[index];
            }

            if (index > Info.currentLevel)
            {
                data.rewardState = 2;
            }
            else if (IsRewardClaimed(index))
            {
                data.rewardState = 1;
            }
            else
            {
                data.rewardState = 0;
            }

            return data;
        }

        public void SendReqInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "dizhu_privilege_info");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Records the requested level in CurClaimIndex before sending, so the info refresh
        /// triggered by the reply can be told apart from a plain refresh.
        /// </summary>
        public void SendReqClaimReward(int index)
        {
            CurClaimIndex = index;
            var sendPackage =
                QMessageTools.GetBaseSendPackage<DizhuPrivilegeVo>("dizhu", "dizhu_privilege_level_reward");
            (sendPackage.@params as DizhuPrivilegeVo).level = index;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqLevelUp()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "dizhu_privilege_level_up");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public bool IsRewardClaimed(int level)
        {
            return Info.receivedReward.Contains(level);
        }
        
        /// <summary>
        /// True for a reached level whose reward is not yet in receivedReward.
        /// </summary>
        public bool HasReward(int level)
        {
            return Info.currentLevel >= level && !IsRewardClaimed(level);
        }

        /// <summary>
        /// Converts the server items for the popup and logs them. It then re-requests info so that
        /// receivedReward includes the claim.
        /// </summary>
        public void ClaimRewardSuccess(List<PrivilegeRewardItem> reward)
        {
            var rewardlist = new List<RewardItem>();
            for (var i = 0; i < reward.Count; i++)
            {
                var oneItem = reward[i];
                var oneReward = new RewardItem(oneItem.itemId, oneItem.desc, oneItem.pic, oneItem.count);
                rewardlist.Add(oneReward);
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardlist);
            var list = GetRewardBi(rewardlist);
            GAHelper.Instance.GAVipRewardClaim(list[0], list[1]);
            SendReqInfo();
        }

        /// <summary>
        /// Joins ids and counts with underscores in matching order, e.g. items (101, 5) and (102,
        /// 1) give "101_102" and "5_1". An empty list gives two empty strings, so the result always
        /// has two entries.
        /// </summary>
        private List<string> GetRewardBi(List<RewardItem> list)
        {
            var allItemId = "";
            var allItemCount = "";
            for (var i = 0; i < list.Count; i++)
            {
                var pos = i == list.Count - 1 ? "" : "_";
                allItemId += list[i].itemId + pos;
                allItemCount += list[i].count.ToString() + pos;
            }

            var ret = new List<string>();
            ret.Add(allItemId);
            ret.Add(allItemCount);
            return ret;
        }

        /// <summary>
        /// 0 before any info arrives.
        /// </summary>
        public int MaxLevel => Info?.levelReward.Count ?? 0;

        /// <summary>
        /// Scans from the top level down and returns the highest reached level whose reward is
        /// unclaimed. Example: with MaxLevel 16, currentLevel 4 and claimed {0,1,2,4}, levels 15 to
        /// 5 are unreached and 4 is claimed, so 3 is returned. With nothing to claim it falls back
        /// to currentLevel.
        /// </summary>
        public int GetTargetShowIndex()
        {
            for (var i = MaxLevel - 1; i >= 0; i--)
            {
                if (Info.currentLevel >= i && !IsRewardClaimed(i))
                {
                    return i;
                }
            }

            return Info.currentLevel;
        }

        /// <summary>
        /// True only on the last level index, e.g. level 15 when 16 levels exist.
        /// </summary>
        public bool IsMax()
        {
            return Info.currentLevel == MaxLevel - 1;
        }

        private const string VipIconPathRoot = "UI/Atlas/privilege/vip_icon_{0}.png";

        /// <summary>
        /// The sprite is kept resident. The callback skips the image if it was destroyed during the
        /// load, since a destroyed Unity object compares equal to null.
        /// </summary>
        public void LoadVipSprite(int level, Image image)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(VipIconPathRoot, level), typeof(Sprite),
                (obj) =>
                {
                    if (image != null)
                    {
                        image.sprite = obj as Sprite;
                    }
                }, isResident: true);
        }

        /// <summary>
        /// -1 means no claim is pending.
        /// </summary>
        public int CurClaimIndex { get; set; } = -1;
    }
}
