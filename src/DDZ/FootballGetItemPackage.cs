/*
 * Result of claiming a football item: an int isOk, a tip string and a reward list, each reward
 * having a picture, a name and an int count.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FootballGetItemPackage : BaseNetReadPackage
    {
        public FootballGetItemInfo result { get; set; }
    }
    
    public class FootballGetItemInfo
    {
        public int isOk { get; set; }
        public string tip {get; set;}
        public List<FootballReward> reward {get; set;}
    }

    public class FootballReward
    {
        public string pic {get; set;}
        public string name {get; set;}
        public int count {get; set;}
    }
    
    
}
