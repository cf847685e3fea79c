/*
 * Declares a UIBaseView subclass that adds no members.
 */
using QFramework;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICandyExchange : UIBaseView
    {
    }
}
