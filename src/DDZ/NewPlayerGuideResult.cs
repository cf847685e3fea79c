/*
 * New player guide data: an action and user id, two ordered lists of GuideStep and a noSkip value.
 * Each GuideStep names a target, play mode, room and mix id, two picture strings, a color, button
 * text and tip, and its RewardItem list.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;


namespace DDZ
{
    public class NewPlayerGuideResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public List<GuideStep> stepOne { get; set; }
        public List<GuideStep> stepTwo { get; set; }
        /// <summary>
        /// noSkip is a plain public field, unlike the auto-properties around it, and holds an int
        /// rather than a bool.
        /// </summary>
        public int noSkip;
    }

    public class GuideStep
    {
        
        public string skipTo { get; set; }
        public string playMode { get; set; }
        public string pic { get; set; }
        public string pic_289 { get; set; }
        public int roomId { get; set; }
        public string mixId { get; set; }
        public string color { get; set; }
        public string buttonText { get; set; }
        public string buttonTip { get; set; }
        public List<RewardItem> rewards { get; set; }
    }
}
