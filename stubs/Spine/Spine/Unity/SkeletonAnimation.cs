// Stand-in for Spine's SkeletonAnimation: a skeleton whose animation state runs with frame time; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer, IAnimationStateComponent
    {
        AnimationState animationState;
        public string _animationName;
        public bool loop;
        public float timeScale = 1f;
        public bool unscaledTime;

        public AnimationState AnimationState { get { Initialize(false); return animationState; } }
        public AnimationState state => AnimationState;

        public override void Initialize(bool overwrite, bool quiet = false)
        {
            if (animationState != null && !overwrite) return;
            base.Initialize(overwrite, quiet);
            animationState = new AnimationState(skeletonDataAsset != null ? skeletonDataAsset.GetAnimationStateData() : new AnimationStateData(Skeleton.Data));
            if (!string.IsNullOrEmpty(_animationName)) animationState.SetAnimation(0, _animationName, loop);
        }
        public override void ClearState() { base.ClearState(); animationState?.ClearTracks(); }

        public void Update() => Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        public void Update(float deltaTime)
        {
            // Initializes on demand here, where Spine's Update returns at once while the component
            // is not valid.
            if (!valid && animationState == null) Initialize(false);
            AnimationState.Update(deltaTime * timeScale);
            Skeleton.Update(deltaTime * timeScale);
        }
    }
}
