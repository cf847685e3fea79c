// Stand-in for UnityEngine.AnimationEvent.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time { get; set; }
    }
}
