/*
 * Declares three empty types in DDZ.UI: a view, a singleton manager and a rule view, each adding
 * nothing to its base.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UINewerSignInView : UIAniBaseView
    {
    }
    public class UINewerSignInMgr : MonoSingleton<UINewerSignInMgr>
    {
    }
    public class UINewerSignInRuleView : UIBaseView
    {
    }
}
