/*
 * Shapes the server reply for the current activity collection: the package wraps one
 * ActivityCollectionInfo, and its isOk decides whether the manager keeps the period data or shows
 * errMsg as a tip.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    //当期活动信息
    public class ActivityCollectionInfoPackage : BaseNetReadPackage
    {
        public ActivityCollectionInfo result { get; set; }
    }

    //当期活动信息
    public class ActivityCollectionInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public string periodId { get; set; }
        public long battlePassExp { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public List<int> redPointState { get; set; }
        public List<string> activeActivities { get; set; }
        public List<int> showState { get; set; }
    }
}
