/*
 * Empty subclass of SharkChargeViewBase, opened for privileged DOUYINZB-channel users.
 */
namespace DDZ.UI
{
    public class SharkChargeDyVipView : SharkChargeViewBase
    {
    }
}
