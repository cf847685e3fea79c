// Stand-in for Spine's SkeletonRenderer: the skeleton of a data asset; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public bool initialFlipX, initialFlipY;
        protected bool valid;
        Skeleton skeletonValue;

        public Skeleton Skeleton { get { Initialize(false); return skeletonValue; } }
        public Skeleton skeleton => Skeleton;
        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
        public bool IsValid => valid;

        public virtual void Initialize(bool overwrite, bool quiet = false)
        {
            if (valid && !overwrite) return;
            // Valid is set even with no data asset here, where Spine stays invalid without
            // skeleton data.
            valid = true;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(quiet) : new SkeletonData { Name = name };
            skeletonValue = new Skeleton(data) { ScaleX = initialFlipX ? -1f : 1f, ScaleY = initialFlipY ? -1f : 1f };
            if (!string.IsNullOrEmpty(initialSkinName)) skeletonValue.SetSkin(initialSkinName);
        }
        public virtual void ClearState() => skeletonValue?.SetToSetupPose();
        /// <summary>
        /// Empty here; Spine builds the drawn mesh in LateUpdate.
        /// </summary>
        public virtual void LateUpdate() { }
    }
}
