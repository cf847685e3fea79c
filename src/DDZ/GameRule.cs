/*
 * Holds the game rule message: GameRulePackage wraps GameRuleInfo with a play mode, an index and a
 * list of RuleInfo tabs. Each tab carries a name, a guide play mode, a video path and picture, and
 * rule picture strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class GameRulePackage : BaseNetReadPackage
    {
        public GameRuleInfo result { get; set; }
        
    }

    public class GameRuleInfo
    {
        public string playMode { get; set; }
        /// <summary>
        /// Not range-checked against tabList here; bound-check it before using it as an index.
        /// </summary>
        public int playModeIndex { get; set; }
        public List<RuleInfo> tabList { get; set; }
    }

    public class RuleInfo
    {
        public string tabName { get; set; }
        public string guidePlayMode { get; set; }
        public string videoPath { get; set; }
        public string videoPic { get; set; }
        /// <summary>
        /// Strings only; whatever they name is resolved by the code that reads them.
        /// </summary>
        public List<string> rulePic { get; set; }

    }
}
