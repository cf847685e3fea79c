// Stand-in for Spine's SkeletonGraphic: a UI skeleton whose animation state runs with frame time; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic, ISkeletonComponent, IAnimationStateComponent
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public bool initialFlipX, initialFlipY;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;
        public bool unscaledTime;
        Skeleton skeleton;
        AnimationState state;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
        public Skeleton Skeleton { get { Initialize(false); return skeleton; } set => skeleton = value; }
        public AnimationState AnimationState { get { Initialize(false); return state; } }
        public SkeletonData SkeletonData => Skeleton.Data;
        public bool IsValid => skeleton != null;
        public Texture OverrideTexture { get; set; }
        public override Texture mainTexture => OverrideTexture != null ? OverrideTexture : base.mainTexture;
        public event System.Action<SkeletonGraphic> UpdateComplete, UpdateLocal, UpdateWorld;

        public void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite) return;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData { Name = name };
            skeleton = new Skeleton(data) { ScaleX = initialFlipX ? -1f : 1f, ScaleY = initialFlipY ? -1f : 1f };
            state = new AnimationState(skeletonDataAsset != null ? skeletonDataAsset.GetAnimationStateData() : new AnimationStateData(data));
            if (!string.IsNullOrEmpty(initialSkinName)) skeleton.SetSkin(initialSkinName);
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }
        public void Clear() { skeleton = null; state = null; }

        protected virtual void Update()
        {
            if (freeze) return;
            Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }
        public virtual void Update(float deltaTime)
        {
            // Builds the skeleton on demand here, where Spine's Update returns at once while
            // IsValid is false.
            if (skeleton == null) Initialize(false);
            deltaTime *= timeScale;
            state.Update(deltaTime);
            skeleton.Update(deltaTime);
            // Nothing applies the state's animations to the skeleton here, so these listeners see
            // it unposed; Spine applies the state before raising UpdateLocal.
            UpdateLocal?.Invoke(this);
            UpdateWorld?.Invoke(this);
            UpdateComplete?.Invoke(this);
        }
    }
}
