// Stand-in for the immediate-mode GUI (GUI, GUILayout): no screen and no input, so nothing is drawn and no button
// is ever pressed.
namespace UnityEngine
{
    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool Button(Rect position, string text) => false;
        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
    }
}
