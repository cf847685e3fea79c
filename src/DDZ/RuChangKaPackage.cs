/*
 * Two BaseNetReadPackage subclasses: one carries a RuChangKaInfo and the other an
 * EntryTicketRewards, each in result.
 */
using DDZ.UI;

namespace DDZ
{
    public class RuChangKaPackage : BaseNetReadPackage
    {
        public RuChangKaInfo result { get; set; }
    }

    public class RuChangKaRewardsPackage : BaseNetReadPackage
    {
        public EntryTicketRewards result { get; set; }
    }
}
