/*
 * Declares UIBalloonTaskIconView, a UIBaseView subclass with no members of its own.
 */
using Newtonsoft.Json;
using EvmeTia;
using UnityEngine;

namespace DDZ.UI
{
    public class UIBalloonTaskIconView : UIBaseView
    {
    }
}
