/*
 * Keeps one multicast delegate per event name in a static instance that every static call reads
 * and writes. Post only appends to toAdd under its lock, and Update takes that batch and triggers
 * each event in posting order, through the same path as Trigger. Only toAdd is locked; the
 * listener table and infos are not.
 */
using System;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Named events with object[] arguments. Trigger calls the listeners at once; Post queues the
    /// event (from any thread) and Update, run once a frame by Global, delivers the queue.
    /// </summary>
    public class EventCenter
    {
        private class EventInfo
        {
            public string name;
            public object[] args;
        }

        public static readonly EventCenter inst = new EventCenter();

        private readonly Dictionary<string, Action<object[]>> events = new Dictionary<string, Action<object[]>>();
        private readonly List<EventInfo> toAdd = new List<EventInfo>();
        private readonly List<EventInfo> infos = new List<EventInfo>();

        public static void Listen(string name, Action<object[]> callback)
        {
            inst.events.TryGetValue(name, out var callbacks);
            // For a new name TryGetValue leaves callbacks null, and null + callback is just
            // callback. Listening twice with the same callback makes it run twice per trigger.
            inst.events[name] = callbacks + callback;
        }

        public static void Ignore(string name, Action<object[]> callback)
        {
            if (!inst.events.TryGetValue(name, out var callbacks))
                return;
            callbacks -= callback;
            // Delegate subtraction removes the last matching occurrence. Once no listener is left,
            // the name is removed rather than kept with a null entry.
            if (callbacks == null)
                inst.events.Remove(name);
            else
                inst.events[name] = callbacks;
        }

        public static void Trigger(string name, params object[] args)
        {
            if (inst.events.TryGetValue(name, out var callbacks))
                callbacks(args);
        }

        public static void Post(string name, params object[] args)
        {
            lock (inst.toAdd)
            {
                inst.toAdd.Add(new EventInfo { name = name, args = args });
            }
        }

        public void Update()
        {
            lock (toAdd)
            {
                // The batch is moved out under the lock so that listeners run without holding it.
                // An event posted while this batch is being delivered waits in toAdd for the next
                // Update.
                infos.AddRange(toAdd);
                toAdd.Clear();
            }
            foreach (var info in infos)
                Trigger(info.name, info.args);
            infos.Clear();
        }

        public void ClearAll()
        {
            events.Clear();
            lock (toAdd)
            {
                toAdd.Clear();
            }
            infos.Clear();
        }
    }
}
