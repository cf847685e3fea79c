/*
 * Empty gift window subclass, opened and closed on DOUYINZB.
 */
namespace DDZ.UI
{
    public class SharkChargeGiftViewDy : SharkChargeGiftViewBase
    {
    }
}
