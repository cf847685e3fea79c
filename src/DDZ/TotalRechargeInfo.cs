/*
 * Read package that lists recharge tiers along with currentMoney and a long endTime; each tier has
 * a goal, a state string, sort, index and rewards.
 */
using System.Collections.Generic;
namespace DDZ
{
    public class TotalRechargeInfoPackage : BaseNetReadPackage
    {
        public TotalRechargeInfoResult result;


    }

    public class TotalRechargeInfoResult
    {

        public int currentMoney;
        public long endTime;
        public List<TotalRechargeInfo> infoList;
    }

    public class TotalRechargeInfo
    {
        public int goal;
        public string state;
        public int sort;
        public int index;
        public List<TotalRechargeReward> rewards;
    }

    /// <summary>
    /// One reward: an item id, a long count, and display name, picture and unit strings.
    /// </summary>
    public class TotalRechargeReward
    {
        public string itemId;
        public long count;
        public string name;
        public string pic;
        public string unit;
    }
}
