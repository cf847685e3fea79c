/*
 * Shared static helpers for the framework: asset folder paths under streaming assets and
 * persistent data, number conversions rounded to two decimals, a timestamp in milliseconds since
 * the Unix epoch, and an MD5 hex digest of a file. The class also holds a few global settings
 * fields.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using GamePlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using YooAsset;
using ResourcePackage=YooAsset.ResourcePackage;

namespace QFrameWork
{
    public class Util
    {
        public static string LocalFISHABPath = Application.streamingAssetsPath + "/FISH_AB";
        public static string DownFISHABPath = Application.persistentDataPath + "/FISH_AB";
        public static string DownTempPath = Application.persistentDataPath + "/Temp";
        public static int Int(object o) {

            return Convert.ToInt32(o);
        }

        public static float Float(object o) {

            // Rounds to two decimals, so 3.14159 becomes 3.14.
            return (float)Math.Round(Convert.ToSingle(o),2);
        }

        public static double Round(object o)
        {
            // Same rounding as Float but keeps the double result without casting back to float.
            return Math.Round(Convert.ToSingle(o), 2);
        }
        public static long ConvertDateTimeToLong(DateTime time){
            // The epoch is moved into the local time zone, so subtracting a local DateTime gives
            // milliseconds since the Unix epoch.
            DateTime utc = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = time.Subtract(utc);
            return (long)toNow.TotalMilliseconds;
        }

        public static string md5file(string file)
        {
            try
            {
                FileStream fs = new FileStream(file, FileMode.Open);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(fs);
                fs.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // "x2" writes each byte as two lowercase hex digits, so the 16-byte hash
                    // becomes a 32-character string.
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, is rethrown as a plain Exception with the
                // original message appended.
                throw new Exception("md5file() fail, error:" + ex.Message);
            }
        }
        public delegate void LoadGameObjectCompleteHandler(GameObject gobject);
        public static double AnimationTimeScaleTest = 1;
        public string version_data = "";
        public static string gmPlayerTiles = null;

        public static string ClientId = "";
    }
}
