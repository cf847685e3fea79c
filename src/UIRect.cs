/*
 * A maskable UI graphic that draws no geometry: an invisible rectangle that can still receive
 * raycasts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/UIRect", 40)]
public class UIRect : MaskableGraphic
{
    protected UIRect()
    {
        useLegacyMeshGeneration = false;
    }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
