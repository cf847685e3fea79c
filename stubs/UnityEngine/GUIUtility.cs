// Stand-in for UnityEngine.GUIUtility: the system copy buffer, kept in memory.
namespace UnityEngine
{
    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
