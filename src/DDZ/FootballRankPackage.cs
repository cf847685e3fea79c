/*
 * Football ranking: a list of entries, each with a name, a reward picture and description, and a
 * long score.
 */
using System.Collections.Generic;


namespace DDZ
{
    public class FootballRankPackage: BaseNetReadPackage
    {
        public FootballRankInfo result { get; set; }
        
    }

    

    public class FootballRankInfo
    {
        public List<FootballRank> rank {get; set;}
    }

    public class FootballRank
    {
        public string name {get; set;}
        public string rewardPic {get; set;}
        public string rewardDesc {get; set;}
        public long score {get; set;}
    }



}
