// Stand-in for YooAsset.HostPlayModeParameters: the services a package that updates from a server needs.
namespace YooAsset
{
    public class HostPlayModeParameters : InitializeParameters
    {
        public IBuildinQueryServices BuildinQueryServices;
        public IDeliveryQueryServices DeliveryQueryServices;
        public IRemoteServices RemoteServices;
        public bool ClearManifestFilesWhenOverrideInstall;
    }
}
