/*
 * Reply shape for the score-up store, which holds two product lists: addition products and direct
 * products. MastersTournamentMgr caches result when errcode is 0 and either opens
 * UIMastersTournamentScoreView or raises its refresh event.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ScoreboardActivityScoreUpStoreResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ScoreboardActivityScoreUpStore result { get; set; }
    }
    public class ScoreboardActivityScoreUpStore
    {
        /// <summary>
        /// Addition products also carry a list of content items with the count the user already
        /// holds.
        /// </summary>
        public ScoreAddition scoreAddition { get; set; }
        /// <summary>
        /// Direct products carry their own name URL and a discount list instead of content items.
        /// </summary>
        public ScoreDirect scoreDirect { get; set; }
    }

    public class ScoreAddition
    {
        public List<ScoreAdditionProductInfo> productInfos { get; set; }
    }

    public class ScoreAdditionProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Price fields, including the diamond price, arrive as strings and are not parsed here.
        /// </summary>
        public string price { get; set; }
        public string priceurl { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string tag { get; set; }
        public string buy_type { get; set; }
        public string price_diamond { get; set; }
        public string productName { get; set; }
        public string additionDesc { get; set; }
        public List<ContentItem> contentItems { get; set; }
    }

    public class ContentItem
    {
        public string itemId { get; set; }
        public string name { get; set; }
        public string pic { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// The only numeric field on a content item; the other fields are display strings.
        /// </summary>
        public int hasCount { get; set; }
    }
    public class ScoreDirect
    {
        public List<ScoreDirectProductInfo> productInfos { get; set; }
    }

    public class ScoreDirectProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string nameurl { get; set; }
        public string price { get; set; }
        public string priceurl { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// Discounts are a list of strings, not numbers.
        /// </summary>
        public List<string> discount { get; set; }
        public string pic { get; set; }
        public string tag { get; set; }
        public string buy_type { get; set; }
        public string price_diamond { get; set; }
        public string additionDesc { get; set; }
    }
}
