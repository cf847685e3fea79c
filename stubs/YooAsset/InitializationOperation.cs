// Stand-in for YooAsset.InitializationOperation: the result of ResourcePackage.InitializeAsync.
namespace YooAsset
{
    public class InitializationOperation : AsyncOperationBase
    {
        /// <summary>The package version recorded on this device before the initialisation.</summary>
        public string RecordVersion { get; internal set; }
        public string PackageVersion { get; internal set; }

        internal InitializationOperation(string error) { if (error != null) Fail(error); }
    }
}
