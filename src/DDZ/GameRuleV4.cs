/*
 * Holds the version-4 game rule message: GameRuleV4Package wraps GameRuleV4Result with a play
 * mode, two guide flags, a group name and a list of GameRuleTabInfoV4 tabs. Each tab carries its
 * type, a show flag, rule pictures and basic and advanced text.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class GameRuleV4Package : BaseNetReadPackage
    {
        public GameRuleV4Result result { get; set; }
    }

    public class GameRuleV4Result
    {
        public string playMode { get; set; }
        public bool pictureGuide { get; set; }
        public bool gameGuide { get; set; }
        public string groupName { get; set; }
        /// <summary>
        /// Uses GameRuleTabInfoV4, not the RuleInfo of GameRule.cs; the two tab shapes have
        /// different fields.
        /// </summary>
        public List<GameRuleTabInfoV4> tabList { get; set; }

    }

    public class GameRuleTabInfoV4
    {
        public string tabName { get; set; }
        /// <summary>
        /// Free string; nothing here restricts its values.
        /// </summary>
        public string tabType { get; set; }
        /// <summary>
        /// A per-tab flag, separate from the group-level pictureGuide and gameGuide flags.
        /// </summary>
        public bool isShow { get; set; }
        public List<string> rulePic { get; set; }
        public string basic { get; set; }
        public string advanced { get; set; }
    }
}
