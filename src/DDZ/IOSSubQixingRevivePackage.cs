/*
 * Derives from BaseNetReadPackage only to give its result the IOSSubQixingReviveResult type.
 */
using DDZ.UI;

namespace DDZ
{
	public class IOSSubQixingRevivePackage : BaseNetReadPackage
    {
        public IOSSubQixingReviveResult result { get; set; }
    }
}
