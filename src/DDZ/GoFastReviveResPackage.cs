/*
 * Holds the GoFast revive result: who was revived and where, whether it succeeded, the hp
 * restored, a guaranteed jackpot, an armour count and the chip count.
 */
namespace DDZ
{
    public class GoFastReviveResPackage : BaseNetReadPackage
    {
        public GoFastReviveResResult result;
    }

    public class GoFastReviveResResult
    {
        public int userId { get; set; }
        public int roomId { get; set; }
        public int seatId { get; set; }
        /// <summary>
        /// When false, the other revive values may carry no meaning; read them only after checking
        /// this.
        /// </summary>
        public bool isRevived { get; set; }
        public int reviveHp { get; set; }
        // 复活后的保底
        public long myJackpot { get; set; }
        public int armourCount { get; set; }
        /// <summary>
        /// long chip total, like the chip fields in the other GoFast replies.
        /// </summary>
        public long chip { get; set; }
    }
}
