/*
 * Unity's overloaded == makes destroyed objects compare equal to null, so this returns true for
 * both.
 */
namespace UnityEngine
{
    public static class UnityEngine_Object_Extension
    {
        public static bool IsDestroyed(this Object o)
        {
            return o == null;
        }
    }
}
