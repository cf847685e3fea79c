// Stand-in for UnityEngine.GUILayout.
namespace UnityEngine
{
    public class GUILayout
    {
        /// <summary>
        /// Draws nothing, unlike Unity's.
        /// </summary>
        public static void Label(string text, params GUILayoutOption[] options) { }
    }
}
