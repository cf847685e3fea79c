/*
 * View data for a partner detail window; ClearData resets both ids to empty strings.
 */
using DDZ.UI;

namespace DDZ
{
    public class PartnerDetailData : UIBaseViewData
    {
        public string partnerId;
        public string clothesId;

        public override void ClearData()
        {
            partnerId = "";
            clothesId = "";
        }
    }
}
