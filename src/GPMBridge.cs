/*
 * Static facade for a performance-monitoring SDK in which no method does any work. The two InitGPM
 * overloads only log that GPM is not enabled, and every other call returns at once. Callers can
 * therefore keep their calls in place with no monitoring effect.
 */
using Fish;
using System;
using UnityEngine;

public class GPMBridge
{
    private static bool _isInit = false;
    private static bool _resultOK = false;
    private const string EVT_GPM_INIT_RESULT = "EVT_GPM_INIT_RESULT";
    public static void EnableCrashReport()
    {
        
    }
    public static void InitGPM(string server, string appID, string appVersion, string channel)
    {
        GameLogger.Info("未开启GPM");
    }

    /// <summary>
    /// Behaves exactly like the four-argument overload; debugMode is ignored.
    /// </summary>
    public static void InitGPM(string server, string appID, string appVersion, string channel, bool debugMode)
    {
        GameLogger.Info("未开启GPM");
    }
    
    private static void InitCallback(bool result)
    {
        
    }

    public static void ChangeScene(string sceneName)
    {
        
    }

    public static void SetUser(string userID)
    {
        
    }

    public static void SetNetworkLatency(uint ms)
    {
        
    }
    public static void SetQuality(int quality)
    {
        
    }

    public static void SetThreshold(int id, int value)
    {
        
    }

    /// <summary>
    /// The AddCustomEvent overloads take zero to three key/value pairs, and all of them discard
    /// their arguments.
    /// </summary>
    public static void AddCustomEvent(string eventName, string eventCategory)
    {
        
    }

    public static void AddCustomEvent(string eventName, string eventCategory, string key1, string value1)
    {
        
    }

    public static void AddCustomEvent(string eventName, string eventCategory, string key1, string value1, string key2, string value2)
    {
        
    }

    public static void AddCustomEvent(string eventName, string eventCategory, string key1, string value1, string key2, string value2, string key3, string value3)
    {
        
    }

    /// <summary>
    /// BeginIgnore/EndIgnore and BeginSceneLoad/EndSceneLoad are paired by name but keep no state,
    /// so unbalanced calls change nothing.
    /// </summary>
    public static void BeginIgnore()
    {
        
    }

    public static void EndIgnore()
    {
        
    }

    public static void BeginSceneLoad(string sceneName)
    {
        
    }

    public static void EndSceneLoad()
    {
        
    }

    /// <summary>
    /// None of the interval, upload or storage setters store their values, so nothing later
    /// reflects them.
    /// </summary>
    public static void SetDataPackInterval(int noramlSconds, int specialSconds)
    {
        
    }

    public static void SetUploadActive(Boolean normal, Boolean special)
    {
        
    }
    public static void SetUploadMinInterval(int noramlSconds, int specialSconds)
    {
        
    }

    public static void SetStorageTimeLimit(int normalMb, int specialMb)
    {
        
    }
    public static void APIBeginDeepTracking()
    {
        
    }

    public static void APIEndDeepTracking()
    {
        
    }
    /// <summary>
    /// exTrigger defaults to false in the three screenshot setters, so callers may omit it.
    /// </summary>
    public static void APISetScreenShotEnabled(bool enabled, bool exTrigger = false)
    {
        
    }

    public static void APISetScreenShotRatio(float ratio, bool exTrigger = false)
    {
        
    }

    public static void APISetScreenShotInterval(int interval, bool exTrigger = false)
    {
        
    }

    public static void APISetStackEnabled(bool enable)
    {
        
    }

    public static void APISetStackDepthLimit(int depth)
    {
        
    }

    public static void APISetStackInterval(int interval)
    {
        
    }
}
