/*
 * Declares an empty UIBaseView subclass with no members.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI;

namespace DDZ.UI
{
    public class UITaskTableView : UIBaseView
    {
    }
}
