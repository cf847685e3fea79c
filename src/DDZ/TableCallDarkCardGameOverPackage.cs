/*
 * Read package for game over; it extends TableCallGameWin with per-player rows, an int
 * baihuaBundle and the ids of killed users.
 */
using System.Collections.Generic;
using DDZ.Table;

namespace DDZ
{
    public class TableCallDarkCardGameOverPackage : BaseNetReadPackage
    {
        public DarkCardGameOverInfo result { get; set; }
    }

    public class DarkCardGameOverInfo : TableCallGameWin
    {
        public List<DarkCardGameOverPlayerInfo> dcPlayersInfo { get; set; }

        //红包
        public int baihuaBundle { get; set; }
        //击杀玩家Ids
        public List<int> killUserIds { get; set; }
    }

    /// <summary>
    /// One player's row: identity and avatar fields, seat and role, chip change with its mode, best
    /// card type, suppression count and health.
    /// </summary>
    public class DarkCardGameOverPlayerInfo
    {
        public string name { get; set; }

        public string purl { get; set; }

        public int headKindId { get; set; }

        public int seatId { get; set; }

        public int userId { get; set; }

        public string roleId { get; set; }

        public int roleLevel { get; set; }

        public long deltaChip { get; set; }

        public int deltaChipMode { get; set; }

        public string maxCardType { get; set; }

        public int suppressionTimes { get; set; }

        public int healthPoint { get; set; }

    }

    /// <summary>
    /// Tip with a popType, text and goToRoom; no other type in this file holds it.
    /// </summary>
    public class DarkCardStarTip
    {
        public string popType { get; set; }

        public string tip { get; set; }

        //0->弹窗 1->弹窗（有免费复活）
        public int goToRoom { get; set; }
    }
}
