/*
 * Defines the voting activity response. Its result holds a status, a tip, a picture, a time text,
 * the user's vote and a count for each option. A small spokesman record holds a switch state and a
 * user id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class ActivityVotingResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        /// <summary>
        /// result is a public field, unlike the envelope's other members, which are properties.
        /// </summary>
        public ActivityVotingResultData result;
    }

    public class ActivityVotingResultData
    {
        public int isOk { get; set; }
        public string tip { get; set; }
        public string pic { get; set; }
        public string timeStr { get; set; }
        /// <summary>
        /// voted is a string, and each voteList entry pairs a vote string with an int count.
        /// </summary>
        public string voted { get; set; }

        public List<ActivityVotingItemInfo> voteList { get; set; }
    }

    public class ActivityVotingItemInfo
    {
        public string vote { get; set; }
        public int count { get; set; }
    }


    public class ActivitySpokemanItemInfo
    {
        /// <summary>
        /// The setter comes before the getter here; this has no effect on behavior.
        /// </summary>
        public bool switchState { set; get; }
        public int userId { set; get; }
    }
}
