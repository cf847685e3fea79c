///=====================================================
/// - FileName:      DarkCardSettleModel.cs
/// - Description:   暗牌结算界面Model
/// - Creation Time: 2024/7/10
///=====================================================

using DDZ;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JALVEDOR.DDZ.Service
{
    /// <summary>
    /// 暗牌结算界面Model
    /// </summary>
    public partial class DarkCardSettleModel : ModelBase
    {
        /// <summary>
        /// 结算界面玩家历史记录
        /// </summary>
        /// <returns></returns>
        public string GetPlayerRecord(int playerNum)
        {
            // The first non-empty result is kept in PlayerRecordCacheString and returned on later
            // calls, so playerNum only matters on the call that builds it. This method never
            // clears the cache.
            if (!string.IsNullOrEmpty(PlayerRecordCacheString))
            {
                return PlayerRecordCacheString;
            }

            // The text starts with string 2569, then adds one token per record: 2575 when Bao is
            // set, 2576 otherwise, with 2591 between tokens. Example: records with Bao true then
            // false give 2569, 2575, 2591, 2576.
            StringBuilder sbBuilder = new StringBuilder(StringTable.GetStringByID(2569));
            List<ReportPlayerHisInfo> records = GetPlayerRecords(playerNum);
            for (int i = 0; i < records.Count; i++)
            {
                if (i != 0)
                {
                    sbBuilder.Append(StringTable.GetStringByID(2591));
                }
                if (records[i].Bao)
                {
                    sbBuilder.Append(StringTable.GetStringByID(2575));
                }
                else
                {
                    sbBuilder.Append(StringTable.GetStringByID(2576));
                }
            }
            // With no records the result is just string 2569. If that result is empty, nothing is
            // cached and the text is rebuilt on every call.
            PlayerRecordCacheString = sbBuilder.ToString();
            return PlayerRecordCacheString;
        }

        /// <summary>
        /// 结算界面全局历史记录
        /// </summary>
        /// <returns></returns>
        public string GetGlobalRecord()
        {
            // Uses the same layout and caching as GetPlayerRecord, but builds from GetHistory and
            // stores the result in HistoryCacheString.
            if (!string.IsNullOrEmpty(HistoryCacheString))
            {
                return HistoryCacheString;
            }

            StringBuilder sbBuilder = new StringBuilder(StringTable.GetStringByID(2569));
            List<ReportPlayerHisInfo> records = GetHistory();
            for (int i = 0; i < records.Count; i++)
            {
                if (i != 0)
                {
                    sbBuilder.Append(StringTable.GetStringByID(2591));
                }
                if (records[i].Bao)
                {
                    sbBuilder.Append(StringTable.GetStringByID(2575));
                }
                else
                {
                    sbBuilder.Append(StringTable.GetStringByID(2576));
                }
            }
            HistoryCacheString = sbBuilder.ToString();
            return HistoryCacheString;
        }
    }
}
