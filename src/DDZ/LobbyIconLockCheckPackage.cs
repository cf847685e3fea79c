/*
 * Subclass of BaseNetReadPackage whose result property carries a LobbyIconLockCheckInfo.
 */
using DDZ.UI;

namespace DDZ
{
    public class LobbyIconLockCheckPackage: BaseNetReadPackage
    {
        public LobbyIconLockCheckInfo result { get; set; }
    }
}
