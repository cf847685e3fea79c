// Stand-in for YooAsset.EditorSimulateModeParameters.
namespace YooAsset
{
    public class EditorSimulateModeParameters : InitializeParameters
    {
        public string SimulateManifestFilePath;
    }
}
