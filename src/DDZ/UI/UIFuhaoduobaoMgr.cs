/*
 * Declares an empty MonoSingleton subclass with no members of its own.
 */
using QFramework;

namespace DDZ.UI
{
    public class UIFuhaoduobaoMgr : MonoSingleton<UIFuhaoduobaoMgr>
    {
    }
}
