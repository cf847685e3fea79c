// Stand-in for Spine.Unity.ISkeletonComponent.
namespace Spine.Unity
{
    public interface ISkeletonComponent { Skeleton Skeleton { get; } SkeletonDataAsset SkeletonDataAsset { get; } }
}
