// Stand-in for UnityEngine.ScriptableObject: a data asset; CreateInstance makes one and calls its Awake and OnEnable.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            foreach (string message in new[] { "Awake", "OnEnable" })
                Engine.FindMethod(type, message)?.Invoke(o, null);
            return o;
        }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }
}
