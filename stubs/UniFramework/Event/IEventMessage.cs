// Stand-in for UniFramework.Event.IEventMessage: the marker of a message that UniEvent delivers.
namespace UniFramework.Event
{
    public interface IEventMessage
    {
    }
}
