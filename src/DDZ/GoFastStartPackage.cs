
/*
 * Holds the GoFast start reply: an ok code, tips, the room id, the match type and the maximum seat
 * count.
 */
namespace DDZ
{
    public class GoFastStartPackage : BaseNetReadPackage
    {
        public GoFastStartResult result;

    }

    public class GoFastStartResult
    {
        // 如果大于0表示Start不成功，拿排队信息
        public int isOk { get; set; }
        public string tips { get; set; }
        public int roomId { get; set; }
        public string matchType { get; set; }//猪八王,王霸争霸
        /// <summary>
        /// A seat count; the match start and match info replies expose exactly four seat
        /// properties.
        /// </summary>
        public int maxSeatN { get; set; }
    }
}
