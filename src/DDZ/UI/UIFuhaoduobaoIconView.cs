/*
 * Declares an empty view class deriving from UIBaseView with no members.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFuhaoduobaoIconView : UIBaseView
    {
    }
}
