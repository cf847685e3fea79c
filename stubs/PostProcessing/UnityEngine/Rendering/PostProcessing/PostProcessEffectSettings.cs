// Stand-in for Post Processing v2's PostProcessEffectSettings: one effect's parameters.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessEffectSettings : ScriptableObject
    {
    }
}
