// Stand-in for Timeline's Marker: a point on a timeline track.
namespace UnityEngine.Timeline
{
    public abstract class Marker : ScriptableObject
    {
        public double time { get; set; }
    }
}
