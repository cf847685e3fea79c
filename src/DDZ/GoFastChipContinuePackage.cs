
/*
 * Holds the GoFast chip continue reply: room, seat, rank and a continue int, all declared as
 * public fields.
 */
namespace DDZ
{
    public class GoFastChipContinuePackage : BaseNetReadPackage
    {
        /// <summary>
        /// A field, not a property; reflection through GetProperty will not find it, only GetField
        /// will.
        /// </summary>
        public GoFastChipContinueInfo result;
    }

    public class GoFastChipContinueInfo
    {
        public int roomId;
        public int seatId;
        public int rank;
        public int isContinue;
    }
}
