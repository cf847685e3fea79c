/*
 * QuickStartQueryPackage carries a QuickStartQueryResp whose only member is a GuideRoom.
 */
using DDZ.UI;

namespace DDZ
{
    public class QuickStartQueryPackage : BaseNetReadPackage
    {
        public QuickStartQueryResp result { get; set; }
    }

    public class QuickStartQueryResp
    {
        public GuideRoom guideRoom { get; set; }
    }
}
