// Stand-in for Spine.Event.
namespace Spine
{
    public class Event
    {
        /// <summary>
        /// Null data is accepted here, where Spine throws ArgumentNullException.
        /// </summary>
        public Event(float time, EventData data) { Time = time; Data = data; }
        public EventData Data { get; }
        public float Time { get; }
        public override string ToString() => Data?.Name;
    }
}
