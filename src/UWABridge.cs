/*
 * Static hooks for a profiling tool, with empty methods. The public flags and TestTrackName are
 * shared settings that other code can read or set; nothing here changes them.
 */
using UnityEngine;

public class UWABridge
{
    public static string TestTrackName = string.Empty;

    public static bool BulletVisible = true;
    public static bool FishVisible = true;
    public static bool BossVisible = true;
    public static bool GamePlaying = true;

    public static void InitUWA()
    {
        
    }
    public static void StartOverview()
    {
        
    }

    public static void StartGPU()
    {
        
    }

    public static void Stop()
    {
        
    }

    public static void Tag(string tag)
    {
        
    }

    public static void Note(string note)
    {
        
    }
}
