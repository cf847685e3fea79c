/*
 * Holds the game rule tab list: GameRuleTabPackage wraps GameRuleTabInfo, a list of TabItem
 * entries that each pair a modeId with a modeName.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class GameRuleTabPackage :  BaseNetReadPackage
    {
        public GameRuleTabInfo result { get; set; }

    }

    public class GameRuleTabInfo
    {
        public List<TabItem> tabList { get; set; }
    }

    public class TabItem
    {
        /// <summary>
        /// The same int key appears as modeId in GameRuleUpDateInfo and GameTeachingDataInfo.
        /// </summary>
        public int modeId { get; set; }
        public string modeName { get; set; }
    }
}
