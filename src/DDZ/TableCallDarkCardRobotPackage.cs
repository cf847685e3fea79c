/*
 * Read package that reports one seat's tuoGuan state through public fields.
 */
namespace DDZ
{
    public class TableCallDarkCardRobotPackage : BaseNetReadPackage
    {
        public DarkCardRobotInfo result;
    }

    public class DarkCardRobotInfo
    {
        public int seatId;
        public bool tuoGuan;
    }
}
