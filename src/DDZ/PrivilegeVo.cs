/*
 * Result shapes for the privilege packages. PrivilegeVo holds level and exp values plus nested
 * lists of PrivilegeData text and PrivilegeRewardItem rewards. PrivilegeLevelRewardVo carries a
 * reward list and PrivilegeLevelUpVo carries a level.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class PrivilegeLevelRewardVo
    {
        public List<PrivilegeRewardItem> reward { get; set; }
    }

    public class PrivilegeLevelUpVo
    {
        public int currentLevel { get; set; }
    }

    public class PrivilegeData
    {
        public string desc { get; set; }
        public string icon { get; set; }
        public int showType { get; set; }
    }

    public class PrivilegeRewardItem
    {
        public string pic { get; set; }
        public string itemId { get; set; }
        public long count { get; set; }
        public string desc { get; set; }
        public string name { get; set; }
    }

    public class PrivilegeVo
    {
        public string helpText { get; set; }
        public int exp { get; set; }
        public int currentLevel { get; set; }
        public int nextLevelExp { get; set; }
        /// <summary>
        /// These are nested lists, so a single item is read with two indexes, as in
        /// privilegeText[i][j].
        /// </summary>
        public List<List<PrivilegeData>> privilegeText { get; set; }
        public List<List<PrivilegeRewardItem>> levelReward { get; set; }
        public List<int> receivedReward { get; set; }
        public int extraLevel { get; set; }
        public int extraLevelTs { get; set; }
    }
}
