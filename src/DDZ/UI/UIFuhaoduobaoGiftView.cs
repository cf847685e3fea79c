/*
 * Declares an empty UIBaseView subclass that adds no members of its own.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFuhaoduobaoGiftView : UIBaseView
    {
        

    }
}
