// Stand-in for Spine's IAnimationStateComponent and ISkeletonComponent.
namespace Spine.Unity
{
    public interface IAnimationStateComponent { AnimationState AnimationState { get; } }
}
