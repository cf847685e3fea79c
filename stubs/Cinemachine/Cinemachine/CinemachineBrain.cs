// Stand-in for Cinemachine's CinemachineBrain: the camera component that blends virtual cameras; settings kept.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour
    {
        public bool m_IgnoreTimeScale;
        public Transform m_WorldUpOverride;
        public bool IsBlending => false;
        public Camera OutputCamera => GetComponent<Camera>();
    }
}
