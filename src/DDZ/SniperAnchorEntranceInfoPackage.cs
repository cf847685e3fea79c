/*
 * A BaseNetReadPackage whose result is typed as EntranceInfo, with nothing else added.
 */
using DDZ.UI;

namespace DDZ
{
	public class SniperAnchorEntranceInfoPackage : BaseNetReadPackage
    {
        public EntranceInfo result { get; set; }
    }
}
