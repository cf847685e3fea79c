/*
 * Collects static helpers for a Unity game: countdown and date formatting, number abbreviation
 * with thousands separators, hierarchy and UI tweaks, 2D geometry, input validation, settings
 * storage, and HTTP requests with signed parameters. The HTTP and image helpers go through one
 * lazily created Utils instance (inst) that survives scene loads. That instance runs the
 * UnityWebRequest coroutines, reports results through (code, text) callbacks, and caches
 * downloaded textures by URL. Request signing joins key-sorted parameters, then passes them
 * through GetUrlParamsCode, DesNicaiAndBase64, EncryptDesEcb, Encrypt8 and GetMd5. Server time is
 * kept as a shared millisecond offset that SetServerTime sets and that GetServerNowTime and the
 * related readers add to the local clock.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;
using System.Net;
using Ionic.Zlib;
using DG.Tweening;
using TMPro;
namespace Fish
{
    /// <summary>
    /// The MonoBehaviour base lets the single hidden instance created by inst run coroutines. Every
    /// other member can be called statically without an instance in the scene.
    /// </summary>
    public class Utils : MonoBehaviour
    {
        public void Test()
        {
            Debug.Log("Utils Test");
        }

        /// <summary>
        /// Unity overloads == for UnityEngine.Object, so this returns true both for a real null
        /// reference and for an object that has been destroyed but is still referenced.
        /// </summary>
        public static bool IsDestroy(UnityEngine.Object o)
        {
            return (o == null);
        }

        // endTime string format '1988-12-25 00:00:00'
        public static string CalcCountdown(string endTime) 
        {
            // ParseExact throws a FormatException for any other layout. The parsed value is
            // treated as local time because it is compared with DateTime.Now.
            System.DateTime d = System.DateTime.ParseExact(endTime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            // Whole seconds remaining, with the fraction dropped by the int cast. The cast also
            // caps the range at about 68 years.
            int diff = (int)(new System.TimeSpan(d.Ticks - System.DateTime.Now.Ticks).TotalSeconds);
            // A deadline that is now or already past gives an empty string, so callers can test
            // for "" to hide the countdown.
            if (diff <= 0)
            {
                return "";
            }
            // Worked example: 90061 seconds splits into 1 day, then 3661 leaves 1 hour, then 61
            // leaves 1 minute and 1 second, giving "1天01:01:01".
            int day = diff / 86400;
            diff = diff % 86400;
            int hour = diff / 3600;
            diff = diff % 3600;
            int min = diff / 60;
            diff = diff % 60;
            return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", day, hour, min, diff);
        }

        public static string CalcDayLeft(string startTime, int week)
        {
            System.DateTime d = System.DateTime.ParseExact(startTime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            // The period ends week whole weeks after startTime, at 10,000,000 ticks per second.
            // Week 1 ends at start plus 7 days and week 2 at start plus 14 days.
            long endTimeTicks = d.Ticks + (week - 1) * 7 * 24 * 60 * 60 * 10000000L + 7 * 24 * 60 * 60 * 10000000L;
            long nowTimeTicks = System.DateTime.Now.Ticks;
            if (nowTimeTicks >= endTimeTicks)
            {
                return "";
            }
            // Seconds are divided by a float day length and rounded up, so any partial day counts
            // as a full day. For example, 1.5 days left shows as 2.
            int days = Mathf.CeilToInt((int)(new System.TimeSpan(endTimeTicks - nowTimeTicks).TotalSeconds) / (float)(24 * 60 * 60) );
            return Config.StrFormat("{0}天", days) ;
        }

        /// <summary>
        /// Applies the named layer to root and to every descendant, depth first.
        /// </summary>
        public static void SetLayer(Transform root, string layerName) 
        {
            root.gameObject.layer = LayerMask.NameToLayer(layerName);
            for (int i = 0, icount = root.childCount; i < icount; ++i)
            {
                Utils.SetLayer(root.GetChild(i), layerName);
            }    
        }

        /// <summary>
        /// Returns true only on the first call for a given name on each local calendar day, and
        /// false afterwards. The effect is a once-per-day prompt.
        /// </summary>
        public static bool GetWarcraftTipSign(string name)
        {
            // The key joins the year, month and day as unpadded numbers with slashes, then an
            // underscore and the name. A new day therefore gives a new key.
            string key = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + "_" + name;
            if (PlayerPrefs.GetString(key, "") == "")
            {
                // Only whether the stored value is non-empty matters. The literal text is never
                // read back.
                PlayerPrefs.SetString(key, "nowTime");
                return true;
            }

            return false;
        }

        /// <summary>
        /// endTime must be Unix seconds as decimal text; int.Parse throws on anything else. Results
        /// of one day or more show only the day count through the localized "string_Xtian2" format.
        /// </summary>
        public static string CalcLeftTime(string endTime) 
        {
            int time = int.Parse(endTime) ;
            System.DateTime nowTime = System.DateTime.Now ;
            nowTime = nowTime.ToUniversalTime ();
            // Converts the current UTC time to Unix seconds. 621355968000000000 is the DateTime
            // tick count at the Unix epoch, and there are 10,000,000 ticks per second.
            int diff = time - (int)((nowTime.Ticks - 621355968000000000L) / 10000000L);
            if (diff <= 0)
            {
                return "";
            }
            int day = diff / 86400;
            diff = diff % 86400;
            int hour = diff / 3600;
            diff = diff % 3600;
            int min = diff / 60;
            diff = diff % 60;
            // Example: 3725 seconds left gives day 0, so the result is "\n01:02:05", with a
            // leading line break.
            if (day > 0)
            {
                return string.Format(Config.Str("string_Xtian2"),day);
            }
            return string.Format("\n{0:D2}:{1:D2}:{2:D2}", hour, min, diff);
        }
        /// <summary>
        /// Writes through the SDK clipboard bridge, then shows the localized tip for 2 seconds
        /// whether or not the write succeeded.
        /// </summary>
        public static void CopyToClipboard(string text) 
        {
            Framework4Unity.Instance.sdkInterface.WriteClipboard(text);
            MessageTip.Inst.Show(Config.Str("string_guanzhugongzhonghao"), 2.0f);
        }
        #region inst
        /// <summary>
        /// Creates the hidden host object on first use. Every later call returns the same component
        /// until it is destroyed, and Unity's null check then triggers a new one.
        /// </summary>
        private static Utils inst { get {
            if (_inst == null)
            {
                var go = new GameObject("Utils");
                _inst = go.AddComponent<Utils>();
                // Keeps the host alive across scene loads, so running requests and the texture
                // cache are not lost when scenes change.
                GameObject.DontDestroyOnLoad(go);
            }
            return _inst;
        }}
        #endregion

        #region component
        /// <summary>
        /// Type.GetType resolves short names only for types in the calling assembly or mscorlib.
        /// Other types need an assembly-qualified name.
        /// </summary>
        public static Component AddComponent(GameObject go, string className)
        {
            return go.AddComponent(System.Type.GetType(className));
        }

        /// <summary>
        /// GetComponent(string) returns at most one match, so only the first component of that type
        /// is removed. Destroy takes effect at the end of the frame.
        /// </summary>
        public static void RemoveComponent(GameObject go, string className)
        {
            var comp = go.GetComponent(className);
            if (comp != null)
            {
                GameObject.Destroy(comp);
            }
        }

        /// <summary>
        /// Removes every ILRBehaviour whose ClassName starts with className. A short prefix can
        /// therefore match several different classes.
        /// </summary>
        public static void RemoveILRComponent(GameObject go, string className)
        {
            var comps = go.GetComponents<ILRBehaviour>();
            for (int i = 0; i < comps.Length; ++i)
            {
                if (comps[i].ClassName.StartsWith(className))
                {
                    GameObject.Destroy(comps[i]);
                }
            }
        }

        /// <summary>
        /// Depth-first pre-order search. root is checked before its children, and the first match
        /// found is returned; null means no node in the subtree has the type.
        /// </summary>
        public static Component GetComponentInChildren(Transform root, string type)
        {
            Component ret = root.GetComponent(type);
            if (ret != null)
            {
                return ret;
            }
            for (int i = 0, icount = root.childCount; i < icount; ++i)
            {
                ret = Utils.GetComponentInChildren(root.GetChild(i), type);
                if (ret != null)
                {
                    return ret;
                }
            }
            return null;
        }
        #endregion

        #region 3d model process
        /// <summary>
        /// Prepares a 3D model for display in the UI. The whole subtree moves to the "UI" layer,
        /// and SortingNode components and a silent ParticleSystem are added, each step controlled
        /// by its flag.
        /// </summary>
        public static void Convert2UINode(GameObject go, bool setScale = true, bool setRoot = true, bool setChildren = true, bool setParticle = true)
        {
            Utils.SetLayer(go.transform, "UI");

            if (setScale)
            {
                // A fixed 100x scale on the root, replacing any existing local scale rather than
                // multiplying it.
                go.transform.localScale = new Vector3(100.0f, 100.0f, 100.0f);
            }
            if (setRoot)
            {
                if (go.GetComponent<SortingNode>() == null)
                {
                    go.AddComponent<SortingNode>();
                }
            }
            if (setChildren)
            {
                // Adds SortingNode to descendants that render, including the root itself when it
                // qualifies and setRoot was false.
                _AddSortingNode(go.transform);
            }
            if (setParticle)
            {
                // The added ParticleSystem has emission, shape and its renderer disabled, so it
                // emits and draws nothing. Objects that already have one are left unchanged.
                if (go.GetComponent<ParticleSystem>() == null)
                {
                    var ps = go.AddComponent<ParticleSystem>();
                    var emt = ps.emission;
                    emt.enabled = false;
                    var sp = ps.shape;
                    sp.enabled = false;
                    go.GetComponent<ParticleSystemRenderer>().enabled = false;
                }
            }
        }

        /// <summary>
        /// Adds a SortingNode only to nodes that have a Renderer, lack a SortingNode and have no
        /// ParticleSystem. The recursion still visits every child, including children of skipped
        /// nodes.
        /// </summary>
        private static void _AddSortingNode(Transform root)
        {
            if (root.GetComponent<Renderer>() != null &&
               root.GetComponent<SortingNode>() == null &&
                root.GetComponent<ParticleSystem>() == null)
            {
                root.gameObject.AddComponent<SortingNode>();
            }
            for (int i = 0, icount = root.childCount; i < icount; ++i)
            {
                 _AddSortingNode(root.GetChild(i));
            }
        }

        #endregion

        #region math

        /// <summary>
        /// Uses the digit count to choose the unit. With the default minLength 9, 12345678 prints
        /// as "12,345,678". 123456789 has 9 digits, so it becomes 12345 ten-thousands in the
        /// "string_Xwan" format. Values with 13 or more digits are divided by 100,000,000 and use
        /// "string_Xyi".
        /// </summary>
        public static string MoneyFormat(long money, int minLength = 9)
        {
            int len = money.ToString().Length;
            if (len < minLength)
            {
                return GetGainNumberString(money);
            }
            else if (len < minLength + 4)
            {
                money /= 10000L;
                return string.Format(Config.Str("string_Xwan"), GetGainNumberString(money));
            }
            else
            {
                money /= 100000000L;
                return string.Format(Config.Str("string_Xyi"), GetGainNumberString(money));
            }
        }

        /// <summary>
        /// Integer division truncates, so 1999 gives "1K" and 2,500,000 gives "2M".
        /// </summary>
        public static string FormatNumberToKM(long number)
        {
          
                if (number < 1000)
                {
                    return number.ToString();
                }
                else if (number < 1000000)
                {
                    return (number / 1000).ToString() + "K";
                }
                else if (number < 1000000000)
                {
                    return (number / 1000000).ToString() + "M";
                }
                else
                {
                    return (number / 1000000000).ToString() + "B";
                }
         
            
        }
        /// <summary>
        /// Float division keeps the fraction, so 1500 gives "1.5K". Float precision can add digits
        /// for large values.
        /// </summary>
        public static string FormatNumberToFloatKMB(long number)
        {
                if (number < 1000)
                {
                    return number.ToString();
                }
                else if (number < 1000000)
                {
                    return (number / 1000.0f).ToString() + "K";
                }
                else if (number < 1000000000)
                {
                    return (number / 1000000.0f).ToString() + "M";
                }
                else
                {
                    return (number/ 1000000000.0f).ToString() + "B";
                }
        }
        /// <summary>
        /// Thresholds are ten times higher than in FormatNumberToKM, so up to 9999 prints in full,
        /// 12345 gives "12K" and 10,000,000 gives "10M".
        /// </summary>
        public static string FormatNumberToIntKMB(long number)
        {
            if (number < 10000)
            {
                return number.ToString();
            }
            else if (number < 10000000)
            {
                return ((int)(number / 1000)).ToString() + "K";
            }
            else if (number < 10000000000)
            {
                return ((int)(number / 1000000)).ToString() + "M";
            }
            else
            {
                return ((int)(number / 1000000000)).ToString() + "B";
            }
        }
        /// <summary>
        /// Delegates to FormatNumber, the same as AbbrWanGreatThan10000.
        /// </summary>
        public static string AbbrWan(long n)
        {
            return FormatNumber(n);
        }

        public static string AbbrWanGreatThan10000(long n)
        {
            return FormatNumber(n);
        }

        #region number string util

        /// <summary>
        /// Inserts a comma before every third digit counted from the right. The loop walks from the
        /// end of the string and stops before the first character, so no comma is placed at the
        /// very front of a non-negative number.
        /// </summary>
        public static string GetGainNumberString(long gain)
        {
            string result = gain.ToString();
            int len = result.Length;
            int segmentValue = 0;
            // Trace for "1234567": at the third digit from the right (i = 5) a comma goes in at
            // index 4, giving "1234,567". At the sixth (i = 2) one goes in at index 1, giving
            // "1,234,567". Insertions happen to the left of i, so later indices are unaffected.
            for (int i = len; i > 1; --i)
            {
                ++segmentValue;
                if (segmentValue % 3 == 0)
                {
                    result = result.Insert(i - 1, ",");
                }
            }
            return result;
        }

        /// <summary>
        /// Produces the same output as GetGainNumberString for every input.
        /// </summary>
        public static string GetGainNumberWithZero(long gain)
        {
            string result = gain.ToString();
            int len = result.Length;
            int segmentValue = 0;
            for (int i = len; i > 1; --i)
            {
                ++segmentValue;
                if (segmentValue % 3 == 0)
                {
                    result = result.Insert(i - 1, ",");
                }
            }
            return result;
        }


        /// <summary>
        /// Below 10,000 the plain number is returned. Otherwise it is truncated to whole
        /// ten-thousands with separators, so 123456789 gives 12345 shown as "12,345" in
        /// "string_Xwan".
        /// </summary>
        public static string GetGainNumberStringWithWan(long n)
        {
            if (n < 10000)
                return n.ToString();
            n /= 10000L;
            string rs = Utils.GetGainNumberString(n);
            return string.Format(Config.Str("string_Xwan"), rs);
        }
        #endregion
        #endregion

        #region format
        /// <summary>
        /// Maps a reward name to an item description. Three fixed names produce items built on the
        /// spot with localized names. "item:1…" names are looked up through Config, and anything
        /// else gives null.
        /// </summary>
        public static Config.Item GetItem(string name)
        {
            if (name == "user:diamond")
            {
                return new Config.Item{itemId = 102, icon = "icon_diamond", itemName = Config.Str("string_zuanshi"), itemDesc = Config.Str("string_zuanshi")};
            }
            if (name == "user:chip")
            {
                return new Config.Item { itemId = 101, icon = "icon_gold", itemName = Config.Str("string_jinbi"), itemDesc = Config.Str("string_jinbi") };
            }
            if (name == "item:random_crystal")
            {
                return new Config.Item { itemId = 3511, icon = "icon_crystal", itemName = Config.Str("string_suijishuijing"), itemDesc = Config.Str("string_suijishuijingmiaoshu") };
            }
            int itemId = 0;
            // The id is parsed from the text after the first six characters, so "item:1234" looks
            // up 234. int.Parse throws if that remainder is not numeric.
            if (name.StartsWith("item:1"))
            {
                itemId = int.Parse(name.Substring(6, name.Length - 6));
            }
            if (itemId > 0)
            {
                return Config.GetItem(itemId);
            }
            return null;
        }

        /// <summary>
        /// Reads fixed character positions of "yyyy-MM-dd HH:mm…" strings. Month and day pass
        /// through int.Parse, so "03" prints as 3, and the time keeps its five HH:mm characters.
        /// </summary>
        public static string FormatDate(string start, string end)
        {
            int startM = int.Parse(start.Substring(5, 2));
            int startD = int.Parse(start.Substring(8, 2));
            string startTime = start.Substring(11, 5);
            int endM = int.Parse(end.Substring(5, 2));
            int endD = int.Parse(end.Substring(8, 2));
            string endTime = end.Substring(11, 5);
            return string.Format("{0}月{1}日{2}-{3}月{4}日{5}", startM, startD, startTime, endM, endD, endTime);
        }

        /// <summary>
        /// Treats time as Unix seconds and adds it to the epoch converted to local time, so the
        /// result reads in the device's time zone.
        /// </summary>
        public static System.DateTime Timestamp2Date(long time) 
        {
            System.DateTime dateTimeStart = new System.DateTime(1970, 1, 1).ToLocalTime();
            System.TimeSpan toNow = new System.TimeSpan(time * 10000000);
            return dateTimeStart.Add(toNow);    //得到返回的时间
        }

        /// <summary>
        /// Converts both Unix-second values the same way as Timestamp2Date and shows them as
        /// two-digit month and day pairs joined by a dash.
        /// </summary>
        public static string Timestamp2Date(long time1, long time2) 
        {
            System.DateTime dateTimeStart = new System.DateTime(1970, 1, 1).ToLocalTime();
            System.TimeSpan toNow = new System.TimeSpan(time1 * 10000000);
            System.DateTime t1 = dateTimeStart.Add(toNow);    //得到返回的时间

            System.TimeSpan toNow2 = new System.TimeSpan(time2 * 10000000);
            System.DateTime t2 = dateTimeStart.Add(toNow2);    //得到返回的时间
            return string.Format("{0:D2}月{1:D2}日-{2:D2}月{3:D2}日", t1.Month, t1.Day, t2.Month, t2.Day);
        }

        /// <summary>
        /// Formats a Unix-second value as eight digits, yyyyMMdd, in local time, which suits day
        /// keys and comparisons.
        /// </summary>
        public static string SetStampToDay(long stamp) 
        {
            System.DateTime t = Utils.Timestamp2Date(stamp);
            return string.Format("{0:D4}{1:D2}{2:D2}",t.Year,t.Month,t.Day);
        }
        public static string SetStampToDayWithRi(long stamp)
        {
            System.DateTime t = Utils.Timestamp2Date(stamp);
            return string.Format("{0:D4}年{1:D2}月{2:D2}日", t.Year, t.Month, t.Day);
        }


        /// <summary>
        /// Same conversion as Timestamp2Date(long, long), but prints both full dates as yyyy.MM.dd
        /// separated by a dash.
        /// </summary>
        public static string Timestamp2Range(long time1, long time2)
        {
            System.DateTime dateTimeStart = new System.DateTime(1970, 1, 1).ToLocalTime();
            System.TimeSpan toNow = new System.TimeSpan(time1 * 10000000);
            System.DateTime t1 = dateTimeStart.Add(toNow);    //得到返回的时间

            System.TimeSpan toNow2 = new System.TimeSpan(time2 * 10000000);
            System.DateTime t2 = dateTimeStart.Add(toNow2);    //得到返回的时间
            return string.Format("{0:D4}.{1:D2}.{2:D2}-{3:D4}.{4:D2}.{5:D2}", t1.Year, t1.Month, t1.Day, t2.Year, t2.Month, t2.Day);

        }

        /// <summary>
        /// Negative input shows zeros. Hours are not wrapped at 24, so 90000 seconds gives
        /// "25:00:00" and 3725 gives "01:02:05".
        /// </summary>
        public static string FormatCountdown(long seconds)
        {
            if (seconds < 0)
            {
                return "00:00:00";
            }

            long hours = seconds / 3600L;
            seconds -= (hours * 3600L);

            long mins = seconds / 60L;
            seconds -= (mins * 60L);

            return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, mins, seconds);
        }
        
        /// <summary>
        /// Returns whole seconds since the Unix epoch in UTC, computed the same way as in
        /// CalcLeftTime.
        /// </summary>
        public static long GetCurrentTimeTicks() 
        {
            System.DateTime nowTime = System.DateTime.Now;
            nowTime = nowTime.ToUniversalTime();
            long v = (nowTime.Ticks - 621355968000000000L) / 10000000L;
            return v;
        }

        /// <summary>
        /// Builds a compact "d/h/m/s" string from the two or three largest units. Each unit is
        /// taken only when the remainder is strictly greater than that unit, and hours holds the
        /// day count, mins the hour count and ma the minute count.
        /// </summary>
        public static string FormatCountdown2(long seconds)
        {
            string d = "0d";
            string h = "0h";
            string m = "0m";
            string s = "0s";
            int hours = 0;
            int mins = 0;
            int ma = 0;
            // Strict comparison means exactly 86400 seconds is not a day. It falls through to 24
            // hours and prints "24h:0m".
            if(seconds>86400)
            {
                hours = (int)(seconds / 86400L);  //days
                d = hours.ToString()+"d";
                seconds -= (hours * 24*3600);
            }

            if(seconds>3600)
            {
                mins = (int)(seconds / 3600L);
                h = mins.ToString()+"h";
                seconds -= (mins * 3600);
            }

            if (seconds > 60)
            {
                ma = (int)(seconds / 60);
                m = ma.ToString() + "m";
                seconds -= (ma * 60);
            }
            
             s = seconds.ToString() + "s";

            // Trace for 90061: hours = 1 day, leaving 3661; mins = 1 hour, leaving 61; ma = 1
            // minute, leaving 1. The result is "1d:1h:1m", and seconds are dropped whenever a day
            // or hour is present.
            if (hours > 0)
            {
                return d + ":" + h + ":" + m;
            }
            else if (mins >0)
            {
                return h + ":" + m;
            }
            else if (ma > 0)
            {
                return m + ":" + s;
            }
            else
                return s;

        }

        #endregion
        /// <summary>
        /// The clone is placed under the same parent as the original. Instantiate appends it as the
        /// last sibling.
        /// </summary>
        public static GameObject Duplicate(GameObject original)
        {
            return GameObject.Instantiate<GameObject>(original, original.transform.parent);
        }

        /// <summary>
        /// With clearAll false the first child (index 0) is kept, which lets a template child be
        /// reused. With clearAll true every child is destroyed.
        /// </summary>
        public static void ClearChildren(Transform root, bool clearAll = false)
        {
            // Walks from the last child down. Destroy is deferred, so childCount does not change
            // during the loop. Example: with 3 children and clearAll false, the lower bound is 0
            // and children 2 and 1 are destroyed.
            for (int i = clearAll ? -1 : 0, icounter = root.childCount - 1; icounter > i; --icounter)
            {
                GameObject.Destroy(root.GetChild(icounter).gameObject);
            }
        }

        #region resource id map

        static Dictionary<int, int> dic = new Dictionary<int, int>()
        {
            { 1513, 1502 },
            { 1514, 1503 },
            { 1515, 1504 },
            { 1516, 1505 },
            { 1517, 1506 },
            { 1518, 1508 },
            { 1519, 1502 },
            { 1520, 1503 },
            { 1521, 1504 },
            { 1522, 1505 },
            { 1523, 1506 },
            { 1524, 1508 },
            { 1568, 1502 },
            { 1569, 1503 },
            { 1570, 1504 },
            { 1571, 1506 },
            { 1980, 1668 },
            { 1981, 1668 },
            { 1982, 1606 },
            { 1983, 1606 },
            { 1984, 1630 },
            { 1985, 1630 },
        };

        /// <summary>
        /// Delegates the mapping to Config.GetFishMainResId.
        /// </summary>
        public static int GetFishResId(int resId)
        {
            return Config.GetFishMainResId(resId);
        }

        #endregion

        #region format
        /// <summary>
        /// Uses plain digits below 1000 and separators below one million, for example "123,456".
        /// Below 100 million the value becomes whole ten-thousands, so 1,500,000 gives 150 in
        /// "string_Xwan". Larger ranges use "string_Xyi".
        /// </summary>
        public static string FormatNumber(long n)
        {
            if (n < 1000)
            {
                return n.ToString();
            }
            else if (n >= 1000 && n < 1000000)
            {
                return GetGainNumberString(n);
            }
            else if (n >= 1000000 && n < 100000000)
            {
                n /= 10000;
                return string.Format(Config.Str("string_Xwan"), n);
            }
            else if (n >= 100000000 && n < 10000000000)
            {
                // The value in hundred-millions is cut to its first four characters, not rounded.
                // 123456789 gives "1.23456789", which becomes "1.23", and 9,990,000,000 gives
                // "99.9".
                var yi = (n / 100000000.0).ToString();
                if (yi.Length > 4)
                {
                    yi = yi.Substring(0, 4);
                }
                return string.Format(Config.Str("string_Xyi"), yi);
            }
            else if (n >= 10000000000 && n < 100000000000)
            {
                // From 10 billion up the integer quotient is shown with no decimals. From 100
                // billion up the quotient also gets separators.
                return string.Format(Config.Str("string_Xyi"), n / 100000000);
            }
            else
            {
                n /= 100000000;
                return string.Format(Config.Str("string_Xyi"), GetGainNumberString(n));
            }
        }

        /// <summary>
        /// Keeps plain digits up to 99,999, then uses whole ten-thousands. In the 100 million to 10
        /// billion range it uses the same four-character cut as FormatNumber, and above that an
        /// integer count of hundred-millions.
        /// </summary>
        public static string FormatNumberReward(long num)
        {
            if (num < 100000)
            {
                return num.ToString();
            }
            else if (num < 100000000)
            {
                return string.Format(Config.Str("string_Xwan"), num / 10000);
            }
            else if (num >= 100000000 && num < 10000000000)
            {
                var yi = (num / 100000000.0).ToString();
                if (yi.Length > 4)
                {
                    yi = yi.Substring(0, 4);
                }
                return string.Format(Config.Str("string_Xyi"), yi);
            }
            else
            {
                return string.Format(Config.Str("string_Xyi"), num / 100000000);
            }
        }

        public static string FormatNumberWeaponMulti(long n)
        {
            // Values below one million are returned as plain digits without separators.
            if (n < 1000000)
            {
                return n.ToString();
            }
            else
            {
                n /= 1000000;
                return string.Format(Config.Str("string_Xwan"), n);
            }
        }

        #endregion
        /// <summary>
        /// Builds a routing key from a message. With cmd "login" and result.action "ok" it returns
        /// "login_ok". A missing result object or action gives cmd alone, and the cast to JObject
        /// throws if result is not an object.
        /// </summary>
        public static string GetCmdAction(JObject jobj)
        {
            string cmd = (string)jobj.GetValue("cmd");
            JObject result = (JObject)jobj.GetValue("result");
            if (result == null)
            {
                return cmd;
            }
            string action = (string)result.GetValue("action");
            if (action == null)
            {
                return cmd;
            }
            return string.Format("{0}_{1}", cmd, action);
        }

        #region http

        /// <summary>
        /// Hashes the UTF-8 bytes and returns 32 uppercase hex characters, two per byte because of
        /// the "X2" format.
        /// </summary>
        public static string GetMd5(string source)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] bytes = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(source));
                StringBuilder s = new StringBuilder();
                for (var i = 0; i < bytes.Length; i++)
                {
                    s.Append(bytes[i].ToString("X2"));
                }
                return s.ToString();
            }
        }

        /// <summary>
        /// Wraps source in fixed markers, DES-encrypts it with EncryptDesEcb and Base64-encodes the
        /// ciphertext. GetUrlParamsCode then hashes this Base64 text.
        /// </summary>
        public static string DesNicaiAndBase64(string source)
        {
            string s1 = ("SIGN_PREFIX~" + source) + "~SIGN_SUFFIX";
            var entrypted = EncryptDesEcb(s1, "YOUR_DES_KEY");
            return Convert.ToBase64String(entrypted);
        }

        /// <summary>
        /// Encrypts in ECB mode one 8-byte block at a time and returns exactly blen bytes. key must
        /// have at least 8 characters, each with a code below 256.
        /// </summary>
        public static byte[] EncryptDesEcb(string sourceStr, string key)
        {
            byte[] bsourcestr = new UTF8Encoding().GetBytes(sourceStr);
            int leftstr = bsourcestr.Length;
            // Padding is always added: blen rounds down to a multiple of 8, then adds 8. A 5-byte
            // input gets 3 pad bytes and a 16-byte input gets a full extra 8. The pad byte 48 is
            // ASCII '0'.
            int blen = leftstr / 8 * 8 + 8;
            if (blen > bsourcestr.Length)
            {
                byte[] bstr = new byte[blen];
                Array.Copy(bsourcestr, bstr, bsourcestr.Length);
                for (int i = 0; i < blen - leftstr; ++i)
                {
                    bstr[leftstr + i] = 48;
                }
                bsourcestr = bstr;
            }
            // Only the first 8 characters of key are used. Convert.ToByte(char) throws for
            // characters above 255, and key[i] throws if key is shorter than 8.
            byte[] keybytes = new byte[8];
            for (var i = 0; i < 8; i++)
            {
                keybytes[i] = Convert.ToByte(key[i]);
            }
            byte[] entrypted = new byte[blen];
            byte[] deststr;
            int deststrlen;
            // Each block is copied out, encrypted with Encrypt8, and only the first 8 bytes of the
            // result are written back to the same offset in the output.
            for (var i = 0; i < blen / 8; i++)
            {
                byte[] arrayToEncrypt8 = new byte[8];
                deststrlen = 0;
                for (var j = i * 8; j < (i + 1) * 8; j++)
                {
                    arrayToEncrypt8[deststrlen] = bsourcestr[j];
                    deststrlen++;
                }

                deststr = Encrypt8(arrayToEncrypt8, keybytes);
                deststrlen = 0;
                for (var j = i * 8; j < (i + 1) * 8; j++)
                {
                    entrypted[j] = deststr[deststrlen];
                    deststrlen++;
                }
            }
            return entrypted;
        }

        /// <summary>
        /// Creates a new DES provider for each block. Without a padding setting the provider keeps
        /// its PKCS7 default, so an 8-byte block gives more than 8 bytes and the caller copies only
        /// the first 8.
        /// </summary>
        static byte[] Encrypt8(byte[] data, byte[] keys)
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Mode = CipherMode.ECB;
            DES.Key = keys;
            ICryptoTransform desEncrypt = DES.CreateEncryptor();
            return desEncrypt.TransformFinalBlock(data, 0, data.Length);
        }

        /// <summary>
        /// Backing field for inst. It is also read directly by the coroutines and HttpImg, which
        /// run only after inst has created it.
        /// </summary>
        private static Utils _inst;

        /// <summary>
        /// Downloads the texture into the cache without assigning it anywhere, so a later HttpImg
        /// call for the same URL is served from memory.
        /// </summary>
        public static void HttpPreloadImg(string url)
        {
            inst.StartCoroutine(inst.HttpPreloadImgCoroutine(url));
        }

        /// <summary>
        /// A cache hit creates a new Sprite from the stored texture at once, with its pivot at the
        /// bottom-left. A miss starts a download that assigns the sprite and fills the cache when
        /// done.
        /// </summary>
        public static void HttpImg(Image img, string url)
        {
            if (inst.textures.ContainsKey(url))
            {
                Texture2D tex = _inst.textures[url];
                img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
            }
            else
            {
                inst.StartCoroutine(inst.HttpImgCoroutine(img, url));
            }
        }

        /// <summary>
        /// Reports (0, body) on success and (-1, error) on any network or HTTP failure. timeout is
        /// in seconds, following UnityWebRequest.timeout.
        /// </summary>
        public static void HttpGet(string url, int timeout, System.Action<int, string> cb = null)
        {
            inst.StartCoroutine(inst.HttpGetCoroutine(url, timeout, cb));
        }
        /// <summary>
        /// Same as HttpGet, but tells a network failure (-1) apart from an HTTP error status (-2).
        /// </summary>
        public static void HttpGet2(string url, int timeout, System.Action<int, string> cb = null)
        {
            inst.StartCoroutine(inst.HttpGetCoroutine2(url, timeout, cb));
        }
        /// <summary>
        /// Reports the raw HTTP response code with the error text on failure, and a fixed 200 with
        /// the body on success.
        /// </summary>
        public static void HttpGet3(string url, int timeout, System.Action<int, string> cb = null)
        {
            inst.StartCoroutine(inst.HttpGetCoroutine3(url, timeout, cb));
        }

        /// <summary>
        /// Sends data as one unnamed multipart section. The callback follows the HttpGet
        /// convention: 0 on success, -1 on failure.
        /// </summary>
        public static void HttpPost(string url, string data, int timeout, System.Action<int, string> cb)
        {
            List<IMultipartFormSection> formData = new List<IMultipartFormSection>();
            formData.Add(new MultipartFormDataSection(data));
#pragma warning disable 618
            inst.StartCoroutine(inst.HttpPostCoroutine(url, formData, timeout, cb));
#pragma warning restore 618
        }

        /// <summary>
        /// Posts every parameter as a form field, then adds a "code" field signed over the same
        /// sorted parameters. The server can recompute it from the other fields.
        /// </summary>
        public static void HttpPost(string url, SortedDictionary<string, string> paramsDict, int timeout, System.Action<int, string> cb)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> kvp in paramsDict)
            {
                form.AddField(kvp.Key, kvp.Value);
            }
            // The signature is computed before "code" exists in the dictionary, so it covers only
            // the caller's parameters.
            form.AddField("code", GetUrlParamsCode(paramsDict));
            inst.StartCoroutine(inst.HttpPostCoroutine(url, form, timeout, cb));
        }

        /// <summary>
        /// Same form and signature as HttpPost, but reports network failures as -1 and HTTP errors
        /// as -2.
        /// </summary>
        public static void HttpPost2(string url, SortedDictionary<string, string> paramsDict, int timeout, System.Action<int, string> cb)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> kvp in paramsDict)
            {
                form.AddField(kvp.Key, kvp.Value);
            }
            form.AddField("code", GetUrlParamsCode(paramsDict));
            inst.StartCoroutine(inst.HttpPostCoroutine2(url, form, timeout, cb));
        }

        /// <summary>
        /// Builds the signed query string with the signature under the key "code".
        /// </summary>
        public static string GetUrlParams(SortedDictionary<string, string> urlParamsDict)
        {
            return GetUrlParamsWithNicai("code", urlParamsDict);
        }
        
        /// <summary>
        /// Joins key=value pairs in the SortedDictionary's key order with raw, unencoded values,
        /// then hashes DesNicaiAndBase64 of that string with MD5. Any change to the order, the
        /// encoding or the values changes the code.
        /// </summary>
        public static string GetUrlParamsCode(SortedDictionary<string, string> urlParamsDict)
        {
            string sortedString = "";
            foreach (KeyValuePair<string, string> kvp in urlParamsDict)
            {
                if (sortedString.Length > 0)
                {
                    sortedString += "&";
                }
                sortedString += (kvp.Key + "=" + kvp.Value);
            }
            string code = GetMd5(DesNicaiAndBase64(sortedString));
            return code;
        }
        
        /// <summary>
        /// Signs the raw values but emits them URL-encoded. For {a:"1", b:"x y"} the signed text is
        /// "a=1&amp;b=x y" and the output is "a=1&amp;b=x+y&amp;" followed by nicaiKey=code.
        /// </summary>
        public static string GetUrlParamsWithNicai(string nicaiKey, SortedDictionary<string, string> urlParamsDict)
        {
            string code = GetUrlParamsCode(urlParamsDict);
            string urlParams = "";
            foreach (KeyValuePair<string, string> kvp in urlParamsDict)
            {
                if (urlParams.Length > 0)
                {
                    urlParams += "&";
                }
                urlParams += (kvp.Key + "=" + WebUtility.UrlEncode(kvp.Value));
            }
            urlParams += "&" + nicaiKey + "=" + code;
            return urlParams;
        }

        /// <summary>
        /// Returns the URL-encoded query in key order with no signature appended.
        /// </summary>
        public static string GetUrlParamsWithoutNicai(SortedDictionary<string, string> urlParamsDict)
        {
            string sortedString = "";
            foreach (KeyValuePair<string, string> kvp in urlParamsDict)
            {
                if (sortedString.Length > 0)
                {
                    sortedString += "&";
                }
                sortedString += (kvp.Key + "=" + kvp.Value);
            }
            
            string urlParams = "";
            foreach (KeyValuePair<string, string> kvp in urlParamsDict)
            {
                if (urlParams.Length > 0)
                {
                    urlParams += "&";
                }
                urlParams += (kvp.Key + "=" + WebUtility.UrlEncode(kvp.Value));
            }
            return urlParams;
        }

        /// <summary>
        /// Adds a trailing slash only when missing, so relative paths can be appended directly.
        /// </summary>
        public static string AdjustUrl(string url)
        {
            if (!url.EndsWith("/"))
                return url + "/";
            return url;
        }

        /// <summary>
        /// URL-to-texture cache used by HttpImg and the preload coroutine. Nothing in this class
        /// removes entries, so textures stay in memory for the life of the host object.
        /// </summary>
        private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        
        /// <summary>
        /// Empty or null URLs log a warning and stop before any request is made.
        /// </summary>
        private IEnumerator HttpPreloadImgCoroutine(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                GameLogger.LogWarning("HttpImgCoroutine : URL is empty or null.");
                yield break;
            }

            using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url))
            {
                // Yields until the request finishes, then inspects the result. Failures only log,
                // so nothing is cached and later HttpImg calls download again.
                yield return uwr.SendWebRequest();
                if (uwr.result == UnityWebRequest.Result.ConnectionError || uwr.result == UnityWebRequest.Result.ProtocolError)
                {
                    GameLogger.LogWarning(uwr.error);
                }
                else
                {
                    Texture2D tex = DownloadHandlerTexture.GetContent(uwr);
                    _inst.textures[url] = tex;
                }
            }
        }

        /// <summary>
        /// Downloads the texture, assigns it to img as a Sprite and caches it. Errors only log a
        /// warning.
        /// </summary>
        private IEnumerator HttpImgCoroutine(Image img, string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                GameLogger.LogWarning("HttpImgCoroutine : URL is empty or null.");
                yield break;
            }

            using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url))
            {
                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    GameLogger.LogWarning(uwr.error);
                }
                else
                {
                    // The image may have been destroyed while the download was in flight. In that
                    // case the coroutine exits, and the downloaded texture is neither assigned nor
                    // cached.
                    if (img.IsDestroyed())
                        yield break;

                    Texture2D tex = DownloadHandlerTexture.GetContent(uwr);

                    img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                    // A second request for the same URL overwrites the cache entry with the newer
                    // texture.
                    _inst.textures[url] = tex;
                }
            }
        }

        /// <summary>
        /// Downloads an image and saves it as a PNG file under the app's persistent data folder.
        /// </summary>
        public static void HttpImgPngToNative(string url)
        {
            inst.StartCoroutine(inst.HttpImgCoroutine(url));
        }
        /// <summary>
        /// Overload of HttpImgCoroutine with no Image argument: it writes the file instead of
        /// assigning a sprite.
        /// </summary>
        private IEnumerator HttpImgCoroutine(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                GameLogger.LogWarning("HttpImgCoroutine : URL is empty or null.");
                yield break;
            }
            using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url))
            {
                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    GameLogger.LogWarning(uwr.error);
                }
                else
                {

                    Texture2D tex = DownloadHandlerTexture.GetContent(uwr);
                    byte[] t =tex.EncodeToPNG();
                    // The texture is only needed to produce PNG bytes, so it is destroyed right
                    // after encoding.
                    UnityEngine.Object.Destroy(tex);
                    // Uses a fixed file name, so each successful download overwrites the previous
                    // file.
                    File.WriteAllBytes(Application.persistentDataPath + "/beauty_share.png", t);
                }
            }
        }

        private IEnumerator HttpGetCoroutine(string url, int timeout, System.Action<int, string> cb)
        {
            using (UnityWebRequest uwr = UnityWebRequest.Get(url))
            {
                // Timeout is set before sending. A value of 0 means UnityWebRequest applies no
                // timeout.
                uwr.timeout = timeout;
                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    if (cb != null)
                        cb(-1, uwr.error);
                }
                else
                {
                    if (cb != null)
                        cb(0, uwr.downloadHandler.text);
                }
            }
        }

        /// <summary>
        /// Error codes: -1 for network failure, -2 for an HTTP error status, 0 with the body on
        /// success.
        /// </summary>
        private IEnumerator HttpGetCoroutine2(string url, int timeout, System.Action<int, string> cb)
        {
            using (UnityWebRequest uwr = UnityWebRequest.Get(url))
            {
                uwr.timeout = timeout;
                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError)
                {
                    //网络错误
                    if (cb != null)
                        cb(-1, uwr.error);
                }
                else if (uwr.isHttpError)
                {
                    //http错误
                    if (cb != null)
                        cb(-2, uwr.error);
                }
                else
                {
                    if (cb != null)
                        cb(0, uwr.downloadHandler.text);
                }
            }
        }
        private IEnumerator HttpGetCoroutine3(string url, int timeout, System.Action<int, string> cb)
        {
            using (UnityWebRequest uwr = UnityWebRequest.Get(url))
            {
                uwr.timeout = timeout;
                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    if (cb != null)
                        cb((int)uwr.responseCode, uwr.error);
                }
                else
                {
                    // Success always reports 200, even when the server returned another 2xx
                    // status.
                    if (cb != null)
                        cb(200, uwr.downloadHandler.text);
                }
            }
        }

        /// <summary>
        /// Form POST coroutine shared by HttpPost. The callback is optional, and its codes match
        /// HttpGetCoroutine.
        /// </summary>
        private IEnumerator HttpPostCoroutine(string serverURL, WWWForm form, int timeout, System.Action<int, string> cb = null)
        {
            using (UnityWebRequest uwr = UnityWebRequest.Post(serverURL, form))
            {
                uwr.timeout = timeout;
#pragma warning disable 618
                yield return uwr.SendWebRequest();
#pragma warning restore 618
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    if (cb != null)
                        cb(-1, uwr.error);
                }
                else
                {
                    if (cb != null)
                        cb(0, uwr.downloadHandler.text);
                }
            }
        }

        /// <summary>
        /// Form POST coroutine for HttpPost2, with the -1 and -2 split used by HttpGetCoroutine2.
        /// </summary>
        private IEnumerator HttpPostCoroutine2(string serverURL, WWWForm form, int timeout, System.Action<int, string> cb = null)
        {
            using (UnityWebRequest uwr = UnityWebRequest.Post(serverURL, form))
            {
                uwr.timeout = timeout;
                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError)
                {
                    //网络错误
                    if (cb != null)
                        cb(-1, uwr.error);
                }
                else if (uwr.isHttpError)
                {
                    //http错误
                    if (cb != null)
                        cb(-2, uwr.error);
                }
                else
                {
                    if (cb != null)
                        cb(0, uwr.downloadHandler.text);
                }
            }
        }

        /// <summary>
        /// Multipart POST coroutine used by the string overload of HttpPost, with 0 or -1 codes.
        /// </summary>
        private IEnumerator HttpPostCoroutine(string serverURL, List<IMultipartFormSection> lstformData, int timeout, System.Action<int, string> cb = null)
        {
            using (UnityWebRequest uwr = UnityWebRequest.Post(serverURL, lstformData))
            {
                uwr.timeout = timeout;
                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    if (cb != null)
                        cb(-1, uwr.error);
                }
                else
                {
                    if (cb != null)
                        cb(0, uwr.downloadHandler.text);
                }
            }
        }

        #endregion

        #region url

        /// <summary>
        /// A second signing scheme: MD5 over the raw sorted "k=v&amp;…" string with a fixed suffix
        /// appended, lowercased and added as "code" after the URL-encoded parameters.
        /// </summary>
        public static string GetUrlParamsWithCode(SortedDictionary<string, string> urlParamsDict)
        {
            //需要签名的参数
            string sortedString = "";
            foreach (KeyValuePair<string, string> kvp in urlParamsDict)
            {
                if (sortedString.Length > 0)
                {
                    sortedString += "&";
                }
                sortedString += (kvp.Key + "=" + kvp.Value);
            }

            string util = "YOUR_API_SIGN_SECRET";
            // The suffix is appended after the joined pairs, so it takes part in the hash but is
            // never sent.
            string code = GetMd5(sortedString + util);

            //拼接
            string urlParams = "";
            foreach (KeyValuePair<string, string> kvp in urlParamsDict)
            {
                if (urlParams.Length > 0)
                {
                    urlParams += "&";
                }
                urlParams += (kvp.Key + "=" + WebUtility.UrlEncode(kvp.Value));
            }
            // GetMd5 returns uppercase hex, and lowercasing here gives the form this scheme sends.
            urlParams += "&code=" + code.ToLower();
            return urlParams;
        }
        #endregion
        #region math

        /// <summary>
        /// Clamps each axis on its own, in place, through the ref parameter.
        /// </summary>
        public static void Clamp(ref Vector2 v, Vector2 min, Vector2 max)
        {
            v.x = Mathf.Clamp(v.x, min.x, max.x);
            v.y = Mathf.Clamp(v.y, min.y, max.y);
        }

        /// <summary>
        /// Skips the square root. Use it for comparing distances or checking them against a squared
        /// radius.
        /// </summary>
        public static float DistanceSquared(Vector2 pt1, Vector2 pt2)
        {
            float d1 = pt1.x - pt2.x;
            float d2 = pt1.y - pt2.y;
            return d1 * d1 + d2 * d2;
        }

        /// <summary>
        /// Rotates v counterclockwise in place by angle radians around pt. Example: v = (2,1)
        /// around pt = (1,1) by π/2 gives offset (1,0), which becomes (0,1), so v = (1,2).
        /// </summary>
        public static void Rotate(ref Vector2 v, Vector2 pt, float angle)
        {
            float sinAngle = Mathf.Sin(angle);
            float cosAngle = Mathf.Cos(angle);
            // Shortcut for rotation about the origin. val holds the new x so the old x is still
            // available when y is computed.
            if (pt.x == 0 && pt.y == 0)
            {
                float val = v.x * cosAngle - v.y * sinAngle;
                v.y = v.y * cosAngle + v.x * sinAngle;
                v.x = val;
                return;
            }

            float o1 = v.x - pt.x;
            float o2 = v.y - pt.y;
            v.x = o1 * cosAngle - o2 * sinAngle + pt.x;
            v.y = o2 * cosAngle + o1 * sinAngle + pt.y;
        }

        /// <summary>
        /// Segment-segment intersection in parametric form. ua and ub give each intersection's
        /// position along AB and CD, and the point is written to pt only when both lie in [0,1],
        /// endpoints included.
        /// </summary>
        public static bool GetIntersectPoint(Vector2 A, Vector2 B, Vector2 C, Vector2 D, ref Vector2 pt)
        {
            if ((A.x == B.x && A.y == B.y) || (C.x == D.x && C.y == D.y))
                return false;
            // A zero denominator means the segments are parallel or collinear, and both cases are
            // reported as no intersection.
            float denominator = (D.y - C.y) * (B.x - A.x) - (D.x - C.x) * (B.y - A.y);
            if (denominator == 0) return false;
            float ua = ((A.y - C.y) * (D.x - C.x) - (A.x - C.x) * (D.y - C.y)) / denominator;
            float ub = ((A.y - C.y) * (B.x - A.x) - (A.x - C.x) * (B.y - A.y)) / denominator;
            // Example: A(0,0) B(2,2) with C(0,2) D(2,0) gives denominator -8 and ua = ub = 0.5, so
            // pt = (1,1).
            if (ua < 0 || ua > 1 || ub < 0 || ub > 1)
            {
                return false;
            }
            pt.x = A.x + ua * (B.x - A.x);
            pt.y = A.y + ua * (B.y - A.y);
            return true;
        }

        /// <summary>
        /// Finds where segment AB meets a circle's boundary when approaching along dir1. First it
        /// intersects AB with the circle's diameter perpendicular to dir1, then it steps back along
        /// dir1 to the rim. pt is set only on success.
        /// </summary>
        public static bool GetIntersectPoint(Vector2 A, Vector2 B, Vector2 dir1, Vector2 center, float radius, ref Vector2 pt)
        {
            // (dir1.y, -dir1.x) is dir1 turned a quarter turn. Scaled by radius, it gives the
            // diameter ends pt1 and pt2 on either side of center.
            Vector2 line = new Vector2(dir1.y, -dir1.x) * radius;
            Vector2 pt1 = center + line;
            Vector2 pt2 = center - line;

            var tmpPt = default(Vector2);
            if (!GetIntersectPoint(A, B, pt1, pt2, ref tmpPt))
            {
                return false;
            }

            Vector2 v = center - tmpPt;
            // angle holds a distance, half the chord length at the crossing point. Example: center
            // (0,0), radius 5, dir1 (1,0), crossing at (0,3): sqrt(25-9) = 4, so pt = (-4,3), on
            // the circle when dir1 has unit length.
            float angle = Mathf.Sqrt(radius * radius - Vector2.Dot(v, v));
            Vector2 pt0 = tmpPt - dir1 * angle;
            pt.Set(pt0.x, pt0.y);
            return true;
        }

        /// <summary>
        /// Samples a cubic Bézier in x and y with t = 0, 1/segments, … (segments-1)/segments, then
        /// appends destination. Points are added to the existing list without clearing it. The path
        /// gains segments+1 points, or only destination when segments is 0.
        /// </summary>
        public static void GetCubicBezierVertices(Vector3 origin, Vector2 control1, Vector2 control2, Vector3 destination, int segments, List<Vector3> path)
        {
            float t = 0;
            for (int i = 0; i < segments; i++)
            {
                float x = Mathf.Pow(1 - t, 3) * origin.x + 3.0f * Mathf.Pow(1 - t, 2) * t * control1.x + 3.0f * (1 - t) * t * t * control2.x + t * t * t * destination.x;
                float y = Mathf.Pow(1 - t, 3) * origin.y + 3.0f * Mathf.Pow(1 - t, 2) * t * control1.y + 3.0f * (1 - t) * t * t * control2.y + t * t * t * destination.y;
                // The control points are 2D, so depth is interpolated linearly from origin.z to
                // destination.z instead of following the curve.
                float z = Mathf.Lerp(origin.z, destination.z, (float)i / segments);
                path.Add(new Vector3(x, y, z));
                t += 1.0f / segments;
            }
            path.Add(destination);
        }
        #endregion

        #region util
        /// <summary>
        /// The pattern needs one or more 1s, then one or more digits from 3 to 9, then nine more
        /// digits. It is anchored only at the start.
        /// </summary>
        public static bool CheckPhoneNumberFormat(string phoneNum)
        {
            return Regex.IsMatch(phoneNum, @"^[1]+[3-9]+\d{9}");
        }
        /// <summary>
        /// The * quantifier lets an empty string pass as a number.
        /// </summary>
        public static bool CheckIsNumber(string strNumber)
        {
            return Regex.IsMatch(strNumber, @"^[0-9]*$");
        }
        /// <summary>
        /// Exactly six digits.
        /// </summary>
        public static bool CheckVerificationCodeFormat(string strNumber)
        {
            return Regex.IsMatch(strNumber, @"^\d{6}$");
        }
        /// <summary>
        /// 6 to 20 ASCII letters or digits, in any mix.
        /// </summary>
        public static bool CheckPasswordFormat(string strNumber)
        {
            return Regex.IsMatch(strNumber, @"^[0-9a-zA-Z]{6,20}$");
        }

        /// <summary>
        /// The lookaheads require at least one letter and at least one digit within the same 6–20
        /// alphanumeric limit.
        /// </summary>
        public static bool CheckResetPasswordFormat(string strNumber)
        {
            return Regex.IsMatch(strNumber, @"^(?=.*?[a-zA-Z])(?=.*?[0-9])[a-zA-Z0-9]{6,20}$");
        }

        /// <summary>
        /// Cuts str to a display width of length, counting characters in the 一–龥 range as 2 and all
        /// others as 1. Example: "ab中文" with length 4 returns "ab中", and with length 3 returns
        /// "ab", because 中 would overshoot.
        /// </summary>
        public static string CheckUserNameLengthLimit(string str,int length )
        {
            // Matches a single character from 一 to 龥, the common CJK ideograph block.
            Regex regex = new Regex("^[一-龥]$");
            int retLength = 0;
            int atPos = 0;
            for (int i = 0; i < str.Length; ++i)
            {
                if (regex.IsMatch(str.Substring(i, 1)))
                {
                    retLength += 2;
                }
                else
                {
                    retLength += 1;
                }

                // Stops as soon as the width reaches or passes the limit. When the limit is
                // passed, the character that overshot is excluded.
                if (retLength == length)
                {
                    atPos = i;
                    break;
                }
                else if (retLength > length)
                {
                    atPos = i - 1;
                    break;
                }
            }
            // If the loop finishes without reaching the limit, atPos stays 0 and the whole string
            // is returned.
            if (atPos == 0)
            {
               // Replaces each unpaired UTF-16 surrogate code unit (\p{Cs}) with the Unicode
               // replacement character.
               return Regex.Replace(str, @"\p{Cs}", "�");
            }
            return Regex.Replace(str.Substring(0, atPos + 1), @"\p{Cs}", "�");
        }

        /// <summary>  
        /// 验证15位身份证  
        /// </summary>  
        /// <param name="Id"></param>  
        /// <returns></returns>  
        public static bool CheckIDCard15(string Id)
        {
            // Must parse as a long of at least 10^14, which rules out letters and numbers with
            // fewer than 15 digits.
            long n = 0;
            if (long.TryParse(Id, out n) == false || n < Math.Pow(10, 14))
            {
                return false;//数字验证  
            }
            // The first two characters must appear in the fixed code list, which uses 'x' between
            // entries as a separator.
            if ("11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91".IndexOf(Id.Remove(2)) == -1)
            {
                return false;//省份验证  
            }
            // Characters 6 to 11 are yyMMdd. Dashes are inserted at 4 and then at 2, producing
            // "yy-MM-dd" for DateTime.TryParse.
            string birth = Id.Substring(6, 6).Insert(4, "-").Insert(2, "-");
            DateTime time = new DateTime();
            if (DateTime.TryParse(birth, out time) == false)
            {
                return false;//生日验证  
            }
            return true;//符合15位身份证标准  
        }
        /// <summary>  
        /// 验证18位身份证  
        /// </summary>  
        /// <param name="Id"></param>  
        /// <returns></returns>  
        public static bool CheckIDCard18(string Id)
        {
            // Any length other than 18 is rejected before parsing.
            if (Id.Length != 18)
            {
                return false;
            }

            long n = 0;
            // The first 17 characters must form a number of at least 10^16. The whole string, with
            // x or X replaced by 0, must also parse, so only the last position may be a letter.
            if (long.TryParse(Id.Remove(17), out n) == false || n < Math.Pow(10, 16) || long.TryParse(Id.Replace('x', '0').Replace('X', '0'), out n) == false)
            {
                return false;//数字验证  
            }
            if ("11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91".IndexOf(Id.Remove(2)) == -1)
            {
                return false;//省份验证  
            }
            // Characters 6 to 13 are yyyyMMdd. The dashes are inserted right-to-left so that the
            // first insertion does not shift the second position.
            string birth = Id.Substring(6, 8).Insert(6, "-").Insert(4, "-");
            DateTime time = new DateTime();
            if (DateTime.TryParse(birth, out time) == false)
            {
                return false;//生日验证  
            }
            
            string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
            string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
            char[] Ai = Id.Remove(17).ToCharArray();
            int sum = 0;
            // The weighted sum uses each of the first 17 digits times its weight from Wi. The
            // remainder mod 11 indexes arrVarifyCode, which gives the expected last character.
            for (int i = 0; i < 17; i++)
            {
                sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
            }
            int y = -1;
            // y receives sum mod 11, which is always 0 to 10 for a non-negative sum and therefore
            // a valid index.
            Math.DivRem(sum, 11, out y);
            if (arrVarifyCode[y] != Id.Substring(17, 1).ToLower())
            {
                return false;//校验码验证  
            }
            return true;//符合GB11643-1999标准  
        }

        /// <summary>
        /// Throws FormatException for text that is not valid Base64.
        /// </summary>
        public static byte[] DecodeBase64(string source)
        {
            return System.Convert.FromBase64String(source);
        }

        //转换方法

        public static int[] StrArr2IntArr(string[] strs)
        {
            // Entries that do not parse become 0 because TryParse sets its out value to 0. Length
            // and order are kept.
            var res = new List<int>();
            for (int i = 0, icount = strs.Length; i < icount; ++i)
            {
                int v = 0;
                int.TryParse(strs[i], out v);
                res.Add(v);
            }
            return res.ToArray();
        }

        
        /// <summary>
        /// Returns a fixed platform string whatever the device.
        /// </summary>
        public static string GetDeviceName()
        {
            return  "android";
        }
        
        /// <summary>
        /// Generates the ID once and saves it to PlayerPrefs immediately. Later calls return the
        /// same value until the key is deleted or the app data is cleared.
        /// </summary>
        public static string GetDeviceUUID()
        {
            string uuid = PlayerPrefs.GetString("device_uuid", "");
            if (uuid == null || uuid.Length == 0)
            {
                uuid = Utils.GenerateDeviceUUID();
                PlayerPrefs.SetString("device_uuid", uuid);
                PlayerPrefs.Save();
            }
            return uuid;
        }

        /// <summary>
        /// The MD5 hex of a new GUID is always 32 characters, so Substring(0, 32) keeps the whole
        /// hash.
        /// </summary>
        public static string GenerateDeviceUUID()
        {
            return Utils.GetMd5(System.Guid.NewGuid().ToString()).Substring(0, 32);
        }
        #endregion
        /// <summary>
        /// Appends every non-.meta file under dir, recursing depth first. Files in a folder are
        /// listed before files in its subfolders.
        /// </summary>
        public static void GetAllFiles(string dir, List<string> list)
        {
            foreach (var file in System.IO.Directory.GetFiles(dir))
            {
                if (System.IO.Path.GetExtension(file) != ".meta")
                {
                    list.Add(file);
                }
            }
            foreach (var subDir in System.IO.Directory.GetDirectories(dir))
            {
                GetAllFiles(subDir, list);
            }
        }

        /// <summary>
        /// Reads the language last set by InitLang or SetLang.
        /// </summary>
        public static string GetLang()
        {
            return Global.lang;
        }

        /// <summary>
        /// A saved preference wins. Otherwise the SDK's system language is used, and false means
        /// neither source gave a value, leaving Global.lang unchanged.
        /// </summary>
        public static bool InitLang()
        {
            string lang = PlayerPrefs.GetString("lang", "");
            if (lang != "")
            {
                Global.lang = lang;
                return true;
            }

            //if there is no lang set,get the default language type from system main language
            lang = Framework4Unity.Instance.sdkInterface.GetLangType();
            // Only a non-null, non-empty SDK value is accepted.
            if(lang != null && lang.Length > 0)
            {
                Global.lang = lang;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets and immediately saves the language, so InitLang picks it up on the next launch.
        /// </summary>
        public static void SetLang(string lang = "CN")
        {
            Global.lang = lang;
            PlayerPrefs.SetString("lang", Global.lang);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Ignores processName and quits the app with exit code 0.
        /// </summary>
        public static void killProcess(string processName)
        {
            Application.Quit(0);
        }

        /// <summary>
        /// A JSON store kept in its own file, separate from Unity's PlayerPrefs. A missing file
        /// gives an empty object, and malformed JSON makes JObject.Parse throw.
        /// </summary>
        public static JObject LoadPlayerPrefs()
        {
            string file = Application.persistentDataPath + "/PlayerPrefs.json";
            if (System.IO.File.Exists(file))
            {
                return JObject.Parse(System.IO.File.ReadAllText(file));
            }
            return new JObject();
        }

        /// <summary>
        /// Rewrites the whole file each time, replacing its previous contents.
        /// </summary>
        public static void SavePlayerPrefs(JObject jobj)
        {
            System.IO.File.WriteAllText(Application.persistentDataPath + "/PlayerPrefs.json", jobj.ToString());
        }

        /// <summary>
        /// Thin wrapper over PlayerPrefs. Changes are written to disk only when PlayerPrefs.Save
        /// runs or the app exits normally.
        /// </summary>
        public static void SetString(string name, string data)
        {
            PlayerPrefs.SetString(name, data);
        }
        public static void SetInt(string name, int data)
        {
            PlayerPrefs.SetInt(name, data);
        }

        public static void SetFloat(string name, float data)
        {
            PlayerPrefs.SetFloat(name, data);
        }

        public static string GetString(string name, string defaultValue = "")
        {
            return PlayerPrefs.GetString(name, defaultValue);
        }

        public static int GetInt(string name, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(name, defaultValue);
        }

        public static float GetFloat(string name, float defaultValue = 0.0f)
        {
            return PlayerPrefs.GetFloat(name, defaultValue);
        }

        public static void DeleteKey(string name)
        {
            PlayerPrefs.DeleteKey(name);
        }
        #region 时间

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC. This is the base that the server-time offset
        /// is added to.
        /// </summary>
        public static long Tick
        {
            get
            {
                System.DateTime nowTime = System.DateTime.Now;
                nowTime = nowTime.ToUniversalTime();
                return (nowTime.Ticks - 621355968000000000L) / 10000L;
            }
        }

        /// <summary>
        /// Both DateTime.Now and epochTime are local times, so their difference gives Unix seconds.
        /// </summary>
        public static long GetTimeStamp()
        {
            TimeSpan timeSpan = DateTime.Now - epochTime;
            return (long)timeSpan.TotalSeconds;
        }

        /// <summary>
        /// Same as GetTimeStamp but in milliseconds.
        /// </summary>
        public static long GetTimeStampMs()
        {
            TimeSpan timeSpan = DateTime.Now - epochTime;
            return (long)timeSpan.TotalMilliseconds;
        }

        public static string GetTimeStampStr()
        {
            TimeSpan timeSpan = DateTime.Now - epochTime;
            return ((long)timeSpan.TotalSeconds).ToString();
        }

        /// <summary>
        /// The epoch is not converted to local time here, so the result is a UTC-based wall time,
        /// unlike the string overload.
        /// </summary>
        public static DateTime GetDateTime(int timeStamp)
        {
            System.DateTime dateTimeStart = new System.DateTime(1970, 1, 1);   
            long lTime = timeStamp * 10000000L;
            System.TimeSpan toNow = new System.TimeSpan(lTime);
            
            return dateTimeStart.Add(toNow);
        }
        /// <summary>
        /// Adding seven zeros multiplies the seconds by 10,000,000 to give ticks, so "10" becomes
        /// 100,000,000 ticks, or 10 s. The result is local time.
        /// </summary>
        public static DateTime GetDateTime(string timeStamp)
        {
            System.DateTime dateTimeStart = new System.DateTime(1970, 1, 1).ToLocalTime();
            // long.Parse throws if timeStamp is not a plain integer.
            long lTime =long.Parse(timeStamp + "0000000");
            System.TimeSpan toNow = new System.TimeSpan(lTime);
           
            return dateTimeStart.Add(toNow);
        }

        /// <summary>
        /// Server milliseconds added to the local epoch, giving the server's current time in local
        /// wall-clock form.
        /// </summary>
        public static DateTime GetServerDateTime()
        {
            return epochTime.AddMilliseconds(GetServerNowTime());
        }

        /// <summary>
        /// The server value is in seconds. The difference from the local millisecond clock is
        /// stored so later reads follow the server clock without further calls.
        /// </summary>
        public static void SetServerTime(double _serverNowTime)
        {
            timeDifferences = (long)(_serverNowTime * 1000) - Utils.Tick;
        }

            /// <summary>
            /// Also records the server start time in milliseconds. Zero or negative start values
            /// leave the previous start time in place.
            /// </summary>
            public static void SetServerTime(double _serverNowTime, double _serverStartTime)
        {
            timeDifferences = (long)(_serverNowTime * 1000) - Utils.Tick;
            if (_serverStartTime > 0)
            {
                serverStartTime = (long)(_serverStartTime * 1000);
            }
        }

        /// <summary>
        /// Until SetServerTime runs, timeDifferences is 0 and this returns the local clock.
        /// </summary>
        public static long GetServerNowTime()
        {
            return (Utils.Tick + timeDifferences);
        }

        public static long GetServerStartTime()
        {
            return serverStartTime;
        }
        
        /// <summary>
        /// Returns seconds since the server start. A positive serverNowTime, given in seconds, is
        /// used directly; otherwise the current server time is derived from the stored offset.
        /// </summary>
        public static double GetServerTimeElapse(double serverNowTime = 0)//单位s
        {
            if (serverNowTime > 0)
            {
                return serverNowTime - (serverStartTime * 0.001);
            }
            return (Utils.Tick + timeDifferences - serverStartTime) * 0.001;
        }

        /// <summary>
        /// Minutes are not wrapped, so 3725 seconds gives "62:05".
        /// </summary>
        public static string FormatTime(int leftTime)//sec
        {
            int sec = leftTime % 60;
            string smin = String.Format("{0:D2}", leftTime / 60);
            string ssec = String.Format("{0:D2}", sec);
            return smin + ":" + ssec;
        }
        
        /// <summary>
        /// Server clock minus local clock in milliseconds, set by SetServerTime and read by
        /// GetServerNowTime and GetServerTimeElapse.
        /// </summary>
        private static long timeDifferences = 0;
        /// <summary>
        /// Server start time in milliseconds since the epoch, or 0 until SetServerTime receives a
        /// positive start value.
        /// </summary>
        private static long serverStartTime = 0;
        /// <summary>
        /// The Unix epoch converted to local time, used so that subtracting DateTime.Now gives Unix
        /// time.
        /// </summary>
        private static DateTime epochTime = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();

        #endregion

        /// <summary>
        /// An empty or whitespace btnName binds root itself. Transform.Find accepts a slash path
        /// relative to root, and the listener is added on every call, so repeated binding stacks
        /// handlers.
        /// </summary>
        public static void BindButton(Transform root, string btnName, UnityAction func)
        {
            Transform btnTran;
            if (string.IsNullOrWhiteSpace(btnName))
            {
                btnTran = root;
            }
            else
            {
                btnTran = root.Find(btnName);
            }
            if (btnTran != null)
            {
                var btn = btnTran.gameObject.GetComponent<Button>();
                // A node found without a Button is skipped silently. Only a missing node logs a
                // warning.
                if (btn != null)
                {
                    btn.onClick.AddListener(func);
                }
            }
            else
            {
                GameLogger.LogWarning("Failed to bind button : " + btnName + " GameObject : " + root.gameObject.name);
            }
        }
        
        //获取uniwebview的坐标和大小
        public static Rect GetUniWebViewFrame(Vector2 uiBL, Vector2 uiTR)
        {
            // Converts a UI rectangle, given relative to the canvas center, into screen pixels
            // with a top-left origin. Example: UI 1280x720, screen 2560x1440, corners (-100,-50)
            // and (100,50) give Rect(1080, 620, 400, 200).
            Vector2 screenWidth =  Framework4Unity.Instance.sdkInterface.GetDisplayMetrics();
            float uiWidth = Position.uiWidth;
            float uiHeight = Position.uiHeight;

            Vector2 center = new Vector2(uiWidth * 0.5f, uiHeight * 0.5f);
            uiBL = uiBL + center;
            uiTR = uiTR + center;

            float w = screenWidth.x * uiBL.x / uiWidth;
            // The y origin is flipped. Distance from the top of the UI to the rectangle's top edge
            // becomes the screen y.
            float h = screenWidth.y * (uiHeight - uiTR.y) / uiHeight;
            float aw = screenWidth.x * (uiTR.x - uiBL.x) / uiWidth;
            float ah = screenWidth.y * (uiTR.y - uiBL.y) / uiHeight;
            return new Rect(w, h, aw, ah);
        }

        /// <summary>
        /// Animates fnt through evenly spaced values from from to dest, showing one value every
        /// 1/30 s after delay. Values are formatted with separators.
        /// </summary>
        public static void RollNumber(float delay, Text fnt, long from, long dest, uint times)
        {
            // Integer division can leave a remainder, and the last entry is forced to dest to
            // absorb it. From 0 to 10 over 3 steps gives 3, 6, 10; from 0 to 100 over 4 gives 25,
            // 50, 75, 100.
            long step = (dest - from) / times;
            List<long> list = new List<long>();
            for (int i = 0; i < (int)(times - 1); ++i)
            {
                from += step;
                list.Add(from);
            }
            list.Add(dest);
            int index = 0;
            // The action repeats exactly times times, matching the list length, and the captured
            // index moves one entry forward on each call.
            fnt.gameObject.RunAction(Fish.GAction.Sequence(new Fish.GAction[]
            {
                Fish.GAction.DelayTime(delay),
                Fish.GAction.Repeat
                (
                    Fish.GAction.Sequence
                    (
                        new Fish.GAction[]
                        {
                            Fish.GAction.DelayTime(1.0f / 30.0f),
                            Fish.GAction.CallFunc( ()=>
                            {
                                fnt.text = GetGainNumberString(list[index]);
                                ++index;
                            })
                        }
                    ),
                    times
                )
            }));
        }

        /// <summary>
        /// Same rolling animation as RollNumber, for a TextMeshPro label.
        /// </summary>
        public static void RollNumberTMP(float delay, TextMeshProUGUI fnt, long from, long dest, uint times)
        {
            long step = (dest - from) / times;
            List<long> list = new List<long>();
            for (int i = 0; i < (int)(times - 1); ++i)
            {
                from += step;
                list.Add(from);
            }
            list.Add(dest);
            int index = 0;
            fnt.gameObject.RunAction(Fish.GAction.Sequence(new Fish.GAction[]
            {
                Fish.GAction.DelayTime(delay),
                Fish.GAction.Repeat
                (
                    Fish.GAction.Sequence
                    (
                        new Fish.GAction[]
                        {
                            Fish.GAction.DelayTime(1.0f / 30.0f),
                            Fish.GAction.CallFunc( ()=>
                            {
                                fnt.text = GetGainNumberString(list[index]);
                                ++index;
                            })
                        }
                    ),
                    times
                )
            }));
        }

        /// <summary>
        /// Tweens the alpha of the Graphic on root and on every descendant. Each node in the
        /// subtree needs a Graphic component.
        /// </summary>
        public static void FadeTo(Transform root, float alpha, float time = 1.0f)
        {
            root.GetComponent<Graphic>().DOFade(alpha, time);
            for (int i = 0, icount = root.childCount; i < icount; ++i)
            {
                Utils.FadeTo(root.GetChild(i), alpha, time);
            }
        }

        /// <summary>
        /// All grayed graphics share one cached material. If the shader is missing, GetGrayMat
        /// returns null and the graphic falls back to its default material.
        /// </summary>
        public static void SetGray(Graphic graph)
        {
            graph.material = GetGrayMat();
            graph.SetMaterialDirty();
        }

        /// <summary>
        /// Recursion follows only children that have a Graphic. A child without one stops the
        /// descent down that branch.
        /// </summary>
        public static void SetGray(Graphic graph, bool isRecursion)
        {
            if (isRecursion)
            {
                graph.material = GetGrayMat();
                graph.SetMaterialDirty();

                // Recurses through SetGray(child, true), so each descendant with a Graphic gets
                // the shared gray material.
                for (int i = 0; i < graph.transform.childCount; i++)
                {
                    var child = graph.transform.GetChild(i).GetComponent<Graphic>();
                    if (child != null)
                        SetGray(child, isRecursion);
                }
            }
            else
            {
                SetGray(graph);
            }
        }

        /// <summary>
        /// Null restores the Graphic's default material.
        /// </summary>
        public static void SetNormal(Graphic graph)
        {
            graph.material = null;
        }

        /// <summary>
        /// Clears the material on graph. When isRecursion is true it also clears it on descendants
        /// reached through children that have a Graphic.
        /// </summary>
        public static void SetNormal(Graphic graph, bool isRecursion)
        {
            graph.material = null;

            for (int i = 0; isRecursion && i < graph.transform.childCount; i++)
            {
                var child = graph.transform.GetChild(i).GetComponent<Graphic>();
                if (child != null)
                    SetNormal(child, isRecursion);
            }
        }

        /// <summary>
        /// Reparents while keeping the child's local position, rotation, scale and RectTransform
        /// anchors and offsets. SetParent keeps world placement by default, and that would change
        /// these local values.
        /// </summary>
        public static void SetParent(Transform child, Transform parent)
        {
            var localPos = child.localPosition;
            var localRot = child.localRotation;
            var localScale = child.localScale;

            var anchorMin = Vector2.zero;
            var anchorMax = Vector2.zero;
            var offsetMin = Vector2.zero;
            var offsetMax = Vector2.zero;

            RectTransform crect = child.GetComponent<RectTransform>();
            if (crect != null)
            {
                anchorMin = crect.anchorMin;
                anchorMax = crect.anchorMax;
                offsetMin = crect.offsetMin;
                offsetMax = crect.offsetMax;
            }

            // Uses the default worldPositionStays. Unity changes the local values here, and the
            // saved ones are written back immediately after.
            child.SetParent(parent);

            child.localPosition = localPos;
            child.localRotation = localRot;
            child.localScale = localScale;

            if (crect != null)
            {
                crect.anchorMin = anchorMin;
                crect.anchorMax = anchorMax;
                crect.offsetMin = offsetMin;
                crect.offsetMax = offsetMax;
            }
        }

        /// <summary>
        /// Creates the gray material on first successful lookup and reuses it afterwards. While the
        /// shader is missing, each call searches again and returns null.
        /// </summary>
        private static Material GetGrayMat()
        {
            if (grayMat == null)
            {
                var shader = UnityEngine.Shader.Find("UI/Gray");
                if (shader == null)
                {
                    return null;
                }
                grayMat = new Material(shader);
            }

            return grayMat;
        }

        /// <summary>
        /// Shared material cache for SetGray, filled on the first call to GetGrayMat that finds the
        /// shader.
        /// </summary>
        private static Material grayMat = null;
    }
}
