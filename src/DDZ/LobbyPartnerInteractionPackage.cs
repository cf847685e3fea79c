/*
 * Subclass of BaseNetReadPackage whose result property carries a LobbyPartnerInterActionInfo.
 */
using DDZ.UI;

namespace DDZ
{
    public class LobbyPartnerInterActionPackage : BaseNetReadPackage
    {
        public LobbyPartnerInterActionInfo result { get; set; }
    }
}
