/*
 * Holds the game guide info message: GameGuideInfoPackage wraps GameGuideInfo, whose GuideInfo
 * gives a skipTo target string and an autoJoin flag.
 */
using UnityEngine;

namespace DDZ
{
    public class GameGuideInfoPackage :  BaseNetReadPackage
    {
        public GameGuideInfo result { get; set; }
    }

    public class GameGuideInfo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public GuideInfo guideInfo { get; set; }
    }

    public class GuideInfo
    {
        /// <summary>
        /// Free-form string, not checked against any set of values here.
        /// </summary>
        public string skipTo { get; set; }
        public bool autoJoin { get; set; }
    }
}
