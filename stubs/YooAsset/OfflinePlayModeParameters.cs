// Stand-in for YooAsset.OfflinePlayModeParameters.
namespace YooAsset
{
    public class OfflinePlayModeParameters : InitializeParameters
    {
    }
}
