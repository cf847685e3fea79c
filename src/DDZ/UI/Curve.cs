/*
 * Exposes a single AnimationCurve field, set in the Unity inspector.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class Curve : MonoBehaviour
    {
        public AnimationCurve curveZhuanPan;
    }
}
