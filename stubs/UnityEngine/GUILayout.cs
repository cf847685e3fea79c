// Stand-in for UnityEngine.GUILayout: immediate-mode GUI; nothing is drawn.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text) { }
    }
}
