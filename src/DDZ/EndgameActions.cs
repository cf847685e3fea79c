/*
 * Defines request bodies and reply wrappers for an endgame card challenge. Send types derive from
 * BaseSendActionVo. Each reply package derives from BaseNetReadPackage and exposes its payload
 * through a result property. The start and card replies each have their own result type. The
 * anchor info package wraps an AnchorInfo from DDZ.UI, which is why that namespace is imported.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    // 我有一手好牌
    public class EndgameStartSendVo : BaseSendActionVo
    {
        public int roundNum { get; set; }
        public bool isHelp { get; set; }
    }

    public class EndgameCardSendVo : BaseSendActionVo
    {
        /// <summary>
        /// Cards travel as int codes; a null list and an empty list are different values in this
        /// body.
        /// </summary>
        public List<int> cards { get; set; }
        public int seconds { get; set; }
    }

    // ---------- 响应数据的封装类 ----------

    public class EndgameStartRecvResult
    {
        public List<int> farmerCards { get; set; }
        public List<int> landlordCards { get; set; }
        public int challengeCount { get; set; }
        public int totalRoundCount { get; set; }
        public bool updated { get; set; }
        public int ok { get; set; }
        public int clearGamerCount { get; set; }
    }

    public class EndgameStartRecvResultPackage : BaseNetReadPackage
    {
        public EndgameStartRecvResult result { get; set; }
    }

    public class EndgameCardRecvResult
    {
        public List<int> robotCards { get; set; }
        /// <summary>
        /// Nullable, so it stays null when no value is assigned, instead of reading as zero like
        /// the other int fields.
        /// </summary>
        public int? state { get; set; }
        public int nextRoundNum { get; set; }
        public bool isHelp { get; set; }
        /// <summary>
        /// An outer list of int lists; for example [[3,4],[5]] gives reply.Count 2 and
        /// reply[0].Count 2.
        /// </summary>
        public List<List<int>> reply { get; set; } // 对应 List[List[Int]]
        public List<int> initLandlordCards { get; set; }
        public List<int> initFarmerCards { get; set; }
        public int ok { get; set; }
        public double rank { get; set; }
    }

    public class EndgameCardRecvResultPackage: BaseNetReadPackage
    {
        public EndgameCardRecvResult result { get; set; }
    }

    // ---------- 主播信息响应 ----------
    public class EndgameLiveAnchorInfoResultPackage: BaseNetReadPackage
    {
        public EndgameLiveAnchorInfoResult result { get; set; }
    }

    public class EndgameLiveAnchorInfoResult
    {
        public AnchorInfo anchorInfo { get; set; }
    }

}
