// Stand-in for Post Processing v2's PostProcessLayer: the camera component that applies volumes; nothing is rendered.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessLayer : MonoBehaviour
    {
    }
}
