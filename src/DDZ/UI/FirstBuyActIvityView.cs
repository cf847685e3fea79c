/*
 * Defines response shapes for a scoreboard preview and for a recruitment preview and apply step.
 * Each envelope repeats the action, user, activity, game and error fields around its own result
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class ScoreboardActivityPreviewResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        /// <summary>
        /// errmsg is typed as object, so it can hold any JSON value, not only a string.
        /// </summary>
        public object errmsg { get; set; }
        public ScoreboardActivityPreview result { get; set; }
    }

    public class ScoreboardActivityPreview
    {
        public int times { get; set; }
        public int cd { get; set; }
        /// <summary>
        /// leds is a list of strings, and times and cd are plain ints.
        /// </summary>
        public List<string> leds { get; set; }
    }


    public class RecruitmentActivityPreviewResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public RecruitmentActivityPreview result { get; set; }
    }

    public class RecruitmentActivityPreview
    {
        public string pic { get; set; }
        /// <summary>
        /// hasApplied and isOk are ints rather than bools, so callers compare numbers.
        /// </summary>
        public int hasApplied { get; set; }
    }

    public class RecruitmentActivityApplyResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public RecruitmentActivityApply result { get; set; }
    }

    public class RecruitmentActivityApply
    {
        public int isOk { get; set; }
        public string tip { get; set; }
        public int hasApplied { get; set; }
    }
}
