// Stand-in for UnityEngine.Light: settings kept; nothing is lit.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
