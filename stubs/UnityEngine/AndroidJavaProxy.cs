// Stand-in for UnityEngine.AndroidJavaProxy: a C# object that implements a Java interface; no Java side calls it here.
namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
    }
}
