/*
 * Base for server reply types: ParseResult turns a JSON string into a JObject that subclasses then
 * map into typed data. Malformed JSON makes Json.NET throw.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Scripting;

namespace Core
{
    /// <summary>
    /// 消息回调的基类
    /// </summary>
    [Preserve]
    public abstract class MsgResultBase
    {
        public Type instanceType = typeof(MsgResultBase);

        /// <summary>
        /// Subclasses declare their own static Action, which hides this one.
        /// </summary>
        public static string Action = "";

        public JObject JsonResult;

        public virtual void ParseResult(string json)
        {
            JsonResult = JsonConvert.DeserializeObject<JObject>(json);
        }
    }
}
