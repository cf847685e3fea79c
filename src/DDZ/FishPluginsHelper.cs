/*
 * Holds plugin settings taken from a host JSON object, and builds signed URL query strings.
 * SetFishParams copies each known key into a static field of the same name. GetUrlParams and
 * GetUrlParamsWithNicai join the sorted parameters into a query string and append a code from
 * GetUrlParamsCode. That code is built from the raw joined parameters: they are wrapped in fixed
 * text, DES-ECB encrypted block by block with a fixed key, Base64 encoded, and then MD5 hashed
 * into uppercase hex.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DDZ
{
    public static class FishPluginsHelper
    {
        /// <summary>
        /// SDKgame
        /// </summary>
        public static string SdkGameID;
        /// <summary>
        /// Instance Id
        /// </summary>
        public static string ClientId;
        public static string SdkUrl;
        public static string SrvUrl;
        public static string FishBasePackageName;
        /// <summary>
        /// Instance package 
        /// </summary>
        public static string FishPackageName;
        /// <summary>
        /// cdn url
        /// </summary>
        public static string CdnUrl1;
        /// <summary>
        /// cdn ver
        /// </summary>
        public static string CdnVer;
        public static string CdnUrl2;
        /// <summary>
        /// json
        /// </summary>
        /// <param name="jObject"></param>
        public static void SetFishParams(JObject jObject)
        {
            // Each local has the same name as a static field, so nameof yields the JSON key and
            // the class prefix is needed to assign the field. TryGetValue matches the key with
            // exact case, and an absent key leaves the field as it was. ToString gives the raw
            // text of a string value, and JSON text for an object or an array.
            JToken SdkGameID = default;
            if (jObject.TryGetValue(nameof(SdkGameID), out SdkGameID))
            {
                FishPluginsHelper.SdkGameID = SdkGameID.ToString(); 
            }
            JToken ClientId = default;
            if (jObject.TryGetValue(nameof(ClientId), out ClientId))
            {
                FishPluginsHelper.ClientId = ClientId.ToString();
            }
            JToken SdkUrl = default;
            if (jObject.TryGetValue(nameof(SdkUrl), out SdkUrl))
            {
                FishPluginsHelper.SdkUrl = SdkUrl.ToString();
            }
            JToken SrvUrl = default;
            if (jObject.TryGetValue(nameof(SrvUrl), out SrvUrl))
            {
                FishPluginsHelper.SrvUrl = SrvUrl.ToString();
            }
            JToken FishBasePackageName = default;
            if (jObject.TryGetValue(nameof(FishBasePackageName), out FishBasePackageName))
            {
                FishPluginsHelper.FishBasePackageName = FishBasePackageName.ToString();
            }
            JToken FishPackageName = default;
            if (jObject.TryGetValue(nameof(FishPackageName), out FishPackageName))
            {
                FishPluginsHelper.FishPackageName = FishPackageName.ToString();
            }
            JToken CdnUrl1 = default;
            if (jObject.TryGetValue(nameof(CdnUrl1), out CdnUrl1))
            {
                FishPluginsHelper.CdnUrl1 = CdnUrl1.ToString();
            }
            JToken CdnVer = default;
            if (jObject.TryGetValue(nameof(CdnVer), out CdnVer))
            {
                FishPluginsHelper.CdnVer = CdnVer.ToString();
            }
            JToken CdnUrl2 = default;
            if (jObject.TryGetValue(nameof(CdnUrl2), out CdnUrl2))
            {
                FishPluginsHelper.CdnUrl2 = CdnUrl2.ToString();
            }
        }

        /// <summary>
        /// Uses the fixed parameter name "code" for the signature.
        /// </summary>
        public static string GetUrlParams(SortedDictionary<string, string> urlParamsDict)
        {
            return GetUrlParamsWithNicai("code", urlParamsDict);
        }

        public static string GetUrlParamsWithNicai(string nicaiKey,SortedDictionary<string, string> urlParamsDict)
        {
            // The signature is taken over the unencoded values, while the query string below
            // carries encoded ones. For {a:"1 2", b:"x"}, the code covers "a=1 2&b=x" and the
            // result is "a=1+2&b=x&code=" followed by the hash.
            string code = GetUrlParamsCode(urlParamsDict);
            string param = "";
            // Walks the same SortedDictionary order as GetUrlParamsCode, so the signed text and
            // the query list the parameters in the same order.
            foreach (var keyvalue in urlParamsDict)
            {
                if (param.Length > 0)
                {
                    param = param + "&";
                }
                param = param + keyvalue.Key + "=" + System.Net.WebUtility.UrlEncode(keyvalue.Value);
            }
            // With an empty dictionary, param is still empty here, so the result starts with "&"
            // followed by the key and the code.
            param = param + "&" + nicaiKey + "=" + code;
            return param;
        }
        public static string GetUrlParamsCode(SortedDictionary<string, string> urlParamsDict)
        {
            string combineParam = "";
            foreach (var keyvalue in urlParamsDict)
            {
                if (combineParam.Length > 0)
                {
                    combineParam = combineParam + "&";
                }
                combineParam = combineParam + keyvalue.Key + "=" + keyvalue.Value;
            }
            // Yields 32 uppercase hex characters, because MD5 gives 16 bytes and each byte becomes
            // two digits.
            return GetMd5(DesNicaiAndBase64(combineParam));
        }

        public static string GetMd5(string source)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Hashes the UTF-8 bytes of the text; "X2" writes each byte as two uppercase hex
                // digits, so letter case matters to anyone comparing the result.
                var result = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(source));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < result.Length; i++)
                {
                    sb.Append(result[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }

        public static string DesNicaiAndBase64(string source)
        {
            // Fixed text joined by "~" goes on each side of source before encryption, and the
            // cipher bytes are returned as Base64.
            return System.Convert.ToBase64String(FishPluginsHelper.EncryptDesEcb("SALT_PREFIX_PLACEHOLDER~" + source + "~SALT_SUFFIX_PLACEHOLDER", "DES_KEY_"));
        }

        private static byte[] EncryptDesEcb(string sourceStr, string key)
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(sourceStr);
            int dataLength = data.Length;
            // Rounds up to the next multiple of 8 and always adds at least one byte. For example,
            // 13 bytes pad to 16 (3 added) and 16 bytes pad to 24 (8 added).
            int padLength = (dataLength / 8) * 8 + 8;
            if (padLength > dataLength)
            {
                byte[] padArr = new byte[padLength];
                System.Array.Copy(data, padArr, data.Length);
                for (int i = 0; i < padLength - dataLength; i++)
                {
                    // The new array starts at zero, so += 48 sets every padding byte to 48.
                    padArr[dataLength + i] += 48;
                }
                data = padArr;
            }
            byte[] keys = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                // Only the first eight characters of key are used. A shorter key throws
                // IndexOutOfRangeException, and a character above 255 makes Convert.ToByte throw
                // OverflowException.
                keys[i] = System.Convert.ToByte(key[i]);
            }
            byte[] dataEnc = new byte[padLength];

            // 八字节一组，分组加密
            for (int i = 0; i < padLength / 8; i++)
            {
                byte[] eight = new byte[8];
                int t = 0;
                for (int j = i * 8; j < (i + 1) * 8; j++)
                {
                    eight[t] = data[j];
                    t++;
                }

                byte[] encTemp = Encrypt8(eight, keys);
                t = 0;
                // Copies only the first eight bytes of encTemp, so the output length stays equal
                // to padLength.
                for (int j = i * 8; j < (i + 1) * 8; j++)
                {
                    dataEnc[j] = encTemp[t];
                    t++;
                }
            }
            return dataEnc;
        }


        private static byte[] Encrypt8(byte[] data, byte[] keys)
        {
            // A new provider is made for each block in ECB mode, so blocks are not chained. Under
            // the provider's default padding, TransformFinalBlock can return more than eight
            // bytes; the caller keeps only the first eight.
            var dES = new System.Security.Cryptography.DESCryptoServiceProvider();
            dES.Mode = System.Security.Cryptography.CipherMode.ECB;
            dES.Key = keys;
            var enc = dES.CreateEncryptor();
            byte[] encrypted = enc.TransformFinalBlock(data, 0, data.Length);
            return encrypted;
        }
    }
}
