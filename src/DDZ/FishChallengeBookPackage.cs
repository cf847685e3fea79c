/*
 * Book result of the fishing challenge, carried by a BaseNetReadPackage and adding book contents,
 * rewards and states to the base action and userId.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FishChallengeBookPackage : BaseNetReadPackage
    {
        public FishChallengeBookResult result { get; set; }
    }

    public class FishChallengeBookResult : FishChallengeResultBase
    {
        public List<List<List<int>>> books { get; set; }                // 书本内容
        public List<List<DDZ.UI.Reward>> booksReward { get; set; }            // 书本奖励
        public List<int> booksRewardRecvStates { get; set;}             // 奖励状态
    }
}
