/*
 * Subclass of BaseNetReadPackage whose result property carries a LobbyNewPlayerPointerGuideInfo.
 */
using DDZ.UI;

namespace DDZ
{
    public class LobbyNewPlayerPointerGuidePackage: BaseNetReadPackage
    {
        public LobbyNewPlayerPointerGuideInfo result { get; set; }
    }
}
