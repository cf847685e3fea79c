/*
 * Declares an empty UIBaseView subclass that adds no members of its own.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace DDZ.UI
{
    public class UIFestival618Rule : UIBaseView
    {
        
    }
}
