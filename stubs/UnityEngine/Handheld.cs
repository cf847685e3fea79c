// Stand-in for UnityEngine.Handheld: device calls on a machine with no such device.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
