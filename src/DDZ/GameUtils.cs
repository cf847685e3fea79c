/*
 * Static helpers for time, countdown text, cloning, device identity and query strings. Time
 * helpers turn DateTime ticks or seconds counts into seconds and milliseconds, local dates and
 * formatted dates. The countdown formatters split a count of seconds into days, hours, minutes and
 * seconds and choose a Chinese unit string or a colon form. Clone does a deep copy through a
 * binary serialize round trip. GetDeviceUUID keeps one generated MD5 hex id in PlayerPrefs, and
 * GetUrlParams builds an encoded query string in key order.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using System.Net;

namespace DDZ
{
public class GameUtils
{
    public static long GetUniversalTimeSec()
    {
        DateTime dt = DateTime.Now;
        dt = dt.ToUniversalTime();//格林尼治时间
        // Ticks are 100 ns units: the fixed offset is subtracted, then dividing by 10,000,000
        // gives whole seconds, truncated.
        return (dt.Ticks - 621355968000000000L) / 10000000;
    }

    public static long GetUniversalTimeMillis()
    {
        DateTime dt = DateTime.Now;
        dt = dt.ToUniversalTime();//格林尼治时间
        // Same offset as the seconds version; dividing by 10,000 ticks gives milliseconds.
        return (dt.Ticks - 621355968000000000L) / 10000;
    }

    public static long GetTimeStamp(System.DateTime dt)
    {
        // The subtraction ignores DateTime.Kind, so whether the result counts from UTC or local
        // time depends on the dt passed in; Convert.ToInt64 rounds the fractional seconds to the
        // nearest whole.
        return Convert.ToInt64((dt - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
    }

    public static DateTime ConvertIntDatetime(long utc)
    {
        // The epoch is shifted to local time first, so the returned DateTime is local wall-clock
        // time.
        DateTime dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        dt = dt.AddSeconds(utc);
        return dt;
    }

    public static int GetLastDay(int leftTime)
    {
        // Integer division drops partial days: 90000 seconds gives 1.
        int ret = leftTime / (24 * 3600);
        return ret;
    }

    public static string GetLastTimeStr(int leftTime, bool simple = false)
    {
        string ret = "";

        // Trace for 90061 s: totalSec 3661, remainderSec2 61, remainderSec3 1, giving 1 day, 1 h,
        // 1 min, 1 s, shown as "1天01时01分01秒". C# division and remainder keep the sign, so negative
        // input gives negative parts such as "-01".
        int totalSec = leftTime % (24 * 3600);

        int remainderSec2 = totalSec % 3600;
        int remainderSec3 = remainderSec2 % 60;

        int nday = (int)Mathf.Floor(leftTime / (24 * 3600));
        int nhour = (int)Mathf.Floor(totalSec / 3600);
        int nmin = (int)Mathf.Floor(remainderSec2 / 60);
        int nsec = (int)Mathf.Floor(remainderSec3);

        if (nday > 0)
        {
            ret = string.Format("{0}天{1}时{2}分{3}秒", nday, nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        else if (simple)
        {
            ret = string.Format("{0}:{1}:{2}", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        else
        {
            ret = string.Format("{0}时{1}分{2}秒", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        return ret;
    }

    public static string GetLastTimeStrHMS(int leftTime, bool simple = false)
    {
        string ret = "";

        int totalSec = leftTime % (24 * 3600);

        int remainderSec2 = totalSec % 3600;
        int remainderSec3 = remainderSec2 % 60;

        // Hours come from the full count and do not wrap at a day: 90061 s gives 25 hours,
        // "25:01:01" in simple form; "D2" pads to at least two digits.
        int nhour = (int)Mathf.Floor(leftTime / 3600);
        int nmin = (int)Mathf.Floor(remainderSec2 / 60);
        int nsec = (int)Mathf.Floor(remainderSec3);

        if (simple)
        {
            ret = string.Format("{0}:{1}:{2}", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        else
        {
            ret = string.Format("{0}时{1}分{2}秒", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        return ret;
    }

    public static string GetLastTimeStrSp(int leftTime, bool simple = false)
    {
        string ret = "";

        int totalSec = leftTime % (24 * 3600);

        int remainderSec2 = totalSec % 3600;
        int remainderSec3 = remainderSec2 % 60;

        int nday = (int)Mathf.Floor(leftTime / (24 * 3600));
        int nhour = (int)Mathf.Floor(totalSec / 3600);
        int nmin = (int)Mathf.Floor(remainderSec2 / 60);
        int nsec = (int)Mathf.Floor(remainderSec3);

        if (nday > 0)
        {
            // With at least one day left, seconds are dropped even in simple mode.
            ret = string.Format("{0}天{1}时{2}分", nday, nhour.ToString("D2"), nmin.ToString("D2"));
        }
        else if (simple)
        {
            ret = string.Format("{0}:{1}:{2}", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        else
        {
            ret = string.Format("{0}时{1}分{2}秒", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        return ret;
    }

    public static string GetLastTimeStrSpJustDay(int leftTime, bool simple = false)
    {
        string ret = "";

        int totalSec = leftTime % (24 * 3600);

        int remainderSec2 = totalSec % 3600;
        int remainderSec3 = remainderSec2 % 60;

        int nday = (int)Mathf.Floor(leftTime / (24 * 3600));
        int nhour = (int)Mathf.Floor(totalSec / 3600);
        int nmin = (int)Mathf.Floor(remainderSec2 / 60);
        int nsec = (int)Mathf.Floor(remainderSec3);

        if (nday > 0)
        {
            // From one day on, only the whole day count is shown; below a day it matches
            // GetLastTimeStr.
            ret = string.Format("还剩{0}天", nday);
        }
        else if (simple)
        {
            ret = string.Format("{0}:{1}:{2}", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        else
        {
            ret = string.Format("{0}时{1}分{2}秒", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        return ret;
    }

    public static string GetLastTimeStrFor2Unit(int leftTime, bool simple = false)
    {
        string ret = "";

        int totalSec = leftTime % (24 * 3600);

        int remainderSec2 = totalSec % 3600;
        int remainderSec3 = remainderSec2 % 60;

        int nday = (int)Mathf.Floor(leftTime / (24 * 3600));
        int nhour = (int)Mathf.Floor(totalSec / 3600);
        int nmin = (int)Mathf.Floor(remainderSec2 / 60);
        int nsec = (int)Mathf.Floor(remainderSec3);

        // Shows the two largest units: 3725 s gives "01时02分" or "01:02", and 125 s gives "02分05秒"
        // or "02:05"; in the day branch the day number is not padded.
        if (nday > 0)
        {
            if (simple)
            {
                ret = string.Format("{0}:{1}", nday, nhour.ToString("D2"));
            }
            else
            {
                ret = string.Format("{0}天{1}时", nday, nhour.ToString("D2"));
            }
        }
        else if (nhour > 0)
        {
            if (simple)
            {
                ret = string.Format("{0}:{1}", nhour.ToString("D2"), nmin.ToString("D2"));
            }
            else
            {
                ret = string.Format("{0}时{1}分", nhour.ToString("D2"), nmin.ToString("D2"));
            }
        }
        else if (simple)
        {
            ret = string.Format("{0}:{1}", nmin.ToString("D2"), nsec.ToString("D2"));
        }
        else
        {
            ret = string.Format("{0}分{1}秒", nmin.ToString("D2"), nsec.ToString("D2"));
        }
        return ret;
    }

    public static string GetLastTimeStrForNoSecond(int leftTime)
    {
        string ret = "";

        int totalSec = leftTime % (24 * 3600);

        int remainderSec2 = totalSec % 3600;
        int remainderSec3 = remainderSec2 % 60;

        int nday = (int)Mathf.Floor(leftTime / (24 * 3600));
        int nhour = (int)Mathf.Floor(totalSec / 3600);
        int nmin = (int)Mathf.Floor(remainderSec2 / 60);
        int nsec = (int)Mathf.Floor(remainderSec3);

        if (nday > 0)
        {
            ret = string.Format("{0}天{1}时", nday, nhour.ToString("D2"));
        }
        else if (nhour > 0)
        {
            ret = string.Format("{0}时{1}分", nhour.ToString("D2"), nmin.ToString("D2"));
        }
        else
        {
            // Below one hour the hour field stays as "00" and seconds are dropped, so 59 s gives
            // "00时00分".
            ret = string.Format("{0}时{1}分", "00", nmin.ToString("D2"));
        }
        return ret;
    }

    public static string GetLastTimeStrSpJustDayAndHour(int leftTime, bool simple = false)
    {
        string ret = "";

        int totalSec = leftTime % (24 * 3600);

        int remainderSec2 = totalSec % 3600;
        int remainderSec3 = remainderSec2 % 60;

        int nday = (int)Mathf.Floor(leftTime / (24 * 3600));
        int nhour = (int)Mathf.Floor(totalSec / 3600);
        int nmin = (int)Mathf.Floor(remainderSec2 / 60);
        int nsec = (int)Mathf.Floor(remainderSec3);

        if (nday > 0)
        {
            ret = string.Format("{0}天{1}时", nday, nhour.ToString("D2"));
        }
        else if (simple)
        {
            ret = string.Format("{0}:{1}:{2}", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        else
        {
            ret = string.Format("{0}时{1}分{2}秒", nhour.ToString("D2"), nmin.ToString("D2"), nsec.ToString("D2"));
        }
        return ret;
    }

    public static string GetTimestamp2Date(long time1, long time2)
    {
        // ToLocalTime treats this unspecified-kind DateTime as UTC, so both dates come out in
        // local time.
        DateTime timeStampStart = new System.DateTime(1970, 1, 1).ToLocalTime();
        // One second is 10,000,000 ticks; the result reads as "yyyy.MM.dd-yyyy.MM.dd".
        TimeSpan toNowStart = new TimeSpan(time1 * 10000000);
        DateTime targetDateStart = timeStampStart.Add(toNowStart);

        TimeSpan toNowEnd = new TimeSpan(time2 * 10000000);
        DateTime targetDateEnd = timeStampStart.Add(toNowEnd);

        string ret = string.Format("{0:D4}.{1:D2}.{2:D2}-{3:D4}.{4:D2}.{5:D2}", targetDateStart.Year, targetDateStart.Month, targetDateStart.Day,targetDateEnd.Year,targetDateEnd.Month,targetDateEnd.Day);
        return ret;
    }

    public static string GetTimeStrYMD(int leftTime)
    {
        // Uses the local-time conversion above, so the date shown follows the device's time zone.
        var jt = ConvertIntDatetime(leftTime);
    string ret = string.Format("{0:D4}-{1:D2}-{2:D2}", jt.Year, jt.Month, jt.Day);
    return ret;
    }

    /// <summary>
    /// 深度克隆对象
    /// </summary>
    /// <returns></returns>
    public static T Clone<T>(T obj)
    {
        if (obj == null)
        {
            throw new System.NullReferenceException("Source Is null");
        }

        MemoryStream stream = new MemoryStream();
        BinaryFormatter formatter = new BinaryFormatter();
        // BinaryFormatter needs every object in the graph marked serializable, or Serialize throws
        // and nothing is returned.
        formatter.Serialize(stream, obj);

        stream.Position = 0;
        T ret = (T)formatter.Deserialize(stream);
        stream.Dispose();
        stream.Close();

        return ret;
    }

    public static bool IsLowDevice()
    {
        return false;
    }
   
    public static string GetDeviceUUID()
    {
        string result = PlayerPrefs.GetString("device_uuid", "");
        // The id is generated only when none is stored and saved at once, so later calls and later
        // launches return the same value until PlayerPrefs is cleared.
        if (result == null || result.Length == 0)
        {
            result = GenerateDeviceUUID();
            PlayerPrefs.SetString("device_uuid", result);
            PlayerPrefs.Save();
        }
        return result; 
    }
    
    public static string GenerateDeviceUUID()
    {
        // A fresh Guid each call; its MD5 hex is already 32 characters, so Substring keeps all of
        // it.
        return GetMd5(System.Guid.NewGuid().ToString()).Substring(0, 32);
    }

    public static string GetMd5(string source)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "X2" writes each of the 16 hash bytes as two uppercase hex digits, giving 32
                // characters.
                sBuilder.Append(hash[i].ToString("X2"));
            }
            return sBuilder.ToString();
        }
    }
    
    public static string GetUrlParams(SortedDictionary<string, string> urlParamsDict)
    {
        string stringA = "";
        var orderList = urlParamsDict;
        foreach (var item in orderList)
        {
            if (stringA.Length > 0)
            {
                stringA += "&";
            }
            stringA = stringA + item.Key + "=" + item.Value;
        }
        string finalStr = "";
        // SortedDictionary yields keys in sorted order; only values are URL-encoded, keys are not,
        // and spaces become '+': {b:"x y", a:"1"} gives "a=1&b=x+y", and an empty dictionary gives
        // "".
        foreach (var item in orderList)
        {
            if (finalStr.Length > 0)
            {
                finalStr += "&";
            }
            finalStr = finalStr + item.Key + "=" + WebUtility.UrlEncode(item.Value);
        }
        return finalStr;
    }
}
}
