// Stand-in for YooAsset.UpdatePackageManifestOperation: makes a version of the package's manifest the active one.
namespace YooAsset
{
    public class UpdatePackageManifestOperation : AsyncOperationBase
    {
        internal UpdatePackageManifestOperation(string error) { if (error != null) Fail(error); }
    }
}
