// Stand-in for UnityEngine.AnimatorClipInfo.
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
        /// <summary>
        /// Weight is always 1 here.
        /// </summary>
        internal AnimatorClipInfo(AnimationClip clip) { this.clip = clip; weight = 1f; }
        public AnimationClip clip { get; }
        public float weight { get; }
    }
}
