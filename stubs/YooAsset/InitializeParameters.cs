// Stand-in for YooAsset.InitializeParameters: what every play mode's initialisation takes.
namespace YooAsset
{
    public abstract class InitializeParameters
    {
        public IDecryptionServices DecryptionServices;
    }
}
