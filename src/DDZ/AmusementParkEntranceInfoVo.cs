/*
 * Describes the amusement park entrance reply: the entrance text, a reward button type and its
 * label, a list of linked activities with red-dot and state flags, the start and end of the
 * period, and the time left. AmusementParkMgr stores a successful result as entranceInfo and
 * raises an update event.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ
{
    //响应数据
    public class AmusementParkEntranceInfoPackage : BaseNetReadPackage
    {
        private AmusementParkEntranceInfoResult meta;
        [JsonProperty("content")]
        public AmusementParkEntranceInfoResult result { get => meta; set => meta = value; }
    }

    public class AmusementParkEntranceInfoResult
    {
        [JsonProperty("success")]
        public bool isOk { get; set; }
        [JsonProperty("message")]
        public string errMsg { get; set; }
        [JsonProperty("showAllTip")]
        public string showAllTip { get; set; }  //入口文字
        /// <summary>
        /// The numbering differs from rewardType in the reward request: there, 2 is the free spin
        /// rather than 1.
        /// </summary>
        [JsonProperty("rewardButtonType")]
        public int rewardButtonType { get; set; }  //按钮类型 1:免费大转盘  2:大转盘
        [JsonProperty("rewardButtonTip")]
        public string rewardButtonTip { get; set; }  //按钮文字
        [JsonProperty("activities")]
        public List<AmusementParkActivityInfo> activities { get; set; }  //活动项
        /// <summary>
        /// Kept as text in the yyyyMMdd form noted beside it. These types do no conversion to a
        /// date.
        /// </summary>
        [JsonProperty("startTime")]
        public string startTime { get; set; }  //开始时间 yyyyMMdd
        [JsonProperty("endTime")]
        public string endTime { get; set; }  //结束时间 yyyyMMdd
        [JsonProperty("leftTime")]
        public long leftTime { get; set; }  //剩余时间
    }

    public class AmusementParkActivityInfo
    {
        [JsonProperty("activityId")]
        public string activityId { get; set; }  //活动ID
        [JsonProperty("tip")]
        public string tip { get; set; }  //活动跳转文字
        [JsonProperty("redPoint")]
        public int redPoint { get; set; }  //红点标识  0:不显示  1:显示
        [JsonProperty("state")]
        public int state { get; set; }  //状态标识  -1:未开放  0:不显示  1:显示
    }
}
