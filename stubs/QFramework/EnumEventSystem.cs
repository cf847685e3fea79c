// Stand-in for QFramework's EnumEventSystem: listeners keyed by an enum value (as int); Send passes the key and
// the arguments on.
using System;
using System.Collections.Generic;

namespace QFramework
{
    public class EnumEventSystem
    {
        public delegate void OnEvent(int key, params object[] param);

        public static readonly EnumEventSystem Global = new EnumEventSystem();

        readonly Dictionary<int, OnEvent> listeners = new Dictionary<int, OnEvent>();

        public void Register<T>(T key, OnEvent onEvent) where T : IConvertible
        {
            int k = key.ToInt32(null);
            lock (listeners) listeners[k] = listeners.GetValueOrDefault(k) + onEvent;
        }

        public void Send<T>(T key, params object[] param) where T : IConvertible
        {
            int k = key.ToInt32(null);
            OnEvent e;
            lock (listeners) e = listeners.GetValueOrDefault(k);
            e?.Invoke(k, param);
        }
    }
}
