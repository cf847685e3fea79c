/*
 * Football activity state returned in a BaseNetReadPackage: the player's item count, score, rank
 * and texts, reward progress lists, a list of matches and share info. Each RoundInfo gives both
 * teams with names, image URLs and times, and holds support counts overall and for this user, plus
 * tie counts and a canTie value.
 */
using System.Collections.Generic;


namespace DDZ
{
    public class FootballActivitPackage: BaseNetReadPackage
    {
        public FootballActivityInfo result { get; set; }
        
    }

   

    public class FootballActivityInfo
    {
        public int itemCount { get; set; }
        public long score {get; set;}
        public int rank {get; set;}
        public string slogan {get; set;}
        public string helpText {get; set;}
        
        /// <summary>
        /// rewardProgress, recievedReward and progress are separate int values; no relation between
        /// them is worked out here.
        /// </summary>
        public List<int> rewardProgress {get; set;}
        public List<int> recievedReward {get; set;}
        public int progress {get; set;}
        public List<RoundInfo> roundInfo {get; set;}

        public ShareInfo shareInfo {get; set;}
        
    }

    public class ShareInfo
    {
        public string burialId {get; set;}
        public List<string> textList {get; set;}
    }

    public class RoundInfo
    {
        public string matchId {get; set;}
        public string teamA {get; set;}
        public string teamAUrl {get; set;}
        public string teamB {get; set;}
        public string teamBUrl {get; set;}
        /// <summary>
        /// matchTime is a long and timeStr a ready-made string; this type does not keep them in
        /// step.
        /// </summary>
        public long matchTime {get; set;}
        public string timeStr {get; set;}
        public int teamACount {get; set; }
        public int teamBCount {get; set; }

        public int userTeamACount {get; set; }
        public int userTeamBCount {get; set; }
        public int tieCount {get; set; }

        public int userTieCount {get; set; }

        /// <summary>
        /// canTie is an int, not a bool.
        /// </summary>
        public int canTie {get; set;}
        
    }



    



}
