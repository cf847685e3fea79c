// Stand-in for UnityEngine.AndroidJavaClass: a Java class of the Android side, for static calls (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { this.className = className; }
    }
}
