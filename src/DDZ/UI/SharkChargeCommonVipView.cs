/*
 * Empty subclass of SharkChargeViewBase, opened for privileged non-DOUYINZB users.
 */
namespace DDZ.UI
{
    public class SharkChargeCommonVipView : SharkChargeViewBase
    {
    }
}
