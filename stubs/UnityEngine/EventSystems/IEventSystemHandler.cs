// Stand-in for UnityEngine.EventSystems.IEventSystemHandler: the base of the handler interfaces ExecuteEvents calls.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
