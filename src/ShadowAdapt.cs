/*
 * Each LateUpdate, places this object at transCaster's position, shifted in x and y by
 * shadowOffset times the shared static sign and by one unit in z. It also scales the object
 * uniformly by shadowOffset.z times the sign's w.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ShadowAdapt: MonoBehaviour
{
    public Transform transCaster;

    public Vector3 shadowOffset = new Vector3(0.5f, 0.5f, 1);
    public static Vector4 shadowOffsetSign = new Vector4(1, 1, 1, 1);


    // Use this for initialization
    void Start()
    {
    }


    void LateUpdate()
    {
        // For example, a caster at the origin with the default offset and a sign of (1,2,1,1) puts
        // the object at (0.5,1,1).
        transform.position = new Vector3(transCaster.position.x + shadowOffset.x * shadowOffsetSign.x,
            transCaster.position.y + shadowOffset.y * shadowOffsetSign.y, transCaster.position.z + 1);
        transform.localScale = Vector3.one * shadowOffset.z * shadowOffsetSign.w;

    }
}
