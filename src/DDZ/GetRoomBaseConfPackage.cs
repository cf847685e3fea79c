/*
 * Derives from BaseNetReadPackage only to give its result the GetRoomBaseConfVo type.
 */
using DDZ.UI;

namespace DDZ
{
	public class GetRoomBaseConfPackage : BaseNetReadPackage
    {
        public GetRoomBaseConfVo result { get; set; }
    }
}
