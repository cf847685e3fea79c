/*
 * Holds plain data shapes for the server replies that feed the Wenjuan UI. Each package type wraps
 * a result object that carries an action string. WenjuanPackage holds the subjects that
 * UIWenjuanView lays out; the icon and survey-info packages hold entry and heading data;
 * WenjuanDonePackage carries only the action.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine.Networking;

namespace DDZ.UI
{
    /// <summary>
    /// 调查问卷表PACK
    /// </summary>
    public class WenjuanPackage : BaseNetReadPackage
    {
        public WenjuanInfo result { get; set; }
    }

    public class WenjuanInfo
    {
        public string action { get; set; }
        /// <summary>
        /// Keyed by subject key; UIWenjuanView numbers subjects in this dictionary's enumeration
        /// order and uses the same keys for the stored answers.
        /// </summary>
        public Dictionary<string, SubjectInfo> questionnaire { get; set; }
    }


    public class SubjectInfo
    {
        public string title { get; set; }
        /// <summary>
        /// UIWenjuanView treats the value "image" as an image subject and any other value as a text
        /// subject.
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// Kept as a string, not a bool: only the exact value "true" makes UIWenjuanView shuffle
        /// the branches.
        /// </summary>
        public string random { get; set; }
        public List<ToggleInfo> branches { get; set; }
    }

    public class ToggleInfo
    {
        /// <summary>
        /// The key recorded as the answer when this branch's toggle is switched on.
        /// </summary>
        public string key { get; set; }
        public string txt { get; set; }
        /// <summary>
        /// When not null, UIWenjuanView loads it into the branch's URLRawImage.
        /// </summary>
        public string img { get; set; }
    }

    /// <summary>
    /// 问卷图标PACK
    /// </summary>
    public class WenjuanIconPackage : BaseNetReadPackage
    {
        public WenjuanIconInfo result { get; set; }
    }

    public class WenjuanIconInfo
    {
        public string action { get; set; }
        public int showIcon { get; set; }
        public string surveyId { get; set; }
        public string userType { get; set; }
        public string icon { get; set; }
    }

    /// <summary>
    /// 问卷基本信息PACK
    /// </summary>
    public class WenjuanSurveyInfoPackage : BaseNetReadPackage
    {
        public WenjuanSurveyInfo result { get; set; }
    }

    public class WenjuanSurveyInfo
    {
        public string action { get; set; }
        public string title { get; set; }
        public string guideText { get; set; }
        public List<RewardInfom> rewards { get; set; }
        public string endTime { get; set; }
    }

    public class RewardInfom
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }

    /// <summary>
    /// 问卷完成PACK
    /// </summary>
    public class WenjuanDonePackage : BaseNetReadPackage
    {
        public WenjuanDoneInfo result { get; set; }
    }

    public class WenjuanDoneInfo
    {
        public string action { get; set; }
    }
}
