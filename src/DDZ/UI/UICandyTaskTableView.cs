/*
 * Declares an empty UIBaseView subclass with no members.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICandyTaskTableView : UIBaseView
    {
    }
}
