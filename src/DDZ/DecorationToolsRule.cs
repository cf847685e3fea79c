using UnityEngine;
using UnityEngine.UI;
using DDZ;
using QFramework;
using DG.Tweening;
using Newtonsoft.Json;

namespace DDZ
{
    /// <summary>
    /// 工具详细规则类
    /// </summary>
    public class DecorationToolsRuleInfo
    {
        //规则
        public Rules rules { get; set; }
    }

    
    /// <summary>
    /// Title and body text of a tool rule, read from server JSON.
    /// </summary>
    public class Rules
    {
        /// <summary>
        /// 规则标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 规则内容
        /// </summary>
        public string msg { get; set; }
    }
}
