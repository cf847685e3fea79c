// Stand-in for Spine's BoneFollower: follows a bone of a skeleton (bones stay at the skeleton's origin).
using UnityEngine;

namespace Spine.Unity
{
    public class BoneFollower : MonoBehaviour
    {
    }
}
