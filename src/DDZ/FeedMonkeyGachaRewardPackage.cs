/*
 * Holds a draw result: a status code and message, the raffle coin count, stop flags, detail and
 * reward lists of item-count pairs, refreshed gourd data and a supreme entry. Here supreme is an
 * item-count pair, not the string used in FeedMonkeyPackageResult.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class FeedMonkeyGachaRewardPackage : BaseNetReadPackage
    {
        public FeedMonkeyGachaRewardPackageResult result { get; set; }
    }

    public class FeedMonkeyGachaRewardPackageResult
    {
        public string method { get; set; }
        public int code { get; set; }
        public string errMsg { get; set; }
        public int raffleCoinCount { get; set; }
        public int needStop { get; set; }
        public int stopReason { get; set; }
        public List<FeedMonkeyRewardsInfo> detail { get; set; }
        public List<int> formulaState { get; set; }
        public List<FeedMonkeyRewardsInfo> reward { get; set; }
        public FeedMonkeyGourdInfo gourdInfo { get; set; }
        public FeedMonkeyRewardsInfo supreme { get; set; }
    }
}
