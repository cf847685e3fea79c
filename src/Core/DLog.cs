/*
 * Logging wrapper that joins all arguments with single spaces and puts a fixed prefix in front,
 * with no space after it.
 */
using UnityEngine;

namespace Core
{
    public class DLog
    {
        static string Prefix = "[DLog]";

        public static void Log(params object[] message)
        {
            // Log("id", 5) prints [DLog]id 5.
            Debug.Log(Prefix + string.Join(" ", message));
        }
        
        public static void LogWarning(params object[] message)
        {
            Debug.LogWarning(Prefix + string.Join(" ", message));
        }
        
        public static void LogError(params object[] message)
        {
            Debug.LogError(Prefix + string.Join(" ", message));
        }
    }
}
