// Stand-in for UnityEngine.RuntimeAnimatorController: the controller asset and its clips.
using System;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = Array.Empty<AnimationClip>();
    }
}
