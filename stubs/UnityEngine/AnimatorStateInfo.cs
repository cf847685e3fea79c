// Stand-in for UnityEngine.AnimatorStateInfo: the state an Animator plays and how far it is.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string name;
        internal AnimatorStateInfo(string name, float normalizedTime, float length, float speed)
        {
            this.name = name ?? ""; this.normalizedTime = normalizedTime; this.length = length; this.speed = speed;
        }
        public bool IsName(string n) => name == n || name.EndsWith("." + n) || n.EndsWith("." + name);
        public float normalizedTime { get; }
        public float length { get; }
        public float speed { get; }
        public bool loop => false;
    }
}
