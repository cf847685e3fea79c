// Stand-in for UnityEngine.AnimationClip: a clip's name and length; nothing is animated.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }
}
