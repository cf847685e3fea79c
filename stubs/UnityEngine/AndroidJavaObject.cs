// Stand-in for UnityEngine.AndroidJavaObject: a Java object of the Android side. There is no Java VM here; calls go
// to the plain stand-in of the Android host app (AndroidHost.JavaClasses), which answers the classes it knows; any
// other call does nothing and gives the type's default, as on a player without that plug-in.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        internal AndroidJavaObject() { }
        public T Call<T>(string methodName, params object[] args) => Convert<T>(AndroidHost.JavaClasses.Call(className, methodName, args));
        public void CallStatic(string methodName, params object[] args) => AndroidHost.JavaClasses.Call(className, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Convert<T>(AndroidHost.JavaClasses.Call(className, methodName, args));
        public T GetStatic<T>(string fieldName) => Convert<T>(AndroidHost.JavaClasses.Call(className, fieldName, Array.Empty<object>()));

        static T Convert<T>(object value) => value is T t ? t : default;

        public void Dispose() { }
    }
}
