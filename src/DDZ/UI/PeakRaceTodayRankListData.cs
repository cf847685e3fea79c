/*
 * Holds one page of today's peak race ranking: the rank entries, the total page count and a
 * per-page count.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 今日排行榜数据
    /// </summary>
    public class PeakRaceTodayRankListData
    {
        public List<PeakRaceTodayRankListItem> rankList;
        public int totalPage;
        public int prePageCount;
    }
}
