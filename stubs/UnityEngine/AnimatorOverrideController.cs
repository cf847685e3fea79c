// Stand-in for UnityEngine.AnimatorOverrideController: a controller with clips replaced by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name]
        {
            // A name with no override gives null here; Unity gives the original clip of that name.
            get => overrides.TryGetValue(name, out AnimationClip c) ? c : null;
            set => overrides[name] = value;
        }
    }
}
