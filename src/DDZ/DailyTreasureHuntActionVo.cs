/*
 * Request payload for a daily treasure hunt draw, carrying the draw type.
 */
using UnityEngine;

namespace DDZ
{
    public class DailyTreasureHuntActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 抽奖类型
        /// </summary>
        public int gachaType { get; set; }
    }
}
