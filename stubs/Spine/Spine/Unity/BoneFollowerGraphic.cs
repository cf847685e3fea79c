// Stand-in for Spine.Unity.BoneFollowerGraphic.
using UnityEngine;

namespace Spine.Unity
{
    public class BoneFollowerGraphic : MonoBehaviour
    {
    }
}
