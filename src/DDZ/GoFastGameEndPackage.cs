/*
 * Holds the GoFast game-end reply. GoFastGameEndResult carries the room, match and end type, the
 * jackpot and chip totals, hp, settle text, an optional product bundle, GoFastReward items,
 * per-player info, card lists and other effect data. GoFastReward and GoFastProductInfo are
 * declared here and reused: GoFastProductInfo also backs GoFastEnterRoomResult.bundleInfo.
 */
using System.Collections.Generic;
using DDZ.Table;

namespace DDZ
{
    public class GoFastGameEndPackage : BaseNetReadPackage
    {
        public GoFastGameEndResult result;

    }

    public class GoFastGameEndResult
    {
        public int roomId { get; set; }
        public string matchType { get; set; }
        // endType:1--公共 2--提前淘汰 3--决赛 4--淘汰 5--中途离开 6--补偿
        public int endType { get; set; }
        public long jackpot { get; set; }
        /// <summary>
        /// A signed long, so it can hold a loss as well as a win; keep it long when adding it to
        /// chip totals.
        /// </summary>
        public long winlose { get; set; }
        public long currentChip { get; set; }
        public long jackpotChip { get; set; }
        public long signInChip { get; set; }
        /// <summary>
        /// hp and hpMax are separate ints with no check here that hp stays at or below hpMax; a
        /// ratio must guard against hpMax being 0.
        /// </summary>
        public int hpMax { get; set; }
        public int hp { get; set; }
        public string settleText { get; set; }
        public GoFastProductInfo bundleInfo { get; set; }
        /// <summary>
        /// A list of GoFastReward, defined below; may be null or empty.
        /// </summary>
        public List<GoFastReward> rewards { get; set; }
        public List<GoFastPlayerInfo> playerInfos { get; set; }
        public GameWinParams userInfiniteCoinParams { get; set; }
        public BankruptChipState bankruptChipState { get; set; }
        // 是否显示牌局反馈ICON
        public bool showReportIcon { get; set; }
        /// <summary>
        /// Nested lists of ints; inner lists can differ in length, and nothing here fixes the outer
        /// count.
        /// </summary>
        public List<List<int>> cards { get; set; }
        public RoleEffects roleEffects { get; set; }
        public int baihuaBundle { get; set; }
    }

    /// <summary>
    /// Item id and count pair with a long count, wider than AssetRewards.count.
    /// </summary>
    public class GoFastReward
    {
        public long count { get; set; }
        public string itemId { get; set; }
    }


    /// <summary>
    /// Purchase offer data shared by the enter-room and game-end replies; a field change alters
    /// both.
    /// </summary>
    public class GoFastProductInfo
    {
        /// <summary>
        /// Also carried at top level as GoFastEnterRoomResult.bundleType; the two are separate
        /// values.
        /// </summary>
        public int bundleType { get; set; }
        public string buyType { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public int isFree { get; set; }
        public long buyCount { get; set; }
        public long originalDiamond { get; set; }
        public int mianshuCountDown { get; set; }
        public long chipCount { get; set; }
        public string appInfo { get; set; }
        public int isDiscount { get; set; }
        /// <summary>
        /// Used and total are independent ints; nothing here keeps discountCountUsed at or below
        /// discountCountTotal, so clamp any remaining count at zero.
        /// </summary>
        public int discountCountTotal { get; set; }
        public int discountCountUsed { get; set; }
        public int privilegeLevel { get; set; }
        public int privilegeMulti { get; set; }
    }
}
