/*
 * A plain holder for a transform's world and local position, rotation, scale and parent.
 */
using UnityEngine;

namespace DDZ
{
    public class TransformData
    {
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 localPosition;
        public Vector3 localRotation;
        public Vector3 localScale;
        public Transform parent;
    }
}
