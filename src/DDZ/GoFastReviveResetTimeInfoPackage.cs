
/*
 * Holds the GoFast revive reset time info: user, seat and a charging timeout, all as public
 * fields.
 */
namespace DDZ
{
    public class GoFastReviveResetTimeInfoPackage : BaseNetReadPackage
    {
        public GoFastReviveResetTimeInfo result;
    }

    public class GoFastReviveResetTimeInfo
    {
        public int userId;
        public int seatId;
        /// <summary>
        /// Public int field; no unit is fixed here.
        /// </summary>
        public int chargingTimeOut;
    }
}
