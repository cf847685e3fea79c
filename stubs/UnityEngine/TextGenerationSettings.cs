// Stand-in for UnityEngine.TextGenerationSettings.
namespace UnityEngine
{
    public struct TextGenerationSettings
    {
    }
}
