/*
 * Subclass of BaseNetReadPackage whose result property carries a RoomChipShowInfo.
 */
using DDZ.UI;

namespace DDZ
{
    public class RoomChipShowConfigPackage : BaseNetReadPackage
    {
        public RoomChipShowInfo result { get; set; }
    }
}
