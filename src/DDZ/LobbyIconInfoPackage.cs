/*
 * Two BaseNetReadPackage subclasses of identical shape, each carrying a LobbyIconInfo in result.
 */
using DDZ.UI;

namespace DDZ
{
    public class LobbyIconInfoPackage : BaseNetReadPackage
    {
        public LobbyIconInfo result { get; set; }
    }

    public class LobbyIconInfoPushPackage : BaseNetReadPackage
    {
        public LobbyIconInfo result { get; set; }
    }
}
