using UnityEngine;

/// <summary>
/// Battery readings of the Android device through its battery service: the current drawn (mA),
/// the total capacity (mAh) and the voltage (V). Off the device the readings are 0.
/// </summary>
public static class AndroidBattery
{
    private const int BATTERY_PROPERTY_CHARGE_COUNTER = 1;
    private const int BATTERY_PROPERTY_CURRENT_NOW = 2;
    private const int BATTERY_PROPERTY_CAPACITY = 4;

    private static AndroidJavaObject Activity
    {
        get { return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"); }
    }

    private static int GetIntProperty(int id)
    {
        var manager = Activity?.Call<AndroidJavaObject>("getSystemService", "batterymanager");
        return manager == null ? 0 : manager.Call<int>("getIntProperty", id);
    }

    /// <summary>毫安: the service reports microamperes.</summary>
    public static float Electricity
    {
        get { return Mathf.Abs(GetIntProperty(BATTERY_PROPERTY_CURRENT_NOW) / 1000f); }
    }

    /// <summary>毫安时: the charge counter (microampere hours) over the charge percentage.</summary>
    public static float TotalCapacity
    {
        get
        {
            int percent = GetIntProperty(BATTERY_PROPERTY_CAPACITY);
            return percent <= 0 ? 0f : GetIntProperty(BATTERY_PROPERTY_CHARGE_COUNTER) / 10f / percent;
        }
    }

    /// <summary>伏: from the last battery-changed broadcast, which reports millivolts.</summary>
    public static float Voltage
    {
        get
        {
            var activity = Activity;
            if (activity == null)
                return 0f;
            var filter = new AndroidJavaObject("android.content.IntentFilter", "android.intent.action.BATTERY_CHANGED");
            var intent = activity.Call<AndroidJavaObject>("registerReceiver", null, filter);
            return intent == null ? 0f : intent.Call<int>("getIntExtra", "voltage", 0) / 1000f;
        }
    }
}
