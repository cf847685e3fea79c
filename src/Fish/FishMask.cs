/*
 * Feeds the world positions of two targets into this renderer's material every frame, dividing
 * each x by this object's local x scale.
 */
using UnityEngine;

namespace Fish
{
public class FishMask : MonoBehaviour
{
    public Transform target1;
    public Transform target2;

    private Renderer render;
    private Material mat;

    void Start()
    {
        render = GetComponent<Renderer>();
        // Renderer.material gives this renderer its own material instance, so the vectors set
        // below affect only this object.
        mat = render.material;
    }

    void Update()
    {
        // Does nothing until both targets are assigned and Start has found a renderer and
        // material.
        if (target1 == null || target2 == null || render == null || mat == null)
        {
            return;
        }
        mat.SetVector("_Position",  new Vector4(target1.position.x / transform.localScale.x, target1.position.y, target1.position.z, 0));
        mat.SetVector("_Position2", new Vector4(target2.position.x / transform.localScale.x, target2.position.y, target2.position.z, 0));
    }
}
}
