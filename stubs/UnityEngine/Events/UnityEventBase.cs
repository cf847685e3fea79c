// Stand-in for UnityEngine.Events.UnityEventBase: the calls saved with the object (persistent: a target and its
// method, run first) and the listeners added at run time. A copy of the object keeps the saved calls, pointed at the
// copy's objects, and none of the run-time listeners, as the engine's Instantiate does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> persistent = new List<Delegate>();
        internal readonly List<Delegate> listeners = new List<Delegate>();

        internal void Add(Delegate d) { if (d != null) listeners.Add(d); }
        internal void Remove(Delegate d) { int i = listeners.LastIndexOf(d); if (i >= 0) listeners.RemoveAt(i); }
        internal Delegate[] Snapshot() => persistent.Count == 0 ? listeners.ToArray() : [.. persistent, .. listeners];

        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>The event as a copy of its object has it: the saved calls, their targets mapped to the copies.</summary>
        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate d in persistent)
                copy.persistent.Add(d.Target is Object o && map.TryGetValue(o, out Object mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d);
            return copy;
        }
    }
}
