// Stand-in for Spine's EventData and Event: an event keyed in an animation.
namespace Spine
{
    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
    }
}
