// Stand-in for UniFramework.Event.EventGroup: remembers the listeners it added to UniEvent so they can be removed together.
using System;
using System.Collections.Generic;

namespace UniFramework.Event
{
    public class EventGroup
    {
        private readonly List<(Type type, Action<IEventMessage> listener)> _listeners = new List<(Type, Action<IEventMessage>)>();

        public void AddListener<TEvent>(Action<IEventMessage> listener) where TEvent : IEventMessage
        {
            _listeners.Add((typeof(TEvent), listener));
            UniEvent.AddListener(typeof(TEvent), listener);
        }

        public void RemoveAllListener()
        {
            foreach (var (type, listener) in _listeners) UniEvent.RemoveListener(type, listener);
            _listeners.Clear();
        }
    }
}
