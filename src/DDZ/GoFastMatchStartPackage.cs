/*
 * Holds the GoFast match start reply: user, room, match type, jackpot, the chosen multiplier index
 * with the multiplier list, the sign-in chip, per-player info and four fixed seats.
 */
using System.Collections.Generic;
using DDZ.Table;

namespace DDZ
{
    public class GoFastMatchStartPackage : BaseNetReadPackage
    {
        public GoFastMatchStartResult result;
    }

    public class GoFastMatchStartResult
    {
        public int userId { get; set; }
        public int roomId { get; set; }
        public string matchType { get; set; }
        public long jackpot { get; set; }
        /// <summary>
        /// Index into multiList; for example, index 1 with multiList ["1","2","5"] selects "2".
        /// Bound-check it against multiList.Count before indexing, since the spin wheel comments
        /// allow -1.
        /// </summary>
        public int playerMultiIndex { get; set; }
        public long signInChip { get; set; }
        // 倍率列表
        public List<string> multiList { get; set; }
        public List<GoFastPlayerInfo> playerInfos { get; set; }
        /// <summary>
        /// Four fixed seat properties, as in GoFastMatchInfoResult.
        /// </summary>
        public TableSeat seat1 { get; set; }
        public TableSeat seat2 { get; set; }
        public TableSeat seat3 { get; set; }
        public TableSeat seat4 { get; set; }
    }
}
