/*
 * Declares ActivityExtraRewards, which ActivityInfo.extraRewards uses, and the game guide icon
 * message: GameGuideIconPackage wraps GameGuideIconInfo, whose IconInfo carries a countdown value
 * and show and reward flags.
 */
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Referenced from ActivityInfo in GameGuideActivity.cs, not from the icon types below it.
    /// </summary>
    public class ActivityExtraRewards
    {
        public int state { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
    }

    public class GameGuideIconPackage : BaseNetReadPackage
    {
        public GameGuideIconInfo result { get; set; }
      
    }

    public class GameGuideIconInfo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public IconInfo iconInfo { get; set; }
    }

    public class IconInfo
    {
        /// <summary>
        /// No unit is fixed in this code; the property name is spelled countdowm as it stands.
        /// </summary>
        public int countdowm { get; set; }
        public bool isShow { get; set; }
        public bool hasReward { get; set; }
    }
}
