/*
 * Football match history: each entry has a time string, total and user support int lists, team
 * names, a match result string and a long score.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;


namespace DDZ
{
    public class FootballHistoryPackage: BaseNetReadPackage
    {
        public FootballHistoryInfo result { get; set; }
        
    }

    public class FootballHistoryInfo
    {
        public List<FootballHistory> history {get; set;}
    }

    public class FootballHistory
    {
        public string time {get; set;}
        /// <summary>
        /// totalSupport, userSupport and team are separate lists whose lengths this type does not
        /// tie together.
        /// </summary>
        public List<int> totalSupport {get; set;}
        public List<int> userSupport {get; set;}
        public List<string> team {get; set;}
        public string matchResult {get; set;}
        public long score {get; set;}
    }

    



}
