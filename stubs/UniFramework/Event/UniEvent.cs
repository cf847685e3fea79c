// Stand-in for UniFramework.Event.UniEvent: listeners keyed by message type; SendMessage calls them at once.
using System;
using System.Collections.Generic;

namespace UniFramework.Event
{
    public static class UniEvent
    {
        private static readonly Dictionary<Type, List<Action<IEventMessage>>> _listeners = new Dictionary<Type, List<Action<IEventMessage>>>();
        private static bool _initialized;

        // A clean engine is a new player process: nothing is initialized.
        static UniEvent() => UnityEngine.Engine.Resetting += () => { _listeners.Clear(); _initialized = false; };

        public static void Initalize()
        {
            if (_initialized) throw new Exception($"{nameof(UniEvent)} is initialized !");
            // Only the flag is set here, while UniFramework's UniEvent also makes a driver object
            // that outlives scene loads.
            _initialized = true;
        }

        public static void ClearAll() => _listeners.Clear();

        public static void AddListener<TEvent>(Action<IEventMessage> listener) where TEvent : IEventMessage => AddListener(typeof(TEvent), listener);

        public static void AddListener(Type eventType, Action<IEventMessage> listener)
        {
            if (!_listeners.TryGetValue(eventType, out var list)) _listeners[eventType] = list = new List<Action<IEventMessage>>();
            if (!list.Contains(listener)) list.Add(listener);
        }

        public static void RemoveListener<TEvent>(Action<IEventMessage> listener) where TEvent : IEventMessage => RemoveListener(typeof(TEvent), listener);

        public static void RemoveListener(Type eventType, Action<IEventMessage> listener)
        {
            if (_listeners.TryGetValue(eventType, out var list)) list.Remove(listener);
        }

        public static void SendMessage(IEventMessage message)
        {
            if (!_listeners.TryGetValue(message.GetType(), out var list)) return;
            foreach (Action<IEventMessage> listener in list.ToArray()) listener(message);
        }
    }
}
