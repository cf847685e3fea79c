// Stand-in for QFramework's TypeEventSystem: listeners keyed by the event's type; Send calls them in order.
using System;
using System.Collections.Generic;

namespace QFramework
{
    public class TypeEventSystem
    {
        public static readonly TypeEventSystem Global = new TypeEventSystem();

        readonly Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

        /// <summary>
        /// Returns nothing in this stub, unlike QFramework, whose Register gives back an
        /// IUnRegister handle for removing the listener.
        /// </summary>
        public void Register<T>(Action<T> onEvent)
        {
            lock (listeners) listeners[typeof(T)] = Delegate.Combine(listeners.GetValueOrDefault(typeof(T)), onEvent);
        }

        public void UnRegister<T>(Action<T> onEvent)
        {
            lock (listeners) listeners[typeof(T)] = Delegate.Remove(listeners.GetValueOrDefault(typeof(T)), onEvent);
        }

        public void Send<T>() where T : new() => Send(new T());

        public void Send<T>(T e)
        {
            Delegate d;
            lock (listeners) d = listeners.GetValueOrDefault(typeof(T));
            (d as Action<T>)?.Invoke(e);
        }
    }
}
