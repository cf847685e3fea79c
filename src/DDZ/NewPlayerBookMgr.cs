/*
 * Declares an empty singleton manager with no members of its own.
 */
using DDZ.UI;

namespace DDZ
{
    public class NewPlayerBookMgr: Singleton<NewPlayerBookMgr>
    {
    }
}
