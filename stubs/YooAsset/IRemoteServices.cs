// Stand-in for YooAsset.IRemoteServices: the server addresses of a package's files.
namespace YooAsset
{
    public interface IRemoteServices
    {
        string GetRemoteMainURL(string fileName);
        string GetRemoteFallbackURL(string fileName);
    }
}
