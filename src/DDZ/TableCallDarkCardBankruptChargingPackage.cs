/*
 * Read package whose result gives the table and seat ids, a chargingTimeOut and the
 * chargingUserId.
 */
namespace DDZ
{
    public class TableCallDarkCardBankruptChargingPackage : BaseNetReadPackage
    {
        /// <summary>
        /// result is a property here, not a public field.
        /// </summary>
        public TableCallDarkCardBankruptChargingResult result { get; set; }
    }

    public class TableCallDarkCardBankruptChargingResult
    {
        public int userId { get; set; }

        public int roomId { get; set; }

        public long tableId { get; set; }

        public int seatId { get; set; }

        public int chargingTimeOut { get; set; }

        public int chargingUserId { get; set; }
    }
}
