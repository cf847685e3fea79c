/*
 * Declares an empty popup view for a prefab window; its layer, prefab paths and full-screen flag
 * come from attributes, and all behaviour comes from UIBaseView.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using EvmeTia;


namespace DDZ.UI
{
    [UILayerAttribute(UILayerKind.kPopup, false)]
    [UIResAttribute("UIResources/GiftIntegrationAB/Prefabs/GoldbaoWindow.prefab")]
    [HallUIAttribute("GoldbaoController.prefab")]
    [FullScreenUIAttribute(true)]
    public class UIGoldbaoView : UIBaseView
    {
    }
}
