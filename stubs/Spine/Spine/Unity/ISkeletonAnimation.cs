// Stand-in for Spine's IAnimationStateComponent and ISkeletonComponent.
namespace Spine.Unity
{
    public interface IAnimationStateComponent { AnimationState AnimationState { get; } }
    public interface ISkeletonComponent { Skeleton Skeleton { get; } SkeletonDataAsset SkeletonDataAsset { get; } }
}
