// Stand-in for Spine.AnimationStateData.
namespace Spine
{
    public class AnimationStateData
    {
        /// <summary>
        /// A null skeleton data is kept here, while Spine's constructor throws on it.
        /// </summary>
        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
        public SkeletonData SkeletonData { get; }
        public float DefaultMix { get; set; }
    }
}
