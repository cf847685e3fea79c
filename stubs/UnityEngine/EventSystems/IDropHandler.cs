// Stand-in for UnityEngine.EventSystems.IDropHandler.
namespace UnityEngine.EventSystems
{
    public interface IDropHandler : IEventSystemHandler { }
}
