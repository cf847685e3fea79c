// Stand-in for QFramework ResKit's IRes: a loaded asset.
namespace QFramework
{
    public interface IRes
    {
        string AssetName { get; }
        UnityEngine.Object Asset { get; }
    }
}
