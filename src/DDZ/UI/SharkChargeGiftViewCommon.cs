/*
 * Empty gift window subclass, opened and closed outside DOUYINZB.
 */
namespace DDZ.UI
{
    public class SharkChargeGiftViewCommon : SharkChargeGiftViewBase
    {
    }
}
