/*
 * Static helpers. FtEncode wraps a string in fixed markers, encrypts it with DES in ECB mode using
 * manual zero padding and returns Base64. GetDeviceUUID makes a device ID from the MD5 of Unity's
 * device identifier once, then reads it back from PlayerPrefs. GetUrlParams builds a query string
 * from a dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace PluginGameCore
{
    public static  class PluginGameUtil
    {
        private static string KEY = "KEY_HERE";
        public static string FtEncode(string strContent)
        {
            var src = "TALNOTIA~" + strContent + "~POKER201309031548";
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Padding = PaddingMode.None;
            des.Mode = CipherMode.ECB;
            // DES requires exactly 8 key bytes, so KEY must encode to 8 ASCII bytes or setting Key
            // throws.
            var default_bit = Encoding.ASCII.GetBytes(KEY);
            des.Key = default_bit;
            byte[] src_bit = Encoding.UTF8.GetBytes(src);
            // With padding set to None, the input is rounded up to the next multiple of 8 and
            // filled with zero bytes. For example, 20 bytes become 24, and 24 bytes become 32, so
            // an already aligned input gains a full zero block.
            byte[] src_work = new byte[src_bit.Length / 8 * 8 + 8];
            for (var i = 0; i < src_work.Length; i++)
            {
                src_work[i] = 0;
            };
            Array.Copy(src_bit, src_work, src_bit.Length);
            ICryptoTransform encrypt = des.CreateEncryptor();
            var final = encrypt.TransformFinalBlock(src_work, 0, src_work.Length);
            var result = Convert.ToBase64String(final);

            // An empty Base64 result is replaced with the text "error".
            if (result.Equals(""))
            {
                result = "error";
            }
            return result;
        }


        //MD5 hash
		public static string GetDeviceUUID()
		{
            // The ID is stored under "device_uuid_fish" and generated only while that entry is
            // empty.
            string deviceUUid = PlayerPrefs.GetString("device_uuid_fish","");
            if(deviceUUid==null || deviceUUid.Length==0)
            {
                deviceUUid = GenerateDeviceUUID();
                
                PlayerPrefs.SetString("device_uuid_fish",deviceUUid);
                PlayerPrefs.Save();
            }
            Debug.Log("[SDKInterface]GetDeviceUUID :" + deviceUUid);
			return deviceUUid;
		}

        public static string GenerateDeviceUUID()
        {
            string identifier = SystemInfo.deviceUniqueIdentifier;
            Debug.Log("[SDKInterface]GenerateDeviceUUID identifier:" + identifier);
        
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(identifier);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                // MD5 gives 16 bytes, which is 32 uppercase hex characters, so the substring keeps
                // the whole hash.
                var finalStr = sb.ToString().Substring(0,32);
                Debug.Log("[SDKInterface]GenerateDeviceUUID:" + finalStr);
                return finalStr;
            }
        }

        



        /// <summary>
        /// Returns key=value pairs joined with "&amp;". Values are URL-encoded, with spaces
        /// becoming "+", while keys are not encoded. A null value leaves an empty right side, so
        /// {a:"x y", b:null} gives "a=x+y&amp;b=". Pairs follow the dictionary's enumeration order.
        /// </summary>
        public static string GetUrlParams(Dictionary<string, object> urlParamsDict)
        {
            string query = "";
            foreach (var item in urlParamsDict)
            {
                if (query.Length > 0)
                {
                    query += "&";
                }
                query = query + item.Key + "=" + item.Value?.ToString();
            }
            string queryEncode = "";
            foreach (var item in urlParamsDict)
            {
                if (queryEncode.Length > 0)
                {
                    queryEncode += "&";
                }
                queryEncode = queryEncode + item.Key + "=" + WebUtility.UrlEncode(item.Value?.ToString());
            }
            return queryEncode;
        }

    }
}
