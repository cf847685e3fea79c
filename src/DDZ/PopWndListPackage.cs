/*
 * Subclass of BaseNetReadPackage whose result property carries a PopWndListData.
 */
using DDZ;

namespace DDZ
{
    public class PopWndListPackage : BaseNetReadPackage
    {
        public PopWndListData result { get; set; }
    }
}
