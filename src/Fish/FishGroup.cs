using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 鱼类状态序列
    /// </summary>
    public class FishGroup
    {
        /// <summary>
        /// 轨迹文件名
        /// </summary>
        public string grpId;

        /// <summary>
        /// 相对时间，单位：毫秒
        /// </summary>
        public int enT = 0;

        /// <summary>
        /// 鱼的Id
        /// </summary>
        public int fishesStartId = 0;

        /// <summary>
        /// 已死亡的鱼Id
        /// </summary>
	    public List<int> died = new List<int>();
    }
}
