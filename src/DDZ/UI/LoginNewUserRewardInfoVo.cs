/*
 * Holds LobbyEnterData, one lobby play-mode entry with display, lock and unlock-threshold fields,
 * and a reward list of item-id and count pairs.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class LobbyEnterData
	{
		public string playMode { get; set; }
		public int showType { get; set; }
		public int playerCount { get; set; }
		public string description { get; set; }
		public string typeId { get; set; }
		public string clientPic { get; set; }
		public string spineType { get; set; }
		public int lockState { get; set; }
		public int unlockLevel { get; set; }
		public int unlockJu { get; set; }
		public string name { get; set; }
		public string bgType { get; set; }
	}

    //重登玩家奖励
    public class LoginNewUserRewardInfoVo
    {
        public List<NewUserRewardInfoVo> rewards { get; set; }
    }
    /// <summary>
    /// An item id plus a count: the same pairing as EmailAssetVo without picture or name.
    /// </summary>
    public class NewUserRewardInfoVo
    {
        public int count { get; set; }
        public string itemId { get; set; }
    }
}
