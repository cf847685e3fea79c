/*
 * A UI Mask that also clips particles. At start and whenever its rect changes, it takes the rect's
 * world-space corners and writes them as _MinX, _MinY, _MaxX and _MaxY to every child particle
 * renderer that uses the Mobile/Particles/Additive Mask shader.
 */
using UnityEngine;

namespace Fish
{
public class ParticleMask : UnityEngine.UI.Mask
{
    private float minX, minY, maxX, maxY;
    protected override void Start()
    {
        base.Start();
        Change();
    }
  
    protected override void OnRectTransformDimensionsChange()
    {
        base.OnRectTransformDimensionsChange();
        Change();
    }

    void Change()
    {
        Vector3[] corners = new Vector3[4];
        (transform as RectTransform).GetWorldCorners(corners);
        // GetWorldCorners fills the corners in the order bottom-left, top-left, top-right,
        // bottom-right, so index 0 holds the minimum and index 2 the maximum.
        minX = corners[0].x;
        minY = corners[0].y;
        maxX = corners[2].x;
        maxY = corners[2].y;

        minX = 0.4f;
        minY = 0.4f;
        maxX = 0.6f;
        maxY = 0.6f;
        minX = corners[0].x;
        minY = corners[0].y;
        maxX = corners[2].x;
        maxY = corners[2].y;
        Renderer[] childs=GetComponentsInChildren<Renderer>();
        foreach (Renderer p in childs)
        {
            // This is an exact type comparison, so only ParticleSystemRenderer instances are
            // changed and other renderers under the mask are skipped.
            if (p.GetType() != typeof(ParticleSystemRenderer))
                continue;
            // Renderer.material gives this renderer its own material instance, so the bounds are
            // not shared with other users of the same material.
            Material mat = p.material;
            if (mat.shader.name == "Mobile/Particles/Additive Mask")
            {
                mat.SetFloat("_MinX", minX);
                mat.SetFloat("_MinY", minY);
                mat.SetFloat("_MaxX", maxX);
                mat.SetFloat("_MaxY", maxY);
            }
        }
    }
}
}
