/*
 * Derives from BaseNetReadPackage only to give its result the GetTableTipsVo type.
 */
using DDZ.UI;

namespace DDZ
{
	public class GetTableTipsPackage : BaseNetReadPackage
    {
        public GetTableTipsVo result { get; set; }
    }
}
