using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class GoFastEnterRoomPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Declared as a field, as in every GoFast package here.
        /// </summary>
        public GoFastEnterRoomResult result;
    }
    public class GoFastEnterRoomResult
    {
        /// <summary>
        /// Unlike the bool isOk of GameGuideRewardInfo, this is an int.
        /// </summary>
        public int isOk { get; set; }
        /// <summary>
        /// The one public field among this class's properties, so anything that walks properties
        /// only will skip it.
        /// </summary>
        public DDZ.Table.ResurgenceGiftData reviveBundle;
        public string tips { get; set; }
        public int roomId { get; set; }
        public string roomType { get; set; }
        public string roomLimit { get; set; }
        /// <summary>
        /// long, like baseScore and multiplelimit, so keep long arithmetic when combining them.
        /// </summary>
        public long roomFee { get; set; }
        public long baseScore { get; set; }
        public int window { get; set; }
        // 礼包 0无 1有 全是0则隐藏
        public int bundleType { get; set; }
        /// <summary>
        /// GoFastProductInfo is declared in GoFastGameEndPackage.cs and is shared with the game-end
        /// reply.
        /// </summary>
        public GoFastProductInfo bundleInfo { get; set; }
        /// <summary>
        /// One GoFastEnterRoomChip per sign-in option; may be null or empty.
        /// </summary>
        public List<GoFastEnterRoomChip> signInChoices { get; set; }
        public List<QuickStartBundle> quickstartBundle { get; set; }
        public List<RuChangKaGift> entryTicketBundle { get; set; }
        /// <summary>
        /// May be null when no follow-up task is sent.
        /// </summary>
        public ToDoTask todotask { get; set; }
        public long multiplelimit { get; set; }
    }

    public class ToDoTask
    {
        public string action;
        /// <summary>
        /// The @ prefix lets the C# keyword params serve as the name. Values are typed object, so
        /// each one needs a cast or type check before use, and TryGetValue avoids exceptions on
        /// missing keys.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> @params { get; set; }
    }

    /// <summary>
    /// One sign-in choice in GoFastEnterRoomResult.signInChoices.
    /// </summary>
    public class GoFastEnterRoomChip
    {
        // 匹配类型
        // 猪霸王:1
        // 超级王霸:2
        public int signInType { get; set; }
        public string signInTips { get; set; }
        public string signInTag { get; set; }
        // 已排队
        public int reachLimit { get; set; }
        // 最高全下
        public int allIn { get; set; }
    }
}
