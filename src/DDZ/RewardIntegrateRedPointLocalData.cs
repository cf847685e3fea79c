using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ
{
    /// <summary>
    /// 本地红点数据
    /// </summary>
    public class RewardIntegrateRedPointLocalData
    {
        /// <summary>
        /// 记录当天时间（string类型时间）
        /// </summary>
        [JsonProperty("timeStr")]
        public string timeStr;

        /// <summary>
        /// item.actId:  0 新标记  1已点击过
        /// </summary>
        [JsonProperty("localData")]
        public Dictionary<string, int> localData;

    }
}
