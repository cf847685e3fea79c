// Stand-in for YooAsset.UpdatePackageManifestOperation: makes a version of the package's manifest the active one.
namespace YooAsset
{
    public class UpdatePackageManifestOperation : AsyncOperationBase
    {
        internal UpdatePackageManifestOperation(string error) { if (error != null) Fail(error); }

        /// <summary>Keeps the updated version for the next start; the stand-in's versions last while the program runs,
        /// and the update has already made it the active one.</summary>
        public void SavePackageVersion() { }
    }
}
