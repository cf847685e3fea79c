// Stand-in for the immediate-mode GUI (GUI, GUILayout): no screen and no input, so nothing is drawn and no button
// is ever pressed.
namespace UnityEngine
{
    public class GUI
    {
        public static bool Button(Rect position, string text) => false;
    }
}
