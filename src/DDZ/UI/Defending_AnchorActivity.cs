/*
 * Defines the response shapes for the Defending_Anchor description and rank requests. Both build
 * on BaseActivityResp, which holds the shared action, error code and message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class BaseActivityResp
    {
        public string action { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
    }
    public class Defending_Anchor_DescResp : BaseActivityResp
    {
        public DescResp result { get; set; }
    }
    public class DescResp
    {
        /// <summary>
        /// descList is a public field, not a property, as is rankList below.
        /// </summary>
        public List<string> descList;
    }
    public class Defending_Anchor_RankResp : BaseActivityResp
    {
        public Defending_Anchor_RankResult result { get; set; }

    }
    public class Defending_Anchor_RankResult
    {
        public List<Defending_Anchor_RankInfo> rankList;
        /// <summary>
        /// rankType selects the cell layout in Defending_Anchor_RankItem: 4 shows the user_id, 5
        /// shows only the score, and any other value shows the rank and the score.
        /// </summary>
        public int rankType { get; set; }
    }
    public class Defending_Anchor_RankInfo
    {
        public int user_id { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public long score { get; set; }
        public int rank { get; set; }
    }
}
