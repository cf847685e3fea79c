// Stand-in for YooAsset.IBuildinQueryServices (older name): whether a file ships inside the app.
namespace YooAsset
{
    public interface IBuildinQueryServices
    {
        bool QueryStreamingAssets(string packageName, string fileName);
    }
}
