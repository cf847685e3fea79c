// Stand-in for UnityEditor.Events.UnityEventTools, with which a prefab is wired: a persistent call saved with the
// event's object.
using UnityEngine.Events;

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) => unityEvent.persistent.Add(call);
    }
}
