/*
 * Holds the game rule update message: GameRuleUpDatePackage wraps GameRuleUpDateInfo with a
 * modeId, a status int, text, a picture URL and a title.
 */
using UnityEngine;

namespace DDZ
{
    public class GameRuleUpDatePackage : BaseNetReadPackage
    {
        public GameRuleUpDateInfo result { get; set; }
    }

    public class GameRuleUpDateInfo
    {
        public int modeId { get; set; }
        /// <summary>
        /// Plain int with no values defined in this code.
        /// </summary>
        public int status { get; set; }
        public string text { get; set; }
        public string picUrl { get; set; }

        public string title { get; set; }
    }
}
