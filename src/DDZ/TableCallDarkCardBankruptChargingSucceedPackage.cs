/*
 * Read package whose result reports the table, a successUserId, a long userChips and a
 * goldenBellSeatId.
 */
namespace DDZ
{
    public class TableCallDarkCardBankruptChargingSucceedPackage : BaseNetReadPackage
    {
        /// <summary>
        /// result is a public field, while its members are properties.
        /// </summary>
        public TableCallDarkCardBankruptChargingSucceedResult result;
    }

    public class TableCallDarkCardBankruptChargingSucceedResult
    {
        public int userId { get; set; }

        public int gameId { get; set; }

        public int roomId { get; set; }

        public long tableId { get; set; }

        public int successUserId { get; set; }

        public long userChips { get; set; }

        //金铃铛获得者的座位
        public int goldenBellSeatId { get; set; }
        
    }
}
