using DDZ.UI;
using DDZNetworkModel;
using QF;

namespace DDZ
{
    public class NewPlayerBookMgr: Singleton<NewPlayerBookMgr>
    {
    }
}
