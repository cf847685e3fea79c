// Stand-in for Cinemachine's CinemachineBrain: the camera component that blends virtual cameras; settings kept.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour
    {
    }
}
