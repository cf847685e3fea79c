/*
 * Declares an empty UIBaseView subclass that adds no members of its own.
 */
using Newtonsoft.Json;
using UnityEngine;
using QFramework;
using EvmeTia;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFestival618 : UIBaseView
    {
        
    }
}
