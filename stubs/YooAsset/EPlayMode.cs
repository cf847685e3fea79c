// Stand-in for YooAsset.EPlayMode: how a package finds its content.
namespace YooAsset
{
    public enum EPlayMode { EditorSimulateMode, OfflinePlayMode, HostPlayMode }
}
