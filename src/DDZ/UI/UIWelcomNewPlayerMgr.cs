/*
 * Declares an empty class made a singleton through Singleton<UIWelcomNewPlayerMgr>.
 */
namespace DDZ.UI
{
    using UnityEngine;

    public class UIWelcomNewPlayerMgr : Singleton<UIWelcomNewPlayerMgr>
    {
       
    }
}
