/*
 * Holds the GoFast revive charging notice: user, room, seat and a countdown int.
 */
namespace DDZ
{
    public class GoFastReviveChargingPackage : BaseNetReadPackage
    {
        public GoFastReviveChargingResult result;
    }

    public class GoFastReviveChargingResult
    {
        public int userId { get; set; }
        public int roomId { get; set; }
        public int seatId { get; set; }
        /// <summary>
        /// Plain int with no unit fixed in this code.
        /// </summary>
        public int countDown { get; set; }
    }
}
