/*
 * Read package whose result names the table by game, room and table ids, plus a failureUserId and
 * RoleEffects.
 */
using DDZ.Table;

namespace DDZ
{
    public class TableCallDarkCardBankruptChargingFailurePackage : BaseNetReadPackage
    {
        /// <summary>
        /// result is a public field, unlike the properties inside it.
        /// </summary>
        public TableCallDarkCardBankruptChargingFailureResult result;
    }

    public class TableCallDarkCardBankruptChargingFailureResult
    {
        public int userId { get; set; }

        public int gameId { get; set; }

        public int roomId { get; set; }

        public long tableId { get; set; }

        public int failureUserId { get; set; }

        public RoleEffects roleEffects { get; set; }
    }
}
