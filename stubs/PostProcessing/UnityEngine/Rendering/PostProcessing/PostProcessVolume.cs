// Stand-in for Post Processing v2's PostProcessVolume: a volume with its priority.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessVolume : MonoBehaviour
    {
        public float priority;
    }
}
