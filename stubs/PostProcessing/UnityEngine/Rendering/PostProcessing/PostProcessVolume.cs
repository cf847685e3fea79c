// Stand-in for Post Processing v2's PostProcessVolume: a shared profile applied with a priority.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessVolume : MonoBehaviour
    {
        PostProcessProfile instance;
        public PostProcessProfile sharedProfile;
        public float priority;
    }
}
