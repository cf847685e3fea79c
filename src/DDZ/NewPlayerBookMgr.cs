using DDZ.UI;
using QF;

namespace DDZ
{
    public class NewPlayerBookMgr: Singleton<NewPlayerBookMgr>
    {
    }
}
