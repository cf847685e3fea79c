// Stand-in for Spine's SkeletonDataAsset: the skeleton data of an asset (missing art: made by name on demand).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData data;
        public float defaultMix;
        public SkeletonData GetSkeletonData(bool quiet) => data ??= new SkeletonData { Name = name };
        public AnimationStateData GetAnimationStateData() => new AnimationStateData(GetSkeletonData(true)) { DefaultMix = defaultMix };
        public void Clear() => data = null;
    }
}
