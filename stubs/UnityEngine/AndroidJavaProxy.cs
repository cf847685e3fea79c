// Stand-in for UnityEngine.AndroidJavaProxy: a C# object that the Java side would call back.
namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
    }
}
