// Stand-in for Spine's BoneFollower: follows a bone of a skeleton (bones stay at the skeleton's origin).
using UnityEngine;

namespace Spine.Unity
{
    public class BoneFollower : MonoBehaviour
    {
        public SkeletonRenderer skeletonRenderer;
        public string boneName;
        public bool followXYPosition = true, followZPosition = true, followBoneRotation = true, followSkeletonFlip = true, followLocalScale;
        public bool SetBone(string name) { boneName = name; return true; }
        public void Initialize() { }
    }

    public class BoneFollowerGraphic : MonoBehaviour
    {
        public SkeletonGraphic skeletonGraphic;
        public string boneName;
        public bool followXYPosition = true, followBoneRotation = true, followSkeletonFlip = true, followLocalScale;
        public bool SetBone(string name) { boneName = name; return true; }
        public void Initialize() { }
    }
}
