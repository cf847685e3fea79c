/*
 * Edit-mode component holding an outline color and one static corner buffer shared by all
 * instances.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIDebugRaycastOutline : MonoBehaviour
{
    public Color ShowColor = Color.red;

    static Vector3[] FourCorners = new Vector3[4];
}
