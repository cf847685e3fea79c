/*
 * Carries the reply to opening a treasure box: a status code and message, the box id, how many
 * claimed achievements it needed and the reward items granted.
 */
using DDZ;
using DDZ.UI;
using System.Collections.Generic;


    public class AchievementTreasureRecPackage : BaseNetReadPackage
    {
        public AchievementTreasureRecResp result { get; set;}
    }

    public class AchievementTreasureRecResp
    {
        public int code { get; set; }
        public string info { get; set; }
        public int treasureId { get; set; } //万宝箱Id
        public int need { get; set; } //激活需领取成就数量
        public List<Reward> reward { get; set; } //奖励物品[{itemId, kindId, count}]
    }
