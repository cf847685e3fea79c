// Stand-in for Post Processing v2's PostProcessVolume: a profile applied with a weight and priority.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessVolume : MonoBehaviour
    {
        PostProcessProfile instance;
        public PostProcessProfile sharedProfile;
        public float weight = 1f;
        public float priority;

        public PostProcessProfile profile
        {
            get => instance ??= sharedProfile != null ? sharedProfile.Clone() : ScriptableObject.CreateInstance<PostProcessProfile>();
            set => instance = value;
        }
    }
}
