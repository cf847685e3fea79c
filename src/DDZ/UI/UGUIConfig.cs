/*
 * Init calls CommonView, WholeView and SingleView, always in that order.
 */
using QFramework;

namespace DDZ.UI
{
    public partial class UGUIConfig : Singleton<UGUIConfig>
    {
        protected override void Init()
        {
            CommonView();
            WholeView();
            SingleView();
        }
    }
}
