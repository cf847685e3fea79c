/*
 * Response for claiming a free dragon palace ticket. It is nested twice, so the data sits at
 * package.result.result: an isOK flag, the new ticket count and the granted rewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceGetFreeTicketPackage : BaseNetReadPackage
    {
        public DragonPalaceGetFreeTicketPackageResult result { get; set; }
    }

    public class DragonPalaceGetFreeTicketPackageResult : BaseNetReadPackage
    {
        public DragonPalaceGetFreeTicketResult result { get; set; }
    }

    public class DragonPalaceGetFreeTicketResult
    {
        public int isOK { get; set; }
        public int ticketCount { get; set; }
        public List<DragonPalacePopupsInfo> rewards { get; set; }
    }
}
