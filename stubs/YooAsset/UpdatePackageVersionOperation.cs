// Stand-in for YooAsset.UpdatePackageVersionOperation: the newest version of a package's content.
namespace YooAsset
{
    public class UpdatePackageVersionOperation : AsyncOperationBase
    {
        public string PackageVersion { get; internal set; }

        internal UpdatePackageVersionOperation(string version, string error)
        {
            PackageVersion = version;
            if (error != null) Fail(error);
        }
    }
}
